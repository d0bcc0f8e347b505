/*
 * Checks two rendering behaviours on a composed player camera. First, a tree's LOD controller
 * turns on only the renderer whose distance band contains the camera. Second, moving from the LOW
 * to the ULTRA preset and raising an options-applied event switches on motion blur, ambient
 * occlusion, bloom, temporal anti-aliasing and the caustics keyword. The class takes a snapshot of
 * the graphics settings when it is constructed and writes them back in Dispose, so the presets a
 * test sets do not carry over into later tests.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Prinelix.PostEffects;
using Prinelix.Rendering;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class RenderingTests : EngineTest
	{
		/// <summary>
		/// Read when the test instance is built, before the test body changes the preset.
		/// </summary>
		private readonly GraphicsSettings _graphicsSettings = Options.GraphicsSettings;

		public override void Dispose()
		{
			Options.GraphicsSettings = _graphicsSettings;
			base.Dispose();
		}

		/// <summary>
		/// The player camera as its prefab holds it: the post-processing layer with its profile,
		/// ambient occlusion and the post effects manager; beside it the Cameras object, whose post
		/// camera prefab carries the anti-aliasing layer and bloom, and the ocean settings.
		/// </summary>
		private static Camera ComposeCamera(out MotionBlur motionBlur)
		{
			// The components are added to the loaded prefab asset itself, so the post camera that
			// Cameras hands out later is expected to carry the bloom.
			var postPrefab = Resources.Load<Camera>("Prefabs/PostCamera").gameObject;
			postPrefab.AddComponent<PrinelixPfxLayer>();
			postPrefab.AddComponent<SENaturalBloomAndDirtyLens>();
			new GameObject("Cameras").AddComponent<Cameras>();
			new GameObject("Ocean").AddComponent<CetoSettings>();

			var cameraObject = new GameObject("PlayerCamera") { tag = "MainCamera" };
			// The camera object stays inactive until its private fields are set, so its components
			// initialise, on activation, with the profile and camera already in place.
			cameraObject.SetActive(false);
			var camera = cameraObject.AddComponent<Camera>();
			var profile = ScriptableObject.CreateInstance<PrinelixPfxProfile>();
			motionBlur = ScriptableObject.CreateInstance<MotionBlur>();
			// Set writes private fields by name. Motion blur goes into the profile and is also
			// returned through the out parameter, so the test can read its enabled flag directly.
			Set(profile, "_settings", new List<PostProcessEffectSettings> { motionBlur, ScriptableObject.CreateInstance<HighlighterSettings>() });
			Set(cameraObject.AddComponent<PrinelixPfxLayer>(), "_profile", profile);
			cameraObject.AddComponent<SSAOPro>();
			Set(cameraObject.AddComponent<PostEffectsManager>(), "_camera", camera);
			cameraObject.SetActive(true);
			return camera;
		}

		[Fact]
		public void LodFollowsCameraDistanceAndOptionsSwitchEffects()
		{
			new GameObject("LodManager").AddComponent<LodManager>();
			var near = new GameObject("Near").AddComponent<MeshRenderer>();
			var far = new GameObject("Far").AddComponent<MeshRenderer>();
			var tree = new GameObject("Tree");
			tree.SetActive(false);
			// The tree sits at the origin with two bands: the near renderer within 50 units and
			// the far one within 200.
			Set(tree.AddComponent<LodController>(), "_lodGroup", new LodGroup(new List<Lod>
			{
				new Lod { CullingDistance = 50, Renderers = new Renderer[] { near } },
				new Lod { CullingDistance = 200, Renderers = new Renderer[] { far } },
			}));
			tree.SetActive(true);
			Engine.Frame();
			Options.GraphicsSettings = GraphicsPreset.LOW;
			var camera = ComposeCamera(out MotionBlur motionBlur);

			// At 30 units only the first band applies; at 120 only the second does; at 300 the
			// camera is past every band, so the far renderer is off as well.
			camera.transform.position = new Vector3(0f, 0f, 30f);
			camera.Render();
			Assert.True(near.enabled);
			Assert.False(far.enabled);
			camera.transform.position = new Vector3(0f, 0f, 120f);
			camera.Render();
			Assert.False(near.enabled);
			Assert.True(far.enabled);
			camera.transform.position = new Vector3(0f, 0f, 300f);
			camera.Render();
			Assert.False(far.enabled);

			var occlusion = camera.GetComponent<SSAOPro>();
			var bloom = Cameras.GetPostCamera().GetComponent<SENaturalBloomAndDirtyLens>();
			// Under LOW every effect starts off. After switching to ULTRA the effects change as
			// soon as the event is raised, because no frame runs before the asserts.
			Assert.False(motionBlur.enabled.value);
			Assert.False(occlusion.enabled);
			Assert.False(bloom.enabled);
			Options.GraphicsSettings = GraphicsPreset.ULTRA;
			EventManager.RaiseEvent(new OptionsAppliedEvent());
			Assert.True(motionBlur.enabled.value);
			Assert.True(occlusion.enabled);
			Assert.True(bloom.enabled);
			Assert.Equal(PostProcessLayer.Antialiasing.TemporalAntialiasing, camera.GetComponent<PrinelixPfxLayer>().AntialiasingMode);
			Assert.True(Shader.IsKeywordEnabled("PRINELIX_CAUSTICS_ON"));
			Assert.False(Shader.IsKeywordEnabled("PRINELIX_CAUSTICS_OFF"));
		}
	}
}
