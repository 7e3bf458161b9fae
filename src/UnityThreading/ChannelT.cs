namespace UnityThreading
{
	/// <summary>
	/// A channel carrying values of T between threads; Channel is its shorthand for object.
	/// </summary>
	public class Channel<T>
	{
	}
}
