/*
 * Buttons inside member list cells: a member cell opens that member's profile, and the previous
 * and next marker cells change the page and request it for official or regular clubs.
 */
using UnityEngine;

public class ClubMemberListButton : MonoBehaviour {
	
	//======================================

	private long ButtonIndex = -1;

	//======================================
	
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
		//=====================
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	/// <summary>
	/// Receives the member's user uid from ClubMemberListCell.UpdateData; it stays -1 until then.
	/// </summary>
	public void SetButtonIndex( long _index )
	{
		ButtonIndex = _index;
	}

	public void MemberListButtonClick()
	{
		// Makes the list master skip its next FirstCall so the list is not fetched again.
		ClubMemberListMaster.instance.PageRefreshNoThank = true;
		ClubUIManager.instance.SetUserProfileUID(ButtonIndex);
		NetworkManager.instance.GetProfileInfo(ButtonIndex);		

	}

	public void MemberListPrevClick()
	{

		Debug.Log("MemberListPrevClick()");
		
		ClubMemberListMaster LIMA = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
		// There is no bound check here; the previous marker only exists on pages after the first.
		LIMA.SetNowPage( LIMA.GetNowPage() - 1 );
		if( Raldavik.FLAG.club_now_view_official ) NetworkManager.instance.GetClubGmClubMemberList( LIMA.GetNowPage() );
		else NetworkManager.instance.GetClubMemberList( LIMA.GetNowPage() );
	}
	public void MemberListNextClick()
	{
		Debug.Log("MemberListNextClick()");

		ClubMemberListMaster LIMA = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
		LIMA.SetNowPage( LIMA.GetNowPage() + 1 );
		if( Raldavik.FLAG.club_now_view_official ) NetworkManager.instance.GetClubGmClubMemberList( LIMA.GetNowPage() );
		else NetworkManager.instance.GetClubMemberList( LIMA.GetNowPage() );

	}



}
