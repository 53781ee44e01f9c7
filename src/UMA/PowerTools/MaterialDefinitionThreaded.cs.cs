/*
 * Gathers one material's inputs for texture merging: base textures, overlay textures with their
 * target rects, tint colors and per-overlay channel masks. Overlay index 0 stands for the base
 * layer, and index n maps to overlayColors[n-1].
 */
namespace UMA.PowerTools
{
	using UnityEngine;
	using UMA;
	
    public class MaterialDefinitionThreaded
    {
        public Texture2DThreaded[] baseTexture;
        public Color32 baseColor;
        public Material materialSample;
        public Rect[] rects;
        public Texture2DThreaded[][] overlays;
        public Color32[] overlayColors;
        public Color32[][] channelMask;
        public Color32[][] channelAdditiveMask;
        
        public SlotData slotData;
        
        internal Color32 GetMultiplier(int overlay, int textureType) {
			// An overlay's non-empty mask takes priority, giving one color per texture type.
			if(channelMask[overlay]!=null && channelMask[overlay].Length>0){
				return channelMask[overlay][textureType];
			}
			if(textureType>0){return new Color32(255, 255, 255, 255);}
			if(overlay==0){return baseColor;}
			// For example, overlay 2 with texture type 0 and no mask returns overlayColors[1].
			return overlayColors[overlay-1];
		}

		internal Color32 GetAdditive(int overlay, int textureType) {
			if(channelAdditiveMask[overlay]!=null && channelAdditiveMask[overlay].Length>0){
				return channelAdditiveMask[overlay][textureType];
			}
			// Without a mask, nothing is added.
			return new Color32(0,0,0,0);
		}
    }
}
