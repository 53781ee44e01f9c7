// Stand-in for UMA's avatar generators: UMAGeneratorBase, UMAGenerator (builds the dirty avatars
// each frame), UMADynamicAvatar, TextureMerge, Locomotion, the generator's work steps
// (WorkerCoroutine, UMACombineMeshCoroutine, TextureProcessPROCoroutine) and the threaded
// generator's steps (UMAGeneratorCoroutineThreaded, TextureProcessIndieThreadedCoroutine).
// Nothing is drawn: a mesh or atlas step is work that finishes.
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace UMA
{
	public abstract class UMAGeneratorBase : MonoBehaviour
	{
		public bool fitAtlas, usePRO, AtlasCrop, convertRenderTexture, convertMipMaps;
		public TextureMerge textureMerge;
		public int maxPixels, atlasResolution;
		public string[] textureNameList;
		public abstract void addDirtyUMA(UMAData umaToAdd);
		public abstract bool IsIdle();
	}

	/// <summary>Each frame builds the avatars handed to it, shows them and tells their listeners.</summary>
	public class UMAGenerator : UMAGeneratorBase
	{
		public UMAData umaData;
		public int meshUpdates, maxMeshUpdates;
		public Transform textureMergePrefab;
		public Matrix4x4 tempMatrix;
		public MonoBehaviour meshCombiner;
		public string unityVersion;
		readonly List<UMAData> dirtyUMAs = new List<UMAData>();

		public override void addDirtyUMA(UMAData umaToAdd) => dirtyUMAs.Add(umaToAdd);
		public override bool IsIdle() => dirtyUMAs.Count == 0;

		void Update()
		{
			foreach (var data in dirtyUMAs.ToArray())
			{
				dirtyUMAs.Remove(data);
				if (!data) continue;
				umaData = data;
				data.Build();
				data.myRenderer.enabled = true;
				data.FireUpdatedEvent(false);
			}
		}
	}

	/// <summary>An avatar that loads its recipe at start and has its generator build it.</summary>
	public class UMADynamicAvatar : MonoBehaviour
	{
		public UMAContext context;
		public UMAGeneratorBase umaGenerator;
		public UMARecipeBase umaRecipe;
		public RuntimeAnimatorController animationController;
		public UMAData umaData;
		public bool loadOnStart;

		void Start()
		{
			if (!umaData) umaData = GetComponent<UMAData>() ?? gameObject.AddComponent<UMAData>();
			if (!loadOnStart) return;
			umaRecipe.Load(umaData.umaRecipe, context);
			umaData.umaGenerator = umaGenerator;
			umaData.animationController = animationController;
			umaData.Dirty(true, true, true);
		}
	}

	public class TextureMerge : MonoBehaviour { }

	/// <summary>A generator's step, worked a piece per call on the main thread.</summary>
	public abstract class WorkerCoroutine
	{
		public string lastWorker;
		public int lastWorkerCount;
		/// <summary>The expected time of the next piece, in milliseconds.</summary>
		public int TimeHint;
		/// <summary>Works the next piece; true when the step is finished.</summary>
		public bool Work()
		{
			lastWorker = GetType().Name;
			lastWorkerCount++;
			return Step();
		}
		protected abstract bool Step();
	}

	/// <summary>A step whose work is done by the threaded generator's worker thread, or by the step
	/// itself when single-threaded; it finishes on the main thread once that work is done. Frames run
	/// faster than real time here, so a step waits (a second at most) for the worker's part.</summary>
	public abstract class ThreadedWorkerCoroutine : WorkerCoroutine
	{
		public bool singleThreaded;
		readonly ManualResetEventSlim worked = new ManualResetEventSlim();
		volatile bool aborted;
		public void ThreadedWorkerFunction(object abortHandler)
		{
			if (!aborted) worked.Set();
		}
		public void Abort() => aborted = true;
		protected override bool Step()
		{
			if (singleThreaded) ThreadedWorkerFunction(null);
			if (!worked.Wait(1000)) return false;
			Finish();
			return true;
		}
		protected virtual void Finish() { }
	}

	/// <summary>Combines the avatar's slots into its body: the avatar's root and renderer.</summary>
	public class UMACombineMeshCoroutine : ThreadedWorkerCoroutine
	{
		UMAData umaData;
		public void Prepare(bool updateTextures, UMAData umaData, string[] textureNameList, int atlasResolution) => this.umaData = umaData;
		protected override void Finish() => umaData.Build();
	}

	/// <summary>Merges the overlays' textures into the atlas on the main thread.</summary>
	public class TextureProcessPROCoroutine : WorkerCoroutine
	{
		protected override bool Step() => true;
	}
}

namespace UMA.PoseTools
{
	static class Namespace { }
}

namespace UMA.PowerTools
{
	/// <summary>Merges the overlays' textures into the atlas, the pixel work on the worker thread.</summary>
	public class TextureProcessIndieThreadedCoroutine : ThreadedWorkerCoroutine { }

	/// <summary>The threaded generator's texture step: runs the texture process it is given.</summary>
	public class UMAGeneratorCoroutineThreaded : WorkerCoroutine
	{
		WorkerCoroutine textureProcess;
		public void Prepare(UMAGeneratorBase generator, UMAData umaData, WorkerCoroutine textureProcess) => this.textureProcess = textureProcess;
		protected override bool Step() => textureProcess.Work();
	}
}

public class Locomotion : MonoBehaviour { }
