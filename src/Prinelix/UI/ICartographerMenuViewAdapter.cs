/*
 * View adapter for the cartographer menu. It has a canvas group, a map handle and a world map slot
 * prefab, and containers for map slots and for local and remote map lists. It also has search,
 * retrieving, no-maps, seed and info widgets, and buttons for switching lists, randomizing,
 * applying, creating an island and cancelling. CreateMapListElement builds an IMapListElement
 * under the Transform it is given.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface ICartographerMenuViewAdapter : IViewAdapter
	{
		ICanvasGroupViewAdapter CanvasGroup { get; }
		MapEditor.IMapHandle MapHandle { get; }
		MapEditor.UWorldMapSlot MapSlotPrefab { get; }
		GameObject MapSlotsContainer { get; }
		GameObject LocalMapListContainer { get; }
		GameObject RemoteMapListContainer { get; }
		IInputFieldViewAdapter SearchInputField { get; }
		ILabelViewAdapter RetrievingLabel { get; }
		ILabelViewAdapter NoMapsLabel { get; }
		IButtonViewAdapter LocalMapsButton { get; }
		IButtonViewAdapter RemoteMapsButton { get; }
		ILabelButtonViewAdapter RandomizeButton { get; }
		ILabelButtonViewAdapter ApplyButton { get; }
		ILabelButtonViewAdapter CreateIslandButton { get; }
		ILabelButtonViewAdapter CancelButton { get; }
		ILabelViewAdapter WorldSeedLabel { get; }
		ILabelViewAdapter InfoLabel { get; }

		MapEditor.IMapListElement CreateMapListElement( Transform container );
	}
}
