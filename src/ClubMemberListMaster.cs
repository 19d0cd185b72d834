/*
 * Drives the paged club member list. FirstCall requests the current page, official or regular.
 * CallBack takes the total member count, treats listClubMemberList as the page's members, decides
 * whether the page is first or last and adds marker rows for previous and next. SetListItem binds
 * the rows to the UIScrollView2 using the prefab loaded in Awake, and SettingMemberJustOne shows a
 * single profile instead.
 */
using UnityEngine;

public class ClubMemberListMaster : MonoBehaviour
{
	//==============================
	
	// Instance
	public static ClubMemberListMaster instance = null;
	
	//------------------------------
	
	public GameObject objScrollView;
	private GameObject objPF;
	
	//------------------------------
	private int count = 0;
	
	//---------------------------

	private int RequestUserNumber = 0;
	private bool ThisFirstPage;
	private bool ThisLastPage;

	/// <summary>
	/// Page number, 1-based; the previous and next buttons change it before sending their requests.
	/// </summary>
	private int NowPage = 1;

	/// <summary>
	/// Set by a member click; FirstCall clears it and skips one request.
	/// </summary>
	public bool PageRefreshNoThank = false;

	//------------------------------

	void Awake()
	{
		//==================================
		//---- Instance
		if(instance == null )	instance = this;
		
		//---------------------------------------
		
		objPF = Resources.Load("Prefabs/ZR_MemberListSlot") as GameObject;
	}

	public int GetNowPage()
	{
		return NowPage;
	}

	public void SetNowPage( int nowPage)
	{
		NowPage = nowPage;	
		Debug.Log("---->> PAGE : " + NowPage);
	}

	public void FirstCall( bool MyClubIsOfficial )
	{
		if( PageRefreshNoThank )
		{
			PageRefreshNoThank = false;
			return ;
		}
		
		Debug.Log("ClubMemberListMaster -> FirstCall("+MyClubIsOfficial+")");

		if(!MyClubIsOfficial)
		{
			NetworkManager.instance.GetClubMemberList(NowPage);
		}
		else
		{
			NetworkManager.instance.GetClubGmClubMemberList(NowPage);
		}


	}



	/// <summary>
	/// Page 1 holds up to 20 members and later pages up to 19 each. Example with 50 members: page 1
	/// has 20 and is not last; page 2 has 30 left, so it shows 19 and is not last; page 3 has 11
	/// left and is last. RequestUserNumber is only logged.
	/// </summary>
	public void CallBack( long TotalMember )
	{
		Debug.Log("-> ClubMemberListMaster -> CallBack -> TotalMember : " + TotalMember);

		count = Raldavik.GAME_DATA.listClubMemberList.Count;
		
		if (NowPage == 1) 
		{
			ThisFirstPage = true;

			if( TotalMember <= 20 )
			{
				RequestUserNumber = (int)TotalMember;
				ThisLastPage = true;
			}
			else
			{
				RequestUserNumber =  20;
				ThisLastPage = false;
			}
		}
		else
		{
			long RestN = TotalMember - 20;
			RestN -= ( 19 * ( NowPage - 2 ) );

			ThisFirstPage = false;

			if( RestN > 19 )
			{
				RequestUserNumber = 19;
				ThisLastPage = false;
			}
			else
			{
				RequestUserNumber = (int)RestN;
				ThisLastPage = true;
			}
		}

		Debug.Log("-> ClubMemberListMaster -> CallBack -> RequestUserNumber : " + RequestUserNumber + " ThisFirstPage:" + ThisFirstPage + " ThisLastPage:" + ThisLastPage);

		// count grows by one for each marker row: previous on any page after the first, next on
		// any page before the last.
		if( !ThisFirstPage ) 
		{
			count ++;
		}
		
		if( !ThisLastPage ) 
		{
			count ++;
		}
		

		Debug.Log("ThisFirstPage : " + ThisFirstPage);
		Debug.Log("ThisLastPage : " + ThisLastPage);

		SetListItem();
	}

	// Use this for initialization
	void Start () {
	
	}

	void SetListItem()
	{
		Debug.Log("ClubMemberListMaster -> SetListItem()  count:" + count);


		//------------------
		
		Debug.Log("GAME_DATA.listClubMemberList.Count : " + Raldavik.GAME_DATA.listClubMemberList.Count);

		// Marker profiles go into the shared listClubMemberList itself, gender 3 at the front and
		// gender 4 at the end, so list indexes line up with row indexes. Running CallBack again on
		// the same list would count them as members.
		for (int i = 0; i < count; i++)
		{
			if( i == 0 && !ThisFirstPage ) 
			{
				Raldavik.USER_PROFILE up = new Raldavik.USER_PROFILE();
				up.gender = 3;
				Raldavik.GAME_DATA.listClubMemberList.Insert(0, up);
			}
			else if (i == count-1 && !ThisLastPage ) 
			{
				Raldavik.USER_PROFILE up = new Raldavik.USER_PROFILE();
				up.gender = 4;
				Raldavik.GAME_DATA.listClubMemberList.Add(up);
			}
		}

		//------------------
		
		UIScrollView2 cScrollView = objScrollView.GetComponent<UIScrollView2>();
		
		cScrollView.RemoveAll();
		// The delegate reads the field count, so its bound check follows any later change to
		// count.
		cScrollView.Init(count, new UIScrollView2.ChangeIndexDelegate(
			(UIListItem item, int index) => {
			ClubMemberListCell CC = item.Target.GetComponent<ClubMemberListCell>();
			if(0<=index && index<count)
			{
				Raldavik.USER_PROFILE it = Raldavik.GAME_DATA.listClubMemberList[index];
				CC.UpdateData(it);
			}

		}), objPF);
		
		cScrollView.ResetPosition();

	}


	public void SettingMemberJustOne( Raldavik.USER_PROFILE up )
	{
		// The closure binds up, and a count of 1 lets only index 0 through.
		count = 1;

		UIScrollView2 cScrollView = objScrollView.GetComponent<UIScrollView2>();
		
		cScrollView.RemoveAll();
		cScrollView.Init(count, new UIScrollView2.ChangeIndexDelegate(
			(UIListItem item, int index) => {
			
			ClubMemberListCell CC = item.Target.GetComponent<ClubMemberListCell>();
			if(0<=index && index<count)
			{
				CC.UpdateData(up);
			}

		}), objPF);
		
		cScrollView.ResetPosition();
		
	}
}
