using elbeRo;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
	/// <summary>
	/// One upgrade level of a building: its costs, name, description and image, and whether it
	/// is unlocked before anything is bought.
	/// </summary>
	public sealed class UpgradeState : SerializedState
	{
		[SerializeField]
		[Guid]
		[VerifyNotNullOrEmpty]
		private string guid;

		[SerializeField]
		private bool unlocked;

		[SerializeField]
		private int level;

		[SerializeField]
		private int costs;

		[SerializeField]
		[LocalizedString]
		private string upgradeName;

		/// <summary>
		/// One reward a line.
		/// </summary>
		[SerializeField]
		[LocalizedString]
		private string upgradeDescription;

		[Preview(typeof(Sprite))]
		[SerializeField]
		private Sprite image;

		/// <summary>
		/// A hash of the guid that stays the same across runs and copies of the state (FNV-1a),
		/// so saved records find their state again.
		/// </summary>
		public int GuidHash
		{
			get
			{
				uint hash = 2166136261;
				foreach (char c in guid ?? string.Empty)
				{
					hash = (hash ^ c) * 16777619;
				}
				return unchecked((int)hash);
			}
		}

		/// <summary>
		/// Whether the level is unlocked by default.
		/// </summary>
		public bool Unlocked
		{
			get { return unlocked; }
		}

		public int Level
		{
			get { return level; }
		}

		public int Costs
		{
			get { return costs; }
		}

		public string UpgradeName
		{
			get { return upgradeName; }
		}

		public string UpgradeDescription
		{
			get { return upgradeDescription; }
		}

		public Sprite Image
		{
			get { return image; }
		}
	}
}
