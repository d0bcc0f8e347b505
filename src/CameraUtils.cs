/*
 * Strips a copied camera of the components listed in the inspector. If the camera has a
 * post-effects layer, it also switches off motion blur and highlighting in that layer's profile.
 */
using Prinelix.PostEffects;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class CameraUtils : MonoBehaviour
{
    [SerializeField] Component[] _components;
   
    public void RemoveComponents()
    {
        // Each listed component is passed to a Destroy call, so the list is expected to hold only
        // components on copies made for off-screen rendering.
        foreach(Component component in _components)
        {
            BravaNia.Destroy(component);
        }

        var layer = GetComponent<PrinelixPfxLayer>();
        if(layer == null)
        {
            return;
        }

        // Override(false) keeps the setting in the profile but forces it off; a profile without
        // the setting is simply skipped.
        if(layer.Profile.TryGetSettings(out MotionBlur motionBlur))
        {
            motionBlur.enabled.Override(false);
        }

        if(layer.Profile.TryGetSettings(out HighlighterSettings highlighter))
        {
            highlighter.enabled.Override(false);
        }
    }
}
