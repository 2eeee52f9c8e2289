/*
 * Walks the AI to a point set relative to its own facing. Operate places two waypoints with unique
 * names at that point and switches the AI into waypoint mode. Each Update moves the AI, and once
 * it is within one unit it clears the waypoints and hands control on.
 */
using UnityEngine;

[System.Serializable]
public class AIOperationMove : AIOperationBase
{
	public Vector3 Target;
	private Vector3 offsetTarget;
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Move;
		}
	}

	public override void Operate()
	{
		base.Operate();

		// TransformDirection applies only the AI's rotation, so an AI at (10,0,0) with no rotation
		// and a Target of (0,0,5) heads for (10,0,5).
		this.offsetTarget = Controller.transform.position + Controller.transform.TransformDirection(Target);
		this.Controller.currentWaypoint = 0;
		this.Controller.waypointModus = true;
		this.Controller.CreateWaypoint(offsetTarget, "move" + GetHashCode());
		this.Controller.CreateWaypoint(offsetTarget, "move2" + GetHashCode());
	}

	public override void Update()
	{
		this.Controller.DoMove();
		if(Vector3.Distance(Controller.transform.position, this.offsetTarget) < 1){
			Controller.ClearWaypoints();
			Over();
		}
	}
}
