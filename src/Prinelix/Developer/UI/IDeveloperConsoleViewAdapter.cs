/*
 * View adapter for a developer console: an output label, a scrollbar and an input field, each
 * reached through a Prinelix.UI adapter interface.
 */
namespace Prinelix.Developer.UI
{
	public interface IDeveloperConsoleViewAdapter : Prinelix.UI.IViewAdapter
	{
		Prinelix.UI.ILabelViewAdapter OutputLabel { get; }
		Prinelix.UI.IScrollbarViewAdapter Scrollbar { get; }
		Prinelix.UI.IInputFieldViewAdapter InputField { get; }
	}
}
