using System;
using Prinelix.Rendering;
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A fish placed by a FishSpawner cell: it shows its template at the cell's level of detail,
    /// draws bobbers within its interest radius, and leaves the world when caught.
    /// </summary>
    public class FishBase : MonoBehaviour, ICellObject, IFishable
    {
        [SerializeField]
        private int _prefabId;

        [SerializeField]
        private FishingData _fishingData;

        [SerializeField]
        private RenderableWithLods _fishTemplate;

        [SerializeField]
        private RenderableProxy _proxy;

        /// <summary>
        /// Local to the fish's position.
        /// </summary>
        [SerializeField]
        private Bounds _bounds;

        [SerializeField]
        private float _interestRadius;

        private bool _hooked;

        public event Action<ICellObject> Freed;
        public event Action<ICellObject> Destroyed;

        public int PrefabId { get { return _prefabId; } }
        public FishingData FishingData { get { return _fishingData; } }
        public RenderableWithLods FishTemplate { get { return _fishTemplate; } }

        public void Subscribe(ICell cell)
        {
            cell.LodChanged += Cell_LodChanged;
        }

        public void Unsubscribe(ICell cell)
        {
            cell.LodChanged -= Cell_LodChanged;
        }

        private void Cell_LodChanged(int lod)
        {
            // Levels past the last lod keep the last one.
            Renderable renderable = _fishTemplate.Renderable;
            if (lod > 0 && _fishTemplate.Lods != null && _fishTemplate.Lods.Length > 0)
            {
                renderable = _fishTemplate.Lods[Mathf.Min(lod, _fishTemplate.Lods.Length) - 1];
            }

            _proxy.MeshFilter.sharedMesh = renderable.Mesh;
            _proxy.Renderer.sharedMaterial = renderable.Material;
        }

        public void Destroy()
        {
            Destroyed?.Invoke(this);
            UnityEngine.Object.Destroy(gameObject);
        }

        public void Free()
        {
            Freed?.Invoke(this);
        }

        public Bounds GetBounds()
        {
            return new Bounds(transform.position + _bounds.center, _bounds.size);
        }

        public bool CheckPositionInBounds(Vector3 position)
        {
            return GetBounds().Contains(position);
        }

        /// <summary>
        /// A fish already on a line takes no interest in other bobbers.
        /// </summary>
        public bool CheckPositionInInterestRadius(Vector3 position)
        {
            return !_hooked && (position - transform.position).sqrMagnitude <= _interestRadius * _interestRadius;
        }

        public void Hook(bool hooked)
        {
            _hooked = hooked;
        }

        /// <summary>
        /// The caught fish leaves the world; its cell drops it through Destroyed.
        /// </summary>
        public void Catch()
        {
            Destroy();
        }

        public JObject Save()
        {
            JObject data = new JObject();
            data.AddField("Id", _prefabId);
            data.AddField("position", JSerializer.Serialize(transform.position));

            return data;
        }

        public void Load(JObject data)
        {
            transform.position = JSerializer.Deserialize<Vector3>(data.GetField("position"));
        }
    }
}
