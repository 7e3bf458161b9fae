/*
 * Extension methods that turn an Action or a Func<T> into a task. RunAsync hands the work to a
 * TaskDistributor, which is UnityThreadHelper's unless another is passed. AsTask only wraps the
 * work in a task and dispatches nothing.
 */
using System;

namespace UnityThreading
{
	public static class ActionExtension
	{
		public static Task RunAsync(this Action that)
		{
			return RunAsync(that, UnityThreadHelper.TaskDistributor);
		}
		public static Task RunAsync(this Action that, TaskDistributor target)
		{
			return target.Dispatch(that);
		}
		public static Task AsTask(this Action that)
		{
			return Task.Create(that);
		}

		public static Task<T> RunAsync<T>(this Func<T> that)
		{
			return RunAsync<T>(that, UnityThreadHelper.TaskDistributor);
		}
		public static Task<T> RunAsync<T>(this Func<T> that, TaskDistributor target)
		{
			return target.Dispatch(that);
		}
		public static Task<T> AsTask<T>(this Func<T> that)
		{
			return new Task<T>(that);
		}
	}
}
