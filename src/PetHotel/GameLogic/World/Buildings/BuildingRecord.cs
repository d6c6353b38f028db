/*
 * Saved per-building progress: an unlock flag, one record per enclosure and one unlock record per
 * upgrade state in the building's statemachine. The settings supply defaults. A controller set
 * after construction or loading gives access to the live runtime and its statemachine copy, and
 * most lookups fall back to the settings when there is none. The current level is read from which
 * upgrade records are unlocked, an upgrade is gated by the nearest upgrade state before it in the
 * graph, and unlock changes are announced through the event system.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Database;
using elbeRo.Statemachine;
using PetHotel.Events.World;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	[DataContract]
	[Serializable]
	public sealed class BuildingRecord : AbstractStatemachineRecord
	{
		/// <summary>
		/// Enclosure records in creation order; LoadOrCreateEnclosure keeps at most one per
		/// enclosure settings id.
		/// </summary>
		[SerializeField]
		[DataMember]
		private List<EnclosureRecord> enclosures = new List<EnclosureRecord>();

		[SerializeField]
		[DataMember]
		private AssetRef<BuildingSettings> settings;
		[SerializeField]
		[DataMember]
		private bool isUnlocked;

		/// <summary>
		/// One record per settings upgrade state, matched by its GuidHash and rebuilt from scratch
		/// by ResetStates.
		/// </summary>
		[SerializeField]
		[DataMember]
		private List<UpgradeStateRecord> upgradeStates = new List<UpgradeStateRecord>();
		/// <summary>
		/// Runtime link that is not saved; after loading it stays null until assigned, so runtime
		/// lookups fall back to the settings.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		private BuildingController controller;

		public BuildingRecord(BuildingSettings settings) : base(settings)
		{
			// Must be assigned before ResetStates, which reads the upgrade states from Settings.
			this.settings = settings;
			isUnlocked = settings.IsUnlocked;
			// No controller exists yet, so SetCurrentLevel(0) ends up setting the level-0 state on
			// the record itself.
			ResetStates();
		}

		/// <summary>
		/// Callback type used by ForEachEnclosure.
		/// </summary>
		public delegate void EnclosureDelegate(EnclosureRecord enclosure);

		[IgnoreDataMember]
		public bool IsUnlocked
		{
			get { return isUnlocked; }
			set
			{
				// Nothing happens when the value is unchanged, so no event is sent twice for the
				// same state.
				if (isUnlocked != value)
				{
					isUnlocked = value;
					// Locking throws away all upgrade progress and returns to level 0; unlocking
					// keeps the records as they are.
					if (!isUnlocked)
					{
						ResetStates();
					}
					Singleton<EventSystem>.Instance.SendEvent<BuildingUnlockEvent>((e) => e.Building = this);
				}
			}
		}

		[IgnoreDataMember]
		public bool IsDirty
		{
			// True as soon as any one enclosure is dirty.
			get { return FindFirst((e) => e.IsDirty) != null; }
		}

		[IgnoreDataMember]
		public bool IsEmpty
		{
			// True when no enclosure is non-empty, which includes a building with no enclosures at
			// all.
			get { return FindFirst((e) => !e.IsEmpty) == null; }
		}

		[IgnoreDataMember]
		public int NumUpgradeStates
		{
			get { return upgradeStates.Count; }
		}

		[IgnoreDataMember]
		public BuildingController Controller
		{
			get { return controller; }
			set { controller = value; }
		}

		[IgnoreDataMember]
		public AbstractBuilding Building
		{
			get
			{
				// Without a controller there is no scene building, so null is returned.
				if (controller != null)
				{
					return controller.Building;
				}
				else
				{
					return null;
				}
			}
		}

		[IgnoreDataMember]
		public BuildingSettings Settings
		{
			get { return settings; }
		}

		/// <summary>
		/// Try to get an existing enclosure with the given enclosureRecordGuid.
		/// Will return false if no such enclosure exists.
		/// </summary>
		/// <param name="enclosureRecordGuid"></param>
		/// <param name="enclosureRecord"></param>
		/// <returns></returns>
		public bool TryGetEnclosure(string enclosureRecordGuid, out EnclosureRecord enclosureRecord)
		{
			// Guids are compared in list order and the first match wins.
			enclosureRecord = null;
			for (int i = 0; i < enclosures.Count; i++)
			{
				EnclosureRecord e = enclosures[i];
				if (e.Guid.Equals(enclosureRecordGuid))
				{
					enclosureRecord = e;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Load an existing enclosure with the given settings.
		/// If no such enclosure exists, a new enclosure is created.
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		public EnclosureRecord LoadOrCreateEnclosure(EnclosureSettings settings)
		{
			int numEnclosures = enclosures.Count;
			for (int i = 0; i < numEnclosures; i++)
			{
				EnclosureRecord e = enclosures[i];
				// Matching is by enclosure settings id, so calling again with the same settings
				// returns the record made the first time.
				if (e.EnclosureSettingId.Equals(settings.Id))
				{
					return e;
				}
			}
			// The new record is given this building as its owner and is kept in the list, so it is
			// saved with the building.
			var enclosure = new EnclosureRecord(settings, this);
			enclosures.Add(enclosure);
			return enclosure;
		}

		///  <summary>
		///  Find the first enclosure matching the perdicate.
		///  Usage:
		/// 
		///      // return the first enclosures with Id equals 'XXX'
		///      building.BuildingRecord.FindFirst((enclosure) => { return enclosure.Id == "XXX"; });
		///  </summary>
		/// <param name="predicate"></param>
		/// <returns></returns>
		public EnclosureRecord FindFirst(Predicate<EnclosureRecord> predicate)
		{
			for (int i = 0; i < enclosures.Count; i++)
			{
				EnclosureRecord enclosure = enclosures[i];
				if (predicate(enclosure))
				{
					return enclosure;
				}
			}
			return null;
		}

		/// <summary>
		/// find all enclosures in the list that match the given perdicate. The results will be written into the result list.
		/// </summary>
		/// <param name="results"></param>
		/// <param name="predicate"></param>
		public void FindAll(IList<EnclosureRecord> results, Predicate<EnclosureRecord> predicate)
		{
			for (int i = 0; i < enclosures.Count; i++)
			{
				EnclosureRecord enclosure = enclosures[i];
				if (predicate(enclosure))
				{
					// Matches are appended; the caller's list is not cleared first.
					results.Add(enclosure);
				}
			}
		}

		/// <summary>
		/// <para>Interate over all enclosures and call the delegate.</para>
		/// <para>Usage:</para>
		///
		/// <code>
		///     buildingRecord.ForEachEnclosure((enclosure) => {
		///         // do something here
		///     })
		///  </code>
		/// </summary>
		public void ForEachEnclosure(EnclosureDelegate callback)
		{
			int numEnclosures = enclosures.Count;
			var enclosuresArray = new EnclosureRecord[numEnclosures];
			// The callback runs over a snapshot, so enclosures it adds or removes do not change
			// this loop.
			enclosures.CopyTo(enclosuresArray, 0);
			for (int i = 0; i < numEnclosures; i++)
			{
				EnclosureRecord enclosure = enclosuresArray[i];
				callback(enclosure);
			}
		}

		private List<EnclosureRecord> filteredEnclosures = new List<EnclosureRecord>();

		/// <summary>
		/// Loading runs no field initializers, so the scratch list is made here.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			filteredEnclosures = new List<EnclosureRecord>();
		}

		public EnclosureRecord GetNextEnclosure(EnclosureRecord enclosure, bool unlockedOnly)
		{
			// Shared scratch list, refilled on each call, so the neighbour is searched among the
			// current enclosures only.
			filteredEnclosures.Clear();
			filteredEnclosures.AddRange(enclosures);

			if (unlockedOnly)
			{
				// Walks backwards so RemoveAt does not shift entries that have not been checked
				// yet.
				for (int i = filteredEnclosures.Count; --i >= 0;)
				{
					if (!filteredEnclosures[i].IsUnlocked)
					{
						filteredEnclosures.RemoveAt(i);
					}
				}
			}

			int index = filteredEnclosures.IndexOf(enclosure);
			// A locked enclosure filtered out by unlockedOnly, or one not in this building, gives
			// -1 and null.
			if (index != -1)
			{
				index += 1;
				// Index is advanced past the given enclosure and passed through Mod with the
				// filtered count to choose the next entry.
				return filteredEnclosures[index.Mod(filteredEnclosures.Count)];
			}
			else
			{
				return null;
			}
		}

		public EnclosureRecord GetPreviousEnclosure(EnclosureRecord enclosure, bool unlockedOnly)
		{
			filteredEnclosures.Clear();
			filteredEnclosures.AddRange(enclosures);

			if (unlockedOnly)
			{
				for (int i = filteredEnclosures.Count; --i >= 0;)
				{
					if (!filteredEnclosures[i].IsUnlocked)
					{
						filteredEnclosures.RemoveAt(i);
					}
				}
			}

			int index = filteredEnclosures.IndexOf(enclosure);
			if (index != -1)
			{
				index -= 1;
				// Same filtering as GetNextEnclosure, but the index is stepped back by one before
				// Mod.
				return filteredEnclosures[index.Mod(filteredEnclosures.Count)];
			}
			else
			{
				return null;
			}
		}

		public BuildingRuntime GetRuntime()
		{
			// Null when there is no controller, so the callers below must handle a missing
			// runtime.
			return Controller ? Controller.Runtime : null;
		}

		public BuildingStatemachine GetRuntimeStatemachine()
		{
			var runtime = GetRuntime();
			if (runtime)
			{
				return runtime.BuildingStatemachine;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The runtime's copy of the settings; without a live runtime, the settings themselves.
		/// </summary>
		public BuildingSettings GetRuntimeSettings()
		{
			var runtime = GetRuntime();
			if (runtime)
			{
				return runtime.BuildingInstance;
			}
			else
			{
				return Settings;
			}
		}

		public void ResetStates()
		{
			// Starts over from the settings defaults, so any unlock progress is lost.
			upgradeStates.Clear();

			List<UpgradeState> states = Settings.BuildingStatemachine.UpgradeStates;

			int numStates = states.Count;
			for (int i = 0; i < numStates; i++)
			{
				UpgradeState state = states[i];
				var record = new UpgradeStateRecord(state.GuidHash, state.Unlocked);
				upgradeStates.Add(record);
			}

			// Afterwards the building sits at level 0, on the runtime when one exists, otherwise
			// on the record.
			SetCurrentLevel(0, true);
		}

		public bool TryGetUpgradeStateRecord(UpgradeState state, out UpgradeStateRecord upgradeStateRecord)
		{
			return TryGetUpgradeStateRecord(state.GuidHash, out upgradeStateRecord);
		}

		public int GetCurrentLevel()
		{
			List<UpgradeState> states = Settings.BuildingStatemachine.UpgradeStates;
			// Sorts the settings' own list in place by ascending level, then scans down from the
			// highest level. Example: levels 0, 1, 2 with records 0 and 1 unlocked return 1.
			states.Sort((a, b) => { return a.Level.CompareTo(b.Level); });
			for (int i = states.Count; --i >= 0;)
			{
				UpgradeState state = states[i];
				UpgradeStateRecord record;
				if (TryGetUpgradeStateRecord(state.GuidHash, out record))
				{
					if (record.Unlocked)
					{
						return state.Level;
					}
				}
			}
			// Reached when no state has an unlocked record; a state without a record is treated as
			// locked.
			return 0;
		}

		public void SetCurrentLevel(int level, bool useRuntime = true)
		{
			var runtime = GetRuntime();
			// Without a live runtime, the state is taken from the settings and set on the record
			// itself even when useRuntime is true.
			var state = GetUpgradeState(level, useRuntime && runtime);
			// A null state from GetUpgradeState, when no state has that level, is passed on
			// unchanged.
			if (useRuntime && runtime)
			{
				runtime.SetState(state);
			}
			else
			{
				SetState(state);
			}
		}

		public UpgradeState GetUpgradeState(int level, bool useRuntime = true)
		{
			// The runtime statemachine can be missing, and then null is returned even if the
			// settings have that level.
			var statemachine = useRuntime ? GetRuntimeStatemachine() : Settings.BuildingStatemachine;
			if (statemachine)
			{
				List<UpgradeState> states = statemachine.UpgradeStates;
				for (int i = 0; i < states.Count; i++)
				{
					UpgradeState upgradeState = states[i];
					if (level == upgradeState.Level)
					{
						return upgradeState;
					}
				}
			}
			return null;
		}

		public int GetMaxLevel()
		{
			List<UpgradeState> states = Settings.BuildingStatemachine.UpgradeStates;
			// Same in-place sort as GetCurrentLevel. Example: levels 2, 0, 1 become 0, 1, 2 and 2
			// is returned; no states give 0.
			states.Sort((a, b) => { return a.Level.CompareTo(b.Level); });

			return states.Count > 0 ? states[states.Count - 1].Level : 0;
		}

		public bool TryGetUpgradeStateRecord(int stateGuid, out UpgradeStateRecord upgradeStateRecord)
		{
			upgradeStateRecord = null;
			int numStates = upgradeStates.Count;
			for (int i = 0; i < numStates; i++)
			{
				UpgradeStateRecord state = upgradeStates[i];
				// UniqueHash holds the GuidHash that ResetStates copied from the settings state.
				if (state.UniqueHash == stateGuid)
				{
					upgradeStateRecord = state;
					return true;
				}
			}
			return false;
		}

		public override StatemachineController GetController()
		{
			var runtime = Controller ? Controller.Runtime : null;
			// Returns the runtime's copy of the settings, which acts as the statemachine
			// controller, or null without a runtime.
			return runtime != null ? runtime.BuildingInstance : null;
		}

		public void UnlockUpgrade(UpgradeStateRecord stateRecord)
		{
			// No CanBeUpgraded check is made here; callers decide whether the upgrade is allowed.
			stateRecord.Unlocked = true;

			Singleton<EventSystem>.Instance.SendEvent<BuildingUpgradeEvent>((e) =>
			{
				e.Building = this;
				e.Upgrade = stateRecord;
			});
		}

		public bool CanBeUpgraded(UpgradeState upgradeState)
		{
			var runtimeSettings = GetRuntimeSettings();
			if (TryGetUpgradeStateRecord(upgradeState, out UpgradeStateRecord ourState))
			{
				// Walks incoming transitions from this state to the nearest other UpgradeState,
				// using the runtime copy when present. Example: with L0 leading to L1, asking
				// about L1 finds L0, so L1 is allowed once L0 is unlocked and L1 is still locked.
				var parentUpgradeState = (UpgradeState)runtimeSettings.BreadthFirstBottomUp(upgradeState, (s) =>
				{
					return s is UpgradeState && (UpgradeState)s != upgradeState;
				});
				if (parentUpgradeState)
				{
					if (TryGetUpgradeStateRecord(parentUpgradeState, out UpgradeStateRecord parentState))
					{
						return parentState.Unlocked && !ourState.Unlocked;
					}
				}
			}
			// Also false when the state has no record or no upgrade state leads into it, as with
			// the first level.
			return false;
		}

		public bool IsUpgradeUnlocked(UpgradeState upgradeState)
		{
			if (TryGetUpgradeStateRecord(upgradeState, out UpgradeStateRecord targetState))
			{
				return targetState.Unlocked;
			}
			// Without a record the default from the settings decides.
			return upgradeState.Unlocked;
		}
	}
}
