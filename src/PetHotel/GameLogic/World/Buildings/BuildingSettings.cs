/*
 * Per-building configuration asset that also owns the building's statemachine graph: its
 * enclosures, target animal, art, localization keys for name and description, unlock costs, A/B
 * flag, food, treat and purchase items. BuildingRecord reads its defaults and upgrade states from
 * here. The two breadth-first searches walk the statemachine forward along outgoing transitions or
 * backward along incoming ones. Both searches share one visited list, queue and transition buffer,
 * so a predicate must not start another search on the same asset.
 */
using System;
using System.Collections.Generic;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Graphs;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.Platform.IAP;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	public sealed class BuildingSettings : StatemachineController, IIdAsset
	{
		[SerializeField]
		[VerifyContiguous]
		[HideInInspector]
		private List<EnclosureSettings> enclosures;

		[Header("Target Animal")]
		[SerializeField]
		private AnimalType animalType = AnimalType.Dog;

		[Preview(typeof(Sprite))]
		[SerializeField]
		private Sprite image;

		[Preview(typeof(Sprite))]
		[SerializeField]
		private Sprite animalTypeIcon;

		public static readonly string InvalidId = null;
		[SerializeField]
		[HideInInspector]
		[VerifyNotNullOrEmpty]
		private string id = InvalidId;

		[SerializeField]
		[LocalizedString]
		private string buildingName;
		[LocalizedString]
		[SerializeField]
		private string description;
		[SerializeField]
		private bool isUnlocked;
		[SerializeField]
		private bool isUnlockedInPremium;

		[SerializeField]
		[HideIf("isUnlocked", true)]
		private int unlockCosts;
		[SerializeField]
		[HideIf("isUnlocked", true)]
		private int unlockFullCosts;

		[SerializeField]
		[HideIf("isUnlocked", true)]
		private bool useAbTesting;

		[SerializeField]
		private ItemSettings foodItem;

		[SerializeField]
		private ItemSettings treatItem;

		[SerializeField]
		private IAPItemSettings iapItem;

		public AnimalType AnimalType
		{
			get { return animalType; }
		}

		public bool IsUnlocked
		{
			get { return isUnlocked; }
		}

		public List<EnclosureSettings> Enclosures { get { return enclosures; } }
		public int UnlockCosts { get { return unlockCosts; } }
		/// <summary>
		/// Null when the root graph is not a BuildingStatemachine.
		/// </summary>
		public BuildingStatemachine BuildingStatemachine { get { return rootGraph as BuildingStatemachine; } }
		public string Id
		{
			get { return id; }
		}
		public ItemSettings FoodItem
		{
			get { return foodItem; }
		}

		public ItemSettings TreatItem
		{
			get { return treatItem; }
		}

		public Sprite Image
		{
			get { return image; }
		}

		public string BuildingName
		{
			get { return buildingName; }
		}

		public string Description
		{
			get { return description; }
		}

		public Sprite AnimalTypeIcon
		{
			get { return animalTypeIcon; }
		}

		public IAPItemSettings IAPItem
		{
			get { return iapItem; }
		}

		public bool UseAbTesting { get { return useAbTesting; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			// Newly created assets have no list yet, so lookups would otherwise fail.
			if (enclosures == null)
			{
				enclosures = new List<EnclosureSettings>();
			}
		}

		public EnclosureSettings GetEnclosureSettingsById(string enclosureId)
		{
			int numEnclosures = enclosures.Count;
			for (int i = 0; i < numEnclosures; i++)
			{
				EnclosureSettings settings = enclosures[i];
				// Null entries are skipped; the first settings with an equal id wins, and null is
				// returned if none match.
				if (settings && settings.Id == enclosureId)
				{
					return settings;
				}
			}
			return null;
		}

		/// <summary>
		/// Scratch collections reused by both searches to avoid allocating on each call.
		/// </summary>
		List<INode> visited = new List<INode>();
		Queue<INode> queue = new Queue<INode>();
		IList<ITransition> cachedTransitions = new List<ITransition>();
		public INode BreadthFirst(INode startNode, Predicate<INode> predicate)
		{
			visited.Clear();
			queue.Clear();

			queue.Enqueue(startNode);
			// The start node is marked visited at once, so cycles in the graph cannot queue it
			// again.
			visited.Add(startNode);
			while (queue.Count > 0)
			{
				INode node = queue.Dequeue();

				// The start node is tested first, so a predicate it satisfies returns it
				// unchanged.
				if (predicate(node))
				{
					return node;
				}

				cachedTransitions.Clear();
				Statemachine.GetTransitionsFromNode(cachedTransitions, node);
				for (int i = 0; i < cachedTransitions.Count; i++)
				{
					INode destination = cachedTransitions[i].Destination;
					// Each node is queued at most once, so the first match found is one with the
					// fewest transitions from the start.
					if (!visited.Contains(destination))
					{
						queue.Enqueue(destination);
						visited.Add(destination);
					}
				}
			}
			return null;
		}

		public INode BreadthFirstBottomUp(INode startNode, Predicate<INode> predicate)
		{
			visited.Clear();
			queue.Clear();

			queue.Enqueue(startNode);
			visited.Add(startNode);
			while (queue.Count > 0)
			{
				INode node = queue.Dequeue();

				if (predicate(node))
				{
					return node;
				}

				cachedTransitions.Clear();
				Statemachine.GetTransitionsToNode(cachedTransitions, node);
				for (int i = 0; i < cachedTransitions.Count; i++)
				{
					INode source = cachedTransitions[i].Source;
					// Transitions without a source are skipped, so the walk stops at entry edges.
					if (source != null && !visited.Contains(source))
					{
						queue.Enqueue(source);
						visited.Add(source);
					}
				}
			}
			return null;
		}

		public string GetLocalizedName()
		{
			// The stored name is a localization key, turned into text here.
			return Localizer.Get(BuildingName);
		}

		public string GetLocalizedDescription()
		{
			return Localizer.Get(Description);
		}
	}
}
