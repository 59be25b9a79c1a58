/*
 * Builds a block maze from a text level resource and answers grid queries for gameplay and path
 * search. CreateLevel reads a header of width, depth and floor count, lays solid floor layers at
 * even y and parses content layers at odd y into walls, trapdoors, lifts, a finish, the start and
 * at most one collectible. Every block is stored in one dictionary keyed "x_y_z" by grid
 * coordinates, and lookups, neighbor search, walkability and markers all read from it. SetupMaze
 * calls DestroyMaze first, then builds the level and sets up environment, camera and skybox.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;
using System.Linq;

/// <summary>
/// Serializable so packs can be filled in the Inspector; SetupMaze picks the entry whose packName
/// matches the current pack.
/// </summary>
[System.Serializable]
public class PackEnviroment
{
	public string packName;
	public Material skybox;
	public GameObject enviromentPrefab;
}

/// <summary>
/// Search states and actions are both Block: an action is the neighboring block to move onto.
/// </summary>
public class MazeManager : Singleton<MazeManager>, IShortestPath<Block, Block>{

	/// <summary>
	/// Resources subfolder; pack 2, level 5 loads "Levels/level_2_5".
	/// </summary>
	const string levelsFolder = "Levels";

	public GameObject player;

	/// <summary>
	/// Block prefab; its localScale is the size of one grid cell, used for every grid-to-world
	/// conversion.
	/// </summary>
	public GameObject block;

	public GameObject collectible;

	public AudioClip finishSound;

    public int currentFloor = 0;

	public PackEnviroment[] packEnviroment;

	[HideInInspector]public string currentLevelName;

	public ShortestPathGraphSearch<Block, Block> finder;

	public Transform targetCameraPoint;

	TextAsset levelAsset;

	[HideInInspector]public Transform mazeHolder;

	/// <summary>
	/// Keyed "x_y_z" by grid position. Entries can outlive their destroyed objects, and GetBlock
	/// drops those lazily.
	/// </summary>
	Dictionary<string, Block> blocks = new Dictionary<string, Block>();

	/// <summary>
	/// x is width, z is depth, y is the layer count, floors * 2 + 1.
	/// </summary>
	Vector3 dimensions;

	Vector3 startPoint;

	public Level level;

	Vector3 mazeCenter;

	Vector3 mazeSize;

	Vector3 mazeBottom;

	EnvironmentController currentEnvironment;

	PackEnviroment currentEnviromentPack;

	/// <summary>
	/// The first line is "width depth floors"; fields that fail to parse become 0. With "5 4 2",
	/// dimensions are (5, 5, 4): floors at y 0, 2 and 4, content rows at y 1 and 3.
	/// </summary>
	void CreateLevel(int pack, int level)
	{
		bool isCollectibleCreated = false;
		string truePath = string.Format("{0}/level_{1}_{2}", levelsFolder, pack, level);
		currentLevelName = truePath;
		levelAsset = Resources.Load(truePath) as TextAsset;
		if (levelAsset != null)
		{
			StringReader reader = new StringReader(levelAsset.text);
			dimensions = Vector3.zero;
			string line = reader.ReadLine();
			// An empty separator array splits on whitespace, and RemoveEmptyEntries tolerates
			// repeated spaces.
			string[] strArr = line.Split(new char[0], System.StringSplitOptions.RemoveEmptyEntries);
			int x;
			int.TryParse(strArr[0], out x);

			int z;
			int.TryParse(strArr[1], out z);

			int numberOfFloors;
			int.TryParse(strArr[2], out numberOfFloors);

			dimensions.x = x;
			dimensions.y = numberOfFloors * 2 + 1;
			dimensions.z = z;

			GameObject holder = new GameObject ("Maze Holder");
			mazeHolder = holder.transform;

			for (int y = 0; y < dimensions.y; y++)
			{
				if (y % 2 == 0)
				{
					CreateFloor(y);
				}
				else
				{
					// Before every content block except the first, one line is skipped as a
					// separator. Then one header line is read and skipped.
					if (y > 1)
					{
						reader.ReadLine();
					}
					reader.ReadLine();
					// Each row is one z, each character one x, so every row needs at least width
					// characters.
					for (int i = 0; i < dimensions.z; i++)
					{
						string str = reader.ReadLine();
						for (int j = 0; j < dimensions.x; j++)
						{
							switch (str[j])
							{
								// Tints the floor cell below red and puts the player on the
								// content layer above it.
								case 'S':
									ChangeBlockColor(new Vector3(j, y-1, i), Color.red);
									startPoint = new Vector3(j, y, i);
									player.transform.position = ScaledPosition(startPoint);
									player.SetActive(true);
									break;
								case ' ':
									break;

								// Invisible trigger block; because it is a trigger,
								// IsBlockWalkable still lets the floor cell below be walked on.
								case 'D':
									GameObject trapdoor = AddBlock(new Vector3(j, y, i));
									TrapdoorController trapdoorComponent = trapdoor.AddComponent<TrapdoorController>();
									trapdoor.GetComponent<Collider>().isTrigger = true;
									trapdoorComponent.trapBlock = GetBlock(new Vector3(j, y-1, i)).GetComponent<Block> ();
									Renderer rend = trapdoor.GetComponent<Renderer>();
									rend.material.color = Color.clear;
									rend.enabled = false;
									break;
								
								case '+':
								case '-':
								case '|':
									AddBlock(new Vector3(j, y, i));
									break;

								// Invisible block flagged isFinish over a green floor cell;
								// GetGoalBlock searches for this flag.
								case 'F':
									ChangeBlockColor(new Vector3(j, y-1, i), Color.green);
									GameObject fin = AddBlock(new Vector3(j, y, i));
									Block blockController = fin.GetComponent<Block>();
									blockController.isFinish = true;
									Renderer finRenderer= fin.GetComponent<Renderer>();
									finRenderer.material.color = Color.clear;
									finRenderer.enabled = false;
									break;

								// The yellow floor cell under the lift is moved by LiftController;
								// y + 1 is the next floor layer, so the goal is one level up.
								case 'U':
									GameObject liftGround = ChangeBlockColor(new Vector3(j, y-1, i), Color.yellow);
									GameObject lift = AddBlock(new Vector3(j, y, i));
									Block liftBlockController = lift.GetComponent<Block>();
									liftBlockController.isLift = true;
									LiftController liftComponent = lift.AddComponent<LiftController>();
									liftComponent.liftBlock = liftGround.transform;
									liftComponent.goalPosition = ScaledPosition( new Vector3(j, y+1, i));
									Renderer liftRenderer = lift.GetComponent<Renderer>();
									liftRenderer.material.color = Color.clear;
									liftRenderer.enabled = false;
									break;

								// Only the first 'C' in the level spawns a collectible; later ones
								// are ignored.
								case 'C':
									if (!isCollectibleCreated)
									{
										isCollectibleCreated = true;
										CreateCollectible(new Vector3(j,y,i));
									}
									break;

								default:
									break;
							}

						}
					}
				}
			}
		}

		finder = new ShortestPathGraphSearch<Block, Block>(this);

		// Both corners are floor blocks, since the top layer is even. For a 5x5x4 grid with unit
		// scale, mazeSize is (4, 4, 3), mazeCenter (2, 2, 1.5) and mazeBottom (2, 0, 1.5).
		mazeSize = GetBlock(new Vector3(dimensions.x-1, dimensions.y-1, dimensions.z-1)).transform.position - GetBlock(Vector3.zero).transform.position;
		mazeCenter = mazeSize/2;
		mazeBottom = new Vector3(mazeCenter.x, mazeCenter.y- mazeSize.y/2, mazeCenter.z);
		targetCameraPoint.position = mazeCenter;
	}

	void CreateFloor(int yPos)
	{
		for (int j = 0; j < dimensions.z; j++)
		{
			for (int i = 0; i < dimensions.x; i++)
			{
				AddBlock(new Vector3(i, yPos, j));
			}
		}
	}

	/// <summary>
	/// Returns the existing block if the cell is already filled. World position is grid times cell
	/// size: grid (3, 1, 2) at scale (2, 1, 2) becomes (6, 1, 4).
	/// </summary>
	GameObject AddBlock(Vector3 position)
	{
		Block go = null;
		string key = string.Format("{0}_{1}_{2}", position.x, position.y, position.z);
		if (blocks.TryGetValue(key, out go))
		{
			return go.gameObject;
		}

		Vector3 blockScale = block.transform.localScale;
		GameObject newBlock = Instantiate(block);
		newBlock.transform.position = Vector3.Scale (position, blockScale);
		newBlock.transform.parent = mazeHolder;
		go = newBlock.GetComponent<Block>();
		go.SetBaseColor (newBlock.GetComponent<Renderer> ().material.color);
		go.normolizedPosition = position;
		blocks.Add(key, go);
		return newBlock;
	}

	/// <summary>
	/// Destroyed Unity objects compare equal to null, so stale entries are removed here and
	/// reported as empty.
	/// </summary>
	GameObject GetBlock(Vector3 position)
	{
		Block go = null;
		string key = string.Format("{0}_{1}_{2}", position.x, position.y, position.z);
		if (blocks.TryGetValue(key, out go))
		{
			if (go == null)
			{
				blocks.Remove(key);
				return null;
			}
			return go.gameObject;
		}
		else
		{
			return null;
		}
	}

	void RemoveBlock(Vector3 position)
	{
		GameObject block = GetBlock(position);
		if (block == null)
		{
			return;
		}

		Destroy(block);
	}

	/// <summary>
	/// Sets both the renderer color and the Block's base color, and returns the block so callers
	/// can reuse it.
	/// </summary>
	GameObject ChangeBlockColor(Vector3 position, Color color)
	{
		GameObject block = GetBlock(position);
		if (block == null)
		{
			return null;
		}

		Renderer rend = block.GetComponent<Renderer>();
		rend.material.color = color;
		block.GetComponent<Block>().SetBaseColor(color);

		return block;
	}

	Vector3 ScaledPosition(Vector3 position)
	{
		Vector3 blockScale = block.transform.localScale;
		return Vector3.Scale(position, blockScale);
	}

	/// <summary>
	/// Inverse of ScaledPosition, rounding to the nearest cell: (5.8, 1, 4.1) at scale (2, 1, 2)
	/// gives (3, 1, 2).
	/// </summary>
	Vector3 NormalizedPosition(Vector3 position)
	{
		Vector3 blockScale = block.transform.localScale;

		return new Vector3(Mathf.Round(position.x / blockScale.x), Mathf.Round(position.y / blockScale.y), Mathf.Round(position.z / blockScale.z));
	}

	/// <summary>
	/// Spawns only when CollectibleModel has an entry for this level path; parenting to mazeHolder
	/// removes it with the maze.
	/// </summary>
	void CreateCollectible(Vector3 position)
	{
		Collectible coll = Singleton<CollectibleModel>.Instance.GetCollectibleByLevel(currentLevelName);
		position = ScaledPosition(position);

		if (coll != null)
		{
			
			CollectibleController collComponents = Instantiate(collectible, position, Quaternion.identity).GetComponent<CollectibleController>();
			collComponents.Init (coll);
			collComponents.transform.SetParent (mazeHolder);
		}
	}

	/// <summary>
	/// Checks +x, -x, +z and -z on the same layer and skips empty cells, so zero to four blocks
	/// come back.
	/// </summary>
	public Block[] GetBlockNeighbors(Block block)
	{
		GameObject[] gameObjectNeighbors = new GameObject[4];
		Vector3 blockNormolizedPosition = block.normolizedPosition;

		gameObjectNeighbors[0] = GetBlock(blockNormolizedPosition + new Vector3(1, 0, 0));
		gameObjectNeighbors[1] = GetBlock(blockNormolizedPosition + new Vector3(-1, 0, 0));
		gameObjectNeighbors[2] = GetBlock(blockNormolizedPosition + new Vector3(0, 0, 1));
		gameObjectNeighbors [3] = GetBlock (blockNormolizedPosition + new Vector3 (0, 0, -1));

		List<Block> blockNeighbors = new List<Block> ();

		foreach (var item in gameObjectNeighbors)
		{
			if (item != null)
			{
				blockNeighbors.Add (item.GetComponent<Block> ());
			}
		}


		return blockNeighbors.ToArray ();

	}

	public bool IsBlockWalkable(GameObject block)
	{
		if (block == null)
		{
			return false;
		}
		return IsBlockWalkable (block.GetComponent<Block>());
	}

	/// <summary>
	/// A block is walkable when the cell directly above is empty or holds a trigger collider such
	/// as a trapdoor.
	/// </summary>
	public bool IsBlockWalkable(Block block)
	{
		if (block == null)
		{
			return false;
		}

		Vector3 normPos = block.normolizedPosition;
		GameObject blockToCheck = GetBlock (normPos + Vector3.up);
		if (blockToCheck != null && !blockToCheck.GetComponent<Collider> ().isTrigger)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Takes the first lift or finish on the given layer in dictionary order and returns the grid
	/// position of the floor cell below it.
	/// </summary>
	public Vector3 GetGoalPosition(Vector3 normolizedPosition)
	{
		var pair = blocks.Where(x => x.Value.normolizedPosition.y == normolizedPosition.y)
			.FirstOrDefault(b => b.Value.isLift || b.Value.isFinish);
		return pair.Value.normolizedPosition - Vector3.up;
	}

	/// <summary>
	/// Like GetGoalPosition but returns the floor Block, or null when the layer has no lift or
	/// finish.
	/// </summary>
	public Block GetGoalBlock(Vector3 normolizedPosition)
	{
		var pair = blocks.Where(x => x.Value.normolizedPosition.y == normolizedPosition.y)
			.FirstOrDefault(b => b.Value.isLift || b.Value.isFinish);
		if (pair.Value == null)
		{
			return null;
		}
		var block = GetBlock (pair.Value.normolizedPosition - Vector3.up);

		return block.GetComponent<Block> ();
	}

	public void SetupMaze(Level level){
		
		// DestroyMaze switches to menu music and clears currentEnvironment, so game music must
		// start afterwards and a fresh environment is always instantiated below.
		DestroyMaze ();
		Singleton<AudioController>.Instance.PlayBgSound ("bg_game");

		this.level = level;
		this.CreateLevel (level.packNumber, level.levelNumber);

		// Pack numbers are 1-based here, while LevelsModel is queried with a 0-based index.
		PackEnviroment enviroment = packEnviroment.FirstOrDefault (x => x.packName == Singleton<LevelsModel>.Instance.GetPackName (level.packNumber - 1));

		if (currentEnviromentPack == null || currentEnviromentPack.packName != enviroment.packName) {
			currentEnviromentPack = enviroment;
		}

		if (currentEnvironment == null) {
			currentEnvironment = Instantiate (enviroment.enviromentPrefab).GetComponent<EnvironmentController> ();
		}
		currentEnvironment.InitEnvironment (mazeBottom, mazeSize);

		CameraAnimation cameraAnimation = player.GetComponent<CameraAnimation> ();
		cameraAnimation.Init (currentEnvironment.cameraPath, targetCameraPoint, ScaledPosition (startPoint));
		RenderSettings.skybox = enviroment.skybox;
	}

	public void RestartMaze(){
		SetupMaze (this.level);

	}

	public void FinishMaze(){
		Singleton<ShieldController>.Instance.Deactivate ();
		Singleton<AudioController>.Instance.PlayOneShotSound (finishSound);
		Singleton<PointsManager>.Instance.FinishMaze (level);
		Singleton<CompassController>.Instance.ResetCooldown ();
		// Concatenates the numbers as text: pack 2, level 5 gives "25".
		string levelId = string.Empty + level.packNumber + level.levelNumber;
		Analytics.CustomEvent ("levelFinished", new Dictionary<string, object>
			{
				{ "level_id", levelId }
			});
	}

	public Vector3 GetRandomPosition(Vector3 playerWorldPosition)
	{
		Vector3 playerNormPosition = NormalizedPosition (playerWorldPosition);
		// Bounds the search radius by room to the +x and +z edges: width 11, depth 11 and the
		// player at (3, 1, 4) give min(8, 7) - 1 = 6, then 6 / 1.5 truncated to 4.
		int maxDistanceCount = (int)((System.Math.Min (dimensions.x - playerNormPosition.x, dimensions.z - playerNormPosition.z) - 1) / 1.5);
		int floor = (int)playerNormPosition.y;
    	// Integer Random.Range excludes the maximum, so this yields 0 or 1; 0 drops two layers to
    	// the content layer below when one exists.
    	int rand = Random.Range (0, 2);
		switch (rand) {
		case 0:
			if (floor > 1) {
				floor -= 2;
			}
			break;
		case 1:
			break;
		case 2:
			if (floor < dimensions.y - 1) {
				floor += 2;
			}
			break;
		default:
			break;
		}

		// Tries the largest distance first over interior cells, excluding the border; a cell
		// qualifies when it is empty and one axis distance equals i while the other exceeds a
		// random threshold. With no match, the player's own position is returned.
		for (int i = maxDistanceCount; i > 0; i--)
		{
			for (int x = 1; x < dimensions.x-1; x++)
			{
				for (int z = 1; z < dimensions.z-1; z++)
				{
					Vector3 pos = new Vector3 (x, floor, z);
					int xDist = (int)(System.Math.Max(playerNormPosition.x, pos.x) - System.Math.Min (playerNormPosition.x, pos.x));
					int zDist = (int)(System.Math.Max(playerNormPosition.z, pos.z) - System.Math.Min (playerNormPosition.z, pos.z));
					int randCount = Random.Range (1, i / 5);
					bool distanceCondition = (xDist == i && zDist > randCount) || (zDist == i && xDist > randCount);
					if (GetBlock (pos) == null && distanceCondition)
					{
						return ScaledPosition (pos);
					}
				}
			}
		}
		return playerWorldPosition;
	}

	public Vector3 GetNearestPosition(Vector3 playerWorldPosition)
	{
		Vector3 playerNormPosition = NormalizedPosition (playerWorldPosition);
		bool isFoundLeft = false;
		bool isFoundRight = false;
		bool isFoundForward = false;
		bool isFoundBackward = false;
		// The larger of width and depth.
		int maxDistance = (int)System.Math.Max(dimensions.x, dimensions.z);
		Vector3 freePosition = Vector3.zero;
		// Walks outward one step at a time along four axis directions; a direction is dropped once
		// it meets a block, and each step keeps the first empty cell found. The walk ends at the
		// first step with no empty cell, leaving the last one found.
		for (int i = 1; i < maxDistance; i++)
		{
			Vector3 pos = new Vector3 (playerNormPosition.x + i, playerNormPosition.y, playerNormPosition.z);
			Vector3 neg = new Vector3 (playerNormPosition.x - i, playerNormPosition.y, playerNormPosition.z);
			Vector3 pZ =  new Vector3 (playerNormPosition.x, playerNormPosition.y, playerNormPosition.z + i);
			Vector3 nZ =  new Vector3 (playerNormPosition.x, playerNormPosition.y, playerNormPosition.z - i);
			bool isFreePos = false;

			if (!isFoundLeft && !isFreePos)
			{
				if (GetBlock (pos) == null)
				{
					freePosition = pos;
					isFreePos = true;
				}
				else
				{
					isFoundLeft = true;
				}
			}

			if (!isFoundRight && !isFreePos)
			{
				if (GetBlock (neg) == null)
				{
					freePosition = neg;
					isFreePos = true;
				}
				else
				{
					isFoundRight = true;
				}
			}

			if (!isFoundForward && !isFreePos)
			{
				if (GetBlock (pZ) == null)
				{
					freePosition = pZ;
					isFreePos = true;
				}
				else
				{
					isFoundForward = true;
				}
			}

			if (!isFoundBackward && !isFreePos)
			{
				if (GetBlock (nZ) == null)
				{
					freePosition = nZ;
					isFreePos = true;
				}
				else
				{
					isFoundBackward = true;
				}
			}

			if (!isFreePos)
			{
				break;
			}
		}

		return ScaledPosition (freePosition);
	}

	/// <summary>
	/// Looks one layer below the given position, so it returns the floor under a standing player.
	/// </summary>
	public Block GetBlockByWorldPosition (Vector3 worldPosition)
	{
		Vector3 position = NormalizedPosition (worldPosition);
		Block block = null;
		string key = string.Format("{0}_{1}_{2}", position.x, position.y - 1, position.z);
		if (blocks.TryGetValue(key, out block))
		{
			return block;
		}
		return null;
	}

	public Block GetBlockOnCurrentFloorByWorldPosition (Vector3 worldPosition)
	{
		Vector3 position = NormalizedPosition (worldPosition);
		Block block = null;
		string key = string.Format("{0}_{1}_{2}", position.x, position.y, position.z);
		if (blocks.TryGetValue(key, out block))
		{
			return block;
		}
		return null;
	}

	/// <summary>
	/// Skips missing and lift floors; the marker goes at the world position's own cell, above the
	/// floor.
	/// </summary>
	public Block ChangeBlockColorByWorldPosition(Vector3 worldPosition, Color color)
	{
		var block = GetBlockByWorldPosition (worldPosition);
		if (block == null || block.isLift)
		{
			return null;
		}

		return SetMarker (block, NormalizedPosition (worldPosition), color);
	}

	/// <summary>
	/// The key must use AddBlock's "x_y_z" format; the marker sits one layer above the block.
	/// </summary>
	public Block ChangeBlockColorByWorldPosition(string key, Color color)
	{
		var block = GetBlockByKey (key);
		if (block == null)
		{
			return null;
		}

		var pos = block.normolizedPosition + Vector3.up;
		return SetMarker (block, pos, color);
	}

	/// <summary>
	/// Refuses lift blocks and already marked blocks, and returns null when Block.SetMarker reports
	/// failure.
	/// </summary>
	public Block SetMarker(Block blockObject, Vector3 normilzedPosition, Color color)
	{
		if (blockObject.isLift || blockObject.hasMarker)
		{
			return null;
		}

		Vector3 pos = ScaledPosition (normilzedPosition);

		if (!blockObject.SetMarker (color, pos))
		{
			return null;
		}

		return blockObject;
	}

	/// <summary>
	/// Returns the four horizontal neighbors plus the block above, with empty cells filtered out;
	/// this local list hides the field.
	/// </summary>
	public Block[] GetBlocksAround(Vector3 normilizedPos)
	{
		List<GameObject> blocks = new List<GameObject> ();

		Vector3 blockPos = normilizedPos + new Vector3 (-1, 0, 0);
		var block = GetBlock (blockPos);

		if (block != null)
		{
			blocks.Add (block);
		}

		blockPos = normilizedPos + new Vector3 (1, 0, 0);
		var block1 = GetBlock (blockPos);

		if (block1 != null)
		{
			blocks.Add (block1);
		}

		blockPos = normilizedPos + new Vector3 (0, 0, -1);
		block = GetBlock (blockPos);

		if (block != null)
		{
			blocks.Add (block);
		}

		blockPos = normilizedPos + new Vector3 (0, 0, 1);
		block1 = GetBlock (blockPos);

		if (block1 != null)
		{
			blocks.Add (block1);
		}

		blocks.Add (GetBlock (normilizedPos + Vector3.up));

		return blocks.Where (x => x != null).Select (x => x.GetComponent<Block> ()).ToArray ();
	}

	public Block GetBlockByKey(string key)
	{
		Block block;
		if (blocks.TryGetValue(key, out block))
		{
			return block;
		}
		return null;
	}
	//shortestPathFinder

	void Start(){
		
	}

	/// <summary>
	/// Returns 1 for every pair, so it carries no distance information.
	/// </summary>
	public float Heuristic(Block fromLocation, Block toLocation)
	{
		return 1f; 
	}

	/// <summary>
	/// Successors are horizontal neighbors whose cell above is free to stand in.
	/// </summary>
	public List<Block> Expand(Block position)
	{
		return GetBlockNeighbors(position).Where(x => IsBlockWalkable(x)).ToList();
	}

	public float ActualCost(Block fromLocation, Block action)
	{
		return 1f;
	}

	public Block ApplyAction(Block location, Block action)
	{
		return action;
	}

	/// <summary>
	/// Clears the dictionary and destroys the holder with all blocks, hides the player and drops
	/// the environment so the next SetupMaze builds a new one.
	/// </summary>
	public void DestroyMaze()
	{
		Singleton<AudioController>.Instance.PlayBgSound ("bg_menu");
		if (blocks != null)
		{
			blocks.Clear ();
		}

		if (mazeHolder != null)
		{
			Destroy (mazeHolder.gameObject);
		}

		player.SetActive (false);

		if (currentEnvironment != null)
		{
			Destroy (currentEnvironment.gameObject);
		}

		currentEnvironment = null;
	}
}
