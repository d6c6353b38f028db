// Stand-in for the engine's image and font assets: Texture2D, Sprite, Rect and Font hold nothing, as nothing reads
// their sizes, pixels or glyphs. A host makes blank art with Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), pivot).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A rectangle by position and size.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	/// <summary>
	/// An image of the given size.
	/// </summary>
	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	/// <summary>
	/// A part of a texture drawn in 2D and UI.
	/// </summary>
	public sealed class Sprite : Object
	{
		Sprite()
		{
		}

		/// <summary>
		/// A sprite showing the rectangle of the texture; nothing of them is kept.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	/// <summary>
	/// A font asset.
	/// </summary>
	public sealed class Font : Object
	{
	}
}
