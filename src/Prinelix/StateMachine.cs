/*
 * Runs a state machine that finds each state's handlers by reflection. The current state can be
 * any object, and its handlers are methods on the runtime type named "<state>_<Handler>", such as
 * Idle_Update or Idle_EnterState. Setting CurrentState to a different value starts the old state's
 * exit routine, rebinds the handlers for the new state, then starts its enter routine. Bound
 * delegates are cached per state and handler name. Update and FixedTick forward to the bound
 * handlers, skipping while LevelLoader reports this object as loading, and the component registers
 * with FixedTicker while enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Prinelix {
    public class StateMachine<T> : MonoBehaviour, IFixedTick where T : MonoBehaviour {
        private object _currentState;
        private object _previousState;

        private Dictionary<object, Dictionary<string, Delegate>> _methodCache =
            new Dictionary<object, Dictionary<string, Delegate>>();

        private IEnumerator EnterStateEnumerator;
        private IEnumerator ExitStateEnumerator;

        public object CurrentState {
            get => _currentState;
            set {
                // Equality uses Equals, so an enum state compares by value, and setting the same
                // state again does not rerun exit and enter.
                if (_currentState != null && _currentState.Equals(value)) {
                    return;
                }

                _previousState = _currentState;
                _currentState = value;

                ApplyStateChange();
            }
        }

        /// <summary>
        /// Handlers default to no-ops, so they can be invoked before any state has been set.
        /// </summary>
        private Action DoUpdate = DoNothing;
        private Action DoLateUpdate = DoNothing;
        private Action DoFixedUpdate = DoNothing;
        private Action<Collider> DoOnTriggerEnter = DoNothingCollider;
        private Action<Collider> DoOnTriggerExit = DoNothingCollider;
        private Action<Collision> DoOnCollisionEnter = DoNothingCollision;
        private Action<Collision> DoOnCollisionExit = DoNothingCollision;
        private Func<IEnumerator> EnterState = DoNothingCoroutine;
        private Func<IEnumerator> ExitState = DoNothingCoroutine;


        public FixedTickRate Rate => FixedTickRate.Quarter;
        bool IFixedTick.Active => isActiveAndEnabled;


        private static void DoNothing() {
        }

        private static void DoNothingCollider(Collider collider) {
        }

        private static void DoNothingCollision(Collision collider) {
        }

        private static IEnumerator DoNothingCoroutine() {
            yield break;
        }

        private void Update() {
            if (LevelLoader.IsLoading(gameObject)) {
                return;
            }

            DoUpdate();
        }

        /// <summary>
        /// Forwards to the state's FixedUpdate handler, not its Update handler.
        /// </summary>
        public virtual void FixedTick() {
            if (LevelLoader.IsLoading(gameObject)) {
                return;
            }

            DoFixedUpdate();
        }

        protected virtual void OnEnable() {
            // If no FixedTicker instance exists when the component is enabled, it is not
            // registered.
            FixedTicker.Instance?.Add(this);
        }

        protected virtual void OnDisable() {
            FixedTicker.Instance?.Remove(this);
        }

        private void GetCurrentStateMethods() {
            DoUpdate = GetDelegate<Action>("Update", DoNothing);
            DoLateUpdate = GetDelegate<Action>("LateUpdate", DoNothing);
            DoFixedUpdate = GetDelegate<Action>("FixedUpdate", DoNothing);
            DoOnTriggerEnter = GetDelegate<Action<Collider>>("OnTriggerEnter", DoNothingCollider);
            DoOnTriggerExit = GetDelegate<Action<Collider>>("OnTriggerExit", DoNothingCollider);
            DoOnCollisionEnter = GetDelegate<Action<Collision>>("OnCollisionEnter", DoNothingCollision);
            DoOnCollisionExit = GetDelegate<Action<Collision>>("OnCollisionExit", DoNothingCollision);
            EnterState = GetDelegate<Func<IEnumerator>>("EnterState", DoNothingCoroutine);
            ExitState = GetDelegate<Func<IEnumerator>>("ExitState", DoNothingCoroutine);
        }

        /// <summary>
        /// Looks up "&lt;state&gt;_&lt;mth&gt;" once per state and name, searching public,
        /// non-public and inherited instance methods. For example, state Idle with "Update" finds
        /// Idle_Update. The result is cached, including the fallback when no method exists.
        /// </summary>
        private TDelegate GetDelegate<TDelegate>(string mth, TDelegate def) where TDelegate : class {
            if (!_methodCache.TryGetValue(_currentState, out var methods)) {
                methods = new Dictionary<string, Delegate>();
                _methodCache[_currentState] = methods;
            }

            if (!methods.TryGetValue(mth, out var method)) {
                // GetType() returns the runtime type, so methods declared on the derived class are
                // found. The state is turned into text through its ToString.
                var mInfo = GetType().GetMethod(_currentState + "_" + mth,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                if (mInfo != null) {
                    // Lets an enter/exit handler return void; the wrapper runs it and
                    // hands StartCoroutine an empty routine.
                    if (typeof(TDelegate) == typeof(Func<IEnumerator>) && mInfo.ReturnType != typeof(IEnumerator)) {
                        var voidAct = Delegate.CreateDelegate(typeof(Action), this, mInfo) as Action;
                        Func<IEnumerator> voidToIEnumeratorConverter = () => {
                            voidAct();
                            return DoNothingCoroutine();
                        };
                        method = voidToIEnumeratorConverter;
                    }
                    else {
                        // CreateDelegate throws if the method's signature does not fit TDelegate.
                        method = Delegate.CreateDelegate(typeof(TDelegate), this, mInfo);
                    }
                }
                else {
                    method = def as Delegate;
                }

                // The fallback is cached too, so a state without this handler is not searched
                // again.
                methods[mth] = method;
            }

            return method as TDelegate;
        }

        /// <summary>
        /// The exit routine starts before rebinding because ExitState still holds the old state's
        /// routine at that point. StartCoroutine runs a routine up to its first yield at once, so
        /// an enter routine that sets CurrentState changes state again before the outer setter
        /// returns.
        /// </summary>
        private void ApplyStateChange() {
            if (ExitState != null) {
                StartCoroutine(ExitState());
            }

            GetCurrentStateMethods();

            if (EnterState != null) {
                StartCoroutine(EnterState());
            }
        }
    }
}
