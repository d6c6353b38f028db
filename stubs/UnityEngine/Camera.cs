// Stand-in for UnityEngine.Camera, Renderer, Material and Shader. Nothing is drawn: Camera.Render runs the
// scripting side of a render (Camera.current and OnWillRenderObject) and cameras keep their command buffers.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	/// <summary>
	/// A camera; keeps the command buffers attached to it per camera event.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		readonly List<KeyValuePair<CameraEvent, CommandBuffer>> commandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();

		/// <summary>
		/// The first enabled camera, on an active GameObject, tagged "MainCamera"; null if none.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The camera being rendered, during Render; null otherwise.
		/// </summary>
		public static Camera current { get; private set; }

		public int commandBufferCount
		{
			get { return this.commandBuffers.Count; }
		}

		public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
		{
			this.commandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
		}

		/// <summary>
		/// Removes the buffer where it was added for that event.
		/// </summary>
		public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer)
		{
			this.commandBuffers.RemoveAll(pair => pair.Key == evt && pair.Value == buffer);
		}

		public CommandBuffer[] GetCommandBuffers(CameraEvent evt)
		{
			return this.commandBuffers.FindAll(pair => pair.Key == evt).ConvertAll(pair => pair.Value).ToArray();
		}

		/// <summary>
		/// Renders the camera by hand: with Camera.current set to it, every enabled Renderer on an active
		/// GameObject gets the OnWillRenderObject message on its GameObject.
		/// </summary>
		public void Render()
		{
			var previous = current;
			current = this;
			try
			{
				foreach (var renderer in FindObjectsOfType<Renderer>())
				{
					if (renderer && renderer.enabled)
					{
						renderer.gameObject.SendMessage("OnWillRenderObject", null, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			finally
			{
				current = previous;
			}
		}
	}

	/// <summary>
	/// Makes an object visible to cameras.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// A shader program, known by name.
	/// </summary>
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

		/// <summary>
		/// Caps the level of detail of all shaders.
		/// </summary>
		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		/// <summary>
		/// The id of a shader property name: the same for the same name for the whole run.
		/// </summary>
		public static int PropertyToID(string name)
		{
			lock (propertyIds)
			{
				if (!propertyIds.TryGetValue(name, out int id))
				{
					id = propertyIds.Count + 1;
					propertyIds[name] = id;
				}
				return id;
			}
		}
	}

	/// <summary>
	/// A shader with its property values.
	/// </summary>
	public class Material : Object
	{
		public Material(Shader shader)
		{
		}
	}
}
