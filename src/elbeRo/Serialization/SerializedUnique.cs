using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	/// <summary>
	/// Base of save data records that carry a unique id, kept across saving and loading.
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class SerializedUnique
	{
		/// <summary>
		/// The unique id, a new GUID for every new record.
		/// </summary>
		[DataMember]
		[SerializeField]
		private string guid = System.Guid.NewGuid().ToString();
	}
}
