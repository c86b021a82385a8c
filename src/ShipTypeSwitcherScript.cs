/*
 * Shows exactly one of three child ship models. SetShipType only records the wanted type, and the
 * next Update applies it by disabling all three models and enabling the one for that type.
 */
using UnityEngine;

public class ShipTypeSwitcherScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
		shipTypes [0] = this.transform.FindChild ("ShipTypeOne").gameObject.GetComponent<ShipTypeScript>();
		shipTypes [1] = this.transform.FindChild ("ShipTypeTwo").gameObject.GetComponent<ShipTypeScript>();
		shipTypes [2] = this.transform.FindChild ("ShipTypeThree").gameObject.GetComponent<ShipTypeScript>();

		newType = this.defaultShipType;
	}
	
	// Update is called once per frame
	void Update () {
		// currentType starts at -1, so the first Update always applies defaultShipType.
		if (currentType != newType) {
			this.SetShipTypeIntern (newType);
			currentType = newType;
		}
	}

	private void SetShipTypeIntern(int type)
	{
		this.DisableAll ();
		int shipIndex = 0;

		switch(type)
		{
		case 0:
			shipIndex = 0;
			break;
		case 1:
			shipIndex = 1;
			break;
		case 2:
			shipIndex = 2;
			break;
		// Values outside 0 to 2 show the first model, yet currentType still stores the value
		// passed in.
		default:
			shipIndex = 0;
			break;
		}

		shipTypes [shipIndex].gameObject.SetActive (true);
	}

	public void SetShipType(int type)
	{
		this.newType = type;
	}

	// disables all possible shiptypes
	private void DisableAll()
	{
		for (int i = 0; i < shipTypes.GetLength(0); ++i) {
			shipTypes[i].gameObject.SetActive(false);
		}
	}

	public int GetShipType()
	{
		return this.currentType;
	}

	private int currentType = -1;
	private int newType;

	public int defaultShipType;
	private ShipTypeScript[] shipTypes = new ShipTypeScript[3];
}
