using System.Collections.Generic;

/// <summary>
/// A graph that ShortestPathGraphSearch can search: the actions open from a state, what each one
/// costs, the state it leads to, and an estimate of the cost left to the goal.
/// </summary>
public interface IShortestPath<State, Action>
{
	float Heuristic(State fromLocation, State toLocation);

	List<Action> Expand(State position);

	float ActualCost(State fromLocation, Action action);

	State ApplyAction(State location, Action action);
}
