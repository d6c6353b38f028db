using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// A serializable reference to an asset that stores the asset's id and resolves it through
	/// <see cref="Data"/>, so save data never holds the asset itself.
	/// </summary>
	/// <typeparam name="T">The asset type.</typeparam>
	[Serializable]
	[DataContract]
	public sealed class AssetRef<T> where T : UnityEngine.Object
	{
		#region Fields

		/// <summary>
		/// The asset id.
		/// </summary>
		[DataMember]
		[SerializeField]
		private string id;

		/// <summary>
		/// The resolved asset; not saved.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		private T asset;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a reference to the asset; only an <see cref="IIdAsset"/> can be found again
		/// after the reference is loaded.
		/// </summary>
		public AssetRef(T asset)
		{
			this.asset = asset;
			var idAsset = asset as IIdAsset;
			this.id = idAsset != null ? idAsset.Id : null;
		}

		#endregion

		#region Operators

		public static implicit operator AssetRef<T>(T asset)
		{
			return new AssetRef<T>(asset);
		}

		/// <summary>
		/// Resolves the reference; null for a null reference or an id that is not registered.
		/// </summary>
		public static implicit operator T(AssetRef<T> reference)
		{
			if (reference == null)
			{
				return null;
			}

			if (!reference.asset)
			{
				Data.TryGetAsset(reference.id, out reference.asset);
			}

			return reference.asset;
		}

		#endregion
	}
}
