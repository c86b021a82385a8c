using UnityEngine;

/// <summary>
/// Marker for WaypointWalkerScript paths, drawn as a wire sphere in the editor.
/// </summary>
public class Waypoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere (transform.position, 0.5f);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
