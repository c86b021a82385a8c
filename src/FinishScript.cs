/*
 * When the player enters this trigger, it destroys every child of the _enemies object through its
 * EnemyScript, then tells the game controller the finish was reached.
 */
using UnityEngine;

public class FinishScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		enemies = GameObject.Find ("_enemies").transform;
		gameController = GameObject.Find ("GameController").GetComponent<GameControllerScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {

			foreach(Transform enemy in enemies)
			{
				enemy.GetComponent<EnemyScript>().DestroyEnemy();
			}

			gameController.PlayerReachedFinish ();
		}
	}

	private GameControllerScript gameController;
	private Transform enemies;

}
