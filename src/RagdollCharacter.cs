/*
 * Switches a character hierarchy between an animated pose and a physics ragdoll by removing and
 * re-creating its Rigidbody, CharacterJoint and PausableRigidbody components. Awake snapshots each
 * child body and joint into two settings collections, hooks forwarding components onto the child
 * colliders, and then applies the serialized ragdoll state. The IsRagdoll setter reruns
 * UpdateRagdoll. UpdateRagdoll rebuilds bodies first and joints second from those snapshots,
 * toggles collider trigger mode and legacy Animation playback, and refreshes the cached arrays.
 * Pause and Continue act through the PausableRigidbody array that UpdateRagdoll fills, so they
 * reach bodies only in ragdoll mode.
 */
using UnityEngine;
using System.Collections.Generic;

using elbeRo.Attributes;
using elbeRo.Physics;

[AddComponentMenu("ELBERO/Animation/RagdollCharacter")]
public class RagdollCharacter:CachedMonoBehaviour, IPausable
{
	
	#region public variables
	
	/// <summary>
	/// Falls back to this object's own transform in Awake when left unassigned.
	/// </summary>
	public Transform root;
	
	#endregion
	
	#region private variables
	
	/// <summary>
	/// Initial mode, applied at the end of Awake; writing the field directly skips the rebuild that
	/// the IsRagdoll setter triggers.
	/// </summary>
	[SerializeField]
	private bool m_isRagdoll;
	
	/// <summary>
	/// One entry per Rigidbody found in Awake; UpdateRagdoll iterates only these, so bodies added
	/// later are not toggled by it.
	/// </summary>
	private List<RigidbodySettings> rigidbodySettings = new List<RigidbodySettings>();
	/// <summary>
	/// Keyed by the joint's GameObject; each recorded body's object adds at most one entry, so
	/// Dictionary.Add never meets a duplicate key here.
	/// </summary>
	private Dictionary<GameObject, CharacterJointSettings> characterJointSettings = new Dictionary<GameObject, CharacterJointSettings>();
	
	/// <summary>
	/// Snapshot of a joint's configuration and both end objects, enough to rebuild the joint after
	/// UpdateRagdoll destroys it.
	/// </summary>
	private struct CharacterJointSettings
	{
		public Vector3 anchor;
		public Vector3 axis;
		public Vector3 swingAxis;
		public SoftJointLimit lowTwistLimit;
		public SoftJointLimit highTwistLimit;
		public SoftJointLimit swing1Limit;
		public SoftJointLimit swing2Limit;
		public float breakForce;
		public float breakTorque;
		
		public GameObject gameObject;
		public GameObject connectedGameObject;
	}
	
	/// <summary>
	/// Snapshot of a body's physical values and its local pose as found in Awake, reapplied
	/// whenever the Rigidbody is re-created or reused.
	/// </summary>
	private struct RigidbodySettings
	{
		public float mass;
		public GameObject gameObject;
		
		public Vector3 localPosition;
		public Quaternion localRotation;
		
		public float angularDrag;
		public float drag;
	}
	
	#endregion
	
	#region public .ctors
	#endregion
	
	#region public properties
	
	/// <summary>
	/// Applied to every recorded body in Awake and again each time ragdoll mode is entered.
	/// </summary>
	[HideInInspector]
	public RigidbodyConstraints contrains;
	/// <summary>
	/// Assigned to each child collider's sharedMaterial in Awake, even when left null.
	/// </summary>
	public PhysicMaterial physicsMaterial;

    [ExposeProperty]
    public bool IsRagdoll 
    {
		get
		{
			return m_isRagdoll;
		}
		set 
		{		
			m_isRagdoll = value;
			// Runs even when the value is unchanged, reapplying all snapshots.
			UpdateRagdoll();
		}
	}
	
	/// <summary>
	/// Raised with the reporting collider and the other collider, forwarded from the
	/// TriggerDelegate added in Awake; the null check runs per event, so handlers subscribed after
	/// Awake still receive them.
	/// </summary>
	public event System.Action<Collider, Collider> TriggerEnter;
	public event System.Action<Collider, Collider> TriggerStay;
	public event System.Action<Collider, Collider> TriggerExit;

	/// <summary>
	/// Forwarded from the CollisionDelegate on each child collider; unlike the trigger events these
	/// carry only the Collision.
	/// </summary>
	public event elbeRo.Physics.CollisionDelegate.CollisionDel CollisionEnter;
	public event elbeRo.Physics.CollisionDelegate.CollisionDel CollisionStay;
	public event elbeRo.Physics.CollisionDelegate.CollisionDel CollisionExit;

    /// <summary>
    /// Bodies under this object while in ragdoll mode; an empty array otherwise.
    /// </summary>
    public Rigidbody[] rigidbodies { get; private set; }
    /// <summary>
    /// Set by Pause and cleared by Continue; it leaves the ragdoll mode untouched.
    /// </summary>
    public bool IsPaused { get; private set; }

	#endregion
	
	#region public methods
	#endregion
	
	#region MonoBehaviour's methods
	
	protected override void Awake ()
	{
		base.Awake();
		
		// Unity's overloaded bool check also treats a destroyed transform as missing.
		if(!root)
		{
			root = gameObject.transform;
		}
		
		Collider[] colliders = GetComponentsInChildren<Collider>();
		int length = colliders.Length;
		for(int i = 0; i < length; i++)
		{
			Collider collider = colliders[i];				
			collider.sharedMaterial = physicsMaterial;
			// Forwarders are added per collider, so an object with several colliders gets several
			// of each.
			TriggerDelegate triggerDelegate = collider.gameObject.AddComponent<TriggerDelegate>();
			triggerDelegate.TriggerEnter += delegate(Collider thisCollider, Collider otherCollider)
			{
				if(TriggerEnter != null)
				{
					TriggerEnter(thisCollider, otherCollider);
				}
			};
			triggerDelegate.TriggerStay += delegate(Collider thisCollider, Collider otherCollider)
			{	
				if(TriggerStay != null)
				{
					TriggerStay(thisCollider, otherCollider);
				}
			};
			triggerDelegate.TriggerExit += delegate(Collider thisCollider, Collider otherCollider)
			{
				if(TriggerExit != null)
				{
					TriggerExit(thisCollider, otherCollider);
				}
			};

			elbeRo.Physics.CollisionDelegate collisionDelegate = collider.gameObject.AddComponent<elbeRo.Physics.CollisionDelegate>();
			collisionDelegate.CollisionEnter += delegate(UnityEngine.Collision col)
			{
				if(CollisionEnter != null)
				{
					CollisionEnter(col);
				}
			};
			collisionDelegate.CollisionStay += delegate(UnityEngine.Collision col)
			{	
				if(CollisionStay != null)
				{
					CollisionStay(col);
				}
			};
			collisionDelegate.CollisionExit += delegate(UnityEngine.Collision col)
			{
				if(CollisionExit != null)
				{
					CollisionExit(col);
				}
			};
		}
		
		// Snapshots are taken before UpdateRagdoll runs, so a character that starts non-ragdoll
		// still records its authored bodies and joints before they are destroyed.
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		length = rigidbodies.Length;
		for(int i = 0; i < length; i++)
		{
			Rigidbody rigidbody = rigidbodies[i];
			RigidbodySettings settings = new RigidbodySettings()
			{
				mass = rigidbody.mass,
				angularDrag = rigidbody.angularDrag,
				drag = rigidbody.drag,
				localPosition = rigidbody.transform.localPosition,
				localRotation = rigidbody.transform.localRotation,
				gameObject = rigidbody.gameObject
			};

			rigidbody.constraints = contrains;

			rigidbodySettings.Add(settings);

			// Joints are found only by way of bodies, so a joint is recorded only on an object
			// that also has a Rigidbody.
			CharacterJoint characterJoint = rigidbody.GetComponent<CharacterJoint>();
			if(characterJoint)
			{
				CharacterJointSettings characterJointSettings = new CharacterJointSettings()
				{
					gameObject = characterJoint.gameObject,
					connectedGameObject = characterJoint.connectedBody.gameObject,
					anchor = characterJoint.anchor,
					axis = characterJoint.axis,
					swingAxis = characterJoint.swingAxis,
					lowTwistLimit = characterJoint.lowTwistLimit,
					highTwistLimit = characterJoint.highTwistLimit,
					swing1Limit = characterJoint.swing1Limit,
					swing2Limit = characterJoint.swing2Limit,
					breakForce = characterJoint.breakForce,
					breakTorque = characterJoint.breakTorque
				};
				
				this.characterJointSettings.Add(characterJointSettings.gameObject, characterJointSettings);
			}
		}
		
		// Applies the serialized state; with it off, this destroys the bodies and joints just
		// recorded.
		UpdateRagdoll();
	}

    /// <summary>
    /// Returns false without acting when already paused; otherwise sets the flag first, then pauses
    /// each PausableRigidbody cached by the last UpdateRagdoll, of which there are none outside
    /// ragdoll mode.
    /// </summary>
    public virtual bool Pause()
    {
        if(IsPaused) return false;
        IsPaused = true;

        var c = pausableRigidbodies.Length;
        for(int i = 0; i < c; i++) pausableRigidbodies[i].Pause();

        return true;
    }

    /// <summary>
    /// Mirror of Pause: returns false when not paused, resumes the bodies, and clears the flag only
    /// after the loop.
    /// </summary>
    public virtual bool Continue()
    {
        if(!IsPaused) return false;

        var c = pausableRigidbodies.Length;
        for(int i = 0; i < c; i++) pausableRigidbodies[i].Continue();
        IsPaused = false;

        return true;        
    }

    #endregion
	
	#region private and protected members

    /// <summary>
    /// Assigned only by UpdateRagdoll, so it stays null until Awake has run; Pause and Continue
    /// index it directly.
    /// </summary>
    private elbeRo.Physics.PausableRigidbody[] pausableRigidbodies;

	/// <summary>
	/// Switches every recorded body between animated and physical mode; with the ragdoll state on,
	/// the bodies, joints and pausable components that already exist are kept.
	/// </summary>
	private void UpdateRagdoll()
	{
		int c = rigidbodySettings.Count;
		for(int i = 0; i < c; i++)
		{
			RigidbodySettings settings = this.rigidbodySettings[i];

			// The pausable component and the joint are destroyed before the Rigidbody that the
			// joint requires.
			if(!m_isRagdoll)
			{
				Destroy(settings.gameObject.GetComponent<elbeRo.Physics.PausableRigidbody>());
				Destroy(settings.gameObject.GetComponent<CharacterJoint>());
				Destroy(settings.gameObject.GetComponent<Rigidbody>());
			}
			else
			{
				// The world pose is read before the transform is reset to its recorded local pose,
				// then handed back through MovePosition and MoveRotation, so the body is sent to
				// where it stood before the reset.
				Vector3 position = settings.gameObject.transform.position;
				Quaternion rotation = settings.gameObject.transform.rotation;
				// Bodies that still exist (ragdoll already on, or serialized on at Awake) are reused.
				Rigidbody rigidbody = settings.gameObject.GetComponent<Rigidbody>();
				if(!rigidbody)
				{
					rigidbody = settings.gameObject.AddComponent<Rigidbody>();
				}
				rigidbody.mass = settings.mass;
				rigidbody.angularDrag = settings.angularDrag;
				rigidbody.drag = settings.drag;
				
				rigidbody.constraints = contrains;
				
				rigidbody.transform.localPosition = settings.localPosition;
				rigidbody.transform.localRotation = settings.localRotation;
					
				rigidbody.MovePosition(position);
				rigidbody.MoveRotation(rotation);

                if(!settings.gameObject.GetComponent<elbeRo.Physics.PausableRigidbody>())
                {
                    settings.gameObject.AddComponent<elbeRo.Physics.PausableRigidbody>();
                }
            }
			
			// Only the first collider on the body's own object is switched: a trigger while
			// animated, solid while a ragdoll.
			if(settings.gameObject.GetComponent<Collider>())
			{
				settings.gameObject.GetComponent<Collider>().isTrigger = !m_isRagdoll;
			}
		}
		
		// Runs after all bodies are in place, so each connectedBody lookup can find a Rigidbody
		// added above; outside ragdoll mode nothing in this loop applies.
		foreach(KeyValuePair<GameObject, CharacterJointSettings> characterJointSetting in this.characterJointSettings)
		{
			if(m_isRagdoll && !characterJointSetting.Key.GetComponent<CharacterJoint>())
			{				
				var settings = characterJointSetting.Value;
				var characterJoint = settings.gameObject.AddComponent<CharacterJoint>();
				characterJoint.connectedBody = characterJointSetting.Value.connectedGameObject.GetComponent<Rigidbody>();
				characterJoint.anchor = characterJointSetting.Value.anchor;
				characterJoint.axis = characterJointSetting.Value.axis;
				characterJoint.swingAxis = characterJointSetting.Value.swingAxis;
				
				characterJoint.lowTwistLimit = characterJointSetting.Value.lowTwistLimit;
				characterJoint.highTwistLimit = characterJointSetting.Value.highTwistLimit;
				characterJoint.swing1Limit = characterJointSetting.Value.swing1Limit;
				characterJoint.swing2Limit = characterJointSetting.Value.swing2Limit;
				
				characterJoint.breakForce = characterJointSetting.Value.breakForce;
				characterJoint.breakTorque = characterJointSetting.Value.breakTorque;
			}
		}

        // Destroy takes effect at the end of the frame, so after leaving ragdoll mode these arrays
        // are emptied rather than filled with the components just destroyed.
        rigidbodies = m_isRagdoll ? GetComponentsInChildren<Rigidbody>() : new Rigidbody[0];
        pausableRigidbodies = m_isRagdoll ? GetComponentsInChildren<elbeRo.Physics.PausableRigidbody>() : new elbeRo.Physics.PausableRigidbody[0];

		// Legacy Animation on the objects visited by the ForEach helper is stopped when entering
		// ragdoll; on leaving, only components marked playAutomatically are restarted.
		this.cachedTransform.gameObject.ForEach(delegate(GameObject g)
		{
			if(g.GetComponent<Animation>())
			{
				if(m_isRagdoll)
				{
					g.GetComponent<Animation>().Stop();
				}
				else
				{
					if(g.GetComponent<Animation>().playAutomatically)
					{
						g.GetComponent<Animation>().Play();
					}
				}
			}
		});
	}
	
	
	#endregion
}
