/*
 * Moves an enemy through the children of "Waypoints" in child order at EnemyBehaviour.Enemy.Speed
 * units per second. It marks each waypoint reached and then targets the next, and stops once all
 * are reached. Each agent builds its own Waypoint list, so reached flags are not shared between
 * enemies.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(EnemyBehaviour))]
public class WaypointAgent : MonoBehaviour
{
	GameObject waypointsHolder;
	List<Waypoint> waypoints;
	Waypoint currentWaypoint;

	Transform tra;
	EnemyBehaviour enemyBehaviour;
	Vector3 prevPos;

	void Start()
	{
		waypointsHolder = GameObject.Find("Waypoints");
		waypoints = GetAllWaypoints();
		// Needs at least one child under "Waypoints", or indexing the empty list throws.
		currentWaypoint = waypoints[0];

		tra = transform;
		enemyBehaviour = GetComponent<EnemyBehaviour>();
	}

	void Update()
	{
		if (!AllWaypointsAchieved())
		{
			if (!ObjectIsAtWaypoint(tra.position, currentWaypoint.Tra.position))
			{
				prevPos = tra.position;
				// MoveTowards never overshoots the target, so the exact distance test in
				// ObjectIsAtWaypoint is eventually met.
				tra.position = Vector3.MoveTowards(tra.position, currentWaypoint.Tra.position, enemyBehaviour.Enemy.Speed * Time.deltaTime);

				if(prevPos.y != tra.position.y)
				{
					// This compares the quaternion's z component, which is 0 only when the enemy
					// has no z rotation, so a vertical move sets 90 degrees once.
					if(tra.rotation.z == 0)
					{
						tra.eulerAngles = new Vector3(0, 0, 90);
					}
				}
				else
				{
					tra.eulerAngles = new Vector3(0, 0, 0);
				}
			}
			else
			{
				currentWaypoint.Achieved = true;

				if (!AllWaypointsAchieved())
				{
					currentWaypoint = GetNextWaypoint();
				}
			}
		}
	}

	private bool AllWaypointsAchieved()
	{
		return waypoints.FindAll(x => !x.Achieved).Count == 0;
	}

	private Waypoint GetNextWaypoint()
	{
		return waypoints[waypoints.IndexOf(currentWaypoint) + 1];
	}

	private List<Waypoint> GetAllWaypoints()
	{
		List<Waypoint> result = new List<Waypoint>();

		foreach(Transform waypoint in waypointsHolder.transform)
		{
			result.Add(new Waypoint(waypoint));
		}

		return result;
	}

	private bool ObjectIsAtWaypoint(Vector2 objectPosition, Vector2 targetPosition)
	{
		// The Vector2 parameters drop z, so only x and y must match exactly.
		return Vector2.Distance(objectPosition, targetPosition) == 0;
	}
}
