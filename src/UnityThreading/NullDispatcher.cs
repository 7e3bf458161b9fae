namespace UnityThreading
{
	public class NullDispatcher : DispatcherBase
	{
		public NullDispatcher()
			: base()
		{
		}

		protected override void CheckAccessLimitation()
		{
			// don't throw an exception if accessed from wrong thread, as null dispatchers should work everywhere
		}

		/// <summary>
		/// Runs the task at once on the calling thread instead of queueing it.
		/// </summary>
		internal override void AddTask(Task task)
		{
			task.DoInternal();
		}

		public static NullDispatcher Null = new NullDispatcher();
	}
}
