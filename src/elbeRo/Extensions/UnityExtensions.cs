using System;
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for engine types.
	/// </summary>
	public static class UnityExtensions
	{
		#region Image

		/// <summary>
		/// Shows the sprite in the image. A missing image is skipped.
		/// </summary>
		public static void ApplySprite(this Image image, Sprite sprite)
		{
			if (image)
			{
				image.sprite = sprite;
			}
		}

		/// <summary>
		/// Shows the sprite in the image, optionally keeping the sprite's aspect ratio and sizing
		/// the image to the sprite. A missing image is skipped.
		/// </summary>
		public static void ApplySprite(this Image image, Sprite sprite, bool preserveAspect, bool setNativeSize)
		{
			if (image)
			{
				image.sprite = sprite;
				image.preserveAspect = preserveAspect;
				if (setNativeSize)
				{
					image.SetNativeSize();
				}
			}
		}

		#endregion

		#region LayoutGroup

		/// <summary>
		/// Returns the active items of type <typeparamref name="T"/> directly under the layout
		/// group to the <see cref="GameObjectPool"/>, which deactivates them. Inactive children
		/// (templates, already returned items) are left alone.
		/// </summary>
		public static void ClearItems<T>(this LayoutGroup group) where T : Component
		{
			foreach (var item in group.GetComponentsInChildren<T>(false))
			{
				if (item.transform.parent == group.transform)
				{
					GameObjectPool.ReturnToPool(item.gameObject);
				}
			}
		}

		#endregion

		#region ParticleSystem

		/// <summary>
		/// Restarts the particle system, children included, so that each call plays it once
		/// from the start. A missing system is skipped.
		/// </summary>
		public static void PlayOneShot(this ParticleSystem particleSystem)
		{
			if (particleSystem)
			{
				particleSystem.Stop(true);
				particleSystem.Play(true);
			}
		}

		#endregion

		#region TimeSpan

		/// <summary>
		/// Formats a time span. Format "D" is the dynamic countdown format, which leaves out the
		/// leading parts that are zero: "1d 02:03:04" from one day on, "02:03:04" from one hour
		/// on, "03:04" below an hour (minutes and seconds always shown, seconds truncated;
		/// a negative span shows as "00:00"). Any other format is passed to
		/// <see cref="TimeSpan.ToString(string)"/>.
		/// </summary>
		public static string ToDynamicTimeString(this TimeSpan time, string format)
		{
			if (format != "D")
			{
				return time.ToString(format);
			}

			if (time < TimeSpan.Zero)
			{
				time = TimeSpan.Zero;
			}

			if (time.Days > 0)
			{
				return string.Format("{0}d {1:00}:{2:00}:{3:00}", time.Days, time.Hours, time.Minutes, time.Seconds);
			}

			if (time.Hours > 0)
			{
				return string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
			}

			return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
		}

		#endregion
	}
}
