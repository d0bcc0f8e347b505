/*
 * Choices for quality and display settings, one enum per setting. Each member is tagged with a
 * Prinelix Description holding a name identifier and, for most members, a matching _DESC
 * identifier. Members take ordinals from 0 in declaration order, so the first member of each enum
 * is its default, and reordering members changes the integer each name maps to. Most enums climb
 * from OFF or LOW, but the ON/OFF enums list ON first, so ON is 0.
 */
using Prinelix;

/// <summary>
/// OFF is 0 and the default; LOW, MEDIUM and HIGH follow as 1 to 3.
/// </summary>
public enum Quality_AmbientOcclusion
{	
    [Description("QUALITY_AMBIENT_OCCLUSION_OFF", "QUALITY_AMBIENT_OCCLUSION_OFF_DESC")]
    OFF,
    
    [Description("QUALITY_AMBIENT_OCCLUSION_LOW", "QUALITY_AMBIENT_OCCLUSION_LOW_DESC")]
    LOW,
    
    [Description("QUALITY_AMBIENT_OCCLUSION_MEDIUM", "QUALITY_AMBIENT_OCCLUSION_MEDIUM_DESC")]
    MEDIUM,
    
    [Description("QUALITY_AMBIENT_OCCLUSION_HIGH", "QUALITY_AMBIENT_OCCLUSION_HIGH_DESC")]
    HIGH
}

/// <summary>
/// OFF is 0 and the default; FXAA, SMAA and TXAA follow as 1, 2 and 3.
/// </summary>
public enum Quality_Antialiasing
{
    [Description("QUALITY_ANTIALIASING_OFF", "QUALITY_ANTIALIASING_OFF_DESC")]
    OFF,
    
    [Description("QUALITY_ANTIALIASING_FXAA", "QUALITY_ANTIALIASING_FXAA_DESC")]
    FXAA,
    
    [Description("QUALITY_ANTIALIASING_SMAA", "QUALITY_ANTIALIASING_SMAA_DESC")]
    SMAA,
    
    [Description("QUALITY_ANTIALIASING_TXAA", "QUALITY_ANTIALIASING_TXAA_DESC")]
    TXAA
}

/// <summary>
/// There is no OFF choice here: LOW is 0 and therefore the default.
/// </summary>
public enum Quality_BillboardDensity
{
    [Description("QUALITY_BILLBOARD_DENSITY_LOW", "QUALITY_BILLBOARD_DENSITY_LOW_DESC")]
    LOW,
    
    [Description("QUALITY_BILLBOARD_DENSITY_MEDIUM", "QUALITY_BILLBOARD_DENSITY_MEDIUM_DESC")]
    MEDIUM,
    
    [Description("QUALITY_BILLBOARD_DENSITY_HIGH", "QUALITY_BILLBOARD_DENSITY_HIGH_DESC")]
    HIGH
}

/// <summary>
/// ON is declared first, so ON is 0 and the default, the reverse of the enums that start with OFF.
/// </summary>
public enum Quality_Bloom
{
    [Description("QUALITY_BLOOM_ON", "QUALITY_BLOOM_ON_DESC")]
    ON,
    
    [Description("QUALITY_BLOOM_OFF", "QUALITY_BLOOM_OFF_DESC")]
    OFF
}

/// <summary>
/// As in Quality_Bloom, ON is 0 and OFF is 1.
/// </summary>
public enum Quality_Caustics
{
    [Description("QUALITY_CAUSTICS_ON", "QUALITY_CAUSTICS_ON_DESC")]
    ON,
    
    [Description("QUALITY_CAUSTICS_OFF", "QUALITY_CAUSTICS_OFF_DESC")]
    OFF
}

/// <summary>
/// Each member has only a name identifier and no _DESC one; NATURAL is 0.
/// </summary>
public enum Quality_ColorMode
{
    [Description("QUALITY_COLOR_MODE_NATURAL")]
    NATURAL,
    
    [Description("QUALITY_COLOR_MODE_VIBRANT")]
    VIBRANT
}

/// <summary>
/// Three ranges from NEAR as 0 to VERY_FAR as 2, with no OFF choice.
/// </summary>
public enum Quality_DrawDistance
{
    [Description("QUALITY_DRAW_DISTANCE_NEAR", "QUALITY_DRAW_DISTANCE_NEAR_DESC")]
    NEAR,

    [Description("QUALITY_DRAW_DISTANCE_FAR", "QUALITY_DRAW_DISTANCE_FAR_DESC")]
    FAR,
    
    [Description("QUALITY_DRAW_DISTANCE_VERY_FAR", "QUALITY_DRAW_DISTANCE_VERY_FAR_DESC")]
    VERY_FAR
}

/// <summary>
/// OFF is 0. Going by the names and identifiers, ordinal n from 1 to 10 stands for 20 + 10n frames
/// per second: FIFTY is 3, giving 50, and ONE_HUNDRED_TWENTY is 10, giving 120.
/// </summary>
public enum Quality_FixedFrameRate
{
    [Description("QUALITY_FIXED_FRAME_RATE_OFF")]
    OFF,
    
    [Description("QUALITY_FIXED_FRAME_RATE_30_FPS")]
    THIRTY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_40_FPS")]
    FORTY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_50_FPS")]
    FIFTY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_60_FPS")]
    SIXTY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_70_FPS")]
    SEVENTY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_80_FPS")]
    EIGHTY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_90_FPS")]
    NINETY,
    
    [Description("QUALITY_FIXED_FRAME_RATE_100_FPS")]
    ONE_HUNDRED,
    
    [Description("QUALITY_FIXED_FRAME_RATE_110_FPS")]
    ONE_HUNDRED_TEN,
    
    [Description("QUALITY_FIXED_FRAME_RATE_120_FPS")]
    ONE_HUNDRED_TWENTY
}

/// <summary>
/// ON is 0 and OFF is 1, as in Quality_Bloom.
/// </summary>
public enum Quality_Grass
{
    [Description("QUALITY_GRASS_ON", "QUALITY_GRASS_ON_DESC")]
    ON,
    
    [Description("QUALITY_GRASS_OFF", "QUALITY_GRASS_OFF_DESC")]
    OFF
}

/// <summary>
/// OFF is 0 and ITEM_NAMES is 1; neither member has a _DESC identifier.
/// </summary>
public enum Quality_HUDInformation
{
    [Description("QUALITY_HUD_INFORMATION_OFF")]
    OFF,

    [Description("QUALITY_HUD_INFORMATION_ITEM_NAMES")]
    ITEM_NAMES
}

/// <summary>
/// Five tiers from LAPTOP as 0 to ULTRA as 4, in the same order as the first five Quality_Preset
/// members, so a cast between the two keeps the names for 0 to 4.
/// </summary>
public enum Quality_LAPTOP_ULTRA
{
    [Description("QUALITY_LAPTOP_ULTRA_LAPTOP")]
    LAPTOP,
    
    [Description("QUALITY_LAPTOP_ULTRA_LOW")]
    LOW,
    
    [Description("QUALITY_LAPTOP_ULTRA_MEDIUM")]
    MEDIUM,
    
    [Description("QUALITY_LAPTOP_ULTRA_HIGH")]
    HIGH,
    
    [Description("QUALITY_LAPTOP_ULTRA_ULTRA")]
    ULTRA
}

/// <summary>
/// Three-tier scale from LOW as 0 to HIGH as 2, with name identifiers only.
/// </summary>
public enum Quality_LOW_HIGH
{
    [Description("QUALITY_LOW_HIGH_LOW")]
    LOW,
    
    [Description("QUALITY_LOW_HIGH_MEDIUM")]
    MEDIUM,
    
    [Description("QUALITY_LOW_HIGH_HIGH")]
    HIGH
}

/// <summary>
/// Four tiers from LOW as 0 to ULTRA as 3, with no OFF choice.
/// </summary>
public enum Quality_LOW_ULTRA
{
    [Description("QUALITY_LOW_ULTRA_LOW")]
    LOW,
    
    [Description("QUALITY_LOW_ULTRA_MEDIUM")]
    MEDIUM,
    
    [Description("QUALITY_LOW_ULTRA_HIGH")]
    HIGH,
    
    [Description("QUALITY_LOW_ULTRA_ULTRA")]
    ULTRA
}

/// <summary>
/// ON comes first as in Quality_Bloom: ON is 0 and OFF is 1.
/// </summary>
public enum Quality_MotionBlur
{
    [Description("QUALITY_MOTION_BLUR_ON", "QUALITY_MOTION_BLUR_ON_DESC")]
    ON,
    
    [Description("QUALITY_MOTION_BLUR_OFF", "QUALITY_MOTION_BLUR_OFF_DESC")]
    OFF
}

/// <summary>
/// OFF is 0 and each member adds one step, so HIGH is 3.
/// </summary>
public enum Quality_OFF_HIGH
{
    [Description("QUALITY_OFF_HIGH_OFF")]
    OFF,
    
    [Description("QUALITY_OFF_HIGH_LOW")]
    LOW,
    
    [Description("QUALITY_OFF_HIGH_MEDIUM")]
    MEDIUM,
    
    [Description("QUALITY_OFF_HIGH_HIGH")]
    HIGH
}

/// <summary>
/// Although the name reads OFF_ON, ON is declared first, so ON is 0 and OFF is 1.
/// </summary>
public enum Quality_OFF_ON
{
    [Description("QUALITY_OFF_ON_ON")]
    ON,
    
    [Description("QUALITY_OFF_ON_OFF")]
    OFF
}

/// <summary>
/// Five levels from OFF as 0 to ULTRA as 4.
/// </summary>
public enum Quality_OFF_ULTRA
{
    [Description("QUALITY_OFF_ULTRA_OFF")]
    OFF,
    
    [Description("QUALITY_OFF_ULTRA_LOW")]
    LOW,
    
    [Description("QUALITY_OFF_ULTRA_MEDIUM")]
    MEDIUM,
    
    [Description("QUALITY_OFF_ULTRA_HIGH")]
    HIGH,
    
    [Description("QUALITY_OFF_ULTRA_ULTRA")]
    ULTRA
}

/// <summary>
/// LAPTOP as 0 through ULTRA as 4 match Quality_LAPTOP_ULTRA; CUSTOM, at 5, has no counterpart
/// there.
/// </summary>
public enum Quality_Preset
{
    [Description("QUALITY_PRESET_LAPTOP")]
    LAPTOP,
    
    [Description("QUALITY_PRESET_LOW")]
    LOW,
    
    [Description("QUALITY_PRESET_MEDIUM")]
    MEDIUM,
    
    [Description("QUALITY_PRESET_HIGH")]
    HIGH,
    
    [Description("QUALITY_PRESET_ULTRA")]
    ULTRA,
    
    [Description("QUALITY_PRESET_CUSTOM")]
    CUSTOM
}

/// <summary>
/// Five levels from OFF as 0 to ULTRA as 4, each with a _DESC identifier.
/// </summary>
public enum Quality_Shadows
{
    [Description("QUALITY_SHADOWS_OFF", "QUALITY_SHADOWS_OFF_DESC")]
    OFF,
    
    [Description("QUALITY_SHADOWS_LOW", "QUALITY_SHADOWS_LOW_DESC")]
    LOW,
    
    [Description("QUALITY_SHADOWS_MEDIUM", "QUALITY_SHADOWS_MEDIUM_DESC")]
    MEDIUM,
    
    [Description("QUALITY_SHADOWS_HIGH", "QUALITY_SHADOWS_HIGH_DESC")]
    HIGH,
    
    [Description("QUALITY_SHADOWS_ULTRA", "QUALITY_SHADOWS_ULTRA_DESC")]
    ULTRA
}

/// <summary>
/// There is no OFF choice: LOW is 0 and the default, and ULTRA is 3.
/// </summary>
public enum Quality_Textures
{
    [Description("QUALITY_TEXTURES_LOW", "QUALITY_TEXTURES_LOW_DESC")]
    LOW,
    
    [Description("QUALITY_TEXTURES_MEDIUM", "QUALITY_TEXTURES_MEDIUM_DESC")]
    MEDIUM,
    
    [Description("QUALITY_TEXTURES_HIGH", "QUALITY_TEXTURES_HIGH_DESC")]
    HIGH,
    
    [Description("QUALITY_TEXTURES_ULTRA", "QUALITY_TEXTURES_ULTRA_DESC")]
    ULTRA
}

/// <summary>
/// The ordinals match the frame counts in the names: OFF is 0, ONE_FRAME is 1, TWO_FRAMES is 2.
/// </summary>
public enum Quality_VerticalSync
{
    [Description("QUALITY_VERTICAL_SYNC_OFF", "QUALITY_VERTICAL_SYNC_OFF_DESC")]
    OFF,
    
    [Description("QUALITY_VERTICAL_SYNC_1_FRAME", "QUALITY_VERTICAL_SYNC_1_FRAME_DESC")]
    ONE_FRAME,
    
    [Description("QUALITY_VERTICAL_SYNC_2_FRAME", "QUALITY_VERTICAL_SYNC_2_FRAME_DESC")]
    TWO_FRAMES
}

/// <summary>
/// Four levels from OFF as 0 to HIGH as 3.
/// </summary>
public enum Quality_VolumetricClouds
{
    [Description("QUALITY_VOLUMETRIC_CLOUDS_OFF", "QUALITY_VOLUMETRIC_CLOUDS_OFF_DESC")]
    OFF,
    
    [Description("QUALITY_VOLUMETRIC_CLOUDS_LOW", "QUALITY_VOLUMETRIC_CLOUDS_LOW_DESC")]
    LOW,
    
    [Description("QUALITY_VOLUMETRIC_CLOUDS_MEDIUM", "QUALITY_VOLUMETRIC_CLOUDS_MEDIUM_DESC")]
    MEDIUM,
    
    [Description("QUALITY_VOLUMETRIC_CLOUDS_HIGH", "QUALITY_VOLUMETRIC_CLOUDS_HIGH_DESC")]
    HIGH
}

/// <summary>
/// Temperature unit choice with FAHRENHEIT as 0 and the default, and CELSIUS as 1.
/// </summary>
public enum Temperature
{
    [Description("QUALITY_TEMPERATURE_FAHRENHEIT")]
    FAHRENHEIT,
    
    [Description("QUALITY_TEMPERATURE_CELSIUS")]
    CELSIUS
}
