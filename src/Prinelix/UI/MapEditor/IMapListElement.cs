/*
 * A list entry for one Map, with popular and featured flags, name, description, author and version
 * labels, a preview texture, and edit and delete buttons. Its click and drag events all use
 * MapListElementHandler, which passes the element itself along with the pointer event data.
 */
using Prinelix.Terrain;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI.MapEditor {

    public interface IMapListElement : IViewAdapter {
        GameObject gameObject { get; }
        Map Map { get; set; }
        bool Popular { get; set; }
        bool Featured { get; set; }

        ILabelViewAdapter NameLabel { get; }
        ILabelViewAdapter DescriptionLabel { get; }
        ILabelViewAdapter AuthorLabel { get; }
        ILabelViewAdapter VersionLabel { get; }
        ITextureViewAdapter PreviewImage { get; }

        ILabelButtonViewAdapter EditButton { get; }
        ILabelButtonViewAdapter DeleteButton { get; }

        event MapListElementHandler EditClick;
        event MapListElementHandler DeleteClick;
        event MapListElementHandler BeginDrag;
        event MapListElementHandler Drag;
        event MapListElementHandler EndDrag;
    }

    /// <summary>
    /// Each handler receives the sending element, so one handler can serve many entries.
    /// </summary>
    public delegate void MapListElementHandler(IMapListElement sender, PointerEventData eventData);

}
