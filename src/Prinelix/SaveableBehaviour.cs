using UnityEngine;
using Prinelix.Serialization.Json;

namespace Prinelix
{
	/// <summary>
	/// This base class is a MonoBehaviour that implements the ISaveable interface.
	/// </summary>
	public abstract class SaveableBehaviour : MonoBehaviour, ISaveable
	{
		/// <summary>
		/// Returns the state that Load later restores on the same component.
		/// </summary>
		public abstract JObject Save();

		public abstract void Load(JObject data);
	}
}
