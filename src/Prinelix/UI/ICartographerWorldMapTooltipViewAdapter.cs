/*
 * Tooltip adapter with name, author, description, version and status labels, a canvas group, and
 * SetPosition, which takes a Vector2 screen position. gameObject and TooltipGameObject are
 * separate members, so the tooltip object need not be the adapter's own object.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface ICartographerWorldMapTooltipViewAdapter : IViewAdapter
	{
		GameObject gameObject { get; }
		GameObject TooltipGameObject { get; }
		ICanvasGroupViewAdapter CanvasGroup { get; }
		ILabelViewAdapter NameLabel { get; }
		ILabelViewAdapter AuthorLabel { get; }
		ILabelViewAdapter DescriptionLabel { get; }
		ILabelViewAdapter VersionNumberLabel { get; }
		ILabelViewAdapter StatusLabel { get; }

		void SetPosition( Vector2 screenPosition );
	}
}
