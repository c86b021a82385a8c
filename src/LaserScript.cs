/*
 * Casts a ray from the emitter along its local up each frame, kills the player if the player is
 * what the ray hits first, and stretches the beam line, its end marker and a collider to reach the
 * hit point.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {

	public int laserDirection;

	public Vector3 laserHitPoint;

	private LineRenderer laserBeam;
	private Transform laserPoint;
	private Transform laserEmitter;
	
	private Transform laserCollider;

	private GameControllerScript gameController;

	public float floatHeight;
	public float liftForce;
	public float damping;

	// Use this for initialization
	void Start () {
		gameController = GameObject.Find ("GameController").GetComponent<GameControllerScript>();

		laserBeam = this.transform.FindChild ("LaserBeam").gameObject.GetComponent<LineRenderer>();
		laserPoint = this.transform.FindChild ("LaserBeamPoint").gameObject.GetComponent<Transform>();
		laserEmitter = this.transform.FindChild ("LaserEmitter").gameObject.GetComponent<Transform>();
		laserCollider = this.transform.FindChild ("LaserPlayerCollider").gameObject.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit2D hitInfo = Physics2D.Raycast(laserEmitter.position, laserEmitter.up);
		// With nothing hit, the beam and its collider keep their last length.
		if (hitInfo.collider == null) {
			return;
		}
		
		if (hitInfo.collider.tag == "Player") {
			Debug.Log ("HIT PLAYER");
			gameController.PlayerKilled();
		}
		
		laserHitPoint = new Vector3(hitInfo.point.x, hitInfo.point.y, 0f);
		// Halving the local hit point centres the collider between this object and the hit, so a
		// hit 4 units up in local space gives a local position of (0, 2, 0).
		Vector3 localMidPoint = transform.InverseTransformPoint(laserHitPoint) / 2;
		laserCollider.localPosition = localMidPoint;
		// The y scale is the world distance from this object to the hit, so the collider spans the
		// whole beam at a width of 0.5.
		laserCollider.localScale = new Vector3 (0.5f, (laserHitPoint - this.transform.position).magnitude, 1.0f);
		laserBeam.SetPosition(1, this.transform.InverseTransformPoint(laserHitPoint));
		laserPoint.localPosition = this.transform.InverseTransformPoint (laserHitPoint);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, laserHitPoint);
		Debug.DrawRay(transform.position, new Vector3(0, 1, 0), Color.blue);
	}
}
