/*
 * Buttons of the medal donate popup. Plus and minus step the counter in ClubMedalDonate, found by
 * name. Confirm checks the count against the player's medals, records it on ClubHome and sends it;
 * confirm or cancel then closes the popup.
 */
using UnityEngine;

public class ClubMedalDonateButton : MonoBehaviour {

	//=========================
	
	ClubMedalDonate CMD;
	
	//=========================

	// Use this for initialization
	void Start () {

		// Looked up in Start, so the ClubPop_MedalDonate object must be active by then.
		CMD = GameObject.Find("ClubPop_MedalDonate").transform.GetComponent<ClubMedalDonate>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MedalDonatePlus()
	{
		Debug.Log("MedalDonatePlus()");
		CMD.DonateNumberUp();
	}
	public void MedalDonateMinus()
	{
		Debug.Log("MedalDonateMinus()");
		CMD.DonateNumberDown();
	}

	/// <summary>
	/// The count is read back from the label text, not a field, so the label must always hold a
	/// whole number.
	/// </summary>
	public void MedalDonateConfirm()
	{
		Debug.Log("MedalDonateConfirm()");

		// 메달기부숫자
		int _DonateMedalNumber = System.Convert.ToInt32(CMD.UILabel_DonateNumber.text);

		// 이갓의 메달갯수
		int _MyMedalNumber = Raldavik.GAME_DATA.medal;

		Debug.Log("MedalDonateConfirm() -> _DonateMedalNumber : " + _DonateMedalNumber);
		Debug.Log("MedalDonateConfirm() -> _MyMedalNumber : " + _MyMedalNumber);

		// Example: a player holding 5 medals who chooses 6 gets message 67, and nothing is sent.
		if( _DonateMedalNumber > _MyMedalNumber ) 
		{
			PopupManager.instance.OpenPopup( Raldavik.GAME_DATA.dicIngameMessage[67] );
			return ;
		}

		//=================================
		

		ClubHome CH = GameObject.Find("ClubHome").transform.GetComponent<ClubHome>();
		// Stored before sending so that ClubMedalDonateComplete can add it.
		CH.SetSentDonateMedal( _DonateMedalNumber );

		// 서버로 날림.
		NetworkManager.instance.GetClubMedalSend( _DonateMedalNumber );

		//---------------------------------
		
		PopupMenuScript PMS = GameObject.Find("PopupMenu").transform.GetComponent<PopupMenuScript>();
		PMS.Clear();

	}


	public void MedalDonateCancel()
	{
		Debug.Log("MedalDonateCancel()");

		PopupMenuScript PMS = GameObject.Find("PopupMenu").transform.GetComponent<PopupMenuScript>();
		PMS.Clear();
	}

	



}
