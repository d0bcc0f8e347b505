/*
 * Splits a 500-unit square zone into a 20 by 20 grid of cells and gives each cell a downward
 * projector with its own material. Once a second it adds up the DensityWeight of every LE_Object
 * inside each cell and tints the cell from green at 0 to red at 100. Placement code can call
 * CheckObjectDensity to ask whether adding an object would push any cell that contains it over
 * 100. That check uses the counts from the latest recount, so Start must have run first.
 */
using UnityEngine;
using LE_LevelEditor.Core;
using Prinelix;
using LE_LevelEditor.Events;

namespace LE_LevelEditor
{
    public class LE_DensityBounds : Singleton<LE_DensityBounds>
    {
        [SerializeField]
        private Transform densityGridParent;
        [SerializeField]
        private GameObject densityProjector;

        private DensityBound[,] bounds;
        private int numberOfBounds = 20;

        private int boundSize = 25;
        private int zoneSize = 500;

        private void Start()
        {
            // 500 / 20 gives 25-unit cells. Each cell is 200 units tall and centred at height 0.
            boundSize = zoneSize / numberOfBounds;
            bounds = new DensityBound[numberOfBounds, numberOfBounds];
            
            for (int x = 0; x < numberOfBounds; x++)
            {
                for (int y = 0; y < numberOfBounds; y++)
                {
                    bounds[x, y] = new DensityBound(new Bounds(), 0);
                    // Bound is a struct field of a class, so its size and center can be set in
                    // place.
                    bounds[x, y].Bound.size = new Vector3(boundSize, 200, boundSize);
                    // Cell (0,0) is centred at (250,0,250) and cell (19,19) at (-225,0,-225), so
                    // the grid spans -237.5 to 262.5 on X and Z.
                    bounds[x, y].Bound.center = new Vector3(250,0,250) - new Vector3(x*boundSize, 0, y*boundSize);
                    GameObject densityProj = Instantiate(densityProjector, new Vector3(250,150,250) - new Vector3(x*boundSize, 0, y*boundSize), Quaternion.identity);
                    densityProj.transform.parent = densityGridParent;
                    densityProj.transform.rotation = Quaternion.LookRotation(Vector3.down);
                    // The projector material is copied so that each cell can be coloured on its
                    // own.
                    bounds[x, y].densityMat = new Material(densityProj.GetComponent<Projector>().material);
                    densityProj.GetComponent<Projector>().material = bounds[x, y].densityMat;
                }
            }
            InvokeRepeating("UpdateVisual", 1, 1);
        }

        void UpdateVisual()
        {
            CheckDensity();
            for (int x = 0; x < numberOfBounds; x++)
            {
                for (int y = 0; y < numberOfBounds; y++)
                {
                    // Density 50 gives 0.5, halfway between green and red. Color.Lerp clamps, so
                    // anything above 100 stays red.
                    float percentage = (float)bounds[x, y].Density / 100;
                    Color col = Color.Lerp(Color.green, Color.red, percentage);
                    bounds[x, y].densityMat.color = col; 
                }
            }
        }

        public bool CheckObjectDensity(LE_Object leObj, Vector3 position)
        {
            for (int x = 0; x < numberOfBounds; x++)
            {
                for (int y = 0; y < numberOfBounds; y++)
                {
                    // A point on a shared edge lies in more than one cell, and each of those cells
                    // is checked.
                    if (bounds[x, y].Bound.Contains(position) && bounds[x,y].Density + leObj.DensityWeight > 100)
                        return false;
                }
            }
            return true;
        }

        void CheckDensity()
        {
            LE_Object[] objects = FindObjectsOfType<LE_Object>();

            for (int x = 0; x < numberOfBounds; x++)
            {
                for (int y = 0; y < numberOfBounds; y++)
                {
                    // Counts are rebuilt from zero on each pass rather than adjusted.
                    bounds[x, y].Density = 0;
                }
            }

            for (int objectIndex = 0; objectIndex < objects.Length; objectIndex++)
            {
                for (int x = 0; x < numberOfBounds; x++)
                {
                    for (int y = 0; y < numberOfBounds; y++)
                    {
                        // Objects above or below the 200-unit height of the cells are not counted.
                        if (bounds[x, y].Bound.Contains(objects[objectIndex].transform.position))
                        {
                            bounds[x, y].Density += objects[objectIndex].DensityWeight;
                        }
                    }
                }
            }
        }

        private class DensityBound
        {
            public Bounds Bound;
            public int Density;
            public Material densityMat;

            public DensityBound(Bounds bound, int density)
            {
                Bound = bound;
                Density = density;
            }
        }
    }
}
