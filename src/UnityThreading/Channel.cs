/*
 * Fixes Channel's item type to object.
 */
namespace UnityThreading
{
	public class Channel : Channel<object>
	{
	}
}
