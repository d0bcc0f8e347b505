/*
 * Applies graphics options to the camera's rendering setup. On Awake it turns on depth and
 * depth-normals textures, caches the post-process layer and SSAO component from the camera, sets
 * fixed quality defaults, and then applies the options. It applies them again whenever an
 * OptionsAppliedEvent is raised. LoadOptions reads Options.GraphicsSettings and GeneralSettings
 * and passes each value to a setter, which writes QualitySettings, global shader keywords, profile
 * overrides on the layer, or components on the post camera from Cameras. The lookups must run
 * before the first LoadOptions, because several setters read the cached fields.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Prinelix.PostEffects;
using Prinelix.Events;

public class PostEffectsManager : MonoBehaviour {
	void Awake() {
		// Screen-space effects sample depth and view-space normals, so the camera is asked to
		// render both textures.
		_camera.depthTextureMode = DepthTextureMode.Depth | DepthTextureMode.DepthNormals;
		GetPostEffects();
		// Runs before LoadOptions so these fixed values are set first. antiAliasing 0 turns off
		// MSAA, which leaves anti-aliasing to the post-process modes chosen in SetAntialiasing.
		// maximumLODLevel 0 allows the most detailed LOD, and lodBias 2 keeps detailed LODs out to
		// twice the usual distance.
		SetDefaultQualitySettings();
		LoadOptions();
		// Paired with RemoveListener in OnDestroy so the handler does not outlive this component.
		EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
	}

	void OnDestroy() {
		EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
	}

	void EventManager_OptionsApplied(OptionsAppliedEvent e) {
		LoadOptions();
	}

	void GetPostEffects() {
		// Replaces any inspector value of _pfxLayer with the layer found on _camera; the
		// highlighting, anti-aliasing and motion blur setters all read this field.
		_pfxLayer = _camera.GetComponent<PrinelixPfxLayer>();
		if(!_pfxLayer) {
			Debug.LogError("PostEffectsManager::GetPostEffects:: No PostProcessLayer component found.", this);
		}

		// If no SSAOPro is found the field stays null and SetAmbientOcclusion returns without
		// doing anything.
		_ambientOcclusionEffect = _camera.GetComponent<SSAOPro>();
		if(!_ambientOcclusionEffect) {
			Debug.LogError("PostEffectsManager::GetPostEffects:: ", this);
		}
	}

	void SetDefaultQualitySettings() {
		QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		QualitySettings.antiAliasing = 0;
		QualitySettings.realtimeReflectionProbes = true;
		QualitySettings.billboardsFaceCameraPosition = true;
		QualitySettings.blendWeights = BlendWeights.TwoBones;
		QualitySettings.lodBias = 2.0f;
		QualitySettings.maximumLODLevel = 0;
		QualitySettings.particleRaycastBudget = 1024;
	}

	public void LoadOptions() {
		// Frame rate and vsync are skipped while a level is loading, and the other settings are
		// applied anyway; those two take effect on the next call made outside loading.
		if(!LevelLoader.IsLoading()) {
			Prinelix.GraphicsUtilities.SetFixedFrameRate(Options.GraphicsSettings.FixedFrameRate);
			Prinelix.GraphicsUtilities.SetVSync(Options.GraphicsSettings.VerticalSync);
		}
		SetHighlighting(Options.GeneralSettings.ShowHighlighting);
		SetColorProfile(Options.GraphicsSettings.ColorMode);
		SetAmbientOcclusion(Options.GraphicsSettings.AmbientOcclusion);
		SetDrawDistance(Options.GraphicsSettings.DrawDistance);
		SetTextureQuality(Options.GraphicsSettings.TextureQuality);
		SetShadowQuality(Options.GraphicsSettings.ShadowQuality);
		SetShaderQuality(Options.GraphicsSettings.ShaderQuality);
		SetAntialiasing(Options.GraphicsSettings.Antialiasing);
		SetMotionBlur(Options.GraphicsSettings.MotionBlur);
		SetBloom(Options.GraphicsSettings.Bloom);
		SetLensEffects(Options.GraphicsSettings.LensEffects);
		SetCaustics(Options.GraphicsSettings.Caustics);
	}

	void SetHighlighting(Quality_OFF_ON enabled) {
		HighlighterSettings settings;
		// When the profile has no highlighter settings, the error is logged and the profile is
		// left unchanged.
		bool gotSettings = _pfxLayer.Profile.TryGetSettings<HighlighterSettings>(out settings);
		if(!gotSettings) {
			Debug.LogError("PostEffectsManager::SetHighlighting:: No Highlighting effect found!");
			return;
		}
		// Override sets both the value and its override flag, so only ON enables the highlighter
		// and any other value disables it.
		settings.enabled.Override(enabled == Quality_OFF_ON.ON);
	}

	void SetColorProfile(Quality_ColorMode colorMode) {
	}

	void SetDrawDistance(Quality_DrawDistance drawDistance) {
		
	}

	void SetTextureQuality(Quality_Textures textureQuality) {
		switch (textureQuality) {
			case Quality_Textures.LOW:
				// A limit of 1 drops the top mip level, so a 2048 texture renders at 1024. Every
				// other setting uses 0, which keeps full resolution.
				QualitySettings.masterTextureLimit = 1;
				break;
			default:
				QualitySettings.masterTextureLimit = 0;
				break;
		}
	}

	void SetShadowQuality(Quality_Shadows shadowQuality) {
		// Each case enables one translucency keyword and disables the other, so shaders never see
		// both at once. Every level except OFF uses a shadow distance of 300; OFF sets cascades
		// and distance to 0.
		switch (shadowQuality) {
			case Quality_Shadows.OFF:
				Shader.EnableKeyword ("PRINELIX_TRANSLUCENCY_OFF");
				Shader.DisableKeyword ("PRINELIX_TRANSLUCENCY_ON");
				QualitySettings.shadowCascades = 0;
				QualitySettings.shadowDistance = 0;
				QualitySettings.shadowProjection = ShadowProjection.CloseFit;
				QualitySettings.shadowResolution = ShadowResolution.Low;
				break;
			case Quality_Shadows.LOW:
				Shader.EnableKeyword ("PRINELIX_TRANSLUCENCY_ON");
				Shader.DisableKeyword ("PRINELIX_TRANSLUCENCY_OFF");
				// LOW does not set shadowCascade2Split, so the split keeps whatever value was last
				// written, for example 0.2 after MEDIUM.
				QualitySettings.shadowCascades = 2;
				QualitySettings.shadowDistance = 300;
				QualitySettings.shadowProjection = ShadowProjection.CloseFit;
				QualitySettings.shadowResolution = ShadowResolution.Low;
				break;
			case Quality_Shadows.MEDIUM:
				Shader.EnableKeyword ("PRINELIX_TRANSLUCENCY_ON");
				Shader.DisableKeyword ("PRINELIX_TRANSLUCENCY_OFF");
				QualitySettings.shadowCascades = 2;
				QualitySettings.shadowDistance = 300;
				QualitySettings.shadowCascade2Split = 0.2f;
				QualitySettings.shadowProjection = ShadowProjection.CloseFit;
				QualitySettings.shadowResolution = ShadowResolution.Medium;
				break;
			case Quality_Shadows.HIGH:
				Shader.EnableKeyword ("PRINELIX_TRANSLUCENCY_ON");
				Shader.DisableKeyword ("PRINELIX_TRANSLUCENCY_OFF");
				QualitySettings.shadowCascades = 4;
				QualitySettings.shadowDistance = 300;
				// Splits are fractions of shadowDistance: 0.05, 0.12 and 0.37 of 300 put the
				// cascade edges at 15, 36 and 111 units, and the last cascade covers the rest.
				QualitySettings.shadowCascade4Split = new Vector3 (0.05f, 0.12f, 0.37f);
				QualitySettings.shadowProjection = ShadowProjection.StableFit;
				QualitySettings.shadowResolution = ShadowResolution.High;
				break;
			case Quality_Shadows.ULTRA:
				Shader.EnableKeyword ("PRINELIX_TRANSLUCENCY_ON");
				Shader.DisableKeyword ("PRINELIX_TRANSLUCENCY_OFF");
				QualitySettings.shadowCascades = 4;
				QualitySettings.shadowDistance = 300;
				// Tighter than HIGH: the edges fall at 10.5, 21 and 51 units, which spends more of
				// the VeryHigh resolution close to the camera.
				QualitySettings.shadowCascade4Split = new Vector3 (0.035f, 0.07f, 0.17f);
				QualitySettings.shadowProjection = ShadowProjection.StableFit;
				QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
				break;
		}
	}

	void SetShaderQuality(Quality_LOW_ULTRA shaders) {
		// The keyword is chosen from the current preset: LAPTOP enables SHADER_QUALITY_LAPTOP and
		// any other preset enables SHADER_QUALITY_HIGH. The other four keywords are disabled, so
		// exactly one stays active.
		Quality_Preset preset = Options.GraphicsSettings.Preset;

		switch (preset) {
			case Quality_Preset.LAPTOP:
				Shader.EnableKeyword ("SHADER_QUALITY_LAPTOP");
				Shader.DisableKeyword ("SHADER_QUALITY_LOW");
				Shader.DisableKeyword ("SHADER_QUALITY_MEDIUM");
				Shader.DisableKeyword ("SHADER_QUALITY_HIGH");
				Shader.DisableKeyword ("SHADER_QUALITY_ULTRA");
				break;
			default:
				Shader.EnableKeyword ("SHADER_QUALITY_HIGH");
				Shader.DisableKeyword ("SHADER_QUALITY_LAPTOP");
				Shader.DisableKeyword ("SHADER_QUALITY_LOW");
				Shader.DisableKeyword ("SHADER_QUALITY_MEDIUM");
				Shader.DisableKeyword ("SHADER_QUALITY_ULTRA");
				break;
		}
	}

	void SetAntialiasing(Quality_Antialiasing antialiasing) {
		if(_pfxLayer == null) {
			return;
		}

		// FXAA and SMAA run on the post camera's layer, while TAA runs on this camera's layer.
		// Each case sets the other layer to None so that only one pass anti-aliases.
		PrinelixPfxLayer postCameraPfx = Prinelix.Cameras.GetPostCamera().GetComponent<PrinelixPfxLayer>();

		switch(antialiasing) {
		case Quality_Antialiasing.FXAA:
			postCameraPfx.AntialiasingMode = PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
			_pfxLayer.AntialiasingMode = PostProcessLayer.Antialiasing.None;
			break;
		case Quality_Antialiasing.SMAA:
			postCameraPfx.AntialiasingMode = PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
			_pfxLayer.AntialiasingMode = PostProcessLayer.Antialiasing.None;
			break;
		case Quality_Antialiasing.TXAA:
			postCameraPfx.AntialiasingMode = PostProcessLayer.Antialiasing.None;
			_pfxLayer.AntialiasingMode = PostProcessLayer.Antialiasing.TemporalAntialiasing;
			break;
		case Quality_Antialiasing.OFF:
			postCameraPfx.AntialiasingMode = PostProcessLayer.Antialiasing.None;
			_pfxLayer.AntialiasingMode = PostProcessLayer.Antialiasing.None;
			break;
		}
	}

	void SetAmbientOcclusion(Quality_AmbientOcclusion ambientOcclusion) {
		if(!_ambientOcclusionEffect) {
			return;
		}

		switch(ambientOcclusion) {
		case Quality_AmbientOcclusion.LOW:
			// The quality cases re-enable the component, so moving from OFF to any level restores
			// it. OFF only disables it and leaves the sample and blur settings as they were.
			_ambientOcclusionEffect.enabled = true;
			_ambientOcclusionEffect.Downsampling = 2;
			_ambientOcclusionEffect.Samples = SSAOPro.SampleCount.VeryLow;
			_ambientOcclusionEffect.Blur = SSAOPro.BlurMode.Gaussian;
			break;
		case Quality_AmbientOcclusion.MEDIUM:
			_ambientOcclusionEffect.enabled = true;
			_ambientOcclusionEffect.Downsampling = 1;
			_ambientOcclusionEffect.Samples = SSAOPro.SampleCount.Low;
			_ambientOcclusionEffect.Blur = SSAOPro.BlurMode.Gaussian;
			break;
		case Quality_AmbientOcclusion.HIGH:
			_ambientOcclusionEffect.enabled = true;
			_ambientOcclusionEffect.Downsampling = 1;
			_ambientOcclusionEffect.Samples = SSAOPro.SampleCount.Medium;
			_ambientOcclusionEffect.Blur = SSAOPro.BlurMode.HighQualityBilateral;
			break;
		case Quality_AmbientOcclusion.OFF:
			_ambientOcclusionEffect.enabled = false;
			break;
		}
	}

	void SetMotionBlur(Quality_MotionBlur motionBlur) {
		if(_pfxLayer == null) {
			return;
		}

		UnityEngine.Rendering.PostProcessing.MotionBlur settings;
		// Motion blur lives in the layer's profile; if it is missing, the error is logged and
		// nothing changes.
		bool gotSettings = _pfxLayer.Profile.TryGetSettings<UnityEngine.Rendering.PostProcessing.MotionBlur>(out settings);
		if(!gotSettings) {
			Debug.LogError("PostEffectsManager::SetMotionBlur:: No Motion Blur effect found!");
			return;
		}

		// Only ON and OFF change the override; any other value leaves the profile as it was.
		switch(motionBlur) {
		case Quality_MotionBlur.ON:
			settings.enabled.Override(true);
			break;
		case Quality_MotionBlur.OFF:
			settings.enabled.Override(false);
			break;
		}
	}

	void SetBloom(Quality_Bloom bloom) {
		// Bloom is a component on the post camera rather than a profile setting, and the option is
		// ignored if that camera has no such component.
		SENaturalBloomAndDirtyLens bloomScript = Prinelix.Cameras.GetPostCamera().GetComponent<SENaturalBloomAndDirtyLens>();
		if(bloomScript != null) {
			bloomScript.enabled = (bloom == Quality_Bloom.ON);
		}
	}

	void SetLensEffects(Quality_OFF_ON lensEffects) {
		if(Prinelix.Game.State == Prinelix.GameState.None)
			lensEffects = Quality_OFF_ON.OFF;
	}

	void SetCaustics (Quality_Caustics caustics) {
		// Passes a plain bool to the shared CetoSettings instance.
		Prinelix.Singleton<Prinelix.CetoSettings>.Instance.SetCaustics (caustics == Quality_Caustics.ON);
	}

	#region Serializable
	/// <summary>
	/// Assigned in the inspector; its depth mode is set in Awake, and the layer and SSAO component
	/// are looked up on it.
	/// </summary>
	[SerializeField] Camera _camera;
	[SerializeField] PrinelixPfxLayer _pfxLayer;
	#endregion

	#region My components
	SSAOPro _ambientOcclusionEffect;
	#endregion
}
