using System;
using System.Collections; 
using System.Collections.Generic;
using UMA;
using UnityEngine;

namespace UMA.PowerTools
{
	/// <summary>
	/// UMA generator threaded. Uses a background Thread to generate uma characters.
	/// </summary>
	public class UMAGeneratorThreaded : UMAGeneratorBase
	{
		/// <summary>
		/// Background thread which starts with Awake, again with OnEnable after OnDisable, and stops with OnDisable or OnDestroy (standby if there are no UMAs in the queue)
		/// </summary>
		[NonSerialized]
		private System.Threading.Thread workerThread;
		[NonSerialized]
		private bool running = false;

		protected class ThreadedTexture2D
		{
			public int width;
			public int height;
			public Color32[] colors;
		}

		/// <summary>
		/// Container for a job that should be processed. UMAData, UMARecipe, PackedRecipe, Jobs.
		/// </summary>
		protected class UMAThreadedWorkJob
		{
			public UMAThreadedWorkJob(UMAData umaData)
			{
			}

			public UMAData umaData;
			public UMAData.UMARecipe umaRecipe;
			public global::UMAPackedRecipeBase.UMAPackRecipe recipe;
			public TextureProcessIndieThreadedCoroutine textureProcess;
			public UMACombineMeshCoroutine meshProcess;

			public void Clear()
			{
				textureProcess = null;
				meshProcess = null;
			}

			public bool IsJobValid()
			{
				return true;
			}

			public void Abort()
			{
				if (textureProcess != null)
				{
					textureProcess.Abort();
				}

				if (meshProcess != null)
				{
					meshProcess.Abort();
				}
			}
		}

		[NonSerialized]
		private LinkedList<UMAThreadedWorkJob> workQueue = new LinkedList<UMAThreadedWorkJob>();
		[NonSerialized]
		private LinkedList<UMAThreadedWorkJob> finishedQueue = new LinkedList<UMAThreadedWorkJob>();
		[NonSerialized]
		private LinkedList<UMAData> dirtyUMAs = new LinkedList<UMAData>();

		[NonSerialized]
		private System.Threading.AutoResetEvent newJobs = new System.Threading.AutoResetEvent(false);
		[NonSerialized]
		private System.Threading.AutoResetEvent completedJobs = new System.Threading.AutoResetEvent(false);

		[NonSerialized]
		private UMAGeneratorCoroutineThreaded umaGeneratorCoroutine;

		/// <summary>
		/// The texture merge prefab gets instantiated when no texture merge is assigned.
		/// </summary>
		public Transform textureMergePrefab;

		/// <summary>
		/// Target time (in ticks of Stopwatch.ElapsedTicks) for the work that should be done each frame
		/// see logSpikes, runSingleThreaded
		/// </summary>
		public int ticks = 100000;

		/// <summary>
		/// Dynamic time (in ticks) that is fed by the coroutines with an estimate for their next step.
		/// The work of a frame stops when the elapsed time plus this value reaches the target.
		/// </summary>
		private int hint = 0;

		/// <summary>
		/// Debug feature to find out when a spike of processing happens
		/// </summary>
		public bool logSpikes = false;

		/// <summary>
		/// The PoliteThreadAbortHandler is used to ensure the thread handling is comming to a safe state and saving results. 
		/// </summary>
		private PoliteThreadAbortHandler abortHandler = null;

		/// <summary>
		/// single threaded mode 
		///  - should be only used for debugging or unsupported platforms.
		///  - uses the same pipeline as the multithreaded but executes per LateUpdate until the Queue is empty
		/// </summary>
		public bool runSingleThreaded = false;

		/// <summary>
		/// the currently active UMA coroutine that gets Worked on when Work() gets called
		/// </summary>
		WorkerCoroutine currentUmaCoroutine = null;
		/// <summary>
		/// the next UMA coroutine, after the currently active one is finished
		/// </summary>
		WorkerCoroutine nextUmaCoroutine = null;

		// Use this for initialization
		public void Awake()
		{
			// The handler gets the same event the worker thread waits on for new jobs.
			abortHandler = new PoliteThreadAbortHandler(newJobs);

			running = true;
			if (!runSingleThreaded)
			{
				workerThread = new System.Threading.Thread(WorkerThreadFunction);
				workerThread.Start();
				// Blocks until the worker thread has signalled once, so the thread is running
				// before any job is queued. This consumes that first signal.
				completedJobs.WaitOne(); // @Note: the first event is to tell us the thread was started
			}
			

			umaGeneratorCoroutine = new UMAGeneratorCoroutineThreaded();

			if (!textureMerge)
			{
				Transform tmg = Instantiate(textureMergePrefab, Vector3.zero, Quaternion.identity) as Transform;
				textureMerge = tmg.GetComponent("TextureMerge") as TextureMerge;
				textureMerge.transform.parent = this.transform;
				textureMerge.gameObject.SetActive(false);
			}

			/// @Note: if the managed heap is still small (below 10MB) we create a huge chunk of memory on application start to get space for the c# heap
			long mem = System.GC.GetTotalMemory(false) / (1024 * 1024);
			// The buffer is unreachable after Awake ends, so it only grows the heap once and can
			// then be collected.
			if (mem < 10)
			{
				/// @Note: this is a rough hack until a better solution came up!
				/// It is necessary to change some heap sizes for c# on low memory systems
				byte[] buffer = new byte[100 * 1024 * 1024]; // reserve 100MB here and then delete it so the c# heap can use this size for future requests
				buffer[0] = 0;
				buffer[buffer.Length - 1] = 0;
			}
		}

		public void OnDestroy()
		{
			if(running)
			{
				running = false;
				if (workerThread != null)
				{
					// Wakes the worker from its wait so it sees running as false and leaves its
					// loops. Join then waits for it to finish.
					newJobs.Set();
					workerThread.Join();
					// Clears any completion signal still pending, so it does not carry over.
					completedJobs.WaitOne(0); // clear the completed signal 	
				}
				textureMerge = null;
			}
		}

		public void OnEnable()
		{
			// Starts the worker again as Awake does, once OnDisable has stopped it.
			if (!running)
			{
				running = true;
				workerThread = null;
				if (!runSingleThreaded)
				{
					workerThread = new System.Threading.Thread(WorkerThreadFunction);
					workerThread.Start();
					completedJobs.WaitOne();
				}
			}
		}

		public void OnDisable()
		{
			if (running)
			{
				running = false;
				if (workerThread != null)
				{
					newJobs.Set();
					workerThread.Join();
					completedJobs.WaitOne(0); // clear the completed signal 	
				}
				textureMerge = null;
			}
		}

		[NonSerialized]
		string error = null;

		private void WorkerThreadFunction()
		{
			// @Note: the first event is to tell the system we are initialized
			completedJobs.Set();

			// while we are not told to exit
			while (running)
			{
				var job = null as LinkedListNode<UMAThreadedWorkJob>;
				try
				{
					while (running)
					{
						lock (workQueue)
						{
							job = workQueue.First;
							if (job != null)
							{
								workQueue.Remove(job);
							}
						}

						// if we have not been told to exit
						if (job != null)
						{
							if (job.Value.IsJobValid())
							{
								threadedWatch.Start();
								ProcessWorkJob(job.Value);
								threadedWatch.Stop();

								// The watch is reset after each job, so threadedTimeUse adds up
								// only the worker's time.
								threadedTimeUse += threadedWatch.ElapsedTicks;
								threadedWatch.Reset();

								lock (finishedQueue)
								{
									finishedQueue.AddLast(job);
								}

								// send the completed ready event
								completedJobs.Set();
							}
							else
							{
								job.Value.Clear();
							}
							job = null;
						}
						else
						{
							// wait for new jobs or the stop signal
							newJobs.WaitOne();
							abortHandler.CheckForAbort();
						}
					}
				}
				catch (PoliteThreadAbortHandler.PoliteThreadAbortException)
				{
					if (job != null)
					{
						// Puts the interrupted job back at the head of the queue so it is not lost
						// and keeps its place.
						workQueue.AddFirst(job);
					}

					abortHandler.CompleteAbort();
				}
				catch (System.Exception e)
				{
					// The worker thread keeps going after a failure. Work logs the stored text on
					// the main thread in the next LateUpdate.
					error = e.ToString();
					if (runSingleThreaded)
					{
						throw e;
					}
				}
				job = null;
			}
		}

		private void ProcessWorkJob(UMAThreadedWorkJob workJob)
		{
			// @Note: ProcessWorkJob is called sequential in the WorkerThreadFunction

			if (workJob.textureProcess != null)
			{
				workJob.textureProcess.ThreadedWorkerFunction(abortHandler);

				// check for abort in case the process was aborted
				if (!running) return;
			}

			if (workJob.meshProcess != null)
			{
				workJob.meshProcess.ThreadedWorkerFunction(abortHandler);

				if (!running) return;
			}
		}
		
		/// <summary>
		/// Adds the dirty UMA to our queue
		/// </summary>
		/// <param name="umaToAdd">UMA to add.</param>
		public override void addDirtyUMA(UMAData umaToAdd)
		{
			// Duplicates are not filtered, so a UMA added twice is built twice.
			dirtyUMAs.AddLast(umaToAdd);
		}

		public override bool IsIdle()
		{
			return dirtyUMAs.Count == 0;
		}

		private void LateUpdate()
		{
			// start u work
			Work();
		}

		System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
		System.Diagnostics.Stopwatch threadedWatch = new System.Diagnostics.Stopwatch();
		public long threadedTimeUse = 0;

		public void Flush()
		{
			// Aborting the worker, if there is one, first keeps it away from the queue while it is
			// cleared. Resume runs even if clearing throws.
			if (running && workerThread != null) abortHandler.Abort();

			try
			{
				currentUmaCoroutine = null;
				// Each queued job's coroutines are aborted before the queue is dropped.
				foreach (var r in workQueue)
				{
					r.Abort();
				}
				workQueue.Clear();
				dirtyUMAs.Clear();
			}
			finally
			{
				if (running && workerThread != null) abortHandler.Resume();
			}
		}

		public void Work()
		{
			if(error != null)
			{
				Debug.LogError(error);
				error = null;
			}

			// With nothing queued, no time is spent and no hint is touched.
			bool reprocess = dirtyUMAs.Count == 0;
			if (reprocess)
			{
				return;
			}
			
			stopWatch.Reset();
			stopWatch.Start();

			do
			{
				if (currentUmaCoroutine == null)
				{
					while (dirtyUMAs.Count > 0 && currentUmaCoroutine == null)
					{
						UMAData umaData = dirtyUMAs.First.Value;
						if (IsThreadedJob(umaData))
						{
							long oldMs = stopWatch.ElapsedTicks;
							ProcessThreaded(umaData);
							// At 10,000 ticks per millisecond, the default target of 100000 is 10
							// ms, so a spike is logged past 30 ms.
							if (logSpikes && stopWatch.ElapsedTicks > ticks * 3)
							{
								Debug.Log(string.Format("Spike detected at ProcessThreaded {0} ms, target was {1} ms, timeSpendt {2} ms",
									stopWatch.ElapsedTicks / TimeSpan.TicksPerMillisecond, ticks / TimeSpan.TicksPerMillisecond, (stopWatch.ElapsedTicks - oldMs) / TimeSpan.TicksPerMillisecond));
							}
							if (stopWatch.ElapsedTicks > ticks)
							{
								continue;
							}
							if (runSingleThreaded)
							{
								break;
							}
							else
							{
								// reset time hint to 8ms
								hint = 80000;
							}
						}
					}
				}
				if (currentUmaCoroutine != null)
				{
					long oldMs = stopWatch.ElapsedTicks;
					bool finished = currentUmaCoroutine.Work();
					
					if (logSpikes && stopWatch.ElapsedTicks > ticks * 3)
					{
						Debug.Log(string.Format("Spike detected at {2}({4}) {0} ms, target was {1} ms, timeSpendt {3} ms, hint {5}",
							stopWatch.ElapsedTicks / TimeSpan.TicksPerMillisecond, ticks / TimeSpan.TicksPerMillisecond, 
							currentUmaCoroutine.lastWorker,
							(stopWatch.ElapsedTicks - oldMs) / TimeSpan.TicksPerMillisecond,
							currentUmaCoroutine.lastWorkerCount,
							hint / TimeSpan.TicksPerMillisecond,
							currentUmaCoroutine.TimeHint
							));
					}

					// The texture coroutine runs first. The mesh coroutine waits in
					// nextUmaCoroutine and takes over once the texture coroutine finishes.
					if (!finished)
					{
						// update hint for the next frame
						hint = currentUmaCoroutine.TimeHint * 10000;
					}
					else
					{
						// clear hint again 
						hint = 0;
						if (nextUmaCoroutine != null)
						{
							currentUmaCoroutine = nextUmaCoroutine;
							nextUmaCoroutine = null;
						}
						else
						{
							currentUmaCoroutine = null;

							// The head of dirtyUMAs is the UMA whose coroutines just finished. It
							// is removed only after Ready, so IsIdle stays false until the
							// character is shown.
							UMAData umaData = dirtyUMAs.First.Value;
							Ready(umaData);
							dirtyUMAs.RemoveFirst();
							// The worker's finished jobs are done with once their avatar is ready.
							lock (finishedQueue)
							{
								finishedQueue.Clear();
							}
							reprocess = dirtyUMAs.Count == 0;
							// Stop followed by Start keeps the elapsed ticks, so the next UMA is
							// still measured against this frame's budget.
							stopWatch.Stop();
							stopWatch.Start();
						}
					}
				}		
			}
			while (!reprocess && stopWatch.ElapsedTicks + (hint) < ticks);

			stopWatch.Stop();
		}

		private void ProcessThreaded(UMAData umaData)
		{
			var workItem = new LinkedListNode<UMAThreadedWorkJob>(new UMAThreadedWorkJob(umaData));

			// mesh processing
			var meshCoroutine = new UMACombineMeshCoroutine();
			meshCoroutine.singleThreaded = runSingleThreaded;
			// Forcing this flag makes the texture branch below always run. It is cleared there
			// once the texture coroutine is set up.
			umaData.isTextureDirty = true;
			meshCoroutine.Prepare(umaData.isTextureDirty, umaData, textureNameList, atlasResolution);
			currentUmaCoroutine = meshCoroutine;

			// mark mesh as done here
			umaData.isMeshDirty = false;


			/// 1. control coroutine >> mesh, texture
			workItem.Value.meshProcess = meshCoroutine;


			if (umaData.isTextureDirty)
			{
				umaData.isTextureDirty = false;
				nextUmaCoroutine = currentUmaCoroutine;

				// texture project
				currentUmaCoroutine = umaGeneratorCoroutine;
				
				// On this path textureProcess stays null, so the worker thread runs only the mesh
				// part of the job.
				if (usePRO)
				{
					TextureProcessPROCoroutine te = new TextureProcessPROCoroutine();
					umaGeneratorCoroutine.Prepare(this, umaData, te);
				} 
				else
				{
					var te = new TextureProcessIndieThreadedCoroutine();
					te.singleThreaded = runSingleThreaded;
					umaGeneratorCoroutine.Prepare(this, umaData, te);
					workItem.Value.textureProcess = te;
				}
			}
			// In single-threaded mode the job is never queued. The coroutines have their
			// singleThreaded flag set instead.
			if (!runSingleThreaded)
			{
				lock (workQueue)
				{
					workQueue.AddLast(workItem);
				}
				newJobs.Set();
			}
		}

		private bool IsThreadedJob(UMAData umaData)
		{
			return true;
		}

		private void Ready(UMAData umaData)
		{
			// @HACK: set avatar to enabled here to have it shown after everything is finished
			if (umaData != null)
			{
				// The renderer is enabled only here, once the texture and mesh steps are both
				// done.
				umaData.myRenderer.enabled = true;
#pragma warning disable
				umaData.FireUpdatedEvent(false);
#pragma warning restore
			}
		}
	}

}
