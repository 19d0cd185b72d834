/*
 * Shows the first popup notice with a "don't show today" toggle. The toggle's state is a local
 * yyyyMMdd date stored in GAME_DATA.strDailyNotice.
 */
using UnityEngine;

public class NoticeScript : MonoBehaviour
{
	public static NoticeScript instance	=null;
	
	void Awake()
	{
		if( instance == null )
		{
			instance	= this;
		}
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	
	// ----------------------------------------
	// -- Custom methods
	// ----------------------------------------
	
	public GameObject				objScrollView;
	
	public UILabel					lblNoticeText;
	public UIToggle					tglDaily;

	// 공지배너 클릭
	public void SetNoticeInfo()
	{
		// With no notices, the label, toggle and scroll position keep whatever they showed before.
		if( Raldavik.GAME_DATA.listPopupNotice.Count <= 0)
		{
			return;
		}

		// 설정값.
		lblNoticeText.text	= Raldavik.GAME_DATA.listPopupNotice[0].content;
		
		string strToday	= UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
		
		// The toggle is on only when the stored date equals today's, so a check made yesterday
		// shows as off.
		if( strToday != Raldavik.GAME_DATA.strDailyNotice)
		{
			tglDaily.value	= false;
		}
		else
		{
			tglDaily.value	= true;
		}
		
		objScrollView.GetComponent<UIScrollView>().ResetPosition();
	}
	
	// 오늘 그만 보기
	public void SetDailyCheck(bool value)
	{
		// Unchecking stores an empty string. Either way the value is saved immediately.
		if(value)
			Raldavik.GAME_DATA.strDailyNotice	=UtilManager.instance.GetClientLocalTime().ToString("yyyyMMdd");
		else
			Raldavik.GAME_DATA.strDailyNotice	=string.Empty;
		
		UtilManager.instance.SaveDailyNotice();
	}
}
