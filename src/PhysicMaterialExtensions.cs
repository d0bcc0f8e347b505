using System;

/// <summary>
/// Reads a surface kind from a physic material's name (the enum member's name, case ignored, with
/// anything after a space such as " (Instance)" left out) and the projectile response it gives.
/// </summary>
public static class PhysicMaterialExtensions
{
    public static PhysicMaterial GetPhysicMaterialType(this string materialName)
    {
        PhysicMaterial material;
        if (string.IsNullOrEmpty(materialName) || !Enum.TryParse(materialName.Split(' ')[0], true, out material))
        {
            return PhysicMaterial.NONE;
        }
        return material;
    }

    /// <summary>
    /// Wood and flesh hold a projectile, rock and metal break it, breaking flesh breaks it and takes
    /// the damage; leaves, feathers and unknown surfaces let it through.
    /// </summary>
    public static PhysicMaterialPenetration GetPenetration(this string materialName)
    {
        switch (materialName.GetPhysicMaterialType())
        {
            case PhysicMaterial.WOOD:
            case PhysicMaterial.FLESH:
                return PhysicMaterialPenetration.STICK;
            case PhysicMaterial.ROCK:
            case PhysicMaterial.METAL:
                return PhysicMaterialPenetration.BREAK;
            case PhysicMaterial.FLESH_BREAK:
                return PhysicMaterialPenetration.BREAK_DAMAGE;
            default:
                return PhysicMaterialPenetration.THROUGH;
        }
    }
}
