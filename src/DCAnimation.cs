using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts and waits that run in the frame loop on their target object (paused while it is
/// inactive). ignoreTimeScale runs them on unscaled time, e.g. while the game is paused;
/// keepOnDisable false drops them when the target is disabled.
/// </summary>
public static class DCAnimation {
	internal class Anim {
		internal long from, to;
		internal int steps, done;
		internal float time, duration;
		internal System.Action<long> onStep;
		internal System.Action onComplete;
		internal bool ignoreTimeScale, keepOnDisable;
	}

	public class Runner : MonoBehaviour {
		internal List<Anim> anims = new List<Anim>();

		void Update () {
			foreach (Anim a in anims.ToArray()) {
				if (!anims.Contains(a))
					continue;
				a.time += a.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				// Step k (1..steps) is reached at k/steps of the duration and shows from..to evenly.
				while (a.done < a.steps && a.time >= a.duration * (a.done + 1) / a.steps && anims.Contains(a)) {
					a.done++;
					a.onStep(a.steps == 1 ? a.to : a.from + (a.to - a.from) * (a.done - 1) / (a.steps - 1));
				}
				if (a.time >= a.duration && anims.Remove(a) && a.onComplete != null)
					a.onComplete();
			}
		}

		void OnDisable () {
			anims.RemoveAll(a => !a.keepOnDisable);
		}
	}

	static void Add (GameObject target, Anim a) {
		Runner r = target.GetComponent<Runner>();
		if (r == null)
			r = target.AddComponent<Runner>();
		r.anims.Add(a);
	}

	/// <summary>
	/// Calls onStep with steps values from `from` to `to` spread over duration, then onComplete.
	/// </summary>
	public static void AddCountAnim (GameObject target, long from, long to, int steps, float duration, System.Action<long> onStep, System.Action onComplete, bool keepOnDisable) {
		Add(target, new Anim { from = from, to = to, steps = onStep == null ? 0 : steps, duration = duration, onStep = onStep, onComplete = onComplete, keepOnDisable = keepOnDisable });
	}

	public static void AddWaitAnim (GameObject target, float delay, System.Action onComplete, bool ignoreTimeScale, bool keepOnDisable) {
		Add(target, new Anim { duration = delay, onComplete = onComplete, ignoreTimeScale = ignoreTimeScale, keepOnDisable = keepOnDisable });
	}

	public static void Stop (GameObject target) {
		Runner r = target == null ? null : target.GetComponent<Runner>();
		if (r != null)
			r.anims.Clear();
	}
}
