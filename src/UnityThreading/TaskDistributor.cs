using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// Runs tasks on pool threads, off the main thread; usable from any thread.
	/// </summary>
	public class TaskDistributor : DispatcherBase
	{
		protected override void CheckAccessLimitation()
		{
		}

		internal override void AddTask(Task task)
		{
			ThreadPool.QueueUserWorkItem(state => task.DoInternal());
		}
	}
}
