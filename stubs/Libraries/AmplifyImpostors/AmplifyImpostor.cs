// Stand-in for AmplifyImpostors.AmplifyImpostor (Amplify Impostors asset): the impostor baking component; src only names the type.
using UnityEngine;

namespace AmplifyImpostors
{
    /// <summary>
    /// Bakes an object into an impostor; nothing is baked here.
    /// </summary>
    public class AmplifyImpostor : MonoBehaviour
    {
    }
}
