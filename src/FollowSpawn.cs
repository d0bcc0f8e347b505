/*
 * Scatters pooled props over terrain in a 3x3 ring of 20-unit cells that stays centred on a
 * followed transform. CreateGrid builds the cells and starts a half-second timer. The timer runs
 * CheckFollowingPosition, which recycles the cells the follower has left and then calls
 * UpdateGridPositions and UpdateGridObjects. Each free cell is filled by CreateGridObjects, using
 * a random sequence seeded from its position, and stays filled until it is cleared. The grass
 * option, re-read on every OptionsAppliedEvent, decides whether entries flagged as grass are
 * placed.
 */
using System;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Events;
using SharpNeatLib.Maths;
using UnityEngine;

public class FollowSpawn : CellObjectSpawner, IHashCollection
{
	private const int GRID_DIMENSION = 20;

	private const int GRID_SIZE = 3;

	private SpawnGrid[,] _spawnGrids;

	[SerializeField]
	private BiomeGrid[] GridObjects2;

	private IPointSampler _sampler;

	/// <summary>
	/// Reseeded for each cell in CreateGridObjects, so a cell at a given position always gets the
	/// same draws.
	/// </summary>
	private FastRandom _random = new FastRandom();

	private bool _grass = true;

	private void Awake()
	{
		_sampler = new TerrainPointSampler();
		EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
		LoadOptions();
	}

	/// <summary>
	/// CreateGrid reads Following, so the base call has to come first.
	/// </summary>
	public override void Initialize(Transform follow)
	{
		base.Initialize(follow);
		CreateGrid();
	}

	private void OnDestroy()
	{
		HashCollectionCache.Remove(this);
		EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);
	}

	private void EventManager_OptionsApplied(OptionsAppliedEvent e)
	{
		LoadOptions();
	}

	private void LoadOptions()
	{
		_grass = Options.GraphicsSettings.Grass == Quality_Grass.ON;
	}

	private void CreateGrid()
	{
		_spawnGrids = new SpawnGrid[3, 3];
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				Transform gridTransform = new GameObject("Spawn_Grid_" + i + "_" + j).transform;
				gridTransform.gameObject.layer = base.gameObject.layer;
				gridTransform.transform.parent = base.transform;
				_spawnGrids[i, j] = new SpawnGrid(gridTransform);
				Transform combined = new GameObject(gridTransform.name + "_Combined").transform;
				combined.parent = gridTransform.transform;
				Transform objects = new GameObject(gridTransform.name + "_Objects").transform;
				objects.parent = gridTransform.transform;
				_spawnGrids[i, j].Objects = objects;
				_spawnGrids[i, j].CanGenerate = true;
			}
		}
		// The centre snaps to the nearest multiple of 16 on x and z. For example, a follower at
		// (37, y, -9) gives a centre of (32, 0, -16).
		Vector3 position = new Vector3(Mathf.Round(Following.position.x / 16f) * 16f, 0f, Mathf.Round(Following.position.z / 16f) * 16f);
		_spawnGrids[1, 1].Transform.position = position;
		UpdateGridPositions();
		UpdateGridObjects();
		// The cells are placed and filled before the timer starts. The first check runs after 1
		// second, then every 0.5 seconds.
		InvokeRepeating("CheckFollowingPosition", 1f, 0.5f);
		HashCollectionCache.Add(this);
	}

	private void CheckFollowingPosition()
	{
		SpawnGrid spawnGrid = null;
		int offsetX = 0;
		int offsetZ = 0;
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				Vector3 position = _spawnGrids[i, j].Transform.position;
				// A cell covers ±10 on x and z around its origin, which matches the 20-unit
				// spacing. The offsets record how far every index must shift so that this cell
				// lands at [1,1]. For example, a follower in [2,1] gives offsetX -1 and offsetZ 0.
				if (Following.position.x >= position.x - 10f && Following.position.x <= position.x + 10f && Following.position.z >= position.z - 10f && Following.position.z <= position.z + 10f)
				{
					spawnGrid = _spawnGrids[i, j];
					offsetX = 1 - i;
					offsetZ = 1 - j;
					break;
				}
			}
		}
		// When the follower left every cell, the whole grid is emptied and moved onto it.
		if (spawnGrid == null)
		{
			for (int k = 0; k < 3; k++)
			{
				for (int l = 0; l < 3; l++)
				{
					// Runs once for each child counted at the start, each time passing the current
					// first child.
					for (int m = _spawnGrids[k, l].Objects.childCount; m > 0; m--)
					{
						ObjectPoolManager.DestroyPooled(_spawnGrids[k, l].Objects.GetChild(0).gameObject);
					}
					_spawnGrids[k, l].CanGenerate = true;
				}
			}
			_spawnGrids[1, 1].Transform.position = new Vector3(Mathf.Round(Following.position.x / 16f) * 16f, 0f, Mathf.Round(Following.position.z / 16f) * 16f);
			UpdateGridPositions();
		}
		else if (spawnGrid != _spawnGrids[1, 1])
		{
			SpawnGrid[,] shifted = new SpawnGrid[3, 3];
			for (int k = 0; k < 3; k++)
			{
				for (int l = 0; l < 3; l++)
				{
					// Continuing the example with offsetX -1, columns 1 and 2 move to 0 and 1.
					// Column 0 falls to -1, so it is emptied, marked generable and wrapped to 2.
					// UpdateGridPositions then places it ahead of the follower.
					int newX = k + offsetX;
					int newZ = l + offsetZ;
					if (newX < 0 || newX > 2 || newZ < 0 || newZ > 2)
					{
						for (int m = _spawnGrids[k, l].Objects.childCount; m > 0; m--)
						{
							ObjectPoolManager.DestroyPooled(_spawnGrids[k, l].Objects.GetChild(0).gameObject);
						}
						_spawnGrids[k, l].CanGenerate = true;
					}
					if (newX < 0)
					{
						newX = 2;
					}
					else if (newX > 2)
					{
						newX = 0;
					}
					if (newZ < 0)
					{
						newZ = 2;
					}
					else if (newZ > 2)
					{
						newZ = 0;
					}
					shifted[newX, newZ] = _spawnGrids[k, l];
					_spawnGrids[k, l].Transform.gameObject.name = "Spawn_Grid_" + newX + "_" + newZ;
				}
			}
			_spawnGrids = shifted;
			UpdateGridPositions();
		}
		// Runs on every tick, even when nothing moved. Cells that are already filled are skipped
		// because CanGenerate is false.
		UpdateGridObjects();
	}

	private void UpdateGridPositions()
	{
		// Each step in i adds 20 on x, and each step in j subtracts 20 on z, so [0,0] sits at
		// centre x-20, z+20. Every cell takes the spawner's own y.
		_spawnGrids[0, 0].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x - 20f, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z + 20f);
		_spawnGrids[0, 1].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x - 20f, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z);
		_spawnGrids[0, 2].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x - 20f, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z - 20f);
		_spawnGrids[1, 0].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z + 20f);
		_spawnGrids[1, 2].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z - 20f);
		_spawnGrids[2, 0].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x + 20f, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z + 20f);
		_spawnGrids[2, 1].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x + 20f, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z);
		_spawnGrids[2, 2].Transform.position = new Vector3(_spawnGrids[1, 1].Transform.position.x + 20f, base.transform.position.y, _spawnGrids[1, 1].Transform.position.z - 20f);
	}

	private void UpdateGridObjects()
	{
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				SpawnGrid spawnGrid = _spawnGrids[i, j];
				// A cell is also left unfilled when HashCollectionCache reports its origin hash.
				if (spawnGrid.CanGenerate && !HashCollectionCache.HasHash(this, Vector3Tools.Hash(spawnGrid.Transform.position), false))
				{
					CreateGridObjects(spawnGrid);
				}
			}
		}
	}

	private void CreateGridObjects(SpawnGrid grid)
	{
		// Cleared before the early return, so a cell skipped for deep sea stays empty until it is
		// recycled.
		grid.CanGenerate = false;
		// The seed is the truncated sum x+z. For example, a cell at (40, 0, -20) seeds 20, and any
		// cell with the same sum gets the same sequence.
		_random.Reinitialise((int)(grid.Transform.position.x + grid.Transform.position.z));
		BiomeGrid[] gridObjects = GridObjects2;
		foreach (BiomeGrid biomeGrid in gridObjects)
		{
			// The biome is read at the follower's position, not the cell's, and is re-read for
			// each BiomeGrid.
			Zone.BiomeType biome = StrandedWorld.GetBiome(Following.position);
			if (biome == Zone.BiomeType.DEEP_SEA)
			{
				return;
			}
			GridObject[] biomeParameters = biomeGrid.biomeParameters;
			foreach (GridObject gridObject in biomeParameters)
			{
				if (!_grass && gridObject.grass)
				{
					continue;
				}
				// Inside a mission biome only BiomeGrids tagged MISSION are used. Elsewhere the
				// entries of every BiomeGrid are considered.
				if (biome == Zone.BiomeType.MISSION && biomeGrid._biome != Zone.BiomeType.MISSION)
				{
					continue;
				}
				if (gridObject.cycleGrid)
				{
					int spawned = 0;
					// Offsets run from -10 up to 9 in steps of gridCheckDensity; a density of 5
					// gives 16 candidate points. The density must be at least 1, or the loop never
					// advances.
					for (int j = 0; j < GRID_DIMENSION; j += gridObject.gridCheckDensity)
					{
						for (int k = 0; k < GRID_DIMENSION; k += gridObject.gridCheckDensity)
						{
							// Once maxObjects props are placed, the remaining points are passed
							// over without any draws.
							if (spawned >= gridObject.maxObjects)
							{
								continue;
							}
							Vector3 from = grid.Transform.position + new Vector3(j - 10, 50f, k - 10);
							// Drawn for every candidate point, whatever the outcome, so the draws
							// for later points do not depend on earlier ones.
							int yRotation = _random.Next(360);
							Sample sample;
							// Next(100) gives 0–99, and a draw at or below rarity passes, so a
							// rarity of 99 always passes. The sampler runs only after the draw
							// passes.
							if (_random.Next(100) <= gridObject.rarity && _sampler.TryGetSample(from, out sample))
							{
								// This is the angle between the normal and up in degrees, using
								// 180/π. Flat ground gives 0 and a vertical wall gives 90.
								float slope = Mathf.Acos(Vector3.Dot(sample.Normal, Vector3.up)) * 57.29578f;
								Vector3 to = sample.Point;
								if (slope >= gridObject.minslope && slope <= gridObject.maxslope && to.y >= gridObject.minHeight && to.y <= gridObject.maxHeight)
								{
									// The point and normal are converted into the spawner's local
									// space before the prop is created.
									to = base.transform.worldToLocalMatrix.MultiplyPoint3x4(to);
									Vector3 localNormal = base.transform.worldToLocalMatrix.MultiplyVector(sample.Normal);
									// An align of 0 keeps the prop upright, 1 follows the surface
									// normal, and 0.5 leans halfway.
									Vector3 forward = Vector3.Lerp(Vector3.up, localNormal, gridObject.align).normalized;
									Quaternion rotation = Quaternion.FromToRotation(Vector3.up, forward);
									GameObject gameObject = ObjectPoolManager.CreatePooled(gridObject.objectsToSpawn[_random.Next(gridObject.objectsToSpawn.Length)], to, rotation);
									if (gridObject.randomYRotation)
									{
										gameObject.transform.Rotate(Vector3.up * yRotation);
									}
									gameObject.transform.parent = grid.Objects;
									spawned++;
								}
							}
						}
					}
					continue;
				}
				// Attempts that fail the rarity, sampling or range checks still use up an attempt,
				// so maxObjects is only an upper bound here.
				for (int l = 0; l < gridObject.maxObjects; l++)
				{
					// Next(-10, 10) yields -10 to 9, which keeps every point inside the cell.
					Vector3 from2 = grid.Transform.position + new Vector3(_random.Next(-10, 10), 50f, _random.Next(-10, 10));
					int yRotation2 = _random.Next(360);
					if (_random.Next(100) > gridObject.rarity)
					{
						continue;
					}
					Sample sample2;
					if (_sampler.TryGetSample(from2, out sample2))
					{
						float slope2 = Mathf.Acos(Vector3.Dot(sample2.Normal, Vector3.up)) * 57.29578f;
						Vector3 to2 = sample2.Point;
						if (slope2 >= gridObject.minslope && slope2 <= gridObject.maxslope && to2.y >= gridObject.minHeight && to2.y <= gridObject.maxHeight)
						{
							to2 = base.transform.worldToLocalMatrix.MultiplyPoint3x4(to2);
							Vector3 localNormal2 = base.transform.worldToLocalMatrix.MultiplyVector(sample2.Normal);
							Vector3 forward2 = Vector3.Lerp(Vector3.up, localNormal2, gridObject.align).normalized;
							Quaternion rotation2 = Quaternion.FromToRotation(Vector3.up, forward2);
							GameObject gameObject2 = ObjectPoolManager.CreatePooled(gridObject.objectsToSpawn[_random.Next(gridObject.objectsToSpawn.Length)], to2, rotation2);
							if (gridObject.randomYRotation)
							{
								gameObject2.transform.Rotate(Vector3.up * yRotation2);
							}
							gameObject2.transform.parent = grid.Objects;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys pooled objects within radius of position, checking each cell's spawned objects.
	/// </summary>
	public void ClearPatch(Vector3 position, float radius)
	{
		SpawnGrid[,] spawnGrids = _spawnGrids;
		int length = spawnGrids.GetLength(0);
		int length2 = spawnGrids.GetLength(1);
		for (int i = 0; i < length; i++)
		{
			for (int j = 0; j < length2; j++)
			{
				SpawnGrid spawnGrid = spawnGrids[i, j];
				// Walks backwards so that children still to be visited keep their index if a
				// destroyed child leaves the list.
				for (int k = spawnGrid.Objects.childCount - 1; k >= 0; k--)
				{
					Transform item = spawnGrid.Objects.GetChild(k);
					if (Vector3.Distance(item.position, position) <= radius)
					{
						ObjectPoolManager.DestroyPooled(item.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true when the hash of any of the nine cell origins equals the given hash.
	/// </summary>
	bool IHashCollection.HasHash(int hash)
	{
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				SpawnGrid spawnGrid = _spawnGrids[i, j];
				if (Vector3Tools.Hash(spawnGrid.Transform.position) == hash)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Holds a cell's origin, the parent of its spawned props, and whether it still needs filling.
	/// CreateGridObjects sets CanGenerate to false, and clearing the cell sets it back to true.
	/// </summary>
	private class SpawnGrid
	{
		public Transform Transform;

		public Transform Objects;

		public bool CanGenerate = true;

		public SpawnGrid(Transform transform)
		{
			Transform = transform;
		}
	}

	[Serializable]
	public class BiomeGrid
	{
		public string name;

		public bool allBiomes;

		public Zone.BiomeType _biome;

		public GridObject[] biomeParameters;
	}

	[Serializable]
	public class GridObject
	{
		/// <summary>
		/// Must not be empty, since the prop is picked with Next(Length) at every placement.
		/// </summary>
		public GameObject[] objectsToSpawn;

		public int gridCheckDensity = 1;

		/// <summary>
		/// In cycleGrid mode this caps the props placed; otherwise it sets the number of attempts.
		/// </summary>
		public int maxObjects = 1;

		public float align = 0.5f;

		public LayerMask rayCastMasks;

		public bool cycleGrid;

		/// <summary>
		/// Compared against a draw of 0–99, so a higher value places props more often.
		/// </summary>
		public int rarity;

		/// <summary>
		/// minslope and maxslope are in degrees; minHeight and maxHeight bound the sampled world y.
		/// </summary>
		public float minslope;

		public float maxslope = 90f;

		public float minHeight;

		public float maxHeight = 50f;

		public bool randomYRotation;

		/// <summary>
		/// Entries with this set are skipped while the grass option is off. Props already placed
		/// stay.
		/// </summary>
		public bool grass;
	}
}
