using elbeRo.Attributes;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// A scriptable object with a persistent GUID id.
	/// </summary>
	public class IdAsset : ScriptableObject, IIdAsset
	{
		#region Static Fields

		/// <summary>
		/// The id of no asset; no lookup through <see cref="Data"/> finds it.
		/// </summary>
		public static readonly string InvalidId = string.Empty;

		#endregion

		#region Exposed

		/// <summary>
		/// The identifier. Every new asset gets a fresh GUID; a loaded or copied asset keeps the
		/// serialized one. (Set here and not in OnEnable, which subclasses declare privately.)
		/// </summary>
		[Guid]
		[SerializeField]
		private string id = System.Guid.NewGuid().ToString();

		#endregion

		#region Properties

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public string Id
		{
			get { return this.id; }
		}

		#endregion
	}
}
