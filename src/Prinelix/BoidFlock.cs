using System.Collections.Generic;
using UnityEngine;


namespace Prinelix
{
    /// <summary>
    /// This class holds the Flock data and controls for updating data snapshot.
    /// </summary>
    public class BoidFlock
    {
        /// <summary>
        /// Cell count of the simulation.
        /// </summary>
        private readonly int _cellCount;

        /// <summary>
        /// Individual width of the cells in the simulation.
        /// </summary>
        private readonly float _cellWidth;

        /// <summary>
        /// Cell instances.
        /// </summary>
        private readonly List<Boid>[] _cells;

        /// <summary>
        /// Main boid list of the simulation for every update action.
        ///    - 1st updates the boids.
        ///    - 2nd calculate the internal influences.
        ///    - 3rd updates the snapshot of the boids.
        /// </summary>
        private readonly List<Boid> _boids = new List<Boid>();

        /// <summary>
        /// Temporary cell boids list to save memory;
        /// </summary>
        private readonly List<Boid> _tempCellBoids = new List<Boid>();


        /// <summary>
        /// Constructor to initialize the Boid Flock.
        /// </summary>
        /// <param name="boundsSize">Bounds size.</param>
        /// <param name="cells">Cell count.</param>
        public BoidFlock(float boundsSize, int cells)
        {
            _cellCount = cells;
            // For example, a bounds size of 10 with 5 cells gives a cell width of 2 and 25 cell
            // lists.
            _cellWidth = boundsSize / _cellCount;
            _cells = new List<Boid>[_cellCount * _cellCount];

            for (int x = 0; x < _cellCount; x++)
            {
                for (int y = 0; y < _cellCount; y++)
                {
                    // Cells are stored row-major, at index y * _cellCount + x, and every lookup
                    // uses the same formula.
                    _cells[(y * _cellCount) + x] = new List<Boid>();
                }
            }
        }

        public IList<Boid> Boids => _boids;

        private IList<Boid> FindCellContaining(float posX, float posY)
        {
            // Only the x and y of a position choose the cell. A position outside the bounds is
            // clamped into an edge cell.
            int _cellX = Mathf.FloorToInt(posX / _cellWidth);
            int _cellY = Mathf.FloorToInt(posY / _cellWidth);

            if (_cellX < 0) _cellX = 0;
            if (_cellY < 0) _cellY = 0;
            if (_cellX >= _cellCount) _cellX = _cellCount - 1;
            if (_cellY >= _cellCount) _cellY = _cellCount - 1;

            return _cells[(_cellY * _cellCount) + _cellX];
        }

        private IList<Boid> FindNeighbourCells(float posX, float posY)
        {
            return FindCellContaining(posX, posY);
        }

        public IList<Boid> FindNeighborsNear(float posX, float posY, float influenceRange)
        {
            // If the range is zero or smaller than one cell, only the boid's own cell is returned.
            if (influenceRange == 0) return FindCellContaining(posX, posY);
            if (influenceRange < _cellWidth) return FindNeighbourCells(posX, posY);

            // For example, a range of 5 with a cell width of 2 gives an index of 3.
            int _extendIndex = Mathf.CeilToInt(influenceRange / _cellWidth);

            return FindExtended(posX, posY, _extendIndex);
        }

        private IList<Boid> FindExtended(float posX, float posY, int index)
        {
            int _cellX = Mathf.FloorToInt(posX / _cellWidth);
            int _cellY = Mathf.FloorToInt(posY / _cellWidth);

            if (_cellX < 0) _cellX = 0;
            if (_cellY < 0) _cellY = 0;
            if (_cellX >= _cellCount) _cellX = _cellCount - 1;
            if (_cellY >= _cellCount) _cellY = _cellCount - 1;

            _tempCellBoids.Clear();

            // The bounds are inclusive, so 2 * index + 1 columns and 2 * index + 1 rows are scanned,
            // from cell - index up to cell + index, skipping any outside the grid.
            for (int x = _cellX - index; x <= _cellX + index; x++)
            {
                if (x < 0 || x >= _cellCount) continue;

                for (int y = _cellY - index; y <= _cellY + index; y++)
                {
                    if (y < 0 || y >= _cellCount) continue;

                    List<Boid> _cellBoids = _cells[(y * _cellCount) + x];
                    _tempCellBoids.AddRange(_cellBoids);
                }
            }

            // This returns the shared _tempCellBoids list, which the next call clears and refills.
            // Callers must finish with it before searching again.
            return _tempCellBoids;
        }

        /// <summary>
        /// This function refreshes the cells based on the
        /// captured snapshot of the boids. This function is
        /// also cleaning and re-adding boids to the cells.
        /// </summary>
        public void Rebuild()
        {
            // Every cell is cleared first, so each boid is in exactly one cell after a rebuild.
            for (int i = 0; i < _cells.Length; i++) _cells[i].Clear();

            for (int i = 0; i < _boids.Count; i++)
            {
                Boid boid = _boids[i];
                IList<Boid> cell = FindCellContaining(boid.Position.x, boid.Position.y);
                cell.Add(boid);
            }
        } // Rebuild() end.
    }
}
