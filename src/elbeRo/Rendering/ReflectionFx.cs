// Stand-in for the engine's reflection rendering: drawing the reflections is the renderer's work,
// which is not rebuilt here. It keeps the reflective objects for that renderer and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Rendering
{
	/// <summary>
	/// Camera effect that keeps the reflective objects the renderer draws as reflections.
	/// Reflective objects add themselves while enabled.
	/// </summary>
	[AddComponentMenu("evdaTia/Rendering/ReflectionFx")]
	public class ReflectionFx : MonoBehaviour
	{
		/// <summary>
		/// The reflective objects, each once.
		/// </summary>
		private readonly List<Transform> reflectiveObjects = new List<Transform>();

		/// <summary>
		/// Gets the reflective objects.
		/// </summary>
		public IList<Transform> ReflectiveObjects
		{
			get { return this.reflectiveObjects.AsReadOnly(); }
		}

		/// <summary>
		/// Adds a reflective object; adding it again has no effect.
		/// </summary>
		public void AddReflectiveObject(Transform t)
		{
			if (t && !this.reflectiveObjects.Contains(t))
			{
				this.reflectiveObjects.Add(t);
			}
		}

		/// <summary>
		/// Removes a reflective object.
		/// </summary>
		public void RemoveReflectiveObject(Transform t)
		{
			this.reflectiveObjects.Remove(t);
		}
	}
}
