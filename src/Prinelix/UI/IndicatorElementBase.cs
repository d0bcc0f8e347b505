/*
 * Holds the data for one on-screen indicator and links the element to its view. Initialize must be
 * called before the presenter reads Data.
 */
using UnityEngine;

namespace Prinelix.UI
{
    [System.Serializable]
    public class IndicatorDataBase
    {
        public IndicatorDataBase(Vector3 direction)
        {
            Direction = direction;
        }

        /// <summary>
        /// IndicatorPresenter treats this as a world point and subtracts the player position from
        /// it.
        /// </summary>
        public Vector3 Direction { get; set; }
    }

    public abstract class IndicatorElementBase : MonoBehaviour
    {
        [SerializeField] private IndicatorElementViewBase _view;

        private IndicatorDataBase _data;

        protected IndicatorElementViewBase View => _view;

        public IndicatorDataBase Data => _data;

        public void Initialize(IndicatorDataBase data)
        {
            _data = data;
        }
    }
}
