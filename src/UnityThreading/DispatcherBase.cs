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
			CheckAccessLimitation();
			Task task = Task.Create(action);
			AddTask(task);
			return task;
		}

		public Task<T> Dispatch<T>(Func<T> function)
		{
			CheckAccessLimitation();
			Task<T> task = new Task<T>(function);
			AddTask(task);
			return task;
		}
	}
}
