/*
 * Pools two kinds of scene objects behind static entry points that return null or do nothing until
 * an instance has run Awake. Renderable proxies are copies of one prefab that take a given mesh
 * and materials. Impostors come from a prefab table keyed by id and are pooled per id. Pooled and
 * active objects sit under separate containers. The manager also listens for applied options and
 * turns the billboard density setting into a static step value.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.Rendering
{
    public class ImpostorManager : SerializedMonoBehaviour
    {
        public const string IMPOSTOR_SUFFIX = "_Impostor";
        /// <summary>
        /// An id that Pop answers with the shared DummyImpostor when density is LOW or the game is
        /// in career mode.
        /// </summary>
        public const int DYNAMIC_ID = -2;
        private const string IMPOSTOR_ASSETS_PATH = "Prefabs/StrandedObjects/Impostors/";
        public const float STIPPLE_DISTANCE = 30f;
        private const float EXTRA_ZONE_LOADING_BUFFER = 70f;
        public const float ACTIVATION_DISTANCE = 205f;

        /// <summary>
        /// Set when options are applied: HIGH gives 1, MEDIUM gives 2, LOW gives 3.
        /// </summary>
        public static int BILLBOARD_DENSITY_STEP = 1;
        public static int MIN_BILLBOARD_DENSITY = 25;

        /// <summary>
        /// Awake overwrites this, so the last manager to wake serves every static call.
        /// </summary>
        private static ImpostorManager _Instance;
        [SerializeField] private Transform _pooledProxyContainer;
        [SerializeField] private Transform _activeProxyContainer;
        [SerializeField] private Transform _pooledContainer;
        [SerializeField] private Transform _activeContainer;
        [SerializeField] private RenderableProxy _renderableProxyPrefab;

        [Header("Impostors")]
        [SerializeField] private Dictionary<int, ImpostorBase> _impostorPrefabs;
        private Dictionary<int, Stack<ImpostorBase>> _impostorPools =
            new Dictionary<int, Stack<ImpostorBase>>();
        private Stack<RenderableProxy> _proxyPool = new Stack<RenderableProxy>();

        private void Awake()
        {
            _Instance = this;
        }

        private void Start()
        {
            // Removed in OnDestroy so the event manager holds no handler for a destroyed manager.
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
        }

        private void OnDestroy()
        {
            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
        }
        
        private void EventManager_OptionsApplied(OptionsAppliedEvent e)
        {
            var billboardDensity = (int) Options.GraphicsSettings.BillboardDensity;
            if (Game.Mode == GameMode.Career)
            {
                // In career mode the value is raised to at least MEDIUM's integer value, which
                // changes the step chosen below.
                billboardDensity = Mathf.Max(billboardDensity, (int) Quality_LOW_HIGH.MEDIUM);
            }
            
            // A value that matches none of the three cases leaves the previous step unchanged.
            switch ((Quality_LOW_HIGH) billboardDensity)
            {
                case Quality_LOW_HIGH.HIGH:
                    BILLBOARD_DENSITY_STEP = 1;
                    break;
                case Quality_LOW_HIGH.MEDIUM:
                    BILLBOARD_DENSITY_STEP = 2;
                    break;
                case Quality_LOW_HIGH.LOW:
                    BILLBOARD_DENSITY_STEP = 3;
                    break;
            }
        }

        public static RenderableProxy CreateRenderableProxy(Mesh mesh, Renderer renderer)
        {
            return _Instance == null ? null : _Instance.CreateRenderableProxy_(mesh, renderer);
        }

        public static void ReleaseRenderableProxy(RenderableProxy proxy)
        {
            if (_Instance == null)
            {
                return;
            }
            _Instance.ReleaseRenderableProxy_(proxy);
        }

        private RenderableProxy CreateRenderableProxy_(Mesh mesh, Renderer renderer)
        {
            RenderableProxy proxy;
            // Reused proxies keep their old layer, and only new instances are put on the imposter
            // layer here.
            if (_proxyPool.Count > 0)
            {
                proxy = _proxyPool.Pop();
            }
            else
            {
                proxy = Instantiate(_renderableProxyPrefab);
                proxy.gameObject.layer = LodImposterManager.Instance.imposterLayer;
            }
                
            proxy.transform.SetParent(_activeProxyContainer, false);
            // Mesh and materials are always overwritten, so a reused proxy shows nothing from its
            // previous owner.
            proxy.MeshFilter.sharedMesh = mesh;
            proxy.Renderer.sharedMaterials = renderer.sharedMaterials;
            return proxy;
        }

        private void ReleaseRenderableProxy_(RenderableProxy proxy)
        {
            // Release only reparents and pools the proxy; its mesh, materials and renderer state
            // stay until the next Create.
            proxy.transform.SetParent(_pooledProxyContainer);
            _proxyPool.Push(proxy);
        }

        public static ImpostorBase Create(int id)
        {
            return _Instance == null ? null : _Instance.Pop(id);
        }

        private ImpostorBase Pop(int id)
        {
            // This check runs before any pool lookup, and the dummy it returns is not reparented.
            if (id == DYNAMIC_ID && (Options.GraphicsSettings.BillboardDensity == Quality_BillboardDensity.LOW || Game.Mode == GameMode.Career))
            {
                return DummyImpostor.Instance;
            }
            
            ImpostorBase impostor = null;
            Stack<ImpostorBase> pool;
            // A pooled instance is preferred; otherwise the prefab for the id is cloned, and an id
            // with neither gives null.
            if (_impostorPools.TryGetValue(id, out pool) && pool.Count > 0)
            {
                impostor = pool.Pop();
            }
            else if (_impostorPrefabs.TryGetValue(id, out impostor))
            {
                impostor = Instantiate(impostor);
            }

            if (impostor != null)
            {
                impostor.transform.SetParent(_activeContainer, false);
                return impostor;
            }

            return null;
        }

        public static void Release(ImpostorBase impostor)
        {
            if (_Instance == null)
            {
                return;
            }
            _Instance.Push(impostor);
        }

        private void Push(ImpostorBase impostor)
        {
            // Lets the impostor free its own resources before it is parked and its pose and parent
            // instance id are reset.
            impostor.Release();
            impostor.transform.SetParent(_pooledContainer, false);
            impostor.transform.position = Vector3.zero;
            impostor.transform.rotation = Quaternion.identity;
            impostor.ParentInstanceId = 0;

            Stack<ImpostorBase> pool;
            // Pools are keyed by ParentPrefabId and created on the first release for that id.
            if (_impostorPools.TryGetValue(impostor.ParentPrefabId, out pool))
            {
                pool.Push(impostor);
            }
            else
            {
                pool = new Stack<ImpostorBase>();
                pool.Push(impostor);
                _impostorPools.Add(impostor.ParentPrefabId, pool);
            }
        }
    }
}
