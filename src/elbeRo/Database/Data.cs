using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// Global registry of the loaded databases and of assets registered by id.
	/// </summary>
	public static class Data
	{
		#region Fields

		/// <summary>
		/// The registered databases, latest last.
		/// </summary>
		private static readonly List<ScriptableObject> databases = new List<ScriptableObject>();

		/// <summary>
		/// The assets registered directly, by id.
		/// </summary>
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		#endregion

		#region Methods

		/// <summary>
		/// Registers an asset that lives in no database (e.g. a building's settings) so that
		/// <see cref="TryGetAsset{T}"/> finds it by its id.
		/// </summary>
		public static void RegisterAsset<T>(T asset) where T : Object, IIdAsset
		{
			assets[asset.Id] = asset;
		}

		/// <summary>
		/// Finds an asset by id: first among the directly registered assets, then in the
		/// registered databases, latest first. Destroyed assets are not found.
		/// </summary>
		public static bool TryGetAsset<T>(string id, out T asset) where T : Object
		{
			asset = null;
			if (string.IsNullOrEmpty(id))
			{
				return false;
			}

			Object found;
			if (assets.TryGetValue(id, out found))
			{
				asset = found as T;
			}

			for (int i = databases.Count - 1; !asset && i >= 0; i--)
			{
				var database = databases[i] as IDatabase;
				if (databases[i] && database != null)
				{
					asset = database.FindItem(id) as T;
				}
			}

			return asset;
		}

		/// <summary>
		/// Gets the most recently registered database of items of type <typeparamref name="T"/>.
		/// </summary>
		public static bool TryGetDatabase<T>(out AbstractDatabase<T> database)
			where T : ScriptableObject, IIdAsset
		{
			for (int i = databases.Count - 1; i >= 0; i--)
			{
				database = databases[i] as AbstractDatabase<T>;
				if (database)
				{
					return true;
				}
			}

			database = null;
			return false;
		}

		/// <summary>
		/// Registers a database; registering it again moves it to the end.
		/// </summary>
		internal static void RegisterDatabase(ScriptableObject database)
		{
			databases.Remove(database);
			databases.Add(database);
		}

		/// <summary>
		/// Removes a database from the registry.
		/// </summary>
		internal static void UnregisterDatabase(ScriptableObject database)
		{
			databases.Remove(database);
		}

		#endregion
	}
}
