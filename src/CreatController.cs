/*
 * Runs the club creation form. Confirm first asks the server whether the name is free. The name-OK
 * feedback then sends the create request with the name, the intro and the uploaded photo string,
 * while the name-used feedback shows a message. After a successful create, an OK on the popup
 * opens the club through the side menu. The photo button asks for confirmation and opens the
 * device gallery. The upload callback stores the returned photo string and shows the photo.
 */
using UnityEngine;

using Raldavik;

public class CreatController : MonoBehaviour {
	
	public UIInput Input_ClubName;
	public UIInput Input_ClubIntro;
	
	public UILabel Label_ClubIntroLength;
	
	public UITexture Texture_GuildPhoto;
	
    /// <summary>
    /// Stays empty until an upload completes, so a club created without a picked photo is sent an
    /// empty photo string.
    /// </summary>
    private string PhotoString = string.Empty;
	
	private void Awake() {
	}

	void Start () {
	}
	
	void Update () {
		
		// Refreshed every frame. The 120 is only displayed; nothing in this class enforces it.
		Label_ClubIntroLength.text = string.Format("{0} / 120", Input_ClubIntro.value.Length);
	}
	
	public void Button_Confirm() {
		Debug.Log("-> Button_Confirm  Name:" + Input_ClubName.value + " , Intro:" + Input_ClubIntro.value);

		NetworkManager.instance.GetClubNameCheck( Input_ClubName.value );
	}

	public void FeedbackToClubNameOK() {
		Debug.Log("-> FeedbackToClubNameOK");
		// Uses the field values and PhotoString as they are when the name-check reply arrives, not
		// as they were at Confirm.
		NetworkManager.instance.GetClubCreate( Input_ClubName.value, PhotoString, Input_ClubIntro.value );
	}
	
	public void FeedbackToClubNameUsed() {
		Debug.Log("-> FeedbackToClubNameUsed");
        // This is a fixed literal message rather than an entry from GAME_DATA.dicIngameMessage.
        PopupManager.instance.OpenPopup( "중복되는 클럽명이 있음.");
	}
	
	public void FeedbackToClubCreatOK() {
		Debug.Log("-> FeedbackToClubCreatOK");
		PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[55], PopupCallBack_CreatOk);
	}
	
    public void PopupCallBack_CreatOk(int result)
    {
        // Only result 0 opens the club through the side menu; any other result leaves the form on
        // screen.
        if (result == 0) {
            SideMenuManager.instance.ClickClub();
        }
    }
	
	public void Button_Cancel() {
		Debug.Log("Button_Cancel");
		
		StatusBarScript.instance.ClickHome();
	}
	
	public void Button_ClubPhotoChange() {
        Debug.Log( "Button_ClubPhotoChange" );
        PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[24], PopupManager.PopupType.OK_CANCEL, OnRegisterPhoto );
	}
	
    // callback ( MessageBox - callback )
    private void OnRegisterPhoto(int res) {
        if (res == 0) {
            Debug.Log("PhotoManager.instance.OpenGalleryOfDevice(1, 1);");
            PhotoManager.instance.OpenGalleryOfDevice(1, 1);
        }
    }
	
    // callback
    public void PhotoUpLoadCompleted(string _photo) {

        Debug.Log("CreatController -> PhotoUpLoadCompleted(" + _photo + ")" );
        
        PhotoString = _photo;
		// The photo string is also written into the cached detail entry for GAME_DATA.club_id,
		// when one exists, so readers of that cache see the new photo.
		GAME_DATA.club_photo = PhotoString;
		if( GAME_DATA.dicClubDetailList.ContainsKey(GAME_DATA.club_id) ) GAME_DATA.dicClubDetailList[GAME_DATA.club_id].club_photo = PhotoString;
        
		PhotoManager.instance.GetPhoto( PhotoString, Texture_GuildPhoto, (int)PhotoManager.TYPE.CLUB );
    }
}
