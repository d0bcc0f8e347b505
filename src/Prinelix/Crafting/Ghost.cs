/*
 * Shows a placement preview of a craftable: Awake indexes the child GhostCollider objects by type,
 * and Initialize copies the craftable's mesh and textures onto copies of this ghost's own
 * material, then turns on the one collider matching the craftable's type. Trigger callbacks adjust
 * the Colliding condition as other colliders enter and leave. Initialize must run before any
 * trigger event, since both handlers read the active collider it assigns.
 */
using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Ghost : MonoBehaviour
    {
        [SerializeField]
        private Material _material;
        [SerializeField]
        private MeshFilter _meshFilter;
        [SerializeField]
        private MeshRenderer _meshRenderer;
        [SerializeField]
        private BoxCollider _universalCollider;
        [SerializeField]
        private SphereCollider _playerProximityCollider;

        private Condition _colliding;
        private GameObject _activeCollider;
        private Dictionary<GhostCollider.ColliderType, GameObject> _ghostColliders = new Dictionary<GhostCollider.ColliderType, GameObject>();

        public Condition Colliding { get { return _colliding; } }

        private void Awake()
        {
            // Passing true includes inactive children, which matters because colliders sit
            // disabled until chosen.
            foreach (GhostCollider collider in GetComponentsInChildren<GhostCollider>(true))
            {
                if (collider.Collider != null)
                {
                    // Keeps the proximity sphere from reacting to the ghost's own colliders.
                    Physics.IgnoreCollision(_playerProximityCollider, collider.Collider);
                }
                // Add throws on a repeated type, so each ColliderType may appear on at most one
                // child.
                _ghostColliders.Add(collider.Type, collider.gameObject);
            }
        }

        public void Enable()
        {
            gameObject.SetActive(true);
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public bool Initialize(ICraftable craftable)
        {
            // Disabling everything first leaves exactly the chosen collider active afterwards.
            DisableAllColliders();
            // Must precede InitializeCollider, which sizes the box from the mesh assigned here.
            InitializeGhostProxy(craftable);
            InitializeCollider(craftable);
            // A fresh condition discards overlap counts left from the previous craftable.
            _colliding = new Condition();
            return true;
        }

        private void InitializeGhostProxy(ICraftable craftable)
        {
            Material[] sharedMaterials = craftable.GhostRenderer.sharedMaterials;
            Material[] materials = new Material[sharedMaterials.Length];
            for (int i = 0; i < sharedMaterials.Length; i++)
            {
                // One material per source slot, so submesh indices keep their mapping.
                materials[i] = new Material(_material);
                Texture diffuseTexture = sharedMaterials[i].GetTexture("_MainTex");
                Texture normalMapTexture = sharedMaterials[i].GetTexture("_BumpMap");
                if (diffuseTexture != null)
                {
                    materials[i].SetTexture("_MainTex", diffuseTexture);
                }
                if (normalMapTexture != null)
                {
                    materials[i].SetTexture("_BumpTex", normalMapTexture);
                }
            }
            _meshRenderer.sharedMaterials = materials;
            _meshFilter.sharedMesh = craftable.GhostMesh;
            // Refreshes bounds so the box sizing below matches the mesh vertices.
            _meshFilter.sharedMesh.RecalculateBounds();
        }

        private void InitializeCollider(ICraftable craftable)
        {
            // The craftable's type needs a matching child; otherwise _activeCollider stays null.
            _ghostColliders.TryGetValue(craftable.ColliderType, out _activeCollider);
            switch (craftable.ColliderType)
            {
                case GhostCollider.ColliderType.Box:
                    BoxCollider box = _activeCollider.GetComponent<BoxCollider>();
                    box.center = _meshFilter.sharedMesh.bounds.center;
                    box.size = _meshFilter.sharedMesh.bounds.size;
                    break;
            }
            // Copying the tag lets the trigger handlers apply the same exclusion rule as the
            // craftable.
            _activeCollider.gameObject.tag = craftable.gameObject.tag;
            _activeCollider.SetActive(true);
        }

        private void DisableAllColliders()
        {
            _universalCollider.gameObject.SetActive(false);
            foreach (KeyValuePair<GhostCollider.ColliderType, GameObject> pair in _ghostColliders)
            {
                pair.Value.gameObject.SetActive(false);
            }
        }

        private void OnTriggerEnter(Collider col)
        {
            // Enter and exit use the same filter so increments and decrements stay paired.
            if (_activeCollider.CompareTag("NoBuildingCollision") || col.CompareTag("NoBuildingCollision"))
            {
                return;
            }
            _colliding++;
        }

        private void OnTriggerExit(Collider col)
        {
            if (_activeCollider.CompareTag("NoBuildingCollision") || col.CompareTag("NoBuildingCollision"))
            {
                return;
            }
            _colliding--;
        }
    }
}
