/*
 * A scroll view that exposes its content transform and settable normalized horizontal and vertical
 * positions.
 */
namespace Prinelix.UI {

    public interface IScrollviewViewAdapter : IViewAdapter {
        ITransformViewAdapter Content { get; }
        float NormalizedHorizontalPosition { get; set; }
        float NormalizedVerticalPosition { get; set; }

    }
    
}
