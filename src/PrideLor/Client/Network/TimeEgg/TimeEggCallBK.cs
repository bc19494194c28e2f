/*
 * Callback that takes a float time value and returns nothing, so any method of that shape can be
 * passed.
 */
namespace PrideLor.Client.Network.TimeEgg
{
	public delegate void TimeEggCallBK(float time);
}
