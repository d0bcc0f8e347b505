/// <summary>
/// Null object for world-space attribute views: Show and Hide do nothing, and one shared instance
/// is exposed through Instance.
/// </summary>
public class NullWorldSpaceAttributeView : WorldSpaceAttributeViewBase
{
    private static NullWorldSpaceAttributeView _instance = new NullWorldSpaceAttributeView();
    public static NullWorldSpaceAttributeView Instance => _instance;

    public override void Show(IHaveAttribute attribute)
    {
        
    }

    public override void Hide()
    {
        
    }
}
