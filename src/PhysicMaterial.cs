/// <summary>
/// Eight surface material kinds with NONE as 0, plus a second enum of four penetration outcomes
/// from THROUGH to BREAK_DAMAGE.
/// </summary>
public enum PhysicMaterial
{
    NONE,
    LEAVES,
    WOOD,
    ROCK,
    METAL,
    FLESH,
    FLESH_BREAK,
    FEATHERS
}

public enum PhysicMaterialPenetration
{
    THROUGH,
    STICK,
    BREAK,
    BREAK_DAMAGE
}
