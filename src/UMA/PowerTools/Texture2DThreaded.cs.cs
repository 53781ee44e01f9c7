/*
 * Copies a Texture2D's pixels into a plain Color32 array with its size, so the pixels can be
 * worked on apart from the texture object. CopyToTexture writes the pixels back.
 */
namespace UMA.PowerTools
{
	using UnityEngine;
	
    public class Texture2DThreaded
    {
        public int width;
        public int height;
        public Color32[] data;
        
        Texture2D texture2D;
        int mipmapScale;

        public Texture2DThreaded(Texture2D texture)
        {
            this.width = texture.width;
            this.height = texture.height;
            this.data = texture.GetPixels32();
        }

        public Texture2DThreaded(int width, int height)
        {
            this.width = width;
            this.height = height;
            // Starts all-zero, which is transparent black.
            this.data = new Color32[width * height];
        }

        public Texture2DThreaded(Texture2D texture, int mipmapScale)
        {
            // Each mip level halves the size: 512 shifted right by 2 gives 128, matching the
            // pixels read from mip level 2.
            this.width = texture.width >> mipmapScale;
            this.height = texture.height >> mipmapScale;
            this.data = texture.GetPixels32(mipmapScale);
        }

        public void CopyToTexture(Texture2D texture)
        {
            // The array length must match the texture's size. This only sets pixel data; Apply
            // must still be called on the texture to upload it.
            texture.SetPixels32(data);
        }
    }
}
