/*
 * Holds a list of cell objects at a transform-backed position with a fixed size and a level of
 * detail. Adding an object subscribes the cell to it and hooks its Freed and Destroyed events.
 * When either event fires, the cell removes the object, which also unhooks it, and then re-raises
 * the event as CellObjectFreed or CellObjectDestroyed with the typed object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A cell contains a collection of cell objects
    /// </summary>
    public class Cell<TCellObject> : ICell where TCellObject : class, ICellObject
    {
        public event Action<int> LodChanged;
        public event Action<TCellObject> CellObjectFreed;
        public event Action<TCellObject> CellObjectDestroyed;

        private readonly Transform _transform;
        private readonly Vector3 _size;

        /// <summary>
        /// -1 means no LOD is assigned yet. ResetLod returns to -1 without raising LodChanged, so
        /// the next assignment of any other value fires the event again.
        /// </summary>
        private int _lod = -1;
        private List<TCellObject> _objects = new List<TCellObject>();
        
        public Cell (Transform transform, Vector3 size)
        {
            _transform = transform;
            _size = size;
        }

        public void ResetLod ()
        {
            _lod = -1;
        }

        public void AddCellObject(TCellObject cellObject)
        {
            _objects.Add(cellObject);

            cellObject.Subscribe(this);
            cellObject.Freed += CellObject_Freed;
            cellObject.Destroyed += CellObject_Destroyed;
        }

        public void RemoveCellObject(TCellObject cellObject)
        {
            // Only an object that is actually in the list gets unsubscribed, so removing an
            // unknown or already removed object does nothing.
            if (_objects.Remove(cellObject))
            {
                cellObject.Unsubscribe(this);
                cellObject.Freed -= CellObject_Freed;
                cellObject.Destroyed -= CellObject_Destroyed;
            }
        }

        private void CellObject_Freed(ICellObject obj)
        {
            var cellObject = (TCellObject)obj;

            // Removal happens before the event is re-raised, so handlers see a cell that no longer
            // lists the object.
            RemoveCellObject(cellObject);

            if (CellObjectFreed == null) return;

            CellObjectFreed(cellObject);
        }

        private void CellObject_Destroyed(ICellObject obj)
        {
            var cellObject = (TCellObject)obj;

            RemoveCellObject(cellObject);

            if (CellObjectDestroyed == null) return;

            CellObjectDestroyed(cellObject);
        }

        public int Id
        {
            get
            {
                // Adds the Atan2 angle in degrees to x + z and truncates the sum; at (10, 0, 10)
                // theta is 45 and Id is 65.
                float theta = Mathf.Atan2(Position.z, Position.x) * 180 / Mathf.PI;                
                return (int)(Position.x + Position.z + theta);
            }
        }

        public Vector3 Position
        {
            get { return _transform.position; }
            set { _transform.position = value; }
        }

        public Vector3 Size
        {
            get { return _size; }
        }

        public int Lod
        {
            get { return _lod; }
            set
            { 
                if (_lod != value)
                {
                    _lod = value;
                    if (LodChanged != null) LodChanged(_lod);
                }
            }
        }

        /// <summary>
        /// Exposes the live list, so edits made through it skip the subscriptions that
        /// AddCellObject makes.
        /// </summary>
        public IList<TCellObject> Objects { get { return _objects; } }

        public Transform ObjectContainer { get; set; }
        public bool Generated { get; set; }
        public bool Loaded { get; set; }
    }
}
