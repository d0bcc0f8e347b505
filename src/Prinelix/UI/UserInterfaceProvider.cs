/*
 * The abstract provider lets the assigner take any source of a UserInterface. The plain provider
 * returns its serialized one, which may be null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public abstract class UserInterfaceProviderBase : MonoBehaviour
    {
        public abstract UserInterface GetUserInterface();
    }

	public class UserInterfaceProvider : UserInterfaceProviderBase
    {
        [SerializeField]
        private UserInterface m_userInterface;

        public override UserInterface GetUserInterface()
        {
            return m_userInterface;
        }
    }
}
