/*
 * A view adapter exposing cause-of-death and days-survived labels.
 */
using Prinelix.UI;

namespace Prinelix
{
    public interface IGameOverView : IViewAdapter
    {
        ILabelViewAdapter CauseOfDeathLabel { get; }
        ILabelViewAdapter DaysSurvivedLabel { get; }
    }
}
