// Stand-in for UnityEngine.AnimationCurve and Keyframe: a curve through keys, evaluated with cubic Hermite
// interpolation by the keys' tangents, and held at the first and last values outside the keys.
using System;

namespace UnityEngine
{
	/// <summary>
	/// One key of an AnimationCurve.
	/// </summary>
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		/// <summary>
		/// A key with flat tangents.
		/// </summary>
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			this.inTangent = 0f;
			this.outTangent = 0f;
		}
	}

	/// <summary>
	/// A curve of keys over time.
	/// </summary>
	[Serializable]
	public sealed class AnimationCurve
	{
		Keyframe[] sortedKeys;

		/// <summary>
		/// A curve through the keys, kept in time order.
		/// </summary>
		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// A copy of the keys in time order.
		/// </summary>
		public Keyframe[] keys
		{
			get { return (Keyframe[])this.sortedKeys.Clone(); }
			set
			{
				var copy = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				// A stable sort keeps keys with equal times in the given order.
				var indices = new int[copy.Length];
				for (int i = 0; i < indices.Length; i++)
				{
					indices[i] = i;
				}
				Array.Sort(indices, (a, b) => copy[a].time != copy[b].time ? copy[a].time.CompareTo(copy[b].time) : a.CompareTo(b));
				this.sortedKeys = Array.ConvertAll(indices, i => copy[i]);
			}
		}

		public int length
		{
			get { return this.sortedKeys.Length; }
		}

		/// <summary>
		/// The curve's value at the time; 0 without keys.
		/// </summary>
		public float Evaluate(float time)
		{
			var k = this.sortedKeys;
			if (k.Length == 0)
			{
				return 0f;
			}
			if (time <= k[0].time)
			{
				return k[0].value;
			}
			if (time >= k[k.Length - 1].time)
			{
				return k[k.Length - 1].value;
			}
			int i = 1;
			while (k[i].time < time)
			{
				i++;
			}
			Keyframe a = k[i - 1];
			Keyframe b = k[i];
			float dt = b.time - a.time;
			float t = (time - a.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value
				+ (t3 - 2f * t2 + t) * dt * a.outTangent
				+ (-2f * t3 + 3f * t2) * b.value
				+ (t3 - t2) * dt * b.inTangent;
		}
	}
}
