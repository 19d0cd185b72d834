/*
 * Holds the medal count chosen in the donate popup and mirrors it into UILabel_DonateNumber, which
 * ClubMedalDonateButton parses on confirm.
 */
using UnityEngine;

public class ClubMedalDonate : MonoBehaviour {
	//=======================

	private int DonateNumber = 1;
	public UILabel UILabel_DonateNumber; 

	//=======================
	public void SetDonateNumberZero()
	{
		DonateNumber = 1;
		UILabel_DonateNumber.text = "1";

	}


	// Use this for initialization
	void Start () {

		UILabel_DonateNumber.text = DonateNumber.ToString();

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void DonateNumberUp()
	{
		DonateNumber ++;
		UILabel_DonateNumber.text = DonateNumber.ToString();
	}

	public void DonateNumberDown()
	{
		DonateNumber --;
		// The count never drops below 1; there is no upper bound here, since the confirm step
		// checks the player's medals.
		if( DonateNumber <= 1 )
		{
			DonateNumber = 1;
		}
		UILabel_DonateNumber.text = DonateNumber.ToString();
		
	}


}
