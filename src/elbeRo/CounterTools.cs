using System;
using System.Collections;
using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Counters that run over time, e.g. credits counting up on screen.
	/// </summary>
	public static class CounterTools
	{
		/// <summary>
		/// After delay seconds, counts from "from" to "to" over duration seconds, calling onValue
		/// each time the shown value changes. The last call is always with "to".
		/// </summary>
		public static global::Coroutine StartCountUpTime(int from, int to, float duration, float delay, Action<int> onValue)
		{
			return global::Coroutine.Create(CountUp(from, to, duration, delay, onValue));
		}

		private static IEnumerator CountUp(int from, int to, float duration, float delay, Action<int> onValue)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}

			int shown = from;
			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				int value = from + (int)((to - from) * (time / duration));
				if (value != shown)
				{
					shown = value;
					onValue(value);
				}

				yield return null;
			}

			onValue(to);
		}
	}
}
