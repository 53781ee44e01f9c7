namespace UMA.PowerTools
{
	using System.Threading;

	/// <summary>
	/// Stops a worker thread at a safe point: Abort asks it to stop at its next CheckForAbort and
	/// waits until it has, Resume lets it go on.
	/// </summary>
	public class PoliteThreadAbortHandler
	{
		public class PoliteThreadAbortException : System.Exception { }

		private readonly EventWaitHandle wakeWorker;
		private readonly AutoResetEvent stopped = new AutoResetEvent(false);
		private readonly AutoResetEvent resumed = new AutoResetEvent(false);
		private volatile bool abort;

		/// <summary>
		/// wakeWorker is the event the worker waits on when idle, set so it reaches its check.
		/// </summary>
		public PoliteThreadAbortHandler(EventWaitHandle wakeWorker)
		{
			this.wakeWorker = wakeWorker;
		}

		public void Abort()
		{
			abort = true;
			wakeWorker.Set();
			stopped.WaitOne();
		}

		/// <summary>
		/// Called by the worker; throws PoliteThreadAbortException when an abort is asked.
		/// </summary>
		public void CheckForAbort()
		{
			if (abort) throw new PoliteThreadAbortException();
		}

		/// <summary>
		/// Called by the worker once it is at rest: tells Abort so and waits for Resume.
		/// </summary>
		public void CompleteAbort()
		{
			stopped.Set();
			resumed.WaitOne();
		}

		public void Resume()
		{
			abort = false;
			resumed.Set();
		}
	}
}
