using UnityEngine;

/// <summary>
/// Any key or a click on this object starts the first level.
/// </summary>
public class MenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameController = GameObject.Find ("GameController").GetComponent<GameControllerScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown) {
			gameController.LoadLevel(0);
		}
	}

	void OnMouseDown()
	{
		gameController.LoadLevel (0);
	}

	private GameControllerScript gameController;
}
