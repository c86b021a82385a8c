using UnityEngine;

// NOTE: Dont let the parent object scale change!! Angle calculation wont work properly!
/// <summary>
/// Checks each enemy under enemies against a cone around local up and converts the ones it can see.
/// </summary>
public class ViewCone : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		lineRenderer = this.transform.gameObject.GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Only its direction matters; length 3 matches the gizmo lines.
		Vector3 straight = new Vector3(0, 3, 0);
		RaycastHit2D successRay;
		Vector3 enemyDir;

		Vector3 conePos = transform.position + transform.rotation * straight;

		foreach (Transform enemy in enemies) {
			enemyDir = enemy.position - transform.position;
			
			float angle = Vector3.Angle(conePos - transform.position, enemyDir);
			
			// Half the full angle on each side, so 90 allows 45 degrees either side of forward.
			if(angle < viewConeAngle / 2)
			{
				// raycast for viewcone skeleton
				successRay = Physics2D.Raycast(transform.position + transform.rotation * new Vector2(0.0f, 0.7f), enemyDir);
				if(successRay.transform)
				{
					if(successRay.transform.tag == "Enemy")
					{
						//enemy has been seen! Enemy has to change shiptype
						successRay.transform.gameObject.GetComponent<EnemyScript>().TriggerSeen(transform.parent.gameObject.GetComponent<PlayerScript>());
					}
				}
			}
		}
	}

	void OnDrawGizmos()
	{
		if (gameObject != null) {
						// Fixed 45-degree outline; it does not follow viewConeAngle.
						Vector3 dir1 = transform.position + gameObject.transform.rotation * new Vector3 (3, 3, 0);
						Gizmos.color = Color.yellow;
						Gizmos.DrawLine (transform.position, dir1);

						Vector3 dir2 = transform.position + gameObject.transform.rotation * new Vector3 (-3, 3, 0);
						Gizmos.DrawLine (transform.position, dir2);
				}

		Gizmos.color = Color.red;


		Vector3 straight = new Vector3 (0, 3, 0);
		Vector3 conePos = transform.position + transform.rotation * straight;
		Gizmos.DrawLine (transform.position, conePos);

		RaycastHit2D successRay;
		Vector3 enemyDir;

		foreach (Transform enemy in enemies) {
			enemyDir = enemy.position - transform.position;
			
			float angle = Vector3.Angle(conePos - transform.position, enemyDir);

			if(angle < viewConeAngle / 2)
			{
				successRay = Physics2D.Raycast (transform.position + transform.rotation * new Vector2(0.0f, 0.7f), enemyDir);
				if(successRay.transform)
				{
					if(successRay.transform.tag == "Enemy")
					{
						// Red seen, blue blocked, cyan outside the cone.
						Gizmos.color = Color.red;
						Gizmos.DrawLine (transform.position, enemy.position);
					}
					else
					{
						Gizmos.color = Color.blue;
						Gizmos.DrawLine (transform.position, enemy.position);
					}
				}
			}
			else
			{
				Gizmos.color = Color.cyan;
				Gizmos.DrawLine (transform.position, enemy.position);
			}
		}
	}

	private LineRenderer lineRenderer;

	public float viewConeAngle = 90.0f;
	public Transform enemies;
}
