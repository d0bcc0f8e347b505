/*
 * Two folder modes: RelativeToPrefab is 0 and the default, Global is 1.
 */
namespace AmplifyImpostors
{
	public enum FolderMode
	{
		RelativeToPrefab,
		Global,
	}
}
