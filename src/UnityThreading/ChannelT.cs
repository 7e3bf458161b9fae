using System.Collections.Generic;
using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// Passes values between threads in order: Get waits until a value has been Set.
	/// </summary>
	public class Channel<T>
	{
		private readonly Queue<T> items = new Queue<T>();

		public void Set(T value)
		{
			lock (items)
			{
				items.Enqueue(value);
				Monitor.Pulse(items);
			}
		}

		public T Get()
		{
			lock (items)
			{
				while (items.Count == 0)
				{
					Monitor.Wait(items);
				}
				return items.Dequeue();
			}
		}
	}
}
