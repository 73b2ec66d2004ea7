// Stand-in for the DOTween library: the popups' tweens belong to the scene, which the engine would
// animate, so a restart is only named on the console.
using System;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static void Restart(object id, bool includeDelay)
		{
			Console.WriteLine("tween: " + id);
		}
	}
}
