// Stand-in for DOTween (DG.Tweening): a tween waits out its duration, in scaled time or, after
// SetUpdate(true), unscaled time; then it sets the end value and calls OnComplete. It stops with its
// scene. No easing is drawn.
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutBounce }

	public delegate void TweenCallback ();

	public class Tweener
	{
		Job job;
		TweenCallback onComplete;

		internal Tweener (Transform target, float endValue, float duration)
		{
			job = new Job { owner = target.gameObject, left = duration };
			job.run = () => {
				target.localPosition.x = endValue;
				if (onComplete != null)
					onComplete ();
				return false;
			};
			Engine.jobs.Add (job);
		}

		public Tweener SetEase (Ease ease)
		{
			return this;
		}

		public Tweener SetUpdate (bool isIndependentUpdate)
		{
			job.unscaled = isIndependentUpdate;
			return this;
		}

		public Tweener OnComplete (TweenCallback action)
		{
			onComplete = action;
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveX (this Transform target, float endValue, float duration)
		{
			return new Tweener (target, endValue, duration);
		}
	}
}
