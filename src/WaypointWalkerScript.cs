using UnityEngine;

/// <summary>
/// Walks waypoints in a loop at movementSpeed, facing the next one.
/// </summary>
public class WaypointWalkerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// With one waypoint there is no path, and the walker stays where it is placed.
		if (waypoints.GetLength (0) > 1) {
			this.transform.position = waypoints [0].transform.position;
			nextWaypoint = waypoints [1];
			pointer = 1;
		}

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (waypoints.GetLength (0) > 1) {
						// hy is the arrival radius; it must exceed one step (movementSpeed times
						// the timestep) or the walker can overshoot and circle.
						if ((nextWaypoint.transform.position - this.transform.position).magnitude < hy) {
								Debug.Log ("Yea i readched: " + nextWaypoint);
								pointer++;
								if (pointer >= waypoints.GetLength (0)) {
										pointer = 0;
								}

								nextWaypoint = waypoints [pointer];
						}

						float x = nextWaypoint.transform.position.x - this.transform.position.x;
						float y = nextWaypoint.transform.position.y - this.transform.position.y;

						// Same facing math as player aiming; Translate then moves along local up.
						float angle = -(Mathf.Atan (x / y) * Mathf.Rad2Deg);

						if (y < 0f) {
								angle += 180;
						}

						this.transform.localEulerAngles = new Vector3 (0f, 0f, angle);

						this.transform.Translate (0, movementSpeed * Time.deltaTime, 0);
				
				}
	}

	private Waypoint nextWaypoint;
	private int pointer;

	public float movementSpeed = 4.0f;
	public float hy = 0.4f;
	public Waypoint[] waypoints;
}
