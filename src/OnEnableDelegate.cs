/*
 * Forwards Unity's enable and disable callbacks as events that carry the GameObject; OnEnable runs
 * the base class first and then raises OnEnabled.
 */
using UnityEngine;

public class OnEnableDelegate : CachedMonoBehaviour
{
  public delegate void Del(GameObject go);

  public event Del OnEnabled;
  public event Del OnDisabled;

  protected override void OnEnable()
  {
    base.OnEnable();
    if (OnEnabled != null)
    {
      OnEnabled(gameObject);
    }
  }

  void OnDisable()
  {
    if (OnDisabled != null)
    {
      OnDisabled(gameObject);
    }
  }
}
