// Stand-in of Android.Views.Animations: an animation started on a view raises AnimationStart on the
// main looper and AnimationEnd once its duration has passed, as Android's animation frames do.
using System;
using Android.OS;

namespace Android.Views.Animations
{
	public interface IInterpolator : Android.Runtime.IJavaObject
	{
		float GetInterpolation (float input);
	}

	public class LinearInterpolator : Java.Lang.Object, IInterpolator
	{
		public float GetInterpolation (float input)
		{
			return input;
		}
	}

	public abstract class Animation : Java.Lang.Object
	{
		int generation;
		bool running;

		public long Duration { get; set; }
		public bool FillAfter { get; set; }
		public bool FillBefore { get; set; } = true;
		public bool FillEnabled { get; set; }
		public IInterpolator Interpolator { get; set; }

		bool HasStarted { get; set; }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;

		public class AnimationStartEventArgs : EventArgs
		{
			public AnimationStartEventArgs (Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs (Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}

		internal void Start (View view)
		{
			int mine = ++generation;
			running = true;
			HasStarted = false;
			var handler = new Handler (Looper.MainLooper);
			handler.Post (() => {
				if (mine != generation)
					return;
				HasStarted = true;
				AnimationStart?.Invoke (this, new AnimationStartEventArgs (this));
			});
			handler.PostDelayed (() => {
				if (mine == generation)
					End ();
				view.AnimationEnded (this);
			}, Math.Max (0, Duration));
		}

		/// <summary>Ends a running animation now: its time passed, or another took its view (one not yet started ends silently).</summary>
		internal void End ()
		{
			if (!running)
				return;
			running = false;
			generation++;
			if (!HasStarted)
				return;
			AnimationEnd?.Invoke (this, new AnimationEndEventArgs (this));
		}
	}

	/// <summary>Moves the view from one offset to another; the offsets at the end stay with FillAfter.</summary>
	public class TranslateAnimation : Animation
	{
		public TranslateAnimation (float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
		{
			FromXDelta = fromXDelta;
			ToXDelta = toXDelta;
			FromYDelta = fromYDelta;
			ToYDelta = toYDelta;
		}

		public float FromXDelta { get; }
		public float ToXDelta { get; }
		public float FromYDelta { get; }
		public float ToYDelta { get; }
	}

	public class AlphaAnimation : Animation
	{
		public AlphaAnimation (float fromAlpha, float toAlpha)
		{
			FromAlpha = fromAlpha;
			ToAlpha = toAlpha;
		}

		public float FromAlpha { get; }
		public float ToAlpha { get; }
	}
}
