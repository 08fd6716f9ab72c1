// Stand-in for DOTween Pro's DOTweenAnimation component (DG.Tweening): restarts the tweens that
// belong to it (those whose target or id is the component).
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DORestart(bool fromHere = false)
		{
			foreach (Tween t in TweenManager.Find(this, false))
				t.Restart();
		}
	}
}
