using System;
using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// An action run once by a dispatcher. Wait blocks until it has run; an exception it threw is
	/// kept in Exception.
	/// </summary>
	public class Task
	{
		private Action action;
		private readonly ManualResetEventSlim ended = new ManualResetEventSlim(false);

		protected Task()
		{
		}

		public static Task Create(Action action)
		{
			return new Task { action = action };
		}

		public bool HasEnded
		{
			get { return ended.IsSet; }
		}

		public Exception Exception { get; private set; }

		public void Wait()
		{
			ended.Wait();
		}

		protected virtual void Do()
		{
			action();
		}

		internal void DoInternal()
		{
			try
			{
				Do();
			}
			catch (Exception e)
			{
				Exception = e;
			}
			ended.Set();
		}
	}

	public class Task<T> : Task
	{
		private readonly Func<T> function;
		private T result;

		public Task(Func<T> function)
		{
			this.function = function;
		}

		/// <summary>
		/// Waits for the task to run, then gives what the function returned.
		/// </summary>
		public T Result
		{
			get
			{
				Wait();
				return result;
			}
		}

		protected override void Do()
		{
			result = function();
		}
	}
}
