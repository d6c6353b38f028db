// Stand-in for the engine's image and font assets: Texture2D, Sprite, Rect and Font hold their sizes only; no
// pixels or glyphs. A host makes blank art with Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), pivot).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A rectangle by position and size.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// An image of the given size.
	/// </summary>
	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }

		public int height { get; private set; }
	}

	/// <summary>
	/// A part of a texture drawn in 2D and UI.
	/// </summary>
	public sealed class Sprite : Object
	{
		Sprite()
		{
		}

		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		/// <summary>
		/// A sprite showing the rectangle of the texture; the pivot is not kept.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	/// <summary>
	/// A font asset.
	/// </summary>
	public sealed class Font : Object
	{
	}
}
