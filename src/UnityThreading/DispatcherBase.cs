using System;

namespace UnityThreading
{
	/// <summary>
	/// Wraps actions and functions into tasks and hands them to the subclass to run.
	/// </summary>
	public abstract class DispatcherBase
	{
		protected DispatcherBase()
		{
		}

		/// <summary>
		/// Throws when this dispatcher may not be used from the calling thread.
		/// </summary>
		protected abstract void CheckAccessLimitation();

		internal abstract void AddTask(Task task);

		public Task Dispatch(Action action)
		{
			return Dispatch(Task.Create(action));
		}

		public Task<T> Dispatch<T>(Func<T> function)
		{
			Task<T> task = new Task<T>(function);
			Dispatch(task);
			return task;
		}

		/// <summary>
		/// Hands a ready task (such as one made by AsTask) to this dispatcher to run.
		/// </summary>
		public Task Dispatch(Task task)
		{
			CheckAccessLimitation();
			AddTask(task);
			return task;
		}
	}
}
