/*
 * Fills a scroll view with the top rankers in GAME_DATA.listMusicTopRanker, numbering each entry's
 * rank by its position in the list. Awake registers the first instance as the static singleton and
 * loads the row prefab that SetListItem later gives to the scroll view. ClearList only empties the
 * rows; MusicListRankingMaster calls it when its panel slides open.
 */
using UnityEngine;


public class MusicListRankingCellMaster : MonoBehaviour {

	public static MusicListRankingCellMaster instance = null;
	public GameObject objScrollView;

	private GameObject objPF = null;

	private int Count = 0;

	// Use this for initialization
	void Awake () {
		if( instance == null )
		{
			instance = this;
		}

		objPF = Resources.Load("Prefabs/ZR_MusicList_TopRanking") as GameObject;
	}
	
	void Start () {
	
	}

	public void SetListItem(bool exist)
	{
        Debug.Log("MusicListRankingCellMaster -> SetListItem() ");

		// A false flag returns at once, leaving the current rows and ranks as they are.
		if(exist == false){
			return;
		}

		Count = 0;
		Count = Raldavik.GAME_DATA.listMusicTopRanker.Count;

		for(int i=0; i<Count; i++){
			// Rank comes from list position alone, e.g. index 0 becomes rank 1 and index 4 rank 5,
			// so the list order is the ranking order.
			Raldavik.GAME_DATA.listMusicTopRanker[i].rank = i + 1;
		}

		Debug.Log("MusicListRankingCellMaster -> SetListItem() ->  Count : " + Count);

		UIScrollView2 scroll = objScrollView.GetComponent<UIScrollView2>();
		scroll.RemoveAll();

		// The row callback captures this copy and binds a profile only for indices 0 to count-1.
		int count = Count;
		
		scroll.cellHeight = 168f;
		scroll.Init( count, delegate( UIListItem item, int index ) {
			
			MusicListRankingCell itemScript = item.Target.GetComponent<MusicListRankingCell>();
			
			if(0 <= index && index < count ){
				Raldavik.USER_PROFILE up = Raldavik.GAME_DATA.listMusicTopRanker[index];
				
				itemScript.SetDataUserProfile(up);
			}
		},  objPF);
		
		scroll.ResetPosition();
	}


	public void ClearList(){
		Debug.Log("MusicListRankingCellMaster -> ClearList()");
		
		UIScrollView2 scroll = objScrollView.GetComponent<UIScrollView2>();
		scroll.RemoveAll();
	}
}
