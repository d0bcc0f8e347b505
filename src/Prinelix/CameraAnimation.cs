/*
 * Holds camera animation names as shared compile-time string constants; LANDHIGH maps to
 * Land_High, with an underscore.
 */
namespace Prinelix
{
    public static class CameraAnimation
    {
        public const string ANIMATION_JUMP = "Jump";
        public const string ANIMATION_LAND = "Land";
        public const string ANIMATION_LANDHIGH = "Land_High";
        public const string ANIMATION_VOMIT = "Vomit";
        public const string ANIMATION_TAKEDAMAGE = "TakeDamage";
        public const string ANIMATION_COLLAPSE = "Collapse";
    }
}
