/*
 * Switches the message screen between five panels, keeping the current and previous page and
 * fetching each page's data on entry. Awake goes back to the title scene unless authentication has
 * finished; otherwise it registers the first instance and opens the friend list. Each LoadPage
 * call hides every panel, shows the chosen one and requests that page's list from the network
 * manager. It also syncs the submenu subtitle and tab when a submenu exists.
 */
using UnityEngine;

public class MessageUIManager : MonoBehaviour
{
	[HideInInspector]
	public enum PageID
	{
		FRIENDLIST = 0,
		CHATLIST,
		POSTBOX,
		CHATTING,
		PROFILE,
	}
	
	public GameObject objSubMenu;
	
	public GameObject objFriendList;
	public GameObject objChatList;
	public GameObject objPostboxList;
	public GameObject objProfile;
	public GameObject objChatting;
	
	public static MessageUIManager instance = null;

	private PageID prevPageID;
	private PageID pageID;
	
	void Awake(){

		// Without a completed auth process the scene is left for level 1, and nothing more is loaded.
		if( !Raldavik.GAME_DATA.isAuthProcess ) {
			Application.LoadLevel( (int)SceneManager.SceneID.TITLE );
			return;
		}
		
		if (instance == null) {
			instance = this;
		}
			
		pageID = PageID.FRIENDLIST;
		prevPageID = pageID;

		LoadPage(pageID);
	}
	
	// Use this for initialization
	void Start(){
		Debug.Log( "[MessageUIManager] Start" );
	}
	
	// Update is called once per frame
	void Update(){
	}
	
	private void Clear()
	{
		NGUITools.SetActive(objFriendList, false);
		NGUITools.SetActive(objChatList, false);
		NGUITools.SetActive(objPostboxList, false);
		NGUITools.SetActive(objProfile, false);
		NGUITools.SetActive(objChatting, false);
	}
	
	public PageID GetCurPageID()
	{
		return pageID;
	}
	
	public PageID GetPrevPageID()
	{
		return prevPageID;
	}

	
	public void LoadPage(PageID id)
	{
		LoadPage(id, 0);
	}
	
	public void LoadPage(PageID id, int subPage)
	{
		Debug.Log(string.Format("LoadPage : {0} -> {1}", pageID, id));

		// The previous page is overwritten on every call, even when the same page loads again, so
		// it only remembers one step back.
		prevPageID = pageID;
		pageID = id;

		// Every page except the profile triggers both new-item checks before its own request.
		if (id != PageID.PROFILE) {
			// refresNewCheck
			NetworkManager.instance.GetPostboxNewCheck();
			NetworkManager.instance.GetChatNewCheck();
		}
		
		switch (pageID) {
			case PageID.FRIENDLIST:
				Clear();
			NGUITools.SetActive(objFriendList, true);

			if(SubMenuScript.instance != null)
			{
				SubMenuScript.instance.UpdateSubtitle();
				SubMenuScript.instance.SelectSubmenuTab(0);
			}
			
			NetworkManager.instance.GetFriendList();
			
			break;
			
			case PageID.CHATLIST:
				Clear();

			NGUITools.SetActive(objChatList, true);

			Raldavik.GAME_DATA.isNewMessage = false;

			if(SubMenuScript.instance != null)
			{
				SubMenuScript.instance.UpdateSubtitle();
				SubMenuScript.instance.SelectSubmenuTab(1);
			}
			
			NetworkManager.instance.GetChatList();
			break;
			
			case PageID.POSTBOX:
				Clear();

			NGUITools.SetActive(objPostboxList, true);

			NetworkManager.instance.GetPostboxList();

			if(SubMenuScript.instance != null)
			{
				SubMenuScript.instance.UpdateSubtitle();
				SubMenuScript.instance.SelectSubmenuTab(2);
			}
			
			break;
			
			case PageID.CHATTING:
				Clear();
	
				// After these lines only the chatting panel stays active, because the chat list is
				// switched off again below.
				NGUITools.SetActive(objChatList, true);
				NGUITools.SetActive(objChatting, true);

			// ChattingListScript Off
			NGUITools.SetActive(objChatList, false);

			// Old messages are cleared before the request so the contents list starts empty.
			// ChatContentsListScript.instance is used without a null check, so it must exist
			// before this page opens.
			Raldavik.GAME_DATA.listChattingList.Clear();
			ChatContentsListScript.instance.ClearChatContentsList();
			ChatContentsListScript.instance.ClearUserInfo();

			Debug.Log("ChattingList Clear()");
			
			// A target uid of 0 or less leaves the chat empty and sends no request.
			if(Raldavik.GAME_DATA.message_target_uid > 0)
			{
				NetworkManager.instance.GetChatContentsList(Raldavik.GAME_DATA.message_target_uid);
			}

			if(SubMenuScript.instance != null)
			{
				SubMenuScript.instance.UpdateSubtitle();
				// Chatting shares tab 1 with the chat list.
				SubMenuScript.instance.SelectSubmenuTab(1);
			}
			
			break;
			
			case PageID.PROFILE:
				Clear();

			NGUITools.SetActive(objProfile, true);

			if(SubMenuScript.instance != null)
			{
				SubMenuScript.instance.UpdateSubtitle();
			}
			
			if(ProfileScript.instance != null)
			{
				ProfileScript.instance.MoveTop();
			}
			
			break;
		}
	}
}
