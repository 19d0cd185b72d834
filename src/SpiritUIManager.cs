/*
 * Sets up the spirit card screen. After the auth check, Awake registers the static instance, shows
 * the HOME page and requests the card list from the network. HOME is the only page, and pageID
 * starts at it as the enum default. The button handlers forward use and decompose to
 * SpiritCellListMaster and switch to the shop for buying.
 */
using UnityEngine;
using System;

public class SpiritUIManager : MonoBehaviour {

	public enum PageID
	{
		HOME,
	};
	public GameObject objSubMenu;
	public GameObject objSideMenu;
	public GameObject objNewMember;
	public GameObject objBase;
	public GameObject objHome;

	public ClubMemberListMaster CMLM;
	public static SpiritUIManager instance = null;
	
	private PageID prevPageID;
	/// <summary>
	/// Changed only by LoadPage; its default is HOME, the first enum value.
	/// </summary>
	private PageID pageID;
	
	void Awake()
	{
		Debug.Log("SpiritUIManager -> Awake() ");
		// With no finished auth process this loads scene 1 and sends no card list request.
		if( !Raldavik.GAME_DATA.isAuthProcess ) {
			Application.LoadLevel((int)SceneManager.SceneID.TITLE);
			return;
		}
		
		if( instance == null)
		{
			instance = this;
		}
		
		// Both fields hold HOME before and after this first load.
		prevPageID = pageID;
		
		LoadPage(pageID);

		//스피릿 리스트 요청.
		NetworkManager.instance.GetCardList();
		Debug.Log("//삭제요망// 카드 리스트 콜백 보냄.");
		Debug.Log("GAME_DATA.listSpiritCardInfo.Count : " + Raldavik.GAME_DATA.listSpiritCardInfo.Count);
		Debug.Log("GAME_DATA.listSpiritSkillIndex.Count : " + Raldavik.GAME_DATA.listSpiritSkillIndex.Count);
		Debug.Log("GAME_DATA.listStarGrade.Count : " + Raldavik.GAME_DATA.listStarGrade.Count);
	}
	
	/// <summary>
	/// Unlike the ranking screen's Clear, this also hides objBase, so LoadPage turns it back on.
	/// </summary>
	private void Clear()
	{
		NGUITools.SetActive(objSubMenu, false);
		NGUITools.SetActive(objSideMenu, false);
		NGUITools.SetActive(objNewMember, false);
		NGUITools.SetActive(objBase, false);
		NGUITools.SetActive(objHome, false);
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
		
		prevPageID = pageID;
		pageID = id;
		
		switch(pageID)
		{
		case PageID.HOME :
			Clear();
			NGUITools.SetActive(objBase, true);
			NGUITools.SetActive(objHome, true);
			NGUITools.SetActive(objSubMenu, true);
			SubMenuScript.instance.UpdateSubtitle();
			break;

		// No other page exists, so any other value changes no panels.
		default : 
			break;
		}
	}

	//카드 사용.
	public void Button_SpiritUse()
	{
		// Throws if no SpiritCellListMaster has registered its instance.
		SpiritCellListMaster.instance.Button_SpiritUse();
	}

	//카드 분해 하기.
	public void Button_SpiritDecomp()
	{
		SpiritCellListMaster.instance.Button_SpiritDecomp();
	}

	public void Button_SpiritBuy()
	{
		// Goes to the MAIN scene's shop, on its card category.
		SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN,(int)MainUIManager.PageID.SHOP,(int)ShopUIManager.PageID.SHOP_CARD);
	}
}
