/*
 * Carries the outcome of one asynchronous connect from BottleConnection's BeginConnect to its
 * EndConnect. A caller can wait on the handle, poll IsCompleted, or supply a callback. Exactly one
 * Complete overload is expected to run. It records success, a result or an exception, then signals
 * the handle.
 */
using System;
using System.Threading;

namespace BottleClient
{
	/// <summary>
	/// A custom implementation of an IAsyncResult class that will be used to
	/// send the result from our Begin*() methods to our End*() methods.
	/// </summary>
	class BottleAsyncResult : IAsyncResult, IDisposable
	{
		readonly AsyncCallback callback;
		readonly object state;
		object result;

		readonly ManualResetEvent waitHandle;
		bool completed;
		Exception exception;

		public BottleAsyncResult(AsyncCallback callback, object state)
		{
			this.callback= callback;
			this.state= state;
			this.waitHandle= new ManualResetEvent(false);
		}

		public object AsyncState
		{
		    get { return state; }
		}

		public WaitHandle AsyncWaitHandle
		{
		    get { return waitHandle; }
		}

		/// <summary>
		/// Always false: every completion here comes from another callback or a timer thread, never
		/// from inside the Begin call.
		/// </summary>
		public bool CompletedSynchronously
		{
		    get { return false; }
		}

		public bool IsCompleted
		{
		    get { return completed; }
		}

		public Exception AsyncException
		{
		    get { return exception; }
		}

		public object Result
		{
		    get { return result; }
		}

		/// <summary>
		/// The completed flag is set before the handle is signalled, so a waiter woken by Set also
		/// sees IsCompleted true.
		/// </summary>
		public void Complete()
		{
			completed = true;
			waitHandle.Set();
			if (callback != null)
				callback.BeginInvoke(this, null, null);
		}

		public void Complete(object res)
		{
			completed= true;
			this.result= res;
			waitHandle.Set();
			if (callback != null)
				callback.BeginInvoke(this, null, null);
		}

		public void Complete(Exception ex)
		{
			completed= true;
			exception= ex;
			waitHandle.Set();
			if (callback != null)
				callback.BeginInvoke(this, null, null);
		}

		public void Dispose()
		{
			waitHandle.Close();
		}
	}
}
