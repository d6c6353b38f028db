// Stand-in for UnityEngine.Rendering (command buffers and their identifiers) and the texture enums the
// rendering code names. Nothing is drawn: a CommandBuffer only records its commands.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Formats of render textures (values as in the engine).
	/// </summary>
	public enum RenderTextureFormat
	{
		RGB565 = 4,
		Default = 7
	}

	/// <summary>
	/// Texture filtering (values as in the engine).
	/// </summary>
	public enum FilterMode
	{
		Bilinear = 1
	}
}

namespace UnityEngine.Rendering
{
	/// <summary>
	/// Render targets the engine provides (values as in the engine).
	/// </summary>
	public enum BuiltinRenderTextureType
	{
		CurrentActive = 1
	}

	/// <summary>
	/// Points in a camera's rendering where command buffers run (values as in the engine).
	/// </summary>
	public enum CameraEvent
	{
		AfterSkybox = 15
	}

	/// <summary>
	/// Names a render target: a built-in one or a temporary one by property id.
	/// </summary>
	public struct RenderTargetIdentifier
	{
		readonly string description;

		RenderTargetIdentifier(string description)
		{
			this.description = description;
		}

		public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type)
		{
			return new RenderTargetIdentifier(type.ToString());
		}

		public static implicit operator RenderTargetIdentifier(int nameID)
		{
			return new RenderTargetIdentifier("#" + nameID);
		}

		public override string ToString()
		{
			return this.description;
		}
	}

	/// <summary>
	/// A list of rendering commands for a camera to run.
	/// </summary>
	public class CommandBuffer
	{
		readonly List<string> commands = new List<string>();

		public string name { get; set; } = "";

		/// <summary>
		/// Not engine API: the recorded commands, one line each, such as "Blit CurrentActive #1".
		/// </summary>
		public IList<string> Commands
		{
			get { return this.commands.AsReadOnly(); }
		}

		/// <summary>
		/// A temporary texture; width and height of -1 mean the camera's pixel size.
		/// </summary>
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format)
		{
			this.commands.Add(string.Format("GetTemporaryRT #{0} {1}x{2} depth {3} {4} {5}", nameID, width, height, depthBuffer, filter, format));
		}

		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest)
		{
			this.commands.Add("Blit " + source + " " + dest);
		}

		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat)
		{
			this.commands.Add("Blit " + source + " " + dest + " with " + (mat ? mat.name : "no material"));
		}

		public void SetGlobalTexture(string name, RenderTargetIdentifier value)
		{
			this.commands.Add("SetGlobalTexture " + name + " " + value);
		}
	}
}
