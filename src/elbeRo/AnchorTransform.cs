using UnityEngine;

namespace elbeRo
{
  /// <summary>
  /// Anchor a transform to another
  /// </summary>
  [ExecuteInEditMode]
  [AddComponentMenu("ELBERO/General/AnchorTransform")]
  public class AnchorTransform : CachedMonoBehaviour
  {
    /// <summary>
    /// The anchor type flags
    /// </summary>
    [System.Flags]
    public enum AnchorType
    {
      /// <summary>
      /// Keep the rotation
      /// </summary>
      Rotation = (1 << 0),
      /// <summary>
      /// Keep the position
      /// </summary>
      Position = (1 << 1),
      /// <summary>
      /// Keep the scale
      /// </summary>
      Scale = (1 << 2),
    };

    /// <summary>
    /// the different update cycle for the anchor
    /// </summary>
    public enum UpdateType
    {
      /// <summary>
      /// Update in Update
      /// </summary>
      Update,
      /// <summary>
      /// Updatein Fixedupdate
      /// </summary>
      FixedUpdate,
      /// <summary>
      /// Update in late update
      /// </summary>
      LateUpdate,
    };

    /// <summary>
    /// The target to anchor this object on
    /// </summary>
    public Transform target;
    /// <summary>
    /// The Anchor flags for this object
    /// </summary>
    [EnumFlagMask]
    public AnchorType linkType;

    /// <summary>
    /// The update cycle for this object
    /// </summary>
    public UpdateType updateType = UpdateType.Update;

    /// <summary>
    /// Edit mode keeps anchoring even while not playing.
    /// </summary>
    protected override void OnEnable()
    {
      base.OnEnable();
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update()
    {
      // Outside play mode, anchoring always happens in Update, whatever updateType says, because
      // the other two cycles check isPlaying.
      if (updateType == UpdateType.Update || !Application.isPlaying)
        UpdateAnchor();
    }

    protected virtual void FixedUpdate()
    {
      if (updateType == UpdateType.FixedUpdate && Application.isPlaying)
        UpdateAnchor();
    }

    protected virtual void LateUpdate()
    {
      if (updateType == UpdateType.LateUpdate && Application.isPlaying)
        UpdateAnchor();
    }

    /// <summary>
    /// The anchoring
    /// </summary>
    protected virtual void UpdateAnchor()
    {
      // Unity's bool conversion also treats a destroyed target as absent.
      if (target)
      {
        if ((linkType & AnchorType.Position) == AnchorType.Position)
        {
          transform.position = target.position;
        }

        if ((linkType & AnchorType.Rotation) == AnchorType.Rotation)
        {
          transform.rotation = target.rotation;
        }

        if ((linkType & AnchorType.Scale) == AnchorType.Scale)
        {
          // World scale is copied into localScale; the sizes match only if this object's parents
          // are unscaled.
          transform.localScale = target.lossyScale;
        }
      }
    }
  }
}
