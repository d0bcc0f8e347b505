/*
 * In Awake, hands the provider's UserInterface to every Selectable under this object, inactive
 * ones included. A null result leaves them untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public class UserInterfaceAssigner : MonoBehaviour
    {
        [SerializeField]
        private UserInterfaceProviderBase m_userInterfaceProvider;

        private void Awake()
        {
            // The provider is used without a null check, so it must be assigned.
            var userInterface = m_userInterfaceProvider.GetUserInterface();
            if (userInterface == null)
                return;

            var selectables = GetComponentsInChildren<Selectable>(true);
            foreach (var selectable in selectables)
            {
                selectable.SetUserInterface(userInterface);
            }
        }
    }
}
