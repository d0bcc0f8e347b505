using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    public class FixedTime
    {
        //return time step with factors for slower fixed updates
        public static float TimeStep(IFixedTick tickable)
        {
            // Inside FixedUpdate the step is scaled by the rate's integer value, which has to
            // equal the number of fixed steps between calls. Outside it, this is the plain frame
            // delta.
            return Time.inFixedTimeStep ? Time.fixedDeltaTime * (int)tickable.Rate : Time.deltaTime;
        }
    }

    // Helper component to allow non-monobehaviour scripts to receive fixed updates.
    public class FixedTicker : MonoBehaviour
    {
        private static FixedTicker _Instance;
        public static FixedTicker Instance
        {
            get
            {
                if (_Instance == null && !Game.IsQuitting)
                {
                    // AddComponent runs Awake while _Instance is still null, so this object is not
                    // destroyed as a duplicate. Once the game is quitting, the getter returns
                    // null.
                    _Instance = new GameObject("~FixedTicker").AddComponent<FixedTicker>();
                    _Instance.transform.SetAsFirstSibling();
                    _Instance.transform.position = Vector3.zero;
                    _Instance.transform.rotation = Quaternion.identity;
                }

                return _Instance;
            }
        }

        private readonly List<IFixedTick> _tickables = new List<IFixedTick>();
        private int _ticks;

        void Awake()
        {
            // Make sure we're the only instance
            if (_Instance != null)
            {
                GameObject.Destroy(gameObject);
                return;
            }
        }

        void OnDestroy()
        {
            // A destroyed duplicate must not clear the live instance.
            if (_Instance != this)
                return;

            _Instance = null;
        }

        public void Add(IFixedTick tickable)
        {
            // Duplicates are not checked, so adding twice ticks twice per step. Remove drops one
            // entry.
            _tickables.Add(tickable);
        }

        public void Remove(IFixedTick tickable)
        {
            _tickables.Remove(tickable);
        }

        void FixedUpdate()
        {
            // Don't run if we're loading a scene
            if (LevelLoader.IsLoadingScene())
                return;

            //increment our fixed ticker
            _ticks++;

            //reset if necessary
            if (_ticks > 3)
                _ticks = 0;

            //noting our ticker allows for cheap frame skipping
            bool halfRate = _ticks % 2 == 0;
            bool quarterRate = (_ticks % 4 == 0);

            //tick the tickables!
            for (int i = 0; i < _tickables.Count; i++)
            {
                IFixedTick tickable = _tickables[i];
                if (tickable.Rate == FixedTickRate.Half && !halfRate)
                    continue;
                else if (tickable.Rate == FixedTickRate.Quarter && !quarterRate)
                    continue;

                if (tickable.Active)
                {
                    try
                    {
                        tickable.FixedTick();
                    }
                    catch (System.Exception e)
                    {
                        // A tickable that throws is dropped for good, and the ones after it miss
                        // this step.
                        _tickables.RemoveAt(i);
                        Debug.LogException(e);

                        // Break out of loop so we don't accidentially try to
                        // access an index that no longer exists
                        break;
                    }
                }
            }
        }
    }
}
