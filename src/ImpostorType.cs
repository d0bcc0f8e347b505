/// <summary>
/// Three impostor layouts: Spherical is 0, Octahedron is 1, HemiOctahedron is 2.
/// </summary>
public enum ImpostorType
{
    Spherical, 
    Octahedron,
    HemiOctahedron
}
