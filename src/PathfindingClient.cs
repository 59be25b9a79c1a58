using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Routes through the maze with MazeManager's finder: the next block towards the goal of a floor,
/// and the world path between two positions.
/// </summary>
public class PathfindingClient : MonoBehaviour
{
	List<Block> path;

	/// <summary>
	/// The next ground block on the shortest route from block to the lift or finish of its floor.
	/// The route is kept until ResetPath, or until the block is off it.
	/// </summary>
	public Block GetNextBlock(Block block)
	{
		if (block == null)
		{
			return null;
		}
		int index = path == null ? -1 : path.IndexOf(block);
		if (index < 0)
		{
			path = FindPath(block, Singleton<MazeManager>.Instance.GetGoalBlock(block.normolizedPosition + Vector3.up));
			if (path == null)
			{
				return null;
			}
			index = 0;
		}
		return path[System.Math.Min(index + 1, path.Count - 1)];
	}

	public void ResetPath()
	{
		path = null;
	}

	/// <summary>
	/// The world positions at walking height, one per cell, of the route between the ground blocks
	/// under from and to; null when there is none.
	/// </summary>
	public Vector3[] GetVector3Path(Vector3 from, Vector3 to)
	{
		MazeManager maze = Singleton<MazeManager>.Instance;
		List<Block> blocks = FindPath(maze.GetBlockByWorldPosition(from), maze.GetBlockByWorldPosition(to));
		if (blocks == null)
		{
			return null;
		}
		return blocks.Select(b => b.transform.position + Vector3.up * b.transform.localScale.y).ToArray();
	}

	/// <summary>
	/// The blocks from start to goal, both included; null when either is missing or there is no
	/// route.
	/// </summary>
	List<Block> FindPath(Block start, Block goal)
	{
		if (start == null || goal == null)
		{
			return null;
		}
		List<Block> steps = Singleton<MazeManager>.Instance.finder.GetShortestPath(start, goal);
		if (steps != null)
		{
			steps.Insert(0, start);
		}
		return steps;
	}
}
