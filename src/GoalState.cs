/*
 * Pairs a goal id with its state; a new GoalState starts Active.
 */
using System;

[Serializable]
public class GoalState {
	public enum State {
		Active,
		Completed
	}

	public int 		goal_id;
	public State 	state = State.Active;
}
