/*
 * Shows up to seven singer vote slots from the shared vote list, sorted by singer index, and lets
 * the player select one and vote. The first slot 0 to 6 that is selected is kept in indexSelected,
 * which SetVoteSingerInfo resets to none on each refresh. Voting first checks the vote period and
 * a selection. If vote_count is positive, a payment popup leads to OnPopupVote, which either sends
 * the vote or offers the diamond shop. Otherwise the code asks the server whether a vote was
 * already cast.
 */
using UnityEngine;

public class SingerVoteScript : MonoBehaviour
{
	public GameObject objTrunk;
	public GameObject objVoteGrid;
	public GameObject[] objSinger = new GameObject[7];
	
	/// <summary>
	/// Slot position in the sorted listVoteList, not a singer_idx, with -1 meaning no selection.
	/// </summary>
	private int indexSelected = -1; // 0~6
	
	/// <summary>
	/// The first instance to wake is kept as the shared instance; later ones do not replace it.
	/// </summary>
	public static SingerVoteScript instance = null;
	void Awake() {
		if (instance == null) instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private int CompareSinger(Raldavik.VOTE_OBJECT obj1, Raldavik.VOTE_OBJECT obj2)
	{
		return obj1.singer_idx.CompareTo(obj2.singer_idx);
	}
	
	public void SetVoteSingerInfo()
	{
		indexSelected = -1;
		
		// This sorts the shared list in place, so slot i and listVoteList[i] line up for
		// SendVoteInsert later.
		Raldavik.GAME_DATA.listVoteList.Sort(CompareSinger);
		
		var count = Raldavik.GAME_DATA.listVoteList.Count;
		// Slots past the list's count are hidden and moved back under objTrunk, so the grid's
		// Reposition lays out only filled slots; entries past the seventh are never shown.
		for (int i = 0; i < 7; ++i)
		{
			if (i < count)
			{
				NGUITools.SetActive(objSinger[i], true);
				if (objSinger[i].transform.parent == objTrunk.transform) objSinger[i].transform.parent = objVoteGrid.transform;
				
				var texture = objSinger[i].transform.FindChild("Texture").GetComponent<UITexture>();
				var labelVote = objSinger[i].transform.FindChild("Label").GetComponent<UILabel>();
				var labelName = objSinger[i].transform.FindChild("Singer'sName").GetComponent<UILabel>();
				var labelSong = objSinger[i].transform.FindChild("Singer'sSong").GetComponent<UILabel>();
				
				var objSelectEffect = objSinger[i].transform.FindChild("Select").gameObject;
				NGUITools.SetActive(objSelectEffect, false);
				
				int index = Raldavik.GAME_DATA.listVoteList[i].singer_idx;
				int vote_cnt = Raldavik.GAME_DATA.listVoteList[i].vote_cnt;
				
				labelName.text = Raldavik.GAME_DATA.dicVoteSingerList[index].singer_name;
				labelSong.text = Raldavik.GAME_DATA.dicVoteSingerList[index].song_title;
				labelVote.text = vote_cnt.ToString();
				
				// The default photo is assigned before the singer's picture is requested, so the
				// slot never shows the previous singer's image.
				texture.mainTexture = PhotoManager.instance.GetDefaultVoteSingerPhoto();
				PhotoManager.instance.GetPhoto(Raldavik.GAME_DATA.dicVoteSingerList[index].singer_picture, texture, 3);// 3= 가수의 사진
			}
			else
			{
				NGUITools.SetActive(objSinger[i], false);
				
				objSinger[i].transform.parent = objTrunk.transform;
			}
		}
		
		objVoteGrid.GetComponent<UIGrid>().Reposition();
	}
	
	public void ClickSinger(GameObject obj)
	{
		// Slot objects must be named by their index, "0" to "6"; int.Parse throws on any other
		// name.
		int index = int.Parse(obj.name);
				
		SelectVoteSinger(index);
	}
	
	/// <summary>
	/// All seven slots are visited, hidden ones included; an index outside 0 to 6 still gets stored
	/// but highlights nothing.
	/// </summary>
	public void SelectVoteSinger(int index)
	{
		indexSelected = index;
		
		for (int i = 0; i < 7; ++i)
		{
			var objSelectEffect = objSinger[i].transform.FindChild("Select").gameObject;
			
			if (i == index)
			{
				NGUITools.SetActive(objSelectEffect, true);
			}
			else
			{
				NGUITools.SetActive(objSelectEffect, false);
			}
		}
	}
	
	public void ClickVote()
	{
		if (!Raldavik.GAME_DATA.isVotePeriod)
		{
			PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[44]);
			return;
		}
		else if (indexSelected < 0)
		{
			PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[116]);
			return;
		}
		
		// A positive vote_count routes through a payment popup costing 20, the same amount
		// OnPopupVote checks against the diamond balance.
		if (Raldavik.GAME_DATA.vote_count > 0)
		{
			PopupManager.instance.OpenPopupForPayment(Raldavik.GAME_DATA.dicIngameMessage[43], 1, 20, OnPopupVote);
		}
		else
		{
			NetworkManager.instance.GetVoteAlreadyCheck();
		}
	}
	
	/// <summary>
	/// A result of 0 means the player confirmed; any other result does nothing.
	/// </summary>
	void OnPopupVote(int res)
	{
		if (res == 0) // ok : 결제
		{
			if (Raldavik.GAME_DATA.diamond < 20)
			{
				PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, OnPopupGotoDiamondShop);
			}
			else
			{
				SendVoteInsert();
			}
		}
	}
	
	void OnPopupGotoDiamondShop(int res)
	{
		if (res == 0) // ok : join
		{
			PopupMenuScript.instance.ClosePopupMenu();
			
			if (SceneManager.instance.sceneID == SceneManager.SceneID.MAIN)
			{
				MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
			}
			else
			{
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
			}
		}
	}
	
	public void SendVoteInsert()
	{
		// Relies on listVoteList being unchanged since SetVoteSingerInfo sorted it, or the slot
		// maps to a different singer.
		int index = Raldavik.GAME_DATA.listVoteList[indexSelected].singer_idx;
		
		NetworkManager.instance.GetVoteInsert(index);
	}
}
