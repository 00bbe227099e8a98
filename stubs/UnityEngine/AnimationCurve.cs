// Stand-in for the Unity engine: animation curves and gradients.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Keyframe, this one has no inWeight, outWeight or weightedMode, so Evaluate
	/// treats every segment as an unweighted cubic Hermite curve.
	/// </summary>
	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve {
		readonly List<Keyframe> list = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys {
			get => list.ToArray();
			set {
				list.Clear();
				if (value != null) list.AddRange(value);
				// Stable sort by time.
				for (int i = 1; i < list.Count; i++) {
					Keyframe k = list[i];
					int j = i - 1;
					while (j >= 0 && list[j].time > k.time) { list[j + 1] = list[j]; j--; }
					list[j + 1] = k;
				}
			}
		}

		public int length => list.Count;

		// Inserts in time order; -1 if a key already sits at that time.
		public int AddKey(Keyframe key) {
			int i = 0;
			while (i < list.Count && list[i].time < key.time) i++;
			if (i < list.Count && list[i].time == key.time) return -1;
			list.Insert(i, key);
			return i;
		}

		// Gives the new key a smooth tangent: the slope across its neighbours (or to its only neighbour).
		public int AddKey(float time, float value) {
			int i = AddKey(new Keyframe(time, value));
			if (i < 0) return -1;
			Keyframe k = list[i];
			bool hasL = i > 0, hasR = i < list.Count - 1;
			Keyframe l = hasL ? list[i - 1] : k, r = hasR ? list[i + 1] : k;
			float slope = (hasL || hasR) ? (r.value - l.value) / (r.time - l.time) : 0f;
			k.inTangent = k.outTangent = slope;
			list[i] = k;
			return i;
		}

		public void RemoveKey(int index) { list.RemoveAt(index); }

		/// <summary>
		/// Outside the keys the first or last value is held; this stub has no preWrapMode or
		/// postWrapMode, so Unity's Loop and PingPong modes never apply.
		/// </summary>
		public float Evaluate(float time) {
			int n = list.Count;
			if (n == 0) return 0f;
			if (time <= list[0].time) return list[0].value;
			if (time >= list[n - 1].time) return list[n - 1].value;
			int lo = 0, hi = n - 1;
			while (hi - lo > 1) {
				int mid = (lo + hi) / 2;
				if (list[mid].time <= time) lo = mid; else hi = mid;
			}
			Keyframe a = list[lo], b = list[hi];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, 0), new Keyframe(timeEnd, valueEnd, 0, 0));
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float t = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, t, t), new Keyframe(timeEnd, valueEnd, t, t));
		}
	}

	public struct GradientColorKey {
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	public struct GradientAlphaKey {
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public class Gradient {
		GradientColorKey[] ck = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		/// <summary>
		/// Unlike Unity's Gradient, there is no alphaKeys setter or SetKeys here, so alpha always
		/// evaluates to 1, and no mode, so colours always blend.
		/// </summary>
		GradientAlphaKey[] ak = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys { get => (GradientColorKey[])ck.Clone(); set => ck = Sorted(value, k => k.time); }

		static T[] Sorted<T>(T[] a, Func<T, float> time) {
			var l = new List<T>(a ?? new T[0]);
			l.Sort((p, q) => time(p).CompareTo(time(q)));
			return l.ToArray();
		}

		// Linear blend between neighbouring keys, holding the end keys outside their range.
		public Color Evaluate(float time) {
			Color c = Color.white;
			if (ck.Length > 0) {
				int i = 0;
				while (i < ck.Length && ck[i].time < time) i++;
				if (i == 0) c = ck[0].color;
				else if (i == ck.Length) c = ck[i - 1].color;
				else c = Color.Lerp(ck[i - 1].color, ck[i].color, (time - ck[i - 1].time) / (ck[i].time - ck[i - 1].time));
			}
			float a = 1f;
			if (ak.Length > 0) {
				int i = 0;
				while (i < ak.Length && ak[i].time < time) i++;
				if (i == 0) a = ak[0].alpha;
				else if (i == ak.Length) a = ak[i - 1].alpha;
				else a = Mathf.Lerp(ak[i - 1].alpha, ak[i].alpha, (time - ak[i - 1].time) / (ak[i].time - ak[i - 1].time));
			}
			c.a = a;
			return c;
		}
	}
}
