/*
 * Skinning skills per animal, numbered implicitly from 0 in declaration order.
 */
namespace Prinelix
{
	public enum SkillType
	{
		SkinningCrab,
		SkinningBird,
		SkinningBoar,
		SkinningSnake,
		SkinningShark,
	}
}
