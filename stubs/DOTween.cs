// Replacement for DOTween (DG.Tweening), which no registry serves: the tweens that the scenes call,
// run in engine time as a coroutine of their target's object. iTween's replacement shares Tween.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, OutBack, OutBounce, InBack }
	public enum LoopType { Restart, Yoyo }

	public class Tween {
		float delay, duration, elapsed;
		int loops = 1;
		bool yoyo;
		Ease ease;
		// Called when the delay is over: reads the start value and gives what sets the eased progress.
		Func<Action<float>> begin;
		Action<float> apply;

		internal Tween (float duration, Func<Action<float>> begin) {
			this.duration = duration;
			this.begin = begin;
		}

		public Tween SetEase (Ease ease) { this.ease = ease; return this; }
		public Tween SetDelay (float delay) { this.delay = delay; return this; }
		public Tween SetLoops (int loops, LoopType type = LoopType.Restart) { this.loops = loops; yoyo = type == LoopType.Yoyo; return this; }

		// Moves the tween on by one frame; false once it has ended.
		internal bool Step () {
			if ((delay -= Time.deltaTime) > 0) return true;
			apply = apply ?? begin ();
			float p = (elapsed += Time.deltaTime) / duration;
			bool done = loops >= 0 && p >= loops;
			int n = done ? loops - 1 : (int) p;
			float k = done ? 1 : p - n;
			apply (Eval (yoyo && n % 2 == 1 ? 1 - k : k));
			return !done;
		}

		internal Tween Play (GameObject owner) {
			Engine.Run (owner, Run ());
			return this;
		}

		IEnumerator Run () {
			do yield return null; while (Step ());
		}

		float Eval (float k) {
			const float s = 1.70158f, b = 7.5625f, d = 2.75f;
			switch (ease) {
			case Ease.OutBack: k--; return k * k * ((s + 1) * k + s) + 1;
			case Ease.InBack: return k * k * ((s + 1) * k - s);
			case Ease.OutBounce:
				if (k < 1 / d) return b * k * k;
				if (k < 2 / d) return b * (k -= 1.5f / d) * k + .75f;
				if (k < 2.5f / d) return b * (k -= 2.25f / d) * k + .9375f;
				return b * (k -= 2.625f / d) * k + .984375f;
			}
			return k;
		}
	}

	public static class ShortcutExtensions {
		static Tween To (Component target, float duration, Func<Action<float>> begin) {
			return new Tween (duration, begin).Play (target.gameObject);
		}

		public static Tween DOFade (this SpriteRenderer r, float to, float duration) {
			return To (r, duration, () => {
				float from = r.color.a;
				return k => { Color c = r.color; c.a = from + (to - from) * k; r.color = c; };
			});
		}

		public static Tween DOScale (this Transform t, Vector3 to, float duration) {
			return To (t, duration, () => {
				Vector3 from = t.localScale;
				return k => t.localScale = Vector3.LerpUnclamped (from, to, k);
			});
		}

		public static Tween DOLocalMoveY (this Transform t, float to, float duration, bool snapping = false) {
			return To (t, duration, () => {
				Vector3 from = t.localPosition;
				return k => { Vector3 p = t.localPosition; p.y = from.y + (to - from.y) * k; t.localPosition = p; };
			});
		}

		// Moves to the end point along jumps arcs of the given height.
		public static Tween DOJump (this Transform t, Vector3 to, float power, int jumps, float duration) {
			return To (t, duration, () => {
				Vector3 from = t.position;
				return k => t.position = Vector3.LerpUnclamped (from, to, k) + new Vector3 (0, power * MathF.Abs (MathF.Sin (k * jumps * MathF.PI)), 0);
			});
		}

		// Shakes by the punch vector in vibrato swings that die away, ending where it began.
		public static Tween DOPunchPosition (this Transform t, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping) {
			return To (t, duration, () => {
				Vector3 from = t.position;
				return k => t.position = from + punch * ((1 - k) * MathF.Sin (k * vibrato * 2 * MathF.PI));
			});
		}
	}
}
