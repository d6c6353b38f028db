/*
 * When the component is destroyed, raises OnDestroyed with its GameObject, provided there are
 * subscribers.
 */
using UnityEngine;

public class OnDestroyDelegate : CachedMonoBehaviour
{
  public delegate void Del(GameObject go);

  public event Del OnDestroyed;

  void OnDestroy()
  {
    if (OnDestroyed != null)
    {
      OnDestroyed(gameObject);
    }
  }
}
