/*
 * Keeps a 3×3 block of square spawn cells around each player and fills the cells with creature
 * spawners as the player moves. Once the world is generated, or a save is loaded, CreateGrid
 * builds one group of cells per registered player and places each centre cell at a saved or
 * default position. MoveGrid runs once per second. It finds the cell each player stands in and
 * rotates the group's array so that cell becomes the centre, clearing any cell that wraps to the
 * far side. UpdateGridPositions then lays the cells out around the centre and asks
 * CreateGridObjects to spawn into any cell still allowed to generate. Save and Load persist only
 * each group's centre position.
 */
using Prinelix;
using Prinelix.Serialization.Json;
using UnityEngine;

public class PiscusFollower : Singleton<PiscusFollower>, IPersistentSaveable
{
    /// <summary>
    /// Inspector entry pairing a creature prefab with a weight. ChooseCreature picks entries in
    /// proportion to Rarity, so a larger value makes the prefab more likely to be picked, not
    /// rarer.
    /// </summary>
    [System.Serializable]
    public class CreatureToSpawn
    {
        public GameObject CreatureObj;
        public float Rarity;
    }
    /// <summary>
    /// One player's 3×3 cell array. Index [1,1] is the centre cell that UpdateGridPositions builds
    /// the layout around.
    /// </summary>
    private class PlayerGridGroup
    {
        public Prinelix.IPlayer Player;

        public PiscusFollower.SpawnGrid[,] SpawnGrids;

        public PlayerGridGroup(Prinelix.IPlayer player)
        {
            Player = player;
        }
    }
    /// <summary>
    /// A single spawn cell: its transform, the spawner placed in it, and two flags. Generated marks
    /// a cell that has already spawned. CanGenerate is cleared when CreateGridObjects claims the
    /// cell and is set back to true whenever the cell is emptied.
    /// </summary>
    private class SpawnGrid
    {
        public Transform Grid;

        public PiscusManager piscusManager;

        public bool Generated;

        public bool CanGenerate = true;

        public SpawnGrid(Transform grid)
        {
            Grid = grid;
        }
    }
    public PiscusFollower.CreatureToSpawn[] Creatures;

    /// <summary>
    /// Side length of one cell in world units, and so the distance between neighbouring cell
    /// centres on x and z.
    /// </summary>
    private const int GRID_DIMENSION = 315;

    /// <summary>
    /// Cells per side of each player's block. MoveGrid and UpdateGridPositions also use the literal
    /// indices 1 and 2, which only match a value of 3.
    /// </summary>
    private const int GRID_SIZE = 3;

    private bool _removedWildlifeSetting;

    /// <summary>
    /// Centre positions filled by Load, one per player, and read by CreateGrid. Until Load replaces
    /// it, the array holds two zero vectors, so the first two groups start at the origin.
    /// </summary>
    private Vector3[] _loadedCenterGridPos = new Vector3[2];

    private PiscusFollower.PlayerGridGroup[] _playerGridGroup;

    /// <summary>
    /// Skipped while a level is loading, because in that case Load subscribes to WorldGenerated and
    /// builds the grid itself.
    /// </summary>
    private void Start()
    {
        if (LevelLoader.IsLoading())
        {
            return;
        }
        if (Singleton<StrandedWorld>.Instance)
        {
            Singleton<StrandedWorld>.Instance.WorldGenerated += CreateGrid;
        }
    }

    private void SetDifficultyParams()
    {
        _removedWildlifeSetting = Options.CustomSettings.Wildlife == GameWildlife.REMOVED;
    }

    /// <summary>
    /// Detaches from WorldGenerated so that a destroyed follower is not called back when the world
    /// is generated again.
    /// </summary>
    protected override void OnDestroy()
    {
        if (Singleton<StrandedWorld>.Instance)
        {
            Singleton<StrandedWorld>.Instance.WorldGenerated -= CreateGrid;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// Builds every player's cell objects under this transform and restores each centre cell from
    /// _loadedCenterGridPos. It then starts the MoveGrid polling and runs a first layout and spawn
    /// pass. The wildlife setting is read first because UpdateGridPositions depends on it.
    /// </summary>
    private void CreateGrid()
    {
        SetDifficultyParams();
        int playerCount = PlayerRegistry.AllPlayers.Count;
        _playerGridGroup = new PiscusFollower.PlayerGridGroup[playerCount];
        for (int i = 0; i < PlayerRegistry.AllPlayers.Count; i++)
        {
            _playerGridGroup[i] = new PiscusFollower.PlayerGridGroup(PlayerRegistry.AllPlayers[i]);
        }

        for (int groupIndex = 0; groupIndex < _playerGridGroup.Length; groupIndex++)
        {
            PiscusFollower.PlayerGridGroup group = _playerGridGroup[groupIndex];
            group.SpawnGrids = new PiscusFollower.SpawnGrid[GRID_SIZE, GRID_SIZE];

            // Each player's cells share one parent named by group index, and every cell takes this
            // object's layer.
            Transform playerGrid = new GameObject("PlayerGrid_" + groupIndex).transform;
            playerGrid.parent = transform;

            for (int x = 0; x < GRID_SIZE; x++)
            {
                for (int y = 0; y < GRID_SIZE; y++)
                {
                    Transform spawnGrid = new GameObject("Spawn_Grid_" + x + "_" + y).transform;
                    spawnGrid.parent = playerGrid;
                    spawnGrid.gameObject.layer = gameObject.layer;
                    group.SpawnGrids[x, y] = new PiscusFollower.SpawnGrid(spawnGrid);
                    group.SpawnGrids[x, y].CanGenerate = true;
                }
            }

            // Only the centre cell is positioned here. UpdateGridPositions places the other eight
            // relative to it.
            group.SpawnGrids[1, 1].Grid.position = _loadedCenterGridPos[groupIndex];
        }

        // Called by name once per second, starting immediately, so renaming MoveGrid would stop
        // the polling without any error.
        InvokeRepeating("MoveGrid", 0f, 1f);
        UpdateGridPositions();
    }

    private void MoveGrid()
    {
        foreach (PiscusFollower.PlayerGridGroup group in _playerGridGroup)
        {
            // Leaves early if any group's cells have not been built yet.
            if (group.SpawnGrids[2, 2] == null)
            {
                return;
            }
        }

        // GRID_DIMENSION / 2 is integer division, so a cell counts as containing the player within
        // 157 units of its centre on x and z.
        float halfSize = GRID_DIMENSION / 2;

        foreach (PiscusFollower.PlayerGridGroup group in _playerGridGroup)
        {
            Vector3 playerPos = group.Player.transform.position;
            PiscusFollower.SpawnGrid currentGrid = null;
            int shiftX = 0;
            int shiftY = 0;

            for (int x = 0; x < GRID_SIZE; x++)
            {
                for (int y = 0; y < GRID_SIZE; y++)
                {
                    Vector3 gridPos = group.SpawnGrids[x, y].Grid.position;
                    // The bounds are inclusive, so a player standing exactly on a shared edge
                    // matches whichever cell is tested first.
                    if (playerPos.x >= gridPos.x - halfSize && playerPos.x <= gridPos.x + halfSize &&
                        playerPos.z >= gridPos.z - halfSize && playerPos.z <= gridPos.z + halfSize)
                    {
                        currentGrid = group.SpawnGrids[x, y];
                        // This is the shift that moves the found cell to index 1. A player in cell
                        // [2,1] gives shiftX = -1 and shiftY = 0, so every column moves one index
                        // lower.
                        shiftX = 1 - x;
                        shiftY = 1 - y;
                        break;
                    }
                }
            }

            // The player is still in the centre cell, so this group needs no change.
            if (currentGrid == group.SpawnGrids[1, 1])
            {
                continue;
            }

            // When the player left every cell, the group's cells are emptied and moved onto the
            // player.
            if (currentGrid == null)
            {
                foreach (PiscusFollower.SpawnGrid grid in group.SpawnGrids)
                {
                    if (grid.piscusManager)
                    {
                        Destroy(grid.piscusManager.gameObject);
                    }
                    grid.CanGenerate = true;
                    grid.Generated = false;
                }
                group.SpawnGrids[1, 1].Grid.position = new Vector3(playerPos.x, transform.position.y, playerPos.z);
                UpdateGridPositions();
                continue;
            }

            // Rebuilds the array with each cell moved by the shift, and cells pushed past an edge
            // wrap to the opposite side. In the [2,1] example, column 0 lands at -1, is cleared
            // and wraps to column 2 ahead of the player, while the player's cell becomes [1,1].
            PiscusFollower.SpawnGrid[,] shifted = new PiscusFollower.SpawnGrid[GRID_SIZE, GRID_SIZE];
            for (int x = 0; x < GRID_SIZE; x++)
            {
                for (int y = 0; y < GRID_SIZE; y++)
                {
                    int newX = x + shiftX;
                    int newY = y + shiftY;
                    PiscusFollower.SpawnGrid grid = group.SpawnGrids[x, y];

                    // A cell leaving the block loses its spawner and becomes eligible again,
                    // because UpdateGridPositions is about to move it to fresh ground on the far
                    // side.
                    if (newX < 0 || newX > 2 || newY < 0 || newY > 2)
                    {
                        if (grid.piscusManager)
                        {
                            Destroy(grid.piscusManager.gameObject);
                        }
                        grid.CanGenerate = true;
                        grid.Generated = false;
                    }

                    if (newX < 0)
                    {
                        newX = 2;
                    }
                    else if (newX > 2)
                    {
                        newX = 0;
                    }

                    if (newY < 0)
                    {
                        newY = 2;
                    }
                    else if (newY > 2)
                    {
                        newY = 0;
                    }

                    shifted[newX, newY] = grid;
                    // Renaming keeps the GameObject name in step with the cell's new index.
                    grid.Grid.gameObject.name = "Spawn_Grid_" + newX + "_" + newY;
                }
            }

            group.SpawnGrids = shifted;
            // Cells that stayed in bounds keep their world positions, because the new centre is
            // the player's old cell. Only the wrapped cells actually move.
            UpdateGridPositions();
        }
    }

    /// <summary>
    /// Places the eight outer cells around each group's centre, all at this object's y. It then
    /// tries to spawn into every cell that can still generate.
    /// </summary>
    private void UpdateGridPositions()
    {
        foreach (PiscusFollower.PlayerGridGroup group in _playerGridGroup)
        {
            Vector3 center = group.SpawnGrids[1, 1].Grid.position;
            for (int x = 0; x < GRID_SIZE; x++)
            {
                for (int y = 0; y < GRID_SIZE; y++)
                {
                    if (x == 1 && y == 1)
                    {
                        continue;
                    }
                    // The x index grows along +x and the y index grows along −z. With a centre at
                    // (0, y, 0), cell [0,0] goes to (-315, y, 315) and cell [2,2] goes to (315, y,
                    // -315).
                    group.SpawnGrids[x, y].Grid.position = new Vector3(
                        center.x + (x - 1) * GRID_DIMENSION,
                        transform.position.y,
                        center.z + (1 - y) * GRID_DIMENSION);
                }
            }

            // Spawning is skipped when the difficulty setting removes wildlife.
            if (_removedWildlifeSetting)
            {
                return;
            }

            for (int x = 0; x < GRID_SIZE; x++)
            {
                for (int y = 0; y < GRID_SIZE; y++)
                {
                    PiscusFollower.SpawnGrid grid = group.SpawnGrids[x, y];
                    if (grid.CanGenerate)
                    {
                        CreateGridObjects(grid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns one creature into a cell unless the cell lies within 10 units of a world zone's
    /// position, or within 10 units of an already generated cell in any player's block. The second
    /// check stops the overlapping blocks of nearby players from spawning twice in one spot.
    /// </summary>
    private void CreateGridObjects(PiscusFollower.SpawnGrid grid)
    {
        foreach (Zone zone in Singleton<StrandedWorld>.Instance.Zones)
        {
            if ((grid.Grid.position - zone.WorldPosition).magnitude < 10f)
            {
                return;
            }
        }

        foreach (PiscusFollower.PlayerGridGroup group in _playerGridGroup)
        {
            for (int x = 0; x < GRID_SIZE; x++)
            {
                for (int y = 0; y < GRID_SIZE; y++)
                {
                    PiscusFollower.SpawnGrid other = group.SpawnGrids[x, y];
                    if ((grid.Grid.position - other.Grid.position).magnitude < 10f && other.Generated)
                    {
                        return;
                    }
                }
            }
        }

        // The flags are set before the pick, so a cell whose roll yields nothing still counts as
        // generated and is not retried until it is cleared.
        grid.CanGenerate = false;
        grid.Generated = true;

        GameObject creature = ChooseCreature();
        if (creature == null)
        {
            return;
        }

        GameObject spawned = Instantiate(creature, grid.Grid.position, Quaternion.identity);
        grid.piscusManager = spawned.GetComponent<PiscusManager>();
        // Spawners placed by this follower get a 150-unit activation range instead of
        // PiscusManager's default of 60.
        grid.piscusManager.SpawnDistance = 150f;
        spawned.transform.parent = grid.Grid;
        grid.piscusManager.transform.position = grid.Grid.position;
    }

    /// <summary>
    /// Weighted random pick: it rolls a value scaled by the total weight, then walks the list
    /// subtracting each weight until the roll falls inside one. With weights 1 and 3, a roll of 2.5
    /// skips the first entry (2.5 ≥ 1, leaving 1.5) and picks the second (1.5 &lt; 3). It returns
    /// null when the list is empty or all weights are zero.
    /// </summary>
    private GameObject ChooseCreature()
    {
        float totalRarity = 0f;
        foreach (PiscusFollower.CreatureToSpawn creature in Creatures)
        {
            totalRarity += creature.Rarity;
        }

        float roll = Random.value * totalRarity;
        for (int i = 0; i < Creatures.Length; i++)
        {
            if (roll < Creatures[i].Rarity)
            {
                return Creatures[i].CreatureObj;
            }
            roll -= Creatures[i].Rarity;
        }
        return null;
    }

    /// <summary>
    /// Writes each group's centre cell position under CenterGridPos_ plus the group index. The
    /// spawners in the cells are not written by this method.
    /// </summary>
    public JObject Save()
    {
        JObject res = new JObject();
        for (int i = 0; i < _playerGridGroup.Length; i++)
        {
            res.AddField("CenterGridPos_" + i, JSerializer.Serialize((object)_playerGridGroup[i].SpawnGrids[1, 1].Grid.position));
        }
        return res;
    }

    /// <summary>
    /// Sizes the centre array to the current player count and fills it from the save. It then
    /// subscribes to WorldGenerated and builds the grid at once, so the centres are in place before
    /// CreateGrid reads them.
    /// </summary>
    public void Load(JObject data)
    {
        int playerCount = PlayerRegistry.AllPlayers.Count;
        _loadedCenterGridPos = new Vector3[playerCount];

        if (data != null && !data.IsNull())
        {
            // A single CenterGridPos field, when present, seeds every player's centre. The indexed
            // fields read afterwards override it per player.
            JObject legacyCenter = data.GetField("CenterGridPos");
            if (legacyCenter != null)
            {
                Vector3 center = JSerializer.Deserialize<Vector3>(legacyCenter);
                for (int i = 0; i < playerCount; i++)
                {
                    _loadedCenterGridPos[i] = center;
                }
            }

            for (int i = 0; i < playerCount; i++)
            {
                JObject centerField = data.GetField("CenterGridPos_" + i);
                if (centerField != null)
                {
                    _loadedCenterGridPos[i] = JSerializer.Deserialize<Vector3>(centerField);
                }
            }
        }

        if (Singleton<StrandedWorld>.Instance)
        {
            Singleton<StrandedWorld>.Instance.WorldGenerated += CreateGrid;
        }
        CreateGrid();
    }
}
