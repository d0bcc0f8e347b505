/*
 * Skill categories, with Crafting as implicit value 0 and therefore the default.
 */
namespace Prinelix
{
	public enum SkillCategoryType
	{
		Crafting,
		Farming,
		FireLighting,
		Skinning,
	}
}
