/*
 * Makes an enemy copy the ship type of the player who sees it, with a walking speed tied to that
 * type, and reports a loss to the game controller when it touches the player.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		switcherScript = this.transform.FindChild("ShipTypeSwitcher").gameObject.GetComponent<ShipTypeSwitcherScript>();
		gameController = GameObject.Find ("GameController").GetComponent<GameControllerScript>();

		waypointWalker = this.transform.gameObject.GetComponent<WaypointWalkerScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TriggerSeen(PlayerScript player)
	{
		if (switcherScript != null) {
			int newType = player.shipType;
			// GetShipType reports the type applied at the switcher's last Update, so a repeat
			// sighting with an unchanged type does nothing.
			if (switcherScript.GetShipType () != newType)
			{
				switcherScript.SetShipType (newType);

				switch(newType)
				{
				// Type 0 halts the walker, and any type other than 0, 1 or 2 keeps the old speed.
				case 0:
					waypointWalker.movementSpeed = 0.0f;
					break;
				case 1:
					waypointWalker.movementSpeed = 1f;
					break;
				case 2:
					waypointWalker.movementSpeed = 2f;
					break;
				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{

		if (other.gameObject.tag == "Player") {
			gameController.PlayerKilled();
		}
	}

	public void DestroyEnemy()
	{
		Destroy (this.gameObject);
	}

	private ShipTypeSwitcherScript switcherScript;
	private WaypointWalkerScript waypointWalker;
	private GameControllerScript gameController;
}
