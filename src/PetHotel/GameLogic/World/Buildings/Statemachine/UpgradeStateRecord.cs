using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
	/// <summary>
	/// Persisted unlock flag of one upgrade state, found again by the state's guid hash.
	/// </summary>
	[DataContract]
	[Serializable]
	public sealed class UpgradeStateRecord
	{
		[SerializeField]
		[DataMember]
		private int uniqueHash;

		[SerializeField]
		[DataMember]
		private bool unlocked;

		public UpgradeStateRecord(int stateGuidHash, bool unlocked)
		{
			uniqueHash = stateGuidHash;
			this.unlocked = unlocked;
		}

		[IgnoreDataMember]
		public int UniqueHash
		{
			get { return uniqueHash; }
		}

		[IgnoreDataMember]
		public bool Unlocked
		{
			get { return unlocked; }
			set { unlocked = value; }
		}
	}
}
