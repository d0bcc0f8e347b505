/// <summary>
/// Supplies five fixed graphics configurations, LAPTOP, LOW, MEDIUM, HIGH and ULTRA, as static
/// properties. Each getter builds a new GraphicsSettings on every access, so a caller can change
/// the returned object without altering what the next caller gets. All five leave FixedFrameRate
/// and VerticalSync off and FieldOfView at 0. They differ in draw distance, texture, shadow,
/// shader, billboard, grass, cloud, antialiasing, ambient occlusion, motion blur, bloom, lens,
/// water, reflection and caustics settings. Options starts from MEDIUM before any options file is
/// loaded.
/// </summary>
public static class GraphicsPreset {
    /// <summary>
    /// Lowest preset: draw distance is NEAR, textures, shaders and billboards are LOW, water uses
    /// its LAPTOP level, and shadows, grass, clouds, antialiasing, ambient occlusion, motion blur,
    /// bloom, lens effects, reflections and caustics are all off.
    /// </summary>
    public static GraphicsSettings LAPTOP { get { return new GraphicsSettings {
        Preset = Quality_Preset.LAPTOP,
        FixedFrameRate = Quality_FixedFrameRate.OFF,
        VerticalSync = Quality_VerticalSync.OFF,
        FieldOfView = 0f,
        DrawDistance = Quality_DrawDistance.NEAR,
        TextureQuality = Quality_Textures.LOW,
        ShadowQuality = Quality_Shadows.OFF,
        ShaderQuality = Quality_LOW_ULTRA.LOW,
        BillboardDensity = Quality_BillboardDensity.LOW,
        Grass = Quality_Grass.OFF,
        Clouds = Quality_VolumetricClouds.OFF,
        Antialiasing = Quality_Antialiasing.OFF,
        AmbientOcclusion = Quality_AmbientOcclusion.OFF,
        MotionBlur = Quality_MotionBlur.OFF,
        Bloom = Quality_Bloom.OFF,
        LensEffects = Quality_OFF_ON.OFF,
        WaterQuality = Quality_LAPTOP_ULTRA.LAPTOP,
        WaterReflections = Quality_OFF_HIGH.OFF,
        Caustics = Quality_Caustics.OFF
    }; } }

    /// <summary>
    /// Matches LAPTOP except that shadows are LOW rather than OFF and water quality is LOW rather
    /// than LAPTOP.
    /// </summary>
    public static GraphicsSettings LOW { get { return new GraphicsSettings {
        Preset = Quality_Preset.LOW,
        FixedFrameRate = Quality_FixedFrameRate.OFF,
        VerticalSync = Quality_VerticalSync.OFF,
        FieldOfView = 0f,
        DrawDistance = Quality_DrawDistance.NEAR,
        TextureQuality = Quality_Textures.LOW,
        ShadowQuality = Quality_Shadows.LOW,
        ShaderQuality = Quality_LOW_ULTRA.LOW,
        BillboardDensity = Quality_BillboardDensity.LOW,
        Grass = Quality_Grass.OFF,
        Clouds = Quality_VolumetricClouds.OFF,
        Antialiasing = Quality_Antialiasing.OFF,
        AmbientOcclusion = Quality_AmbientOcclusion.OFF,
        MotionBlur = Quality_MotionBlur.OFF,
        Bloom = Quality_Bloom.OFF,
        LensEffects = Quality_OFF_ON.OFF,
        WaterQuality = Quality_LAPTOP_ULTRA.LOW,
        WaterReflections = Quality_OFF_HIGH.OFF,
        Caustics = Quality_Caustics.OFF
    }; } }

    /// <summary>
    /// First preset in this list with grass, low volumetric clouds, FXAA, lens effects, caustics
    /// and a FAR draw distance; ambient occlusion, motion blur, bloom and water reflections stay
    /// off.
    /// </summary>
    public static GraphicsSettings MEDIUM { get { return new GraphicsSettings {
        Preset = Quality_Preset.MEDIUM,
        FixedFrameRate = Quality_FixedFrameRate.OFF,
        VerticalSync = Quality_VerticalSync.OFF,
        FieldOfView = 0f,
        DrawDistance = Quality_DrawDistance.FAR,
        TextureQuality = Quality_Textures.MEDIUM,
        ShadowQuality = Quality_Shadows.MEDIUM,
        ShaderQuality = Quality_LOW_ULTRA.MEDIUM,
        BillboardDensity = Quality_BillboardDensity.MEDIUM,
        Grass = Quality_Grass.ON,
        Clouds = Quality_VolumetricClouds.LOW,
        Antialiasing = Quality_Antialiasing.FXAA,
        AmbientOcclusion = Quality_AmbientOcclusion.OFF,
        MotionBlur = Quality_MotionBlur.OFF,
        Bloom = Quality_Bloom.OFF,
        LensEffects = Quality_OFF_ON.ON,
        WaterQuality = Quality_LAPTOP_ULTRA.MEDIUM,
        WaterReflections = Quality_OFF_HIGH.OFF,
        Caustics = Quality_Caustics.ON
    }; } }

    /// <summary>
    /// Compared with MEDIUM it adds SMAA, high ambient occlusion, bloom, medium clouds and medium
    /// water reflections, and raises textures, shadows, shaders, billboards and water to HIGH;
    /// motion blur stays off.
    /// </summary>
    public static GraphicsSettings HIGH { get { return new GraphicsSettings {
        Preset = Quality_Preset.HIGH,
        FixedFrameRate = Quality_FixedFrameRate.OFF,
        VerticalSync = Quality_VerticalSync.OFF,
        FieldOfView = 0f,
        DrawDistance = Quality_DrawDistance.FAR,
        TextureQuality = Quality_Textures.HIGH,
        ShadowQuality = Quality_Shadows.HIGH,
        ShaderQuality = Quality_LOW_ULTRA.HIGH,
        BillboardDensity = Quality_BillboardDensity.HIGH,
        Grass = Quality_Grass.ON,
        Clouds = Quality_VolumetricClouds.MEDIUM,
        Antialiasing = Quality_Antialiasing.SMAA,
        AmbientOcclusion = Quality_AmbientOcclusion.HIGH,
        MotionBlur = Quality_MotionBlur.OFF,
        Bloom = Quality_Bloom.ON,
        LensEffects = Quality_OFF_ON.ON,
        WaterQuality = Quality_LAPTOP_ULTRA.HIGH,
        WaterReflections = Quality_OFF_HIGH.MEDIUM,
        Caustics = Quality_Caustics.ON
    }; } }

    /// <summary>
    /// Only preset with motion blur on, a VERY_FAR draw distance and TXAA; textures, shadows and
    /// shaders go to ULTRA, clouds and water reflections to HIGH, while billboards, ambient
    /// occlusion and water quality stay as in HIGH.
    /// </summary>
    public static GraphicsSettings ULTRA { get { return new GraphicsSettings {
        Preset = Quality_Preset.ULTRA,
        FixedFrameRate = Quality_FixedFrameRate.OFF,
        VerticalSync = Quality_VerticalSync.OFF,
        FieldOfView = 0f,
        DrawDistance = Quality_DrawDistance.VERY_FAR,
        TextureQuality = Quality_Textures.ULTRA,
        ShadowQuality = Quality_Shadows.ULTRA,
        ShaderQuality = Quality_LOW_ULTRA.ULTRA,
        BillboardDensity = Quality_BillboardDensity.HIGH,
        Grass = Quality_Grass.ON,
        Clouds = Quality_VolumetricClouds.HIGH,
        Antialiasing = Quality_Antialiasing.TXAA,
        AmbientOcclusion = Quality_AmbientOcclusion.HIGH,
        MotionBlur = Quality_MotionBlur.ON,
        Bloom = Quality_Bloom.ON,
        LensEffects = Quality_OFF_ON.ON,
        WaterQuality = Quality_LAPTOP_ULTRA.HIGH,
        WaterReflections = Quality_OFF_HIGH.HIGH,
        Caustics = Quality_Caustics.ON
    }; } }
}
