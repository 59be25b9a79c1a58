using System.Collections.Generic;

/// <summary>
/// A* search over an IShortestPath graph.
/// </summary>
public class ShortestPathGraphSearch<State, Action>
{
	IShortestPath<State, Action> info;

	public ShortestPathGraphSearch(IShortestPath<State, Action> info)
	{
		this.info = info;
	}

	/// <summary>
	/// The actions of a least-cost route from fromState to toState: empty when they are the same,
	/// null when toState can't be reached.
	/// </summary>
	public List<Action> GetShortestPath(State fromState, State toState)
	{
		var cost = new Dictionary<State, float> { { fromState, 0f } };
		var cameFrom = new Dictionary<State, KeyValuePair<State, Action>>();
		var closed = new HashSet<State>();
		var open = new PriorityQueue<State, float>();
		open.Enqueue(fromState, info.Heuristic(fromState, toState));

		State current;
		while (open.TryDequeue(out current, out _))
		{
			if (!closed.Add(current))
			{
				continue;
			}
			if (EqualityComparer<State>.Default.Equals(current, toState))
			{
				var path = new List<Action>();
				for (State s = current; cameFrom.ContainsKey(s); s = cameFrom[s].Key)
				{
					path.Insert(0, cameFrom[s].Value);
				}
				return path;
			}
			foreach (Action action in info.Expand(current))
			{
				State next = info.ApplyAction(current, action);
				float nextCost = cost[current] + info.ActualCost(current, action);
				float known;
				if (closed.Contains(next) || (cost.TryGetValue(next, out known) && known <= nextCost))
				{
					continue;
				}
				cost[next] = nextCost;
				cameFrom[next] = new KeyValuePair<State, Action>(current, action);
				open.Enqueue(next, nextCost + info.Heuristic(next, toState));
			}
		}
		return null;
	}
}
