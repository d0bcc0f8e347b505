/*
 * Two camera view modes, each tagged with a Prinelix Description holding one text identifier.
 */
using Prinelix;

public enum CameraViewMode
{
    [Description("QUALITY_CAMERA_VIEW_MODE_FIRST_PERSON")] FIRST_PERSON,
    [Description("QUALITY_CAMERA_VIEW_MODE_THIRD_PERSON")] THIRD_PERSON
}
