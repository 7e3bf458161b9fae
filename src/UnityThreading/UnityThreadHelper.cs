namespace UnityThreading
{
	public static class UnityThreadHelper
	{
		/// <summary>
		/// The shared distributor that RunAsync uses.
		/// </summary>
		public static readonly TaskDistributor TaskDistributor = new TaskDistributor();
	}
}
