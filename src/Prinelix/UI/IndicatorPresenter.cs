/*
 * Rotates damage-direction indicators around the screen to point toward where the player was hit.
 * SetPlayer subscribes to the player statistics' DirectionalDamage event. Each event instantiates
 * the view's indicator prefab, initializes it with the event data, and parents it under the view's
 * container. Every frame, Update turns each tracked indicator toward the hit point's bearing
 * relative to the player's facing. Indicators that have destroyed themselves are dropped from the
 * list. A missing or wrong-typed view is replaced with the null indicator view.
 */
using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// Lets a presenter receive its view at runtime as a general ViewAdapterBase.
    /// </summary>
    public abstract class ControllerBase : MonoBehaviour
    {
        public abstract void SetView(ViewAdapterBase view);
    }

    public class IndicatorPresenter : ControllerBase, INeedPlayerComponent
    {
        [SerializeField] private IndicatorViewBase _view;

        private IPlayer _player;
        private List<IndicatorElementBase> _indicators = new List<IndicatorElementBase>();

        IPlayer INeedPlayerComponent.Player => _player;

        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("IndicatorPresenter:: No view component assigned!");
                _view = NullIndicatorViewBase.Instance;
            }
        }

        public override void SetView(ViewAdapterBase view)
        {
            // The as-cast yields null for any other view type, which triggers the null-view
            // fallback below.
            _view = view as IndicatorViewBase;

            if (_view == null)
            {
                Debug.LogError("IndicatorPresenter:: No view component assigned!");
                _view = NullIndicatorViewBase.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            // The player must be non-null here, or this line throws. The handler is removed again
            // in OnDestroy.
            _player.Statistics.DirectionalDamage += PlayerStatistics_DirectionalDamage;
        }

        private void OnDestroy()
        {
            if(_player != null && _player.Statistics != null)
            {
                _player.Statistics.DirectionalDamage -= PlayerStatistics_DirectionalDamage;
            }
        }

        public void NewIndicator(IndicatorDataBase data)
        {
            if(data == null)
            {
                // A null payload creates no indicator.
                return;
            }

            IndicatorElementBase indicator = Instantiate(_view.IndicatorPrefab);
            indicator.Initialize(data);
            AddIndicator(indicator);
        }

        private void Update()
        {
            if(_player == null)
            {
                return;
            }

            for (int i = 0; i < _indicators.Count; i++)
            {
                IndicatorElementBase indicator = _indicators[i];

                // The stale entry is removed and this frame's pass ends, so any later indicators
                // are rotated on the next frame.
                if(BravaNia.IsNullOrDestroyed(indicator))
                {
                    _indicators.Remove(indicator);
                    return;
                }

                var dir = _player.transform.forward;
                // The vector from the player to the hit point is flattened onto the horizontal
                // plane, so hits above or below still read as a ground bearing.
                var dir2 = indicator.Data.Direction - _player.transform.position;
                dir2.y = 0;
                dir2.Normalize();

                var cross = Vector3.Cross(dir, dir2);
                // The sign of this value tells which side of the player's facing the hit lies on.
                // Vector3.Angle only returns 0 to 180 degrees.
                var dot = -Vector3.Dot(cross, _player.transform.up);
                float angle = Vector3.Angle(dir2, dir);

                angle = AngleCircumference(dot, angle);

                // This eases toward the target rotation about the screen's z axis. At 60 fps the
                // blend factor is about 10/60 ≈ 0.17 per frame.
                indicator.transform.localRotation =
                    Quaternion.Slerp(indicator.transform.localRotation, Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)), 10f * Time.deltaTime);
            }
        }

        public void AddIndicator(IndicatorElementBase indicator)
        {
            // Duplicates are ignored. The indicator is re-parented with worldPositionStays false,
            // so it keeps its local layout values under the container.
            if(!_indicators.Contains(indicator))
            {
                indicator.transform.SetParent(_view.IndicatorContainer.Transform, false);
                _indicators.Add(indicator);
            }
        }

        public void RemoveIndicator(IndicatorElementBase indicator)
        {
            _indicators.Remove(indicator);
        }

        public void DestroyIndicator(IndicatorElementBase indicator)
        {
            RemoveIndicator(indicator);
            BravaNia.Destroy(indicator.gameObject);
        }

        private void PlayerStatistics_DirectionalDamage(IndicatorDataBase data)
        {
            NewIndicator(data);
        }

        /// <summary>
        /// Maps a 0–180 degree angle onto a full 0–360 degree range using the side sign. Example:
        /// dot -0.5 with angle 90 gives 360 - 90 = 270, while dot 0.3 with angle 45 stays 45. A dot
        /// of exactly 0 keeps the angle unchanged.
        /// </summary>
        public float AngleCircumference(float dot, float angle)
        {
            float angleNew = angle;
            float fullCircle = 360;

            angleNew = angle;
            if (dot < 0)
            {
                angleNew = fullCircle - angle;
            }

            return angleNew;
        }
    }
}
