/*
 * A component that holds only a static list of device model strings and defines no behaviour.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/General/Fix Kindle Fire Orientation")]
public class FixKindleFireOrientation : MonoBehaviour
{
  static string[] kindleModels =
  {
        "Amazon KFTT",
        "Amazon KFJWI",
        "Amazon KFJWA",
        "Amazon KFAPWA",
        "Amazon KFAPWI",
        "Amazon KFTHWA",
        "Amazon KFTHWI",
        "Amazon KFSOWI"
    };
}
