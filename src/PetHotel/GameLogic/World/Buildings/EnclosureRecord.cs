using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Missions;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Persisted save state for one enclosure: which settings it belongs to, whether it is
	/// unlocked, which mission's animals stay in it, whether it is dirty, and how full its bowls
	/// are.
	/// </summary>
	[DataContract]
	[Serializable]
	public sealed class EnclosureRecord
	{
		[SerializeField]
		[DataMember]
		private string guid;

		[SerializeField]
		[DataMember]
		private string enclosureSettingId;

		[SerializeField]
		[DataMember]
		private bool isUnlocked;

		/// <summary>
		/// The mission whose animals stay in the enclosure; none while it is empty.
		/// </summary>
		[SerializeField]
		[DataMember]
		private AssetRef<MissionSettings> mission;

		[SerializeField]
		[DataMember]
		private bool isDirty;

		[SerializeField]
		[DataMember]
		private BowlState foodBowlState;

		[SerializeField]
		[DataMember]
		private BowlState waterBowlState;

		[NonSerialized]
		[IgnoreDataMember]
		private EnclosureController controller;

		/// <summary>
		/// A new enclosure gets a fresh guid, starts empty and clean with empty bowls, and is
		/// unlocked when its settings say so.
		/// </summary>
		public EnclosureRecord(EnclosureSettings settings, BuildingRecord building)
		{
			guid = System.Guid.NewGuid().ToString();
			enclosureSettingId = settings.Id;
			isUnlocked = settings.IsUnlocked;
		}

		[IgnoreDataMember]
		public string Guid
		{
			get { return guid; }
		}

		[IgnoreDataMember]
		public string EnclosureSettingId
		{
			get { return enclosureSettingId; }
		}

		[IgnoreDataMember]
		public bool IsUnlocked
		{
			get { return isUnlocked; }
			set { isUnlocked = value; }
		}

		/// <summary>
		/// True while no animal lives in the enclosure.
		/// </summary>
		[IgnoreDataMember]
		public bool IsEmpty
		{
			get { return !Mission; }
		}

		/// <summary>
		/// The accepted mission whose animals live in the enclosure; null while it is empty.
		/// </summary>
		[IgnoreDataMember]
		public MissionSettings Mission
		{
			get { return mission; }
			set { mission = value; }
		}

		/// <summary>
		/// The controller of the enclosure in the scene; not saved, null while none is loaded.
		/// </summary>
		[IgnoreDataMember]
		public EnclosureController Controller
		{
			get { return controller; }
			set { controller = value; }
		}

		[IgnoreDataMember]
		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		[IgnoreDataMember]
		public BowlState FoodBowlState
		{
			get { return foodBowlState; }
			set { foodBowlState = value; }
		}

		[IgnoreDataMember]
		public BowlState WaterBowlState
		{
			get { return waterBowlState; }
			set { waterBowlState = value; }
		}

		/// <summary>
		/// Averages the three needs on a scale of 0 to 4: the food bowl, the water bowl and
		/// cleanliness (4 when clean, 0 when dirty), rounded down.
		/// </summary>
		public int GetAverageSatisfaction()
		{
			int cleanliness = isDirty ? (int)BowlState.Empty : (int)BowlState.Full;
			return ((int)foodBowlState + (int)waterBowlState + cleanliness) / 3;
		}

		public static implicit operator bool(EnclosureRecord record)
		{
			return record != null;
		}
	}
}
