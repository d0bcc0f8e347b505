/*
 * A slot view that holds a settable Map, a preview texture and a button; MapSlotHandler passes the
 * slot along with the pointer event data.
 */
using Prinelix.Terrain;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI.MapEditor {

    public interface IWorldMapSlot : IViewAdapter {
        GameObject gameObject { get; }
        Map Map { get; set; }

        ITextureViewAdapter PreviewImage { get; }
        IButtonViewAdapter Button { get; }
    }

    public delegate void MapSlotHandler(IWorldMapSlot sender, PointerEventData eventData);

}
