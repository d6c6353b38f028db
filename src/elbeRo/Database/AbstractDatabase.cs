using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// Lookup of the assets in a database, independent of the item type, used by <see cref="Data"/>.
	/// </summary>
	internal interface IDatabase
	{
		/// <summary>
		/// Returns the item with the given id or null.
		/// </summary>
		object FindItem(string id);
	}

	/// <summary>
	/// An asset holding a list of id assets. It registers itself with <see cref="Data"/> when it
	/// is enabled (loaded or created) and unregisters when it is disabled.
	/// </summary>
	/// <typeparam name="T">The item type.</typeparam>
	public abstract class AbstractDatabase<T> : ScriptableObject, IDatabase
		where T : ScriptableObject, IIdAsset
	{
		#region Exposed

		/// <summary>
		/// The items.
		/// </summary>
		[SerializeField]
		private List<T> items = new List<T>();

		#endregion

		#region Properties

		/// <summary>
		/// Gets the items of this database (the list itself, so it can be filled).
		/// </summary>
		public List<T> Items
		{
			get { return this.items; }
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Returns the items of the registered database, or an empty array when none is loaded.
		/// </summary>
		public static T[] GetArrayOfItems()
		{
			AbstractDatabase<T> database;
			return Data.TryGetDatabase(out database) ? database.items.ToArray() : new T[0];
		}

		#endregion

		#region Methods

		/// <summary>
		/// Registers the database with <see cref="Data"/>.
		/// </summary>
		protected virtual void OnEnable()
		{
			Data.RegisterDatabase(this);
		}

		/// <summary>
		/// Unregisters the database from <see cref="Data"/>.
		/// </summary>
		protected virtual void OnDisable()
		{
			Data.UnregisterDatabase(this);
		}

		/// <summary>
		/// Returns the first item with the given id; null entries and destroyed assets are skipped.
		/// </summary>
		object IDatabase.FindItem(string id)
		{
			foreach (var item in this.items)
			{
				if (item && item.Id == id)
				{
					return item;
				}
			}

			return null;
		}

		#endregion
	}
}
