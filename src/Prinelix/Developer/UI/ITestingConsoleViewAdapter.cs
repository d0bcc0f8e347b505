/*
 * View adapter for a testing console with fly-mode and create-prefab buttons, a UPrefabListElement
 * prefab, and a container GameObject for prefab list entries.
 */
namespace Prinelix.Developer.UI
{
	public interface ITestingConsoleViewAdapter : Prinelix.UI.IViewAdapter
	{
		Prinelix.UI.ILabelButtonViewAdapter FlyModeButton { get; }
		Prinelix.UI.ILabelButtonViewAdapter CreatePrefabButton { get; }
		UPrefabListElement PrefabListElementPrefab { get; }
		UnityEngine.GameObject PrefabListContainer { get; }
	}
}
