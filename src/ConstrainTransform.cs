using UnityEngine;

/// <summary>
/// Removes the component's own writes only; anything that moves the object is undone each frame by
/// LateUpdate.
/// </summary>
[AddComponentMenu("ELBERO/General/ConstrainTransform")]
public class ConstrainTransform : CachedMonoBehaviour
{
  /// <summary>
  /// Values start at bit 1, so bit 0 is never used; None (0) leaves every axis free.
  /// </summary>
  [System.Flags]
  public enum TransformConstraints
  {
    None = 0,

    /// <summary>
    /// Lock the position along the x axis
    /// </summary>
    FreezePositionX = (1 << 1),

    /// <summary>
    /// Lock the position along the y axis
    /// </summary>
    FreezePositionY = (1 << 2),

    /// <summary>
    /// Lock the position along the z axis
    /// </summary>
    FreezePositionZ = (1 << 3),

    /// <summary>
    /// Lock the rotation around the x axis
    /// </summary>
    FreezeRotationX = (1 << 4),

    /// <summary>
    /// Lock the rotation around the y axis
    /// </summary>
    FreezeRotationY = (1 << 5),

    /// <summary>
    /// Lock the rotation around the z axis
    /// </summary>
    FreezeRotationZ = (1 << 6),

    /// <summary>
    /// Lock the scale along the x axis
    /// </summary>
    FreezeScaleX = (1 << 7),

    /// <summary>
    /// Lock the scale along the y axis
    /// </summary>
    FreezeScaleY = (1 << 8),

    /// <summary>
    /// Lock the scale along the z axis
    /// </summary>
    FreezeScaleZ = (1 << 9),
  }

  [EnumFlagMask]
  [SerializeField()]
  TransformConstraints constraints = TransformConstraints.None;

  /// <summary>
  /// Captured once in Awake: position and rotation in world space, scale in local space. Later
  /// changes are not picked up.
  /// </summary>
  Vector3 initialPosition;
  Quaternion initialRotation;
  Vector3 initialScale;


  protected override void Awake()
  {
    base.Awake();

    initialPosition = cachedTransform.position;
    initialRotation = cachedTransform.rotation;
    initialScale = cachedTransform.localScale;
  }

  /// <summary>
  /// LateUpdate runs after every Update, so moves made in Update this frame are undone before
  /// rendering.
  /// </summary>
  void LateUpdate()
  {
    Vector3 position = cachedTransform.position;
    // eulerAngles returns each angle in 0 to 360 and may give a different but equivalent triple
    // than the one last assigned.
    Vector3 rotation = cachedTransform.rotation.eulerAngles;
    Vector3 scale = cachedTransform.localScale;

    // A property is written back only if at least one of its axes is frozen.
    bool shouldSetPosition = false;
    bool shouldSetScale = false;
    bool shouldSetRotation = false;

    if ((constraints & TransformConstraints.FreezePositionX) == TransformConstraints.FreezePositionX)
    {
      position.x = initialPosition.x;
      shouldSetPosition = true;
    }
    if ((constraints & TransformConstraints.FreezePositionY) == TransformConstraints.FreezePositionY)
    {
      position.y = initialPosition.y;
      shouldSetPosition = true;
    }

    if ((constraints & TransformConstraints.FreezePositionZ) == TransformConstraints.FreezePositionZ)
    {
      position.z = initialPosition.z;
      shouldSetPosition = true;
    }

    if ((constraints & TransformConstraints.FreezeScaleX) == TransformConstraints.FreezeScaleX)
    {
      scale.x = initialScale.x;
      shouldSetScale = true;
    }
    if ((constraints & TransformConstraints.FreezeScaleY) == TransformConstraints.FreezeScaleY)
    {
      scale.y = initialScale.y;
      shouldSetScale = true;
    }

    if ((constraints & TransformConstraints.FreezeScaleZ) == TransformConstraints.FreezeScaleZ)
    {
      scale.z = initialScale.z;
      shouldSetScale = true;
    }

    if ((constraints & TransformConstraints.FreezeRotationX) == TransformConstraints.FreezeRotationX)
    {
      rotation.x = initialRotation.eulerAngles.x;
      shouldSetRotation = true;
    }
    if ((constraints & TransformConstraints.FreezeRotationY) == TransformConstraints.FreezeRotationY)
    {
      rotation.y = initialRotation.eulerAngles.y;
      shouldSetRotation = true;
    }

    if ((constraints & TransformConstraints.FreezeRotationZ) == TransformConstraints.FreezeRotationZ)
    {
      rotation.z = initialRotation.eulerAngles.z;
      shouldSetRotation = true;
    }

    if (shouldSetPosition)
    {
      cachedTransform.position = position;
    }

    if (shouldSetRotation)
    {
      cachedTransform.rotation = Quaternion.Euler(rotation);
    }

    if (shouldSetScale)
    {
      cachedTransform.localScale = scale;
    }
  }
}
