/*
 * Checks that a carcass saves the poses of its ragdoll bones to JSON and restores them on load.
 */
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class RagdollTests : EngineTest
	{
		[Fact]
		public void CarcassKeepsItsPoseThroughSaveAndLoad()
		{
			var carcassObject = new GameObject("Carcass");
			carcassObject.SetActive(false);
			var carcass = carcassObject.AddComponent<InteractiveObject_RAGDOLL>();
			var bones = new RagdollChild[2];
			for (int i = 0; i < bones.Length; i++)
			{
				// Each bone gets a Rigidbody and a RagdollChild and is listed in the carcass's
				// private field while the carcass is inactive.
				var bone = new GameObject("Bone" + i, typeof(Rigidbody));
				bone.transform.SetParent(carcassObject.transform, false);
				bones[i] = bone.AddComponent<RagdollChild>();
			}
			Set(carcass, "_ragdollChildren", bones);
			carcassObject.SetActive(true);

			bones[0].transform.position = new Vector3(1f, 2f, 3f);
			bones[1].transform.rotation = Quaternion.Euler(0f, 90f, 30f);
			// The pose is saved as a string and the bones are reset, so the asserted pose can only
			// come from loading the saved JSON.
			string saved = carcass.SaveRagdoll().ToString();

			bones[0].transform.position = Vector3.zero;
			bones[1].transform.rotation = Quaternion.identity;
			carcass.LoadRagdoll(new JObject(saved));

			Assert.Equal(new Vector3(1f, 2f, 3f), bones[0].transform.position);
			Assert.Equal(Quaternion.Euler(0f, 90f, 30f), bones[1].transform.rotation);
		}
	}
}
