/*
 * Tracks whether the current level is lost or won and loads levels from a fixed list: on any key
 * or click it replays the level after a loss or moves to the next one after a win.
 */
using UnityEngine;

public class GameControllerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		textLost = GameObject.Find ("UI Root/TextLost").gameObject;
		textWon = GameObject.Find ("UI Root/TextWon").gameObject;
		player = GameObject.Find ("Player").gameObject;

		textLost.SetActive (false);
		textWon.SetActive (false);
	}

	public void LoadLevel(int level)
	{
		if (textLost != null && textWon != null) {
			textLost.SetActive (false);
			textWon.SetActive (false);
		}

		levelPointer = level;
		Application.LoadLevel(levels[level]);
	}

	public void PlayerKilled()
	{
		// Once the level is won, a later hit no longer kills the player, and PlayerReachedFinish
		// likewise ignores a win after a loss.
		if (!waitForNextLevel) {
			Destroy (player);
			textLost.SetActive (true);
			waitForReplay = true;
		}
	}

	public void PlayerReachedFinish()
	{
		if (!waitForReplay) {
			textWon.SetActive (true);
			waitForNextLevel = true;
		}
	}

	public void LoadNextLevel()
	{
		levelPointer++;
		
		// The index wraps past the last entry, so with two levels index 1 goes to 2 and then back
		// to 0.
		if (levelPointer >= levels.GetLength(0)) {
			levelPointer = 0;
		}
		
		this.LoadLevel (levelPointer);
	}

	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown) {
				if (waitForReplay) {
						this.LoadLevel (levelPointer);
				} else if (waitForNextLevel) {
						this.LoadNextLevel ();
				}
		}
	}

	void OnMouseDown()
	{
		if (waitForReplay) {
			this.LoadLevel (levelPointer);
		} else if (waitForNextLevel) {
			this.LoadNextLevel ();
		}
	}

	private GameObject textLost;
	private GameObject textWon;
	private GameObject player;

	private bool waitForNextLevel;
	private bool waitForReplay;
	/// <summary>
	/// Static, so the index outlives the scene loads that LoadLevel starts.
	/// </summary>
	private static int levelPointer;

	private string[] levels = new string[] { "Level01", "Level02"};
}
