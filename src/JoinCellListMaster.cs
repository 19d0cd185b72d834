/*
 * Fills the club join scroll view. SetListItem picks GAME_DATA.listClubList (type 0) or
 * listGmClubList (type 1) and stamps every entry's type. It also gives official entries a rank
 * equal to their list position plus one. It then rebuilds the UIScrollView2 with a callback that
 * binds each row to its entry by index. SettingJustOne rebuilds the same view with exactly one row
 * showing a search result.
 */
using UnityEngine;

using Raldavik;

public class JoinCellListMaster : MonoBehaviour
{
	public GameObject objScrollView;
	
	private GameObject objPF;
	
	private int ListType;
	
	private void Awake() {
		// The row prefab is loaded once in Awake, so SetStart and SettingJustOne need Awake to
		// have run first.
		objPF = Resources.Load("Prefabs/ZR_JoinListSlot") as GameObject;
	}
	
	private void Start () {}
	
	public void SetStart(int ListSize, int _ListType)
	{
		ListType = _ListType;
		SetListItem();
	}
	
	
	
	
	public void ChangeList_Join( int _listType )
	{
		ListType = _listType;
		SetListItem();
	}
	
	public void ClearList()
	{
	}
	
	private void SetListItem() {

        int listSize = 0;

        if( ListType == 0 )
        {
            listSize = Raldavik.GAME_DATA.listClubList.Count;

            for (int i = 0; i < listSize; i++)
                Raldavik.GAME_DATA.listClubList[i].type = 0;
        }

        if( ListType == 1 )
        {
            listSize = Raldavik.GAME_DATA.listGmClubList.Count;

            for (int i = 0; i < listSize; i++) {
                Raldavik.GAME_DATA.listGmClubList[i].type = 1;
                // The rank is 1-based: the first official entry gets 1 and the third gets 3.
                Raldavik.GAME_DATA.listGmClubList[i].rank = i+1;
            }
        }

		// spawn
		UIScrollView2 view = objScrollView.GetComponent<UIScrollView2>();
		view.RemoveAll(); // very important line.
		view.Init(listSize,
			(item, index) => {
				
			JoinCellList cell = item.Target.GetComponent <JoinCellList>();
			
			// Indexes outside 0..listSize-1 leave the cell untouched.
			if (0 <= index && index < listSize)
			{
				if( ListType == 0 )
				{
					CLUB_PROFILE cp = Raldavik.GAME_DATA.listClubList[index];
					cell.UpdateData(cp); // JoinCellList.UpdateData();
				}
				if( ListType == 1 )
				{
					CLUB_PROFILE cp = Raldavik.GAME_DATA.listGmClubList[index];
					cell.UpdateData(cp); // JoinCellList.UpdateData();
				}
			}
		},objPF);
		view.ResetPosition();
	}
	
	/// <summary>
	/// The single row is a regular listing row, also after an official listing.
	/// </summary>
	public void SettingJustOne( CLUB_PROFILE cp )
	{
        ClearList();
        ListType = 0;
        
        int listSize = 1;   //only 1

		UIScrollView2 view = objScrollView.GetComponent<UIScrollView2>();
		view.RemoveAll(); // very important line.
		view.Init(listSize,
			(item, index) => {
				
			JoinCellList cell = item.Target.GetComponent <JoinCellList>();
			
			if (0 <= index && index < listSize)
			{
				if( ListType == 0 )
				{
					// cp is captured from the argument, so each refresh of this row shows the same
					// search result.
					cell.UpdateData(cp); // JoinCellList.UpdateData();
				}
			}
		},objPF);
		view.ResetPosition();
	}
}
