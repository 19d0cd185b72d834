/*
 * Builds and drives the scroll list of the player's spirit cards, and handles equipping and
 * decomposing the selected card. CallBack logs each card and rebuilds the list; each cell reads
 * its card through listMyCardIndex into dicSpiritCardlist. The selection in NowSelectedIDX, where
 * 0 means none, is set by cell clicks and read by both buttons, which open confirm popups.
 * Confirming sends a network request, and CallBack_PutOn or RemoveCallBack then refresh cells and
 * show a result message. Decomposing keeps the card idx and sell points in fields until
 * RemoveCallBack uses them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpiritCellListMaster : MonoBehaviour {
	public GameObject objScrollView;
	/// <summary>
	/// Cell prefab, loaded once in Awake and handed to the scroll view when the list is built.
	/// </summary>
	private GameObject objPF;


	private int Count;

	/// <summary>
	/// card_idx of the selected card; 0 means nothing is selected and makes both buttons return
	/// early.
	/// </summary>
	private long NowSelectedIDX;

	/// <summary>
	/// Card idx saved when a decompose is offered; RemoveCallBack removes this card from the game
	/// data.
	/// </summary>
	private long RemoveRequestIDX;

	/// <summary>
	/// Sell points of the last decompose offer; the equip and remove result messages are both
	/// formatted with it.
	/// </summary>
	private int SellPoint;

	bool FirstSettingYet = true;

	public static SpiritCellListMaster instance = null;

	void Awake()
	{
		if( instance == null ) {
			instance = this;
		}
		objPF = Resources.Load("Prefabs/ZR_SpiritItem") as GameObject;
		
		Debug.Log("SpiritCellListMaster -> Awake() -> GAME_DATA.main_card_id : " + Raldavik.GAME_DATA.main_card_id);
	}

	void Start () {
	}
	
	public void CallBack()
	{
		Debug.Log("SpiritCellListMaster -> CallBack()");
		Debug.Log("SpiritCellListMaster -> CallBack() GAME_DATA.dicSpiritCardlist.Count : " + Raldavik.GAME_DATA.dicSpiritCardlist.Count);
		// Walks listMyCardIndex by position up to the dictionary's count, so the list must have at
		// least that many entries.
		for(int i = 0 ; i < Raldavik.GAME_DATA.dicSpiritCardlist.Count ; i++)
		{
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] card_idx:"  + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].card_idx);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] card_grad:" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].grade);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] card_star:" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].star);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] card_exp:"  + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].exp);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] card_id :"  + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].card_id);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] skill1 :" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].skill1);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] skill2 :" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].skill2);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] skill3 :" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].skill3);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] skill1_point :" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].skill1_point);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] skill2_point :" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].skill2_point);
			Debug.Log("SpiritCellListMaster -> CallBack() -> Card["+i+"] skill3_point :" + Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[i]].skill3_point);
		}
		SetListItem(Raldavik.GAME_DATA.dicSpiritCardlist.Count);
	}

	private void SetListItem(int _count)
	{
		Debug.Log("RankCellListMaster -> SetListItem(");

		Count = _count;
		
		UIScrollView2 comp = objScrollView.GetComponent<UIScrollView2>();
		// Old cells are removed before Init, so a rebuilt list starts empty.
		comp.RemoveAll();
		
		int _count2 = Count;
		
		comp.cellHeight = 230;
		
		// The fill callback finds the card by position in listMyCardIndex; an index outside 0 to
		// count-1 leaves the cell untouched.
		comp.Init(_count2,(item, index) => { 
			var com = item.Target.GetComponent<SpiritCellList>();
			if (0 <= index && index < _count2)
			{
				Raldavik.SPIRIT_CARD card = Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.listMyCardIndex[index]];

				com.SetData(card);
				return;
			}
		} ,objPF );
		
		comp.ResetPosition();
	}

	public void SetSelectedIDX(long IDX)
	{
		NowSelectedIDX = IDX;
		
		Selected();
	}

	public long GetSelectedIDX()
	{
		return NowSelectedIDX;
	}
	
	private void Selected()
	{
		// Looks up children named "0" to "49". Missing names are skipped, and cells with any other
		// name are not refreshed.
		for(int i = 0 ; i < 50 ; i++)
		{

			Transform _TMP = objScrollView.transform.FindChild(i.ToString());
			
			if(_TMP != null)
			{
				_TMP.GetComponent<SpiritCellList>().SelectedRefresh();
			}
		}
	}

	public void CallBack_PutOn()
	{
		for(int i = 0 ; i < 50 ; i++)
		{
			
			Transform _TMP = objScrollView.transform.FindChild(i.ToString());
			
			if(_TMP != null)
			{
				Debug.Log("CallBack_PutOn() -> ["+i+"] is Not Null");
				_TMP.GetComponent<SpiritCellList>().PutOnRefresh();
			}
		}
		// Message 78 is formatted with SellPoint, which is the value from the last sell
		// request.
		PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[78],SellPoint));
	}

	public void RemoveCallBack()
	{
		Debug.Log("SpiritCellListMaster -> RemoveCallBack() RemoveRequestIDX : " + RemoveRequestIDX);
		// Removes the card by key from the dictionary and its first matching entry from the order
		// list; CallBack then rebuilds the list from what remains.
		Raldavik.GAME_DATA.dicSpiritCardlist.Remove(RemoveRequestIDX);
		Raldavik.GAME_DATA.listMyCardIndex.Remove(RemoveRequestIDX);
		CallBack();
		PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[75],SellPoint));
	}

	private void FirstSetting()
	{
		if(FirstSettingYet)
		{
			FirstSettingYet = false;
		}
	}
	
	
	public void ClearList()
	{
		Debug.Log("RankCellListMaster -> ClearList()");
	}

	public void Button_SpiritUse()
	{
		Debug.Log("RankCellListMaster -> Button_SpiritUse()");

		if(NowSelectedIDX == 0){
			return;
		}

		// Choosing the card that is already the main card does nothing.
		if(Raldavik.GAME_DATA.main_card_id == NowSelectedIDX)//이미 세팅된 카드를 삭제하려드면
		{
		}else{
			Debug.Log("---?> NowSelectedIDX : "+NowSelectedIDX);
			Debug.Log("---?> GAME_DATA.dicSpiritCardlist[NowSelectedIDX].card_id : " +　Raldavik.GAME_DATA.dicSpiritCardlist[NowSelectedIDX].card_id);
			// card_id is 1-based, so card_id 1 reads name entry 0.
			string cardName = Raldavik.GAME_DATA.listSpiritCardInfo[Raldavik.GAME_DATA.dicSpiritCardlist[NowSelectedIDX].card_id-1].name;
			PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[77],cardName)
			                                ,PopupManager.PopupType.OK_CANCEL, PutOnConfime);
		}
	}
	public void PutOnConfime(int result)
	{
		// Popup result 0 sends the equip request for the current selection; any other result does
		// nothing.
		if(result == 0)	{
			NetworkManager.instance.GetCardMain(NowSelectedIDX);
		}else{
		}
	}

	//분해 하기.
	public void Button_SpiritDecomp()
	{

		Debug.Log("RankCellListMaster -> Button_SpiritDecomp()");

		if(NowSelectedIDX == 0){
			return;
		}

		// The main card cannot be decomposed; message 76 is shown instead of an offer.
		if(Raldavik.GAME_DATA.main_card_id == NowSelectedIDX){//이미 세팅된 카드를 삭제하려드면
			PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[76]);
		}else{
			RemoveRequestIDX = NowSelectedIDX;
			// grade is 1-based, so a grade 3 card reads resale entry 2.
			SellPoint = Raldavik.GAME_DATA.listCardReselling[Raldavik.GAME_DATA.dicSpiritCardlist[RemoveRequestIDX].grade-1].point;
			PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[74],SellPoint)
			                                ,PopupManager.PopupType.OK_CANCEL, RemoveRequestConfime);
		}
		
	}
	public void RemoveRequestConfime(int result)
	{
		if(result == 0)	{
			// The request uses the current selection. RemoveRequestIDX still holds the idx for
			// RemoveCallBack after the selection is cleared.
			NetworkManager.instance.GetCardDelete(NowSelectedIDX);
			NowSelectedIDX = 0;//삭제 이후 정보 바로 셋팅 요청시 오류 방지.
		}else{
		}
	}


}
