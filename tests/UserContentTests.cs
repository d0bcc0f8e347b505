using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class UserContentTests : EngineTest
	{
		[Fact]
		public void MissingBundleFailsOnEveryRequestAndWorkshopRequestCompletesWithoutServer()
		{
			// The boot scene's managers: asset bundles and Steam (signed in, no workshop server).
			new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
			new GameObject("Steam").AddComponent(typeof(SteamWorkshop).Assembly.GetType("SteamManager"));
			var workshop = new GameObject("SteamWorkshop").AddComponent<SteamWorkshop>();
			int requests = 0, exceptions = 0;
			Application.LogCallback countRequests = (message, trace, type) =>
			{
				requests += message.Contains("Requesting UGC") ? 1 : 0;
				exceptions += type == LogType.Exception ? 1 : 0;
			};
			Application.logMessageReceived += countRequests;
			try
			{
				int completed = 0, failed = 0;
				AssetBundleManager.Instance.LoadAssetAsync<GameObject>("Intro_Assets", "scenes/introscene.unity3d", prefab => completed++, () => failed++);
				bool contentLoaded = false;
				workshop.LoadedUserContent += args => contentLoaded = true;
				workshop.RequestUserContent();
				Engine.Run(5);

				Assert.Equal(0, completed);
				Assert.Equal(1, failed);
				Assert.Null(AssetBundleManager.Instance.GetAssetBundle("scenes/introscene.unity3d"));

				// A second and a third request of the missing bundle fail the same way.
				AssetBundleManager.Instance.LoadAssetAsync<GameObject>("Intro_Assets", "scenes/introscene.unity3d", prefab => completed++, () => failed++);
				AssetBundleManager.Instance.LoadAssetAsync<GameObject>("Intro_Objects", "scenes/introscene.unity3d", prefab => completed++, () => failed++);
				Engine.Run(5);
				Assert.Equal(3, failed);
				Assert.Equal(0, exceptions);

				// The query failed, so no list came and the next request asks again.
				Assert.False(contentLoaded);
				workshop.RequestUserContent();
				Assert.Equal(2, requests);
			}
			finally
			{
				Application.logMessageReceived -= countRequests;
			}
		}
	}
}
