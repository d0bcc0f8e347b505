/*
 * Reports which SkillType is required.
 */
namespace Prinelix
{
    public interface INeedSkills
    {
        SkillType SkillRequired { get; }
    }
}
