using System.Collections.Generic;

namespace elbeRo
{
	/// <summary>
	/// Picks items by weight from a normalized roll.
	/// </summary>
	public class WeightedRandomList<T> where T : IHasRandomWeight
	{
		private readonly List<T> items;

		public WeightedRandomList(IEnumerable<T> items)
		{
			this.items = new List<T>(items);
		}

		/// <summary>
		/// Maps a roll in [0, 1] onto the summed weights and returns the item it falls on. Items
		/// without a positive weight are never picked; roll 1 gives the last item with one. Returns
		/// the default value when no item has a positive weight.
		/// </summary>
		public T GetItem(float normalizedRoll)
		{
			float total = 0f;
			foreach (var item in this.items)
			{
				if (item.RandomWeight > 0f)
				{
					total += item.RandomWeight;
				}
			}

			float remaining = normalizedRoll * total;
			T last = default(T);
			foreach (var item in this.items)
			{
				if (item.RandomWeight > 0f)
				{
					last = item;
					if (remaining < item.RandomWeight)
					{
						return item;
					}

					remaining -= item.RandomWeight;
				}
			}

			return last;
		}
	}
}
