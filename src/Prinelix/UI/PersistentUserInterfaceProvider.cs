namespace Prinelix.UI
{
	/// <summary>
	/// The user interface provider that lives across scene loads; the first player's interface.
	/// A later copy (from a reloaded scene) removes itself.
	/// </summary>
	public class PersistentUserInterfaceProvider : UserInterfaceProvider
	{
		private static PersistentUserInterfaceProvider _instance;

		public static PersistentUserInterfaceProvider Instance
		{
			get { return _instance; }
		}

		private void Awake()
		{
			if (_instance != null && _instance != this)
			{
				Destroy(gameObject);
				return;
			}

			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
