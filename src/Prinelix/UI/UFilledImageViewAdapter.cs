using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// An image whose fill amount is Fill, e.g. a radial bar.
    /// </summary>
    public class UFilledImageViewAdapter : UImageViewAdapter, IFilledImageViewAdapter
    {
        public float Fill
        {
            get { return Image.fillAmount; }
            set { Image.fillAmount = value; }
        }

        /// <summary>
        /// Eases Fill towards the target; called once a frame, speed is the share of the gap closed
        /// per second.
        /// </summary>
        public void SmoothFill(float fill, float speed)
        {
            Fill = Mathf.Lerp(Fill, fill, speed * Time.deltaTime);
        }
    }
}
