/*
 * Prepares a sky for a single fixed time. It builds the sky texture and material from an
 * Atmosphere prefab, publishes the sun's shader globals, computes the lookup for _normalizedTime
 * once, and sets the water colour and visibility to match. The texture is bound every frame, and
 * the objects created here are destroyed along with this component.
 */
using UnityEngine;
using Prinelix;
using Prinelix.Utilities;

public class IntroAtmo : MonoBehaviour
{
    [SerializeField]
    private Atmosphere _atmospherePrefab;
    [SerializeField]
    private float _normalizedTime; 
    [SerializeField]
    private Light _sun;
    [SerializeField]
    private RenderTexture _rt;
    private Material _mat;
    private Texture3D _inscatter;

    private void Start()
    {
        _rt = _atmospherePrefab.CreateBRDFTexture();
        _mat = _atmospherePrefab.CreateBRDFMaterial();
        _inscatter = Atmosphere.ConvertLookUpTable(_atmospherePrefab.Inscatter);

        // The colour is converted to linear space, and the direction is the negated forward
        // vector, pointing toward the light.
        Shader.SetGlobalColor("_SunColor", _sun.color.linear);
        Shader.SetGlobalFloat("_SunIntensity", _sun.intensity);
        Shader.SetGlobalVector("_SunPosition", _sun.transform.position);
        Shader.SetGlobalVector("_SunDirection", _sun.transform.forward * -1f);

        // The uniforms and the inscatter texture must be on the material before the lookup is
        // computed.
        _atmospherePrefab.SetMaterialUniforms(_mat);

        _mat.SetTexture("_Inscatter", _inscatter);

        _atmospherePrefab.ComputeAtmosphereLookupTexture(_mat, _normalizedTime);

        CetoSettings ceto = FindObjectOfType<CetoSettings>();
        ceto.UpdateWaterVisibility(_normalizedTime);
        ceto.UpdateWaterColor(_sun, _normalizedTime);
    }

    private void Update()
    {
        // Bound every frame, so this texture stays the global _SkyMap even if something else sets
        // it between frames.
        Shader.SetGlobalTexture("_SkyMap", _rt);
    }

    private void OnDestroy()
    {
        BravaNia.Destroy(_mat);
        BravaNia.Destroy(_rt);
        BravaNia.Destroy(_inscatter);
    }
}
