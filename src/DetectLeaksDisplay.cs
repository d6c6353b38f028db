/*
 * A component that holds only a scroll position and defines no behaviour.
 */
using UnityEngine;

public class DetectLeaksDisplay : MonoBehaviour
{
  Vector2 scrollPosition;
}
