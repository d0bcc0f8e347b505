/*
 * Skinning reward sizes plus Rawhide, with Small as implicit value 0.
 */
namespace Prinelix
{
	public enum SkinningRewardType
	{
		Small,
		Medium,
		Large,
		Rawhide,
	}
}
