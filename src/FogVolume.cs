/*
 * Renders a box of fog. The component creates its own hidden material, builds a box mesh sized by
 * fogVolumeScale, and, each time the object is about to render, pushes light colour, volume size,
 * box bounds and visibility into that material. Fade is set per renderer through a
 * MaterialPropertyBlock. Awake builds everything, so the material and mesh exist before the first
 * render, and ExecuteInEditMode makes this run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FogVolume : MonoBehaviour
{
    /// <summary>The sun.</summary>
    [HeaderAttribute("Lighting")]
    [SerializeField]
    Light Sun;

    [SerializeField]
    private Shader _shader;

    [HideInInspector]
    public Material FogMaterial;

    MeshRenderer _renderer;
    MeshFilter filter;
    Mesh mesh;
    MaterialPropertyBlock _propertyBlock;

    /// <summary>
    /// Box size on x, y and z; Awake rebuilds the mesh when it differs from the size last built.
    /// </summary>
    public Vector3 fogVolumeScale = new Vector3(20f, 20f, 20f); //The actual size of the volume, x, z and y
    public float Visibility = 5f;

    /// <summary>
    /// Size of the mesh last built; the shader bounds in OnWillRenderObject come from this, not
    /// from fogVolumeScale.
    /// </summary>
    private Vector3 currentFogVolume = Vector3.one;

    public float GetVisibility()
    {
        return Visibility;
    }

    void CreateMaterial()
    {
        FogMaterial = new Material(_shader);
        FogMaterial.name = "Fog Material";
        // HideAndDontSave keeps this runtime material out of the hierarchy and out of saved
        // scenes.
        FogMaterial.hideFlags = HideFlags.HideAndDontSave;
    }

    public void SetFade(float value)
    {
        // Reading the block first keeps any other overrides already on the renderer; the fade
        // value is clamped to 0..1.
        _renderer.GetPropertyBlock(_propertyBlock);
        _propertyBlock.SetFloat("_Fade", Mathf.Clamp01(value));
        _renderer.SetPropertyBlock(_propertyBlock);
    }

    void Awake()
    {
        CreateMaterial();
        _propertyBlock = new MaterialPropertyBlock();
        _renderer = GetComponent<MeshRenderer>();
        _renderer.sharedMaterial = FogMaterial;
        SetFade(1f);

        filter = gameObject.GetComponent<MeshFilter>();
        // Without a MeshFilter, the current transform scale becomes the box size, then the scale
        // is reset to one so it isn't applied twice.
        if (filter == null)
        {
            CreateBoxMesh(transform.localScale);
            transform.localScale = Vector3.one;
        }

        // Rebuilds again if fogVolumeScale differs from the size just used.
        UpdateBoxMesh();
    }

    void Update()
    {    
    }

    void OnWillRenderObject()
    {
        if (Sun)
        {
            // The light colour is premultiplied by intensity; with no Sun, the previous colour
            // stays.
            FogMaterial.SetColor("_LightColor", Sun.color * Sun.intensity);
        }

        FogMaterial.SetVector("VolumeSize", new Vector4(fogVolumeScale.x, fogVolumeScale.y, fogVolumeScale.z, 0));
        var size = currentFogVolume;
        // The bounds are half the built size around the origin; a box of size 20 spans -10 to 10
        // on each axis.
        FogMaterial.SetVector("_BoxMin", size * -0.5f);
        FogMaterial.SetVector("_BoxMax", size * 0.5f);

        FogMaterial.SetFloat("_Visibility", Visibility);
    }

    private void UpdateBoxMesh()
    {
        if (currentFogVolume != fogVolumeScale || filter == null)
        {
            CreateBoxMesh(fogVolumeScale);
        }

        transform.localScale = Vector3.one;
    }

    private void CreateBoxMesh(Vector3 scale)
    {
        currentFogVolume = scale;

        if (filter == null)
        {
            filter = gameObject.AddComponent<MeshFilter>();
        }

        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = gameObject.name;
            filter.sharedMesh = mesh;
        }

        // The same Mesh object is reused across rebuilds and cleared first.
        mesh.Clear();

        float y = scale.y;
        float z = scale.z;
        float x = scale.x;

        Vector3 v0 = new Vector3(-x * .5f, -y * .5f, z * .5f);
        Vector3 v1 = new Vector3(x * .5f, -y * .5f, z * .5f);
        Vector3 v2 = new Vector3(x * .5f, -y * .5f, -z * .5f);
        Vector3 v3 = new Vector3(-x * .5f, -y * .5f, -z * .5f);

        Vector3 v4 = new Vector3(-x * .5f, y * .5f, z * .5f);
        Vector3 v5 = new Vector3(x * .5f, y * .5f, z * .5f);
        Vector3 v6 = new Vector3(x * .5f, y * .5f, -z * .5f);
        Vector3 v7 = new Vector3(-x * .5f, y * .5f, -z * .5f);

        // Four vertices per face, 24 in all, so no two faces share a vertex; v0..v3 are the bottom
        // corners and v4..v7 the top.
        Vector3[] vertices = new Vector3[]
        {
		    v0, v1, v2, v3,
		    v7, v4, v0, v3,
		    v4, v5, v1, v0,
		    v6, v7, v3, v2,
		    v5, v6, v2, v1,
		    v7, v6, v5, v4
        };

        // Two triangles per face, each indexing that face's four vertices.
        int[] triangles = new int[]
        {
		    3, 1, 0,
		    3, 2, 1,	// Bottom	
		    7, 5, 4,
		    7, 6, 5,	// Left
		    11, 9, 8,
		    11, 10, 9,	// Front
		    15, 13, 12,
		    15, 14, 13,	// Back
		    19, 17, 16,
		    19, 18, 17,	// Right
		    23, 21, 20,
		    23, 22, 21,	// Top
        };

        mesh.vertices = vertices;
        mesh.triangles = triangles;

        // Bounds are recalculated so that culling follows the new size.
        mesh.RecalculateBounds();
    }
}
