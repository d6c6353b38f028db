/*
 * Registers this object's transform with the ReflectionFx component on the main camera when
 * enabled, and removes it on disable; both steps do nothing if there is no main camera or it lacks
 * that component.
 */
using UnityEngine;

namespace elbeRo.Rendering
{
	[AddComponentMenu("evdaTia/Rendering/ReflectiveObject")]
	public class ReflectiveObject : CachedMonoBehaviour
	{
		protected override void OnEnable() 
		{
			base.OnEnable();

			// Skipped with no main camera, as in OnDisable.
			ReflectionFx reflectionFx = Camera.main ? Camera.main.GetComponent<ReflectionFx>() : null;

			if (reflectionFx)
			{
				reflectionFx.AddReflectiveObject(cachedTransform);
			}
			
		}

		void OnDisable() 
		{
			if (Camera.main && !IsApplicationShuttingDown)
			{
				ReflectionFx reflectionFx = Camera.main.GetComponent<ReflectionFx>();

				if (reflectionFx)
				{
					reflectionFx.RemoveReflectiveObject(cachedTransform);
				}
			}
		}
	};
}
