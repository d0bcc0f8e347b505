using System.Collections.Generic;

namespace Prinelix
{
	public static class PlayerCameraExtensions
	{
		/// <summary>
		/// Sets the field of view (degrees) of every player camera in the list.
		/// </summary>
		public static void SetFieldOfView(this IList<PlayerCamera> playerCameras, float fieldOfView)
		{
			for (int i = 0; i < playerCameras.Count; i++)
			{
				playerCameras[i].SetFieldOfView(fieldOfView);
			}
		}

		public static void SetFieldOfView(this PlayerCamera playerCamera, float fieldOfView)
		{
			playerCamera.Camera.fieldOfView = fieldOfView;
		}

		/// <summary>
		/// Back to the field of view of the options (Cameras.DefaultFOV).
		/// </summary>
		public static void ResetFieldOfView(this PlayerCamera playerCamera)
		{
			playerCamera.SetFieldOfView(Cameras.DefaultFOV);
		}
	}
}
