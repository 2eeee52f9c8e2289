/*
 * Keeps an ordered table of steps for one AI, seeded with a Birth step. Next picks the first step
 * not yet completed and calls its Operate. Each step calls back into Next through Over when it
 * finishes. When every step is completed, LoopType decides what happens: the table is reset,
 * reversed and reset, or left as it is with the idle fallback taking over.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class AIOperationController
{
	public List<AIOperationBase> AIStatusTable;
	
	private AIOperationNothing nothing;

	public AIOperationBase CurrentOperation;

	private AIController m_AIController;

	public OperationLoopType LoopType;


	public AIOperationController(AIController ai)
	{
		m_AIController = ai;
		// The fallback step is kept outside the table, so loop resets and removals never touch it,
		// and it is the first CurrentOperation.
		CurrentOperation = nothing = new AIOperationNothing() { Controller = ai, OperationController = this };
		AIStatusTable = new List<AIOperationBase>();
		AIStatusTable.Add(new AIOperationBirth() { Controller = ai, OperationController = this });
	}

	public void Next()
	{
		CurrentOperation = null;
		foreach (var item in AIStatusTable)
		{
			if (!item.IsCompleted)
			{
				CurrentOperation = item;
				break;
			}
		}

		// The count check stops endless recursion: resetting an empty table would leave nothing to
		// pick, and Next would call itself again forever.
		if (CurrentOperation == null && AIStatusTable.Count > 0)
		{
			switch (LoopType)
			{
				case OperationLoopType.Loop:
					foreach (var item in AIStatusTable)
						item.IsCompleted = false;
					Next();
					return;
				// For example, [A,B,C] becomes [C,B,A], so C runs again straight away as the first
				// incomplete step.
				case OperationLoopType.PingPong:
					AIStatusTable.Reverse();
					foreach (var item in AIStatusTable)
						item.IsCompleted = false;
					Next();
					return;
			}
		}

		if (CurrentOperation == null)
		{
			// The fallback is assigned without calling Operate, so its delay coroutine does not
			// start from here.
			CurrentOperation = nothing;
		}
		else
		{
			CurrentOperation.Operate();
		}
	}

	/// <summary>
	/// New steps are wired to this controller and added at the end, so they run after every step
	/// already waiting.
	/// </summary>
	public void AddOperation(AIOperationBase operation)
	{
		operation.Controller = m_AIController;
		operation.OperationController = this;
		AIStatusTable.Add(operation);
	}

	public void RemoveOperation(AIOperationBase operation)
	{
		AIStatusTable.Remove(operation);
	}
}
