/*
 * Pairs a waypoint Transform with a reached flag kept by one WaypointAgent.
 */
using UnityEngine;

public class Waypoint
{
    public Waypoint(Transform transform)
    {
        Tra = transform;
        Achieved = false;
    }

    public Transform Tra { get; set; }
    public bool Achieved { get; set; }
}
