/*
 * Scene component for one enclosure: it holds its bowls, dirt animator, camera point, settings and
 * spawnpoints, and finds its building and interactable objects on Awake. A controller assigned
 * from outside supplies the saved record, from which bowls and interactables are refreshed, and it
 * is unregistered from the building when this component is destroyed. Taps turn into interaction
 * attempts unless they end a drag that moved 10 pixels or more.
 */
using System;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.UI.Menu;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.World.Buildings
{
	[AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Enclosure")]
	public sealed class Enclosure : CachedMonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
	{
		[Header("Bowls")]
		[SerializeField]
		[VerifyNotNull]
		private Bowl foodBowl;
		
		[SerializeField]
		[VerifyNotNull]
		private Bowl waterBowl;

		[Header("Dirt Statemachine")]
		[SerializeField]
		private GameObject dirt;

		[SerializeField]
		[AnimatorState(Target = "dirt")]
		private string dirtState;
		[SerializeField]
		[AnimatorState(Target = "dirt")]
		private string cleanState;

		[SerializeField]
		[AnimatorParameter(AnimatorControllerParameterType.Trigger)]
		private string dirtTrigger;

		[SerializeField]
		[AnimatorParameter(AnimatorControllerParameterType.Trigger)]
		private string cleanTrigger;

		[SerializeField]
		[HideInInspector]
		[VerifyNotNull]
		private Camerapoint enclosureCamera;

		[SerializeField]
		[VerifyNotNull]
		[HideInInspector]
		private EnclosureSettings settings;

		[SerializeField]
		[HideInInspector]
		[VerifyNotEmpty]
		[VerifyContiguous]
		private Spawnpoint[] spawnpoints;

		public Spawnpoint[] Spawnpoints { get { return spawnpoints; } }

		private Collider cachedCollider;

		private AbstractBuilding building;
		public AbstractBuilding Building { get { return building; } }

		private Animator cachedAnimator;

		private InteractableObject[] cachedInteractableObjects;

		public EnclosureController Controller { get; set; }
		/// <summary>
		/// Null until a controller is assigned; UpdateUnlocked needs it to be set.
		/// </summary>
		public EnclosureRecord Record
		{
			get
			{
				if (Controller != null)
				{
					return Controller.Record;
				}
				else
				{
					return null;
				}
			}
		}

		public Camerapoint Camera
		{
			get { return enclosureCamera; }
		}

		public EnclosureSettings Settings { get { return settings; } }
		public Bowl FoodBowl { get { return foodBowl; } }
		public Bowl WaterBowl { get { return waterBowl; } }
		public GameObject Dirt { get { return dirt; } }
		public InteractableObject[] InteractableObjects { get { return cachedInteractableObjects; } }

		public bool IsInteractable
		{
			get
			{
				// Fetched lazily, since this can run before Awake; with no collider the enclosure
				// counts as not interactable.
				if (!cachedCollider)
				{
					cachedCollider = GetComponent<Collider>();
				}
				return cachedCollider && cachedCollider.enabled;
			}
			set
			{
				if (!cachedCollider)
				{
					cachedCollider = GetComponent<Collider>();
				}
				if (cachedCollider)
				{
					cachedCollider.enabled = value;
				}
			}
		}

		/// <summary>
		/// Searched anew on each call and finds active children only.
		/// </summary>
		public IEnclosureDragTarget[] DragTargets { get { return cachedTransform.GetComponentsInChildren<IEnclosureDragTarget>(); } }

		protected override void Awake()
		{
			base.Awake();
			building = GetComponentInParent<AbstractBuilding>();
			cachedAnimator = GetComponent<Animator>();
			// Passing true also collects inactive interactable objects.
			cachedInteractableObjects = GetComponentsInChildren<InteractableObject>(true);
			// Turns the collider on, so taps reach the enclosure from the start.
			IsInteractable = true;
		}

		private void OnDestroy()
		{
			// Lets the building's controller drop this enclosure's controller when the scene
			// object goes away.
			if (Building.Controller)
			{
				Building.Controller.RemoveEnclosure(Controller);
			}
		}

		public void UpdateUnlocked(bool immediately)
		{
			// Both bowls and every interactable object take the same unlock flag from the record.
			FoodBowl.UpdateState(Record.FoodBowlState, Record.IsUnlocked, immediately);
			WaterBowl.UpdateState(Record.WaterBowlState, Record.IsUnlocked, immediately);
			foreach (InteractableObject io in InteractableObjects)
			{
				io.Controller.UpdateUnlocked(immediately);
			}
		}

		public void UpdateDirt(bool isDirty, bool immediately)
		{
			Animator dirtAnimator = dirt ? dirt.GetComponent<Animator>() : null;
			if (!dirtAnimator)
			{
				// Without a dirt object or an animator on it, the call does nothing.
				return;
			}

			if (immediately)
			{
				// Jumps straight to the end state; the triggers below play the animated change
				// instead.
				dirtAnimator.Play(isDirty ? dirtState : cleanState);
			}
			else
			{
				dirtAnimator.SetTrigger(isDirty ? dirtTrigger : cleanTrigger);
			}
		}

		public void EnableInteractableObjects(bool enable)
		{
			foreach (InteractableObject io in cachedInteractableObjects)
			{
				io.IsInteractable = enable;
			}
		}

		public Spawnpoint GetSpawnpointByGuid(string spawnpointGuid)
		{
			return FindFirst((s) => { return s.Guid == spawnpointGuid; });
		}

		public Spawnpoint FindFirst(Predicate<Spawnpoint> predicate)
		{
			// Spawnpoints are checked in array order; null if none match.
			for (int i = 0; i < spawnpoints.Length; i++)
			{
				if (predicate(spawnpoints[i]))
				{
					return spawnpoints[i];
				}
			}
			return null;
		}

		#region IPointerHandler implementation

		private bool isDragging = false;
		private Vector2 dragStart = Vector2.zero;

		public void OnPointerClick(PointerEventData eventData)
		{
			// Taps are ignored while a menu transition is pending.
			if (MenuManager.Instance.IsPendingTransition)
			{
				return;
			}

			// During a drag, only a release within 10 pixels of where it began counts as a tap.
			// Example: a drag from (0,0) to (6,8) has squared distance 100, which is not below
			// 100, so no interaction.
			if (!isDragging || (eventData.position - dragStart).sqrMagnitude < (10 * 10))
			{
				if (Controller)
				{
					Controller.TryInteraction();
				}
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			dragStart = eventData.position;
			isDragging = true;
		}

		public void OnDrag(PointerEventData eventData)
		{

		}

		public void OnEndDrag(PointerEventData eventData)
		{
			// Clearing the flag lets the next plain tap interact without a distance check.
			isDragging = false;
		}
		#endregion
	}
}
