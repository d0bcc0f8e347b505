/*
 * Maps the adapter's colour, sprite and enabled properties straight onto a Unity UI Image, reading
 * and writing it with no caching or checks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    /// <summary>
    /// Adding this adapter also adds an Image if the GameObject lacks one.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class UImageViewAdapter : ImageViewAdapterBase<Image>
    {
        public override Color Color
        {
            get { return Image.color; }
            set { Image.color = value; }
        }

        public override Sprite Sprite
        {
            get { return Image.sprite; }
            set { Image.sprite = value; }
        }

        public override bool Enabled
        {
            get { return Image.enabled; }
            set { Image.enabled = value; }
        }
    }
}
