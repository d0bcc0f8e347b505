/*
 * Keeps a 3 by 3 grid of square cells around a followed transform and fills each cell with objects
 * placed from a list of settings entries. Initialize builds the grid once. After that,
 * UpdateCenterCell runs on a timer: it finds the cell that holds the follower, reorders the cell
 * array so that cell sits in the middle, repositions the grid around it, and rebuilds any cell
 * marked as not generated. To build a cell, the code seeds the shared random generator with the
 * cell's Id and then handles each settings entry in turn: it chooses random, radial or even
 * positions, runs the entry's modifiers and validators, and instantiates the prefab at each
 * accepted position. The cell positions are also exposed as hashes through IHashCollection and
 * registered with HashCollectionCache.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix.Serialization;
using Prinelix.Utilities;
using SharpNeatLib.Maths;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class CellObjectSpawner<TCellObject> : CellObjectSpawner, IHashCollection where TCellObject : MonoBehaviour, ICellObject
    {
        /// <summary>
        /// _hashOffset is added to every cell hash, both when answering HasHash and when querying
        /// HashCollectionCache before a cell is built.
        /// </summary>
        [Tooltip("Hash offset to separate cell comparisons for spawners that share the same type if needed.")]
        [SerializeField] private int _hashOffset;

        /// <summary>
        /// Grid side length. The cell arrays hold CELLS * CELLS = 9 entries, and index 4 is the
        /// middle cell.
        /// </summary>
        private const int CELLS = 3;
        /// <summary>
        /// Caps grid points per axis in EvenPlacement at 8, so one settings entry yields at most 64
        /// even placements per cell.
        /// </summary>
        private const int CELL_RESOLUTION = 8;

        /// <summary>
        /// Saved object data keyed by cell Id and filled by SaveCellObjects; each list is reused
        /// and cleared the next time that Id is saved.
        /// </summary>
        private Dictionary<int, IList<JObject>> _cellObjectsDataCache = new Dictionary<int, IList<JObject>>();
        /// <summary>
        /// Live cells at index cx * CELLS + cz, where UpdateCellPositions uses cz to pick the x
        /// column and cx to pick the z row.
        /// </summary>
        private Cell<TCellObject>[] _cells = new Cell<TCellObject>[CELLS * CELLS];
        private Cell<TCellObject>[] _swapCells = new Cell<TCellObject>[CELLS * CELLS];

        [SerializeField] private ICreateCellObjects<TCellObject> _cellObjectCreator;
        /// <summary>
        /// Receives every object a cell frees, both through the cell's CellObjectFreed event and
        /// from ClearCellObjects.
        /// </summary>
        [SerializeField] private IFreeCellObjects<TCellObject> _cellObjectDestroyer;

        [SerializeField] private List<CellObjectSettings<TCellObject>> _cellObjectsSettings;
        [SerializeField] private int _cellWidth = 20;

        /// <summary>
        /// Shared result buffer returned by all three placement methods. Each call clears it, so a
        /// caller must finish with the result before the next call.
        /// </summary>
        private List<Placement> _placements = new List<Placement>();
        /// <summary>
        /// Reseeded with the cell Id before each cell is built, so a given Id replays the same
        /// draws.
        /// </summary>
        private FastRandom _random = new FastRandom();

        /// <summary>
        /// Returns true if any of the nine cells has a position hash that, plus _hashOffset, equals
        /// hash.
        /// </summary>
        bool IHashCollection.HasHash(int hash)
        {
            for (int i = 0; i < _cells.Length; i++)
            {
                Cell<TCellObject> cell = _cells[i];
                if (Vector3Tools.Hash(cell.Position) + _hashOffset == hash)
                {
                    return true;
                }
            }

            return false;
        }

        public IList<CellObjectSettings<TCellObject>> CellObjectsSettings => _cellObjectsSettings;
        /// <summary>
        /// Cells reach this far from their centre on x and z; with the default width of 20 that is
        /// 10.
        /// </summary>
        protected float HalfCellWidth => _cellWidth * 0.5f;

        public override void Initialize(Transform follow)
        {
            // The base call comes first because CreateCells reads Following straight away.
            base.Initialize(follow);
            CreateCells();
        }

        void OnDestroy()
        {
            // Undoes the HashCollectionCache.Add made in CreateCells.
            HashCollectionCache.Remove(this);
        }

        private void CreateCells()
        {
            // The start point is the follower's x and z rounded to the nearest multiple of 16, and
            // y is dropped; for example, x 37 becomes 32.
            Vector3 followPosition = new Vector3(Mathf.Round(Following.position.x / 16) * 16, 0, Mathf.Round(Following.position.z / 16) * 16);
            for (int cz = 0; cz < CELLS; cz++)
            {
                for (int cx = 0; cx < CELLS; cx++)
                {
                    // CELLS / 2f is 1.5, so after the half width is added the offsets come out as
                    // -1, 0 and +1 cell widths. Here the inner index cx feeds z and cz feeds x.
                    float offsetZ = cx - (CELLS / 2f);
                    float offsetX = cz - (CELLS / 2f);

                    Vector3 cellPosition = Vector3.zero;
                    cellPosition.x = followPosition.x + offsetX * _cellWidth + HalfCellWidth;
                    cellPosition.z = followPosition.z + offsetZ * _cellWidth + HalfCellWidth;

                    GameObject cellObject = new GameObject("Cell");
                    cellObject.transform.parent = this.transform;
                    cellObject.transform.position = cellPosition;

                    GameObject objectContainer = new GameObject("Objects");
                    objectContainer.transform.parent = cellObject.transform;
                    objectContainer.transform.localPosition = Vector3.zero;

                    Cell<TCellObject> cell = new Cell<TCellObject>(cellObject.transform, Vector3.one * _cellWidth);
                    cell.ObjectContainer = objectContainer.transform;
                    cell.CellObjectFreed += FreeCellObject;

                    _cells[cx * CELLS + cz] = cell;
                }
            }

            // UpdateCellPositions lays the grid out around index 4, and then UpdateCellObjects
            // builds each cell that is not yet Generated.
            UpdateCellPositions();
            UpdateCellObjects();

            HashCollectionCache.Add(this);

            // The timer finds UpdateCenterCell by name, so renaming the method stops grid updates.
            // The first check runs after one second, then every half second.
            InvokeRepeating("UpdateCenterCell", 1, 0.5f);
        }

        /// <summary>
        /// Recentres the grid on the follower: it finds the cell that holds the follower, shifts
        /// the array so that cell lands at index 4, marks cells that move across the grid as not
        /// generated, then repositions and refills.
        /// </summary>
        private void UpdateCenterCell()
        {
            Vector3 followPosition = Following.position;
            Cell<TCellObject> center = null;
            int cellOffsetX = 0;
            int cellOffsetZ = 0;

            //Find the center cell and calculate necessary offsets to bring it to the center
            for (int cz = 0; cz < CELLS; cz++)
            {
                for (int cx = 0; cx < CELLS; cx++)
                {
                    Cell<TCellObject> cell = _cells[cx * CELLS + cz];

                    // The lower bounds are inclusive, so a follower exactly on a cell edge still
                    // matches a cell.
                    if (followPosition.x >= cell.Position.x - HalfCellWidth)
                    {
                        if (followPosition.x < cell.Position.x + HalfCellWidth)
                        {
                            if (followPosition.z >= cell.Position.z - HalfCellWidth)
                            {
                                if (followPosition.z < cell.Position.z + HalfCellWidth)
                                {
                                    // Cells are spaced one width apart with half-open bounds, so
                                    // at most one cell can match. The break leaves only the inner
                                    // loop, but no later cell can match anyway.
                                    center = cell;
                                    // These offsets carry the found cell to the middle; for
                                    // example, a match at cx 0, cz 2 gives cellOffsetX 1 and
                                    // cellOffsetZ -1.
                                    cellOffsetZ = 1 - cz;
                                    cellOffsetX = 1 - cx;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            const int CENTER_CELL = CELLS * CELLS / 2;

            //If the follower left the grid entirely, move the grid onto it and rebuild every cell
            if (center == null)
            {
                Cell<TCellObject> middle = _cells[CENTER_CELL];
                // Snaps the shift to whole cell widths. With width 20, follower x 137 and middle x
                // 40: 97 / 20 = 4.85, which rounds to 5, a shift of 100, so the middle lands at
                // 140.
                float shiftX = Mathf.Round((followPosition.x - middle.Position.x) / _cellWidth) * _cellWidth;
                float shiftZ = Mathf.Round((followPosition.z - middle.Position.z) / _cellWidth) * _cellWidth;
                for (int i = 0; i < _cells.Length; i++)
                {
                    // Every cell must be rebuilt because the whole grid moves onto new ground.
                    _cells[i].Generated = false;
                    _cells[i].Loaded = false;
                }
                // Only the middle cell moves here. The offsets stay 0, so no reordering happens,
                // and UpdateCellPositions places the other eight cells around it below.
                middle.Position = new Vector3(middle.Position.x + shiftX, 0, middle.Position.z + shiftZ);
                center = middle;
            }

            //If the center cell was not the center of our cell grid, then build the new grid
            if (center != _cells[CENTER_CELL])
            {
                // A fresh array is needed because after an earlier swap _swapCells and _cells are
                // the same array, and writing into it while reading _cells would overwrite cells
                // not yet moved.
                _swapCells = new Cell<TCellObject>[CELLS * CELLS];
                for (int cz = 0; cz < CELLS; cz++)
                {
                    for (int cx = 0; cx < CELLS; cx++)
                    {
                        Cell<TCellObject> cell = _cells[cx * CELLS + cz];
                        int newX = cz + cellOffsetZ;
                        int newZ = cx + cellOffsetX;

                        // A cell whose new index falls outside 0 to 2 is brought back into the
                        // grid by IntWrap at a different place, so it is marked to be rebuilt
                        // there.
                        if(newX < 0 || newX > 2 || newZ < 0 || newZ > 2)
                        {
                            cell.Generated = false;
                            cell.Loaded = false;
                        }

                        newX = newX.IntWrap(0, 2);
                        newZ = newZ.IntWrap(0, 2);
                        _swapCells[newZ * CELLS + newX] = cell;
                    }
                }

                _cells = _swapCells;
            }

            // Cells are repositioned from the middle cell's position and then refilled; cells that
            // are still Generated keep their objects.
            UpdateCellPositions();
            UpdateCellObjects();
        }

        /// <summary>
        /// Lays the nine cells out one width apart around the cell at index 4, which keeps its
        /// position. cz 0 goes to x minus width and cz 2 to x plus width, cx sets z the same way,
        /// and y is set to 0.
        /// </summary>
        private void UpdateCellPositions()
        {
            const int CENTER_CELL = CELLS * CELLS / 2;
            Cell<TCellObject> center = _cells[CENTER_CELL];

            for (int cz = 0; cz < CELLS; cz++)
            {
                for (int cx = 0; cx < CELLS; cx++)
                {
                    int cellIndex = cx * CELLS + cz;

                    float offsetX = (1 - cz) * -_cellWidth;
                    float offsetZ = (1 - cx) * -_cellWidth;

                    Cell<TCellObject> cell = _cells[cellIndex];
                    cell.Position = new Vector3(center.Position.x + offsetX, 0, center.Position.z + offsetZ);
                }
            }
        }

        private void UpdateCellObjects()
        {
            for (int cz = 0; cz < CELLS; cz++)
            {
                for (int cx = 0; cx < CELLS; cx++)
                {
                    int cellIndex = cx * CELLS + cz;
                    Cell<TCellObject> cell = _cells[cellIndex];
                    UpdateCellObjects(cell);
                    UpdateCellLodLevel(cellIndex);
                }
            }
        }

        /// <summary>
        /// Rebuilds a cell only when it is not Generated and HashCollectionCache reports no match
        /// for its position hash plus _hashOffset; otherwise the cell keeps its current objects.
        /// </summary>
        private void UpdateCellObjects(Cell<TCellObject> cell)
        {
            if (cell.Generated == false && HashCollectionCache.HasHash(this, Vector3Tools.Hash(cell.Position) + _hashOffset, false) == false)
            {
                ClearCellObjects(cell);
                CreateCellObjects(cell);
            }
        }

        private void UpdateCellLodLevel(int index)
        {
            const int CENTER_CELL = CELLS * CELLS / 2;
            // The middle cell gets LOD 0 and the other eight get LOD 1.
            int lod = index == CENTER_CELL ? 0 : 1;
            _cells[index].Lod = lod;
        }

        private void FreeCellObject(TCellObject cellObject)
        {
            _cellObjectDestroyer.FreeCellObject(cellObject);
        }

        private void ClearCellObjects(Cell<TCellObject> cell)
        {
            // Walking backwards keeps the indices valid if RemoveCellObject takes the object out
            // of cell.Objects, and the Clear afterwards empties the list either way.
            for (int i = cell.Objects.Count - 1; i >= 0; i--)
            {
                var cellObject = cell.Objects[i];
                cell.RemoveCellObject(cellObject);
                FreeCellObject(cellObject);
            }

            cell.Objects.Clear();
            cell.ResetLod();
        }

        private void CreateCellObjects(Cell<TCellObject> cell)
        {
            // Generated is set before building, so the cell is not rebuilt on the next update even
            // if no object gets placed.
            cell.Generated = true;

            // Seeding with the cell Id makes this generator's placement draws repeat for a given
            // Id. Modifiers that use other random sources can still differ.
            _random.Reinitialise(cell.Id);
            for (int i = 0; i < _cellObjectsSettings.Count; i++)
            {
                var settings = _cellObjectsSettings[i];

                // Empty entries are skipped before any random draw, so they do not shift the
                // sequence for later entries.
                if (settings.MaximumInstances == 0)
                {
                    continue;
                }

                IList<Placement> placements;
                switch (settings.DistributionType)
                {
                    case DistributionType.Even:
                        placements = EvenPlacement(cell.Position, settings);
                        break;
                    case DistributionType.Radial:
                        placements = RadialPlacement(cell.Position, settings);
                        break;
                    // Any other distribution type falls back to RandomPlacement.
                    default:
                        placements = RandomPlacement(cell.Position, settings);
                        break;
                }

                // placements is the shared buffer, so it is used up here before the next entry's
                // call clears it.
                for (int p = 0; p < placements.Count; p++)
                {
                    var placement = placements[p];
                    TCellObject cellObject = _cellObjectCreator.CreateCellObject(settings.Prefab);
                    cellObject.transform.parent = cell.ObjectContainer;
                    cellObject.transform.position = placement.Position;
                    cellObject.transform.rotation = placement.Rotation;
                    cell.AddCellObject(cellObject);
                }
            }
        }

        /// <summary>
        /// For each of the MaximumInstances slots, tries up to 12 times to produce an accepted
        /// placement anywhere in the cell. A slot whose 12 attempts all fail stays empty, so fewer
        /// than MaximumInstances placements can come back.
        /// </summary>
        private IList<Placement> RandomPlacement(Vector3 center, CellObjectSettings<TCellObject> settings)
        {
            _placements.Clear();

            for (int instances = 0; instances < settings.MaximumInstances; instances++)
            {
                for (int attempts = 0; attempts < 12; attempts++)
                {
                    // Next(100) gives 0 to 99 and anything above Rarity is rejected, so Rarity 30
                    // passes 31 draws in 100, and Rarity 99 or more always passes.
                    float rarity = _random.Next(100);
                    if (rarity > settings.Rarity)
                    {
                        continue;
                    }

                    // One sign is shared by both jitters, so x and z are pushed the same way.
                    float positiveOrNegative = (_random.NextDouble() > 0.5f) ? -1 : 1;
                    float lengthJitter = (float)_random.NextDouble() * settings.XPositionJitter * positiveOrNegative;
                    float widthJitter = (float)_random.NextDouble() * settings.ZPositionJitter * positiveOrNegative;
                    // Base offset from the cell's lower edge. With width 20 and XPositionJitter 2,
                    // x lies from 2 up to 20, before a jitter of up to 2 either way.
                    float x = settings.XPositionJitter + (float)_random.NextDouble() * (_cellWidth - settings.XPositionJitter);
                    float z = settings.ZPositionJitter + (float)_random.NextDouble() * (_cellWidth - settings.ZPositionJitter);
                    Vector3 spawnPosition = Vector3.zero;
                    spawnPosition.x = center.x - HalfCellWidth + x + lengthJitter;
                    spawnPosition.z = center.z - HalfCellWidth + z + widthJitter;

                    Placement placement = new Placement(spawnPosition, Quaternion.identity);

                    // A null modifiers or validators array makes this comparison with a null
                    // length false, so the loop is skipped.
                    for (int m = 0; m < settings.PlacementModifiers?.Length; m++)
                    {
                        var modifier = settings.PlacementModifiers[m];
                        // Modifiers run in array order, and each one sees the previous one's
                        // result.
                        modifier.ModifyPlacement(ref placement, settings);
                    }

                    bool validPlacement = true;
                    for (int v = 0; v < settings.PlacementValidators?.Length; v++)
                    {
                        var validator = settings.PlacementValidators[v];
                        // The first failing validator rejects the attempt, and the next attempt
                        // starts over with fresh draws.
                        if (validator.ValidatePlacement(placement, settings) == false)
                        {
                            validPlacement = false;
                            break;
                        }
                    }

                    if (validPlacement)
                    {
                        _placements.Add(placement);
                        // Breaking out of the attempt loop fills this slot and moves on to the
                        // next one.
                        break;
                    }
                }
            }

            return _placements;
        }

        /// <summary>
        /// Works like RandomPlacement, but offsets are measured from the cell centre, bounded by
        /// the jitter values, and pulled onto a circle of radius HalfCellWidth when they reach past
        /// it.
        /// </summary>
        private IList<Placement> RadialPlacement(Vector3 center, CellObjectSettings<TCellObject> settings)
        {
            _placements.Clear();

            for (int instances = 0; instances < settings.MaximumInstances; instances++)
            {
                for (int attempts = 0; attempts < 12; attempts++)
                {
                    float rarity = _random.Next(100);
                    if (rarity > settings.Rarity)
                    {
                        continue;
                    }

                    float positiveOrNegative = (_random.NextDouble() > 0.5f) ? -1 : 1;
                    // x and z take independent signs, unlike RandomPlacement.
                    float positiveOrNegativeZ = (_random.NextDouble() > 0.5f) ? -1 : 1;
                    Vector3 spawnPosition = Vector3.zero;
                    spawnPosition.x = (float)_random.NextDouble() * positiveOrNegative * settings.XPositionJitter;
                    spawnPosition.z = (float)_random.NextDouble() * positiveOrNegativeZ * settings.ZPositionJitter;

                    // Offsets beyond the circle are scaled onto it. With width 20, an offset of
                    // (8, 0, 8) has squared length 128, which is above 100, so it becomes about
                    // (7.07, 0, 7.07).
                    if (spawnPosition.sqrMagnitude > PrinelixMath.Sqr(HalfCellWidth))
                    {
                        spawnPosition.Normalize();
                        spawnPosition *= HalfCellWidth;
                    }

                    Placement placement = new Placement(center + spawnPosition, Quaternion.identity);

                    for (int m = 0; m < settings.PlacementModifiers?.Length; m++)
                    {
                        var modifier = settings.PlacementModifiers[m];
                        modifier.ModifyPlacement(ref placement, settings);
                    }

                    bool validPlacement = true;
                    for (int v = 0; v < settings.PlacementValidators?.Length; v++)
                    {
                        var validator = settings.PlacementValidators[v];
                        if (validator.ValidatePlacement(placement, settings) == false)
                        {
                            validPlacement = false;
                            break;
                        }
                    }

                    if (validPlacement)
                    {
                        _placements.Add(placement);
                        break;
                    }
                }
            }

            return _placements;
        }

        /// <summary>
        /// Lays a square grid over the cell and tries each grid point once, with no retries,
        /// dropping points that fail the rarity test or validation; MaximumInstances only sets the
        /// grid spacing.
        /// </summary>
        private IList<Placement> EvenPlacement(Vector3 center, CellObjectSettings<TCellObject> settings)
        {
            _placements.Clear();

            // step is width / min(8, sqrt(MaximumInstances)). Width 20 with 16 instances gives
            // step 5 and points at 2.5, 7.5, 12.5 and 17.5 on each axis, 16 in all; 100 instances
            // are capped at 8 per axis, step 2.5.
            float step = _cellWidth / Mathf.Min(CELL_RESOLUTION, Mathf.Sqrt(settings.MaximumInstances));
            float w = step / 2;
            while (w < _cellWidth)
            {
                for (float l = step / 2; l < _cellWidth; l += step)
                {
                    // The sign and jitters are drawn before the rarity test, so every grid point
                    // uses the same four draws whether or not it is kept.
                    float positiveOrNegative = (_random.NextDouble() > 0.5f) ? -1 : 1;
                    float lengthJitter = (float)_random.NextDouble() * settings.XPositionJitter * positiveOrNegative;
                    float widthJitter = (float)_random.NextDouble() * settings.ZPositionJitter * positiveOrNegative;

                    float rarity = _random.Next(100);
                    if (rarity > settings.Rarity)
                    {
                        continue;
                    }

                    Vector3 spawnPosition = Vector3.zero;
                    // w runs along x and l along z, both measured from the cell's lower corner.
                    spawnPosition.x = center.x - HalfCellWidth + w + lengthJitter;
                    spawnPosition.z = center.z - HalfCellWidth + l + widthJitter;

                    Placement placement = new Placement(spawnPosition, Quaternion.identity);

                    for (int m = 0; m < settings.PlacementModifiers?.Length; m++)
                    {
                        var modifier = settings.PlacementModifiers[m];
                        modifier.ModifyPlacement(ref placement, settings);
                    }

                    bool validPlacement = true;
                    for (int v = 0; v < settings.PlacementValidators?.Length; v++)
                    {
                        var validator = settings.PlacementValidators[v];
                        if (validator.ValidatePlacement(placement, settings) == false)
                        {
                            validPlacement = false;
                            break;
                        }
                    }

                    if (validPlacement)
                    {
                        _placements.Add(placement);
                        // Each valid point is kept and the row goes on to its next point.
                        continue;
                    }
                }

                w += step;
            }

            return _placements;
        }

        /// <summary>
        /// Stores a JSON snapshot of each object in the cell under the cell's Id, skipping objects
        /// whose save yields null or a JSON null.
        /// </summary>
        private void SaveCellObjects(Cell<TCellObject> cell)
        {
            if (_cellObjectsDataCache.ContainsKey(cell.Id) == false)
            {
                _cellObjectsDataCache.Add(cell.Id, new List<JObject>());
            }

            var cellObjectsData = _cellObjectsDataCache[cell.Id];
            cellObjectsData.Clear();

            for (int i = 0; i < cell.Objects.Count; i++)
            {
                ICellObject cellObject = cell.Objects[i] as ICellObject;
                JObject data = SavingUtilities.Save(cellObject);
                if (data != null && data.IsNull() == false)
                {
                    cellObjectsData.Add(data);
                }
            }
        }

        /// <summary>
        /// Recreates objects from saved data. Each entry's Id field picks the prefab, unknown Ids
        /// are skipped, and an object whose TryLoad fails is unsubscribed and destroyed.
        /// </summary>
        private void LoadCellObjects(Cell<TCellObject> cell, IList<JObject> cellObjectsData)
        {
            UnityEngine.Debug.Log("LOADING CELL " + cell.Id);
            cell.Loaded = true;
            for (int c = 0; c < cellObjectsData.Count; c++)
            {
                JObject cellObjectData = cellObjectsData[c];
                int id = cellObjectData.GetField("Id").GetValue<int>();

                TCellObject cellObjectPrefab = FindCellObjectPrefab(id);
                if (cellObjectPrefab != null)
                {
                    TCellObject cellObject = GameObject.Instantiate<TCellObject>(cellObjectPrefab);
                    cellObject.transform.parent = cell.ObjectContainer;
                    // The object is subscribed before TryLoad, so the failure path must
                    // unsubscribe it before destroying it.
                    cellObject.Subscribe(cell);
                    if (cellObject.TryLoad(cellObjectData))
                    {
                        // Loaded objects go straight into cell.Objects rather than through
                        // AddCellObject as in CreateCellObjects.
                        cell.Objects.Add(cellObject);
                    }
                    else
                    {
                        cellObject.Unsubscribe(cell);
                        cellObject.Destroy();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the prefab of the first settings entry whose PrefabId matches, or null if none
        /// does.
        /// </summary>
        private TCellObject FindCellObjectPrefab(int prefabId)
        {
            for (int i = 0; i < _cellObjectsSettings.Count; i++)
            {
                CellObjectSettings<TCellObject> settings = _cellObjectsSettings[i];
                if (settings.Prefab.PrefabId == prefabId)
                {
                    return settings.Prefab;
                }
            }

            return null;
        }

        public JObject Save()
        {
            return null;
        }

        public void Load(JObject data)
        {

        }
    }
}
