/*
 * Requests a club list for the join page and, once the reply has filled GAME_DATA, builds the
 * scroll list through JoinCellListMaster. The regular list is requested with page argument 1, and
 * the official list has its own request.
 */
using UnityEngine;
using DG.Tweening;

public class Club_JoinCreat : MonoBehaviour
{
	public GameObject ScrollList;
	public JoinCellListMaster JCLM;
	
	private void Awake() {
	}

    public void SetPage(bool isNormalClub) {

	    if( isNormalClub )
	    {
	        NetworkManager.instance.GetClubList( 1 );
	    }
	    else
	    {
		    NetworkManager.instance.GetClubGmClubList();
	    }
	}
	
	public void GetClubListFeedback(bool isNormalClub)
	{
	    if( isNormalClub )
	    {
		    // List type 0 draws GAME_DATA.listClubList and type 1 draws listGmClubList.
		    // JoinCellListMaster recounts the chosen list itself when it builds the rows.
		    JCLM.SetStart( Raldavik.GAME_DATA.listClubList.Count, 0 );
	    }
	    else
	    {
		    JCLM.SetStart( Raldavik.GAME_DATA.listGmClubList.Count, 1 );
	    }
	}
	
	void Start () {
	
		ScrollList.SetActive(true);
		
	}
	void Update () {
	
	}
	
}
