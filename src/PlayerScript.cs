/*
 * Moves the player ship from the movement axes, turns its Orientation child toward the mouse or by
 * the second stick, and cycles its ship type through 0, 1 and 2, passing each choice to the child
 * switcher.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		orientationObj = this.transform.FindChild("Orientation");
		switcherScript = this.transform.FindChild ("Orientation/ShipTypeSwitcher").gameObject.GetComponent<ShipTypeSwitcherScript> ();
		switcherScript.SetShipType (0);
	}

	void Update () {
		// A release is kept for the next physics step, which may come in a later frame or not at all
		// in this one.
		if (Input.GetKeyUp("e")) {
			switchKeyReleased = true;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// SWITCH SHIP TYPES
		if (switchKeyReleased) {
			switchKeyReleased = false;
			Debug.Log ("KEY");
			shipType++;
			shipType = shipType%3;
			switcherScript.SetShipType(shipType);
		}
		// isKeyPressed latches after one step and clears only when the BackKeys axis returns to 0,
		// so a held key gives a single change.
		if (Input.GetAxis ("BackKeys") > 0 && !isKeyPressed) {
			shipType++;
			shipType = shipType%3;
			switcherScript.SetShipType(shipType);
			isKeyPressed = true;
		} else if(Input.GetAxis ("BackKeys") < 0 && !isKeyPressed) {
			shipType--;
			if(shipType < 0)
			{
				shipType = 2;
			}
			switcherScript.SetShipType(shipType);
			isKeyPressed = true;
		}
		
		if (isKeyPressed && Input.GetAxis ("BackKeys") == 0) {
			isKeyPressed = false;
		}

		// POSITION MOVEMENT
		float directionY = Input.GetAxis("Vertical") * movementSpeed * Time.deltaTime;
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so with axis 1, speed 10 and a
		// 0.02 step the ship moves 0.2 units per step.
		float directionX = Input.GetAxis("Horizontal") * movementSpeed * Time.deltaTime;
		transform.Translate(directionX, directionY, 0.0f);

		// ORIENTATION
		if(Input.GetAxis("Vertical2") != 0 || Input.GetAxis("Horizontal2") != 0)
		{
			// Once any second-stick input is seen, the mouse is no longer used for aiming, and
			// nothing resets this.
			joystickMode = true;
		}
		
		if (joystickMode) {
			// JOYSTICK
			orientationObj.Rotate(new Vector3(0, 0, -1.0f * Input.GetAxis("Horizontal2") * rotationSpeed * Time.deltaTime));
		} else {
			// MOUSE
			mouseX = Input.mousePosition.x;
			mouseY = Input.mousePosition.y;
			
			Vector3 cursorPos = camera.ScreenToWorldPoint(new Vector3(mouseX,mouseY,camera.nearClipPlane));
			
			float xt = cursorPos.x - transform.position.x;
			float yt = cursorPos.y - transform.position.y;
			
			
			// The angle is measured from local up and negated because a positive z angle turns
			// counter-clockwise, so a cursor at (1, 1) from the ship gives -45, and a cursor
			// straight below gives 0 plus 180.
			float angle = -(Mathf.Atan(xt/yt)*Mathf.Rad2Deg);
			
			if(yt < 0f)
				angle += 180;
			
			orientationObj.localEulerAngles = new Vector3(0.0f, 0.0f, angle);
		}
	}
	private Transform orientationObj;
	private float mouseX;
	private float mouseY;

	private bool joystickMode;

	private ShipTypeSwitcherScript switcherScript;

	bool isKeyPressed;
	bool switchKeyReleased;

	public int shipType;

	public Transform point;
	public float movementSpeed = 10f;
	public float rotationSpeed = 10f;

	public Camera camera;
}
