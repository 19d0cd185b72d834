/*
 * Acts as the client's gateway between game screens and RaldavikServer. Screens call the Get*
 * methods, which forward to RaldavikServer request methods, some only after a cooldown or
 * precondition check. Results come back asynchronously through OnServerReqComplete or
 * OnServerReqError, which Start subscribes. The completion handler picks a branch by command
 * string, or else by the runtime type of the response. It copies fields into the static
 * Raldavik.GAME_DATA, ACCOUNT_DATA, PLAY_DATA and IAP_DATA stores and then refreshes whichever
 * screen singleton is active. Multi-step flows such as guest conversion, SDK login, purchase
 * polling and voting keep their context in instance fields between a request and its response.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JsonFx.Json;

/// <summary>
/// Kept as a MonoBehaviour so it can run coroutines and Invoke timers. Game data lives in the
/// static Raldavik holders, while request context (counters, pending ids, flow states) lives on
/// this instance.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// NetworkManager Singleton.
	/// </summary>
	private static NetworkManager _instance = null;
	/// <summary>
	/// Reading this before Awake has run logs an error but still returns null, so code that may run
	/// that early must check the result itself.
	/// </summary>
	public static NetworkManager instance
	{
		get
		{
			if (_instance == null) {
				Debug.Log ("[Error] NetworkManager is null.");
			}
			return _instance;
		}
	}

	/// <summary>
	/// Counts how many times RetryOrderCheck has re-polled a pending diamond purchase. The
	/// StoC_StoreDiamondBuyCheck handler gives up once it reaches 10 and resets it to 0 on success,
	/// supply or give-up.
	/// </summary>
	private int ordering_count;
	private int recommended_call_count;

	/// <summary>
	/// heart_count and heart_receiver are stored by GetProfileHeartSend only so the
	/// StoC_ProfileHeartSend response can log the send; that handler logs only when both are set
	/// and then clears them.
	/// </summary>
	private int heart_count;
	private string heart_receiver;

	/// <summary>
	/// Set by GetSongBuy and read when StoC_SongBuy arrives, to look up the bought song's name and
	/// cost in dicMusicList for analytics and logging; reset to 0 afterwards. The response itself
	/// does not carry the song id, so this must survive until the reply.
	/// </summary>
	private int buying_song_id;
	/// <summary>
	/// Sender id remembered by GetPostboxUse so the StoC_PostboxUse handler can pass it to
	/// SetLogPostReceive; reset to 0 after a successful use.
	/// </summary>
	private long post_sender;

	/// <summary>
	/// Guest-to-account conversion step: 0 idle, 1 set by GetConvertAuthLogin before the first
	/// login, 2 once the conversion request has been sent. Both the login success handler and the
	/// 2313 error branch read it to decide the next call.
	/// </summary>
	private int convert_account;
	/// <summary>
	/// Two-step toggle for the guest_login == 2 SDK flow. At 0, a StoC_SdkChannelInfo saves the
	/// account id and re-runs auth info. At 1, the next one logs in and resets it to 0.
	/// </summary>
	private int uc_account;

	/// <summary>
	/// Decides what a StoC_VoteList does on the main scene: true refreshes the open singer vote
	/// screen, false opens the vote menu. StoC_VoteInsert sets it true and StoC_VoteSingerList sets
	/// it false before each requests the list.
	/// </summary>
	private bool isVoteUpdate;

	/// <summary>
	/// 통신 가능 여부.
	/// </summary>
	private bool isServerOK;
	/// <summary>
	/// 패킷 처리 중 여부.
	/// </summary>
	private bool isProcessing;
	/// <summary>
	/// True while a pending diamond purchase is being re-polled. It is cleared by StopIndicator, by
	/// a purchase failure, by success or supply, and when polling gives up after 10 tries.
	/// </summary>
	private bool isNonstopBlock;

	/// <summary>
	/// 추천 콜 API 간격.
	/// </summary>
	private static long nextRecommendCallTime;
	/// <summary>
	/// LobbyInfo 콜 API 간격.
	/// </summary>
	private static long nextLobbyInfoCallTime;
	/// <summary>
	/// ShopList 콜 API 간격.
	/// </summary>
	private static long[] nextShopListCallTime = new long[7];
	/// <summary>
	/// Ranking 콜 API 간격.
	/// </summary>
	private static long[] nextRankingCallTime = new long[12];
	/// <summary>
	/// Free Song 콜 API 간격.
	/// </summary>
	private static long nextFreeMusicCallTime;

	/// <summary>
	/// 추천 유저(친구 추천) 갱신 주기(sec).
	/// 신청 : 10min = 600sec
	/// 서버 적용 : 10min
	/// </summary>
	private static int intervalRecommendCall = 600;
	/// <summary>
	/// 유저 정보(로비 정보) 갱신 주기(sec).
	/// 신청 : 10min = 600sec
	/// 서버 적용 : 10min
	/// </summary>
	private static int intervalLobbyInfoCall = 600;
	/// <summary>
	/// 상품 리스트(상점) 갱신 주기(sec).
	/// 신청 : 5min = 300sec
	/// 서버 적용 : 5min
	/// </summary>
	private static int intervalShopListCall = 300;
	/// <summary>
	/// 랭킹 갱신 주기(sec).
	/// 신청 : 5min = 300sec
	/// 서버 적용 : 5min
	/// </summary>
	private static int intervalRankingCall = 300;
	/// <summary>
	/// FreeMusic 갱신 주기(sec).
	/// 신청 : 1min = 60sec
	/// 서버 적용 : 1min
	/// </summary>
	private static int intervalFreeMusicCall = 60;
	/// <summary>
	/// [errCode, Message] 네트워크 에러 메시지 저장.
	/// </summary>
	private static Dictionary<int, string> dicNetworkMessage = new Dictionary<int, string>();

	private static Dictionary<string, int> normalCallTimes;
	private static Dictionary<string, int> heartCallTimes;
	private static Dictionary<string, int> pureCallTimes;
	/// <summary>
	/// 우편 목록 문구.
	/// </summary>
	private static List<string> listPostItems = new List<string>();

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads; a later duplicate
	/// destroys its own GameObject. The server-check and request-time downloads start here, before
	/// Start, so they can run while the rest of the scene initialises.
	/// </summary>
	void Awake ()
	{
		if (_instance == null) {
			_instance = this;
			// Passing the component keeps its whole GameObject alive across scene loads.
			DontDestroyOnLoad(this);
		} else {
			Destroy (gameObject);
		}
		// Communication is assumed possible until GetServerCheck finishes; only a status of 2 from
		// that file turns it off.
		isServerOK = true;
		StartCoroutine (GetServerCheck ());
		StartCoroutine (GetRequestTime ());
	}

	/// <summary>
	/// Clears the per-request context and cooldown timestamps, hooks the RaldavikServer callbacks,
	/// and loads local message tables. RaldavikServer.instance must already exist here, or the
	/// subscriptions throw.
	/// </summary>
	void Start ()
	{
		#region "*****초기화*****"
		ordering_count = 0;
		isVoteUpdate = false;
		
		recommended_call_count = 0;
		heart_count = 0;
		heart_receiver = string.Empty;
		buying_song_id = 0;
		post_sender = 0;
		
		convert_account = 0;
		uc_account = 0;
		
		isNonstopBlock = false;
		
		// A next-call time of 0 is never later than the current UTC clock, so the first lobby,
		// recommendation, shop and ranking calls of a session pass their cooldown check.
		// nextFreeMusicCallTime is not reset here and keeps its static value.
		nextRecommendCallTime = 0;
		nextLobbyInfoCallTime = 0;
		for (int i = 0; i < nextShopListCallTime.Length; i ++) {
			nextShopListCallTime [i] = 0;
		}
		for (int i = 0; i < nextRankingCallTime.Length; i ++) {
			nextRankingCallTime [i] = 0;
		}

		// Removing before adding leaves exactly one subscription even if Start runs again against
		// the same server object, so each response is handled once.
		RaldavikServer.instance.onServerReqComplete -= OnServerReqComplete;
		RaldavikServer.instance.onServerReqComplete += OnServerReqComplete;

		RaldavikServer.instance.onServerReqError -= OnServerReqError;
		RaldavikServer.instance.onServerReqError += OnServerReqError;

		// Both tables must be loaded before any error popup or postbox reward message is shown,
		// because OnServerReqError and the StoC_PostboxUse branch index into them directly.
		LoadNetworkMessage ();
		LoadText ();
		#endregion
	}

	void Update ()
	{
	}

	/// <summary>
	/// Builds the error-code-to-text table used by OnServerReqError from the Resources JSON file
	/// Jsons/network_message. A missing asset makes the TextAsset cast null, and reading .text then
	/// throws.
	/// </summary>
	private void LoadNetworkMessage ()
	{
		string jsonStr = (Resources.Load ("Jsons/network_message") as TextAsset).text;
		Raldavik.NET_MSG[] arrData = JsonReader.Deserialize<Raldavik.NET_MSG[]> (jsonStr);
		for (int i = 0, imax = arrData.Length; i < imax; i ++) {
			Raldavik.NET_MSG data = arrData[i];
			// When a code appears twice in the file, the first message wins and later ones are
			// ignored, so Add never throws on duplicates.
			if(!dicNetworkMessage.ContainsKey(data.error_code)) {
				dicNetworkMessage.Add(data.error_code, data.message);
			}
		}
	}

	/// <summary>
	/// Fills listPostItems from Resources/Texts/postitems, one entry per line. The StoC_PostboxUse
	/// branch reads entry 0 as the quantity suffix and entries 1 to 12 as reward names, so line
	/// order in the file matters.
	/// </summary>
	private void LoadText ()
	{
		StringReader sr = new StringReader ((Resources.Load ("Texts/postitems") as TextAsset).text);
		string txt = sr.ReadToEnd ();
		sr.Close ();

		// An empty file only logs and returns, leaving any previous entries in listPostItems.
		if (txt.Length <= 0) {
			Debug.Log ("sr error");
			return;
		}

		listPostItems.Clear ();
		// Splitting on '\n' alone keeps a trailing '\r' on each entry when the file has Windows
		// line endings. Empty lines are kept as entries, so each file line keeps its index.
		string[] temp = txt.Split ('\n');
		for (int i = 0; i < temp.Length; i ++) {
			if (temp.Length > 0)
				listPostItems.Add (temp [i]);
		}
	}

	/// <summary>
	/// Downloads servercheck.txt from the patch server and decides whether play may continue. A
	/// download error is only logged, and an empty body is ignored; in both cases isServerOK stays
	/// true.
	/// </summary>
	private IEnumerator GetServerCheck ()
	{
		string urlCheck = string.Format("{0}/servercheck.txt", Raldavik.SERVER_URL.patch);
		WWW www = new WWW(urlCheck);
		yield return www;

		Debug.Log(urlCheck);
		if (www.error != null) {
			Debug.LogError (string.Format("{0}:{1}", urlCheck, www.error));
		} else if (www.isDone) {
			if (www.text.Length > 0) {
				string decstr = www.text;

				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
					Debug.Log ("SERVERCHECK DEC : " + decstr);
				}

				// The body is plain JSON with a status and message. Status 0 passes silently, 1
				// shows the message and continues, 2 shows it with a quit callback and blocks. Any
				// other status changes nothing.
				ServerCheck sc = JsonReader.Deserialize<ServerCheck> (decstr);

				// 기본. 상관없음.
				if (sc.status == 0) {
					isServerOK = true;
				// 공지 후 처리
				} else if (sc.status == 1) {
					PopupManager.instance.OpenPopup(sc.message);
					isServerOK = true;
				// 강제 종료
				} else if (sc.status == 2) {
					// OnQuit closes the application only when the popup reports result 0.
					PopupManager.instance.OpenPopup(sc.message, new CallbackPopupObject(OnQuit));
					isServerOK = false;
				}
			}
		}
	}

	/// <summary>
	/// Downloads request_time.txt and overrides the refresh intervals, in seconds, for recommend,
	/// lobby info, shop list, ranking and free music calls. New values apply from the next
	/// Next*CallTime call; cooldowns already running keep their old deadline.
	/// </summary>
	private IEnumerator GetRequestTime ()
	{
		string _versionUrl = string.Format ("{0}/request_time.txt", Raldavik.SERVER_URL.patch);
		WWW www = new WWW (_versionUrl);
		yield return www;

		if (www.error != null) {
			Debug.LogError (www.error);
		} else {
			string time = www.text;
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				Debug.Log ("REQUEST TIME : " + time);
			// Tabs are stripped, then CRLF and lone CR both become LF, so files from any platform
			// split the same way. Example: "SHOPLIST:120\r\nRANKING:60" becomes two lines that set
			// intervalShopListCall to 120 and intervalRankingCall to 60.
			string timeStr = time.Replace ("\t", string.Empty).Replace ("\r\n", "\r").Replace ("\r", "\n");
			string[] timeStr2 = timeStr.Split ('\n');
			for (int i = 0; i < timeStr2.Length; i ++) {
				if (string.IsNullOrEmpty (timeStr2 [i]))
					continue;
				string[] timeInfo = timeStr2 [i].Split (':');
				// Blank lines are skipped. A nonblank line has to contain a colon, because a line
				// without one yields a single-element array and indexing timeInfo[1] throws,
				// ending the coroutine.
				if (string.IsNullOrEmpty (timeInfo[0]) || string.IsNullOrEmpty (timeInfo[1]))
					continue;
				switch (timeInfo[0]) {
				case "RECOMMEND" :
					// int.Parse throws on non-numeric values, so each value must be a plain
					// integer. Keys not listed in the switch are ignored.
					intervalRecommendCall = int.Parse(timeInfo[1]);
					break;
				case "LOBBYINFO" :
					intervalLobbyInfoCall = int.Parse(timeInfo[1]);
					break;
				case "SHOPLIST" :
					intervalShopListCall = int.Parse(timeInfo[1]);
					break;
				case "RANKING" :
					intervalRankingCall = int.Parse(timeInfo[1]);
					break;
				case "FREEMUSIC" :
					intervalFreeMusicCall = int.Parse(timeInfo[1]);
					break;
				default :
					break;
				} // end of switch
			}
		}
	}
	
	#region "Call Timing Check, Reset"
	/// <summary>
	/// 추천 유저 데이터 Call API 적용 시간 체크.
	/// </summary>
	public bool IsRecommendCallOK()
	{
		// Ready when the stored deadline is at or before the client's UTC clock. Example: deadline
		// 1000 and clock 999 gives false; clock 1000 gives true.
		return (nextRecommendCallTime <= UtilManager.instance.GetClientTimeUTC());
	}
	
	public void NextRecommendCallTime()
	{
		// Starts the cooldown from now. Example: clock 5000 with the default 600-second interval
		// gives a deadline of 5600. The lobby, shop, ranking and free music pairs below work the
		// same way.
		nextRecommendCallTime = UtilManager.instance.GetClientTimeUTC() + intervalRecommendCall;
	}
	/// <summary>
	/// 유저 데이터 Call API 적용 시간 체크.
	/// </summary>
	public bool IsLobbyInfoCallOK()
	{
		return (nextLobbyInfoCallTime <= UtilManager.instance.GetClientTimeUTC());
	}

	public void NextLobbyInfoCallTime()
	{
		nextLobbyInfoCallTime = UtilManager.instance.GetClientTimeUTC() + intervalLobbyInfoCall;
	}
	/// <summary>
	/// Shop 데이터 Call API 적용 시간 체크.
	/// </summary>
	public bool IsShopListCallOK(int category)
	{
		// category is the 0-based client category; nextShopListCallTime has 7 slots, so values
		// outside 0 to 6 throw IndexOutOfRangeException.
		Debug.Log (string.Format ("listcount={0}, category={1}", nextShopListCallTime.Length, category));
		return (nextShopListCallTime[category] <= UtilManager.instance.GetClientTimeUTC());
	}

	public void NextShopListCallTime(int category)
	{
		// Called from the StoC_StoreItemList handler only after a successful list, so a failed
		// request leaves the category callable at once.
		nextShopListCallTime [category] = UtilManager.instance.GetClientTimeUTC() + intervalShopListCall;
	}
	/// <summary>
	/// 유저 상세 정보 Call API 적용 시간 체크.
	/// </summary>
	public bool IsUserDetailRefreshOK(long time)
	{
		// Returns true for any argument, so user detail refreshes are never throttled by time.
		return true;
	}
	
	public long GetNextUserDetailRefreshTime()
	{
		// The value stored as refresh_time on cached user details; it is 0 for every call.
		return 0;
	}
	/// <summary>
	/// 랭킹 데이터 Call API 적용 시간 체크.
	/// </summary>
	public void NextRankingCallTime(int rankId)
	{
		// rankId indexes nextRankingCallTime, which has 12 slots. The handlers below use 0 friend,
		// 2 and 3 nearby, 4 GM club, 5 club, 6 to 8 in-club game, popularity and medal, 9 and 10
		// all game score and popularity, and 11 cash.
		nextRankingCallTime [rankId] = UtilManager.instance.GetClientTimeUTC() + intervalRankingCall;
	}
	
	public bool IsRankingCallOK(int rankId)
	{
		return (nextRankingCallTime [rankId] <= UtilManager.instance.GetClientTimeUTC());
	}
	/// <summary>
	/// 오늘의 무료곡 데이터 Call API 적용 시간 체크.
	/// </summary>
	public void NextFreeMusicCallTime()
	{
		// Re-armed only by the free_song_list response, so an unanswered request does not block
		// the next one.
		nextFreeMusicCallTime = UtilManager.instance.GetClientTimeUTC() + intervalFreeMusicCall;
	}
	
	public bool IsFreeMusicCallOK()
	{
		return (nextFreeMusicCallTime <= UtilManager.instance.GetClientTimeUTC());
	}

	#endregion

	#region "Indicator & TouchBlock"
	/// <summary>
	/// Shows the device's native activity indicator using the large Android style. The coroutine
	/// ends right after yielding, so the indicator is hidden by Handheld.StopActivityIndicator in
	/// StopIndicator, not by stopping the coroutine.
	/// </summary>
	private IEnumerator LoadIndicator()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0f);
	}

	/// <summary>
	/// Blocks touches, shows the spinner and marks a request in progress. The coroutine is started
	/// by name because StopCoroutine with a string only finds coroutines started that way.
	/// </summary>
	public void StartIndicator()
	{
		if (PopupManager.instance != null)
			PopupManager.instance.SetActiveTouchBlock (true);
		StartCoroutine ("LoadIndicator");
		SetProcessing (true);
		Debug.Log ("[Network] StartIndicator & TouchBlock ==>>");
	}
	
	/// <summary>
	/// Undoes StartIndicator and also clears isNonstopBlock, so stopping the indicator ends a
	/// purchase-poll block too.
	/// </summary>
	public void StopIndicator ()
	{
		if (PopupManager.instance != null)
			PopupManager.instance.SetActiveTouchBlock (false);
		StopCoroutine ("LoadIndicator");
		Handheld.StopActivityIndicator ();
		SetProcessing (false);
		isNonstopBlock = false;
		Debug.Log ("<<== [Network] StopIndicator & TouchBlock");
	}
	#endregion

	#region "Check Server Status"

	public bool IsServerOK ()
	{
		return isServerOK;
	}
	
	/// <summary>
	/// True between StartIndicator and StopIndicator, or as last set by SetProcessing.
	/// </summary>
	public bool IsProcessing ()
	{
		return isProcessing;
	}
	
	public void SetProcessing (bool value)
	{
		isProcessing = value;
	}

	/// <summary>
	/// Lets screens keep their blocker up while a diamond purchase is still being polled.
	/// </summary>
	public bool IsNonstopBlock ()
	{
		return isNonstopBlock;
	}
	#endregion

	/// <summary>
	/// Keeps the user detail cache bounded, least recently used first. The uid moves to the end of
	/// listUserDetailRef; past 50 entries, the 30 oldest are removed from both the list and
	/// dicUserDetailList. Example: the 51st uid triggers trimming and leaves 21. Each uid in the
	/// list needs a dictionary entry, since the lookup before each removal throws otherwise.
	/// </summary>
	private void UpdateGameDataUserListRef(long uid)
	{
		if (Raldavik.GAME_DATA.listUserDetailRef.Contains(uid))
			Raldavik.GAME_DATA.listUserDetailRef.Remove(uid);
		Raldavik.GAME_DATA.listUserDetailRef.Add(uid);
		if(Raldavik.GAME_DATA.listUserDetailRef.Count>50)
		{
			int cnt = 30;
			for(int i=0; i<cnt; i++)
			{
				Raldavik.USER_PROFILE_DETAIL data = Raldavik.GAME_DATA.dicUserDetailList[Raldavik.GAME_DATA.listUserDetailRef[0]];
				Raldavik.GAME_DATA.dicUserDetailList.Remove(Raldavik.GAME_DATA.listUserDetailRef[0]);
				Raldavik.GAME_DATA.listUserDetailRef.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Same scheme for club details: moves club_id to the end, and past 50 entries drops the 30
	/// oldest from listClubDetailRef and dicClubDetailList.
	/// </summary>
	private void UpdateGameDataClubListRef(long uid)
	{
		if (Raldavik.GAME_DATA.listClubDetailRef.Contains(uid))
			Raldavik.GAME_DATA.listClubDetailRef.Remove(uid);
		Raldavik.GAME_DATA.listClubDetailRef.Add(uid);
		if(Raldavik.GAME_DATA.listClubDetailRef.Count>50)
		{
			int cnt = 30;
			for(int i=0; i<cnt; i++)
			{
				Raldavik.CLUB_PROFILE_DETAIL data = Raldavik.GAME_DATA.dicClubDetailList[Raldavik.GAME_DATA.listClubDetailRef[0]];
				Raldavik.GAME_DATA.dicClubDetailList.Remove(Raldavik.GAME_DATA.listClubDetailRef[0]);
				Raldavik.GAME_DATA.listClubDetailRef.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Same scheme for per-song top players, with larger bounds: past 100 entries the 50 oldest are
	/// dropped, so the 101st song leaves 51.
	/// </summary>
	private void UpdateGameDataMusicTop1Ref(int uid)
	{
		if (Raldavik.GAME_DATA.listMusicTop1Ref.Contains(uid))
			Raldavik.GAME_DATA.listMusicTop1Ref.Remove(uid);
		Raldavik.GAME_DATA.listMusicTop1Ref.Add(uid);
		if(Raldavik.GAME_DATA.listMusicTop1Ref.Count>100)
		{
			int cnt = 50;
			for(int i=0; i<cnt; i++)
			{
				Raldavik.USER_PROFILE data = Raldavik.GAME_DATA.dicMusicTop1List[Raldavik.GAME_DATA.listMusicTop1Ref[0]];
				Raldavik.GAME_DATA.dicMusicTop1List.Remove(Raldavik.GAME_DATA.listMusicTop1Ref[0]);
				Raldavik.GAME_DATA.listMusicTop1Ref.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Callback for the profile-created popup; logs in whatever button was pressed, which starts
	/// the normal login success path.
	/// </summary>
	private void OnPopupProfileCreate (int res)
	{
		GetAuthLogin ();
	}
	#region "Networking"
	/// <summary>
	/// Entry point for every successful server reply. A few replies are matched by command name;
	/// all others go to the default branch, which copies session, user uid and sequence from
	/// StoC_Base and then tests the concrete response type. Those replies must derive from
	/// StoC_Base, or the cast throws InvalidCastException.
	/// </summary>
	public void OnServerReqComplete (string cmd, System.Object rcvData)
	{
		switch (cmd) {
		case "auth_info" :
		{
			StoC_AuthInfo rcv = (StoC_AuthInfo)rcvData;
			// The sequence is only replaced by a positive value, so a reply with 0 keeps the
			// current request sequence. The default branch below follows the same rule.
			if (rcv.seq > 0)
				RaldavikServer.sequence = rcv.seq;
			Raldavik.ACCOUNT_DATA.json_key = rcv.json_key;
			// sns 체크 - 체크 후 softcall이 오는 경우가 있음.
			if( !string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.GetSnsId()) ) {
				// With a stored SNS id, the next step depends on guest_login. A value of 1 logs in
				// directly. A value of 3 asks for SDK channel info with Channel_Param, and any
				// other value asks for it with an empty param. The SdkChannelInfo reply then leads
				// to login.
				if (Raldavik.SYSTEM_CONFIG.guest_login == 1) {
					GetAuthLogin ();
				} else if (Raldavik.SYSTEM_CONFIG.guest_login == 2) {
					instance.GetSdkChannelInfo(Raldavik.ACCOUNT_DATA.ProductCode, 
					                           Raldavik.ACCOUNT_DATA.ChannelId, 
					                           Raldavik.ACCOUNT_DATA.ChannelUserId, 
					                           Raldavik.ACCOUNT_DATA.Token,string.Empty);
				} else if (Raldavik.SYSTEM_CONFIG.guest_login == 3) {
					instance.GetSdkChannelInfo(Raldavik.ACCOUNT_DATA.ProductCode, 
					                           Raldavik.ACCOUNT_DATA.ChannelId, 
					                           Raldavik.ACCOUNT_DATA.ChannelUserId, 
					                           Raldavik.ACCOUNT_DATA.Token,
					                           Raldavik.ACCOUNT_DATA.Channel_Param);				
				}
				else {
					instance.GetSdkChannelInfo(Raldavik.ACCOUNT_DATA.ProductCode, 
					                           Raldavik.ACCOUNT_DATA.ChannelId, 
					                           Raldavik.ACCOUNT_DATA.ChannelUserId, 
					                           Raldavik.ACCOUNT_DATA.Token,string.Empty);
				}
			} else {
				// 게스트 발급 요청
				GetGuestAccount ();
			}
		}
			break;
		
		// Stores the server-issued guest id and persists it before continuing, so a restart reuses
		// the same guest. SNS type becomes 30 on iPhone and 2 on Android; other platforms keep the
		// current type.
		case "auth_get_guest_account" :
		{
			StoC_GetGuestAccount rcv = (StoC_GetGuestAccount)rcvData;
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				Raldavik.ACCOUNT_DATA.SetSnsType (30);
			else if (Application.platform == RuntimePlatform.Android)
				Raldavik.ACCOUNT_DATA.SetSnsType (2);
			Raldavik.ACCOUNT_DATA.SetSnsId (rcv.guest_sns_id, 1);
			UtilManager.instance.SaveAccountData ();
			
			if (LoginManager.instance != null) {
				// The login page is switched before the login request goes out; the login reply
				// later moves the player on through the lobby info handler.
				LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
			}
			
			StringBuilder sb = new StringBuilder ();
			sb.AppendFormat ("guest account save : id={0} type={1}", 
			                 Raldavik.ACCOUNT_DATA.GetSnsId (), 
			                 Raldavik.ACCOUNT_DATA.sns_type);
			Debug.Log (sb.ToString ());
			
			// guest로 게임 시작
			GetAuthLogin ();
		}
			break;
		
		// The popup has no text and only offers quitting, through OnQuit with result 0.
		case "auth_withdrawal" :
			
			PopupManager.instance.OpenPopup (string.Empty, new CallbackPopupObject (OnQuit));
			
			break;
		
		// Cancelling withdrawal restores the account, so a fresh login follows.
		case "auth_withdrawal_cancel" :
			
			GetAuthLogin ();
			break;
		
		// Final local step of guest conversion: clears the guest id and sets guest_type to 2, the
		// value the analytics checks below treat as a full account. It then saves and logs in
		// again. convert_account stays 2 here, so the next login reply runs the completion branch
		// that shows message 121.
		case "auth_convert_guestid" :

			Raldavik.ACCOUNT_DATA.guest_sns_id = string.Empty;
			Raldavik.ACCOUNT_DATA.guest_type = 2;
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				Raldavik.ACCOUNT_DATA.SetSnsType (30);
			else if (Application.platform == RuntimePlatform.Android)
				Raldavik.ACCOUNT_DATA.SetSnsType (2);
			UtilManager.instance.SaveAccountData ();
			
			GetAuthLogin ();
			
			break;
		
		// In the login scene success sets a flag that the login screen reads; elsewhere the
		// profile edit screen is told with 1, while a finished nickname edit reports 2.
		case "profile_nickname_check" :
			
			if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.LOGIN)
				LoginManager.instance.isNicknameOK = true;
			else if (ProfileEditScript.instance != null)
				ProfileEditScript.instance.CallbackNicknameOK (1);
			
			break;
		
		// The new profile's dbno and user uid must be stored before SetLogGameJoin so the join log
		// carries them. Closing popup 126 triggers login through OnPopupProfileCreate.
		case "profile_create" :

			StoC_ProfileCreate rcv1 = (StoC_ProfileCreate)rcvData;
			Raldavik.ACCOUNT_DATA.dbno = rcv1.dbno;
			Raldavik.ACCOUNT_DATA.user_uid = rcv1.user_uid;
			
			// Log : Send User's Login(Join) Information
			SetLogGameJoin ();
			
			PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [126], new CallbackPopupObject (OnPopupProfileCreate));
			
			break;
		
		case "club_name_check":
			// Requires an active object named ClubCreat with a CreatController; if it is missing,
			// Find returns null and the call throws.
			CreatController creat = GameObject.Find("ClubCreat").transform.GetComponent<CreatController>();
			creat.FeedbackToClubNameOK();
			break;
		
		case "popup_notice" :
			
			// A null notice array leaves the previous listPopupNotice untouched. Otherwise the
			// list is rebuilt, skipping empty JSON strings and notices without content.
			StoC_PopupNotice rcv3 = (StoC_PopupNotice)rcvData;
			if (rcv3.NoticeListData != null) {
				int noticeCount = rcv3.NoticeListData.Length;
				Raldavik.GAME_DATA.listPopupNotice.Clear ();
				for (int i = 0; i < noticeCount; i ++) {
					if (!string.IsNullOrEmpty (rcv3.NoticeListData [i])) {
						Raldavik.POPUP_NOTICE data = JsonReader.Deserialize<Raldavik.POPUP_NOTICE> (rcv3.NoticeListData [i]);
						if (!string.IsNullOrEmpty (data.content)) {
							Raldavik.GAME_DATA.listPopupNotice.Add (data);
						}
					}
				}
				
				// Notices, events and the daily reward popup chain at start-up. With notices, the
				// notice menu opens. With none, and not opened from options, the event request is
				// sent only when today's local yyyyMMdd differs from strDailyEvent.
				if (Raldavik.GAME_DATA.listPopupNotice.Count > 0) {
					if (PopupMenuScript.instance != null) {
						PopupMenuScript.instance.LoadMenu (PopupMenuScript.MenuID.NOTICE);
					}
				} else {
					if (Raldavik.FLAG.NoticeFromOption == false) {
						Raldavik.FLAG.NoticeFromOption = false;
						string date = UtilManager.instance.GetClientLocalTime ().ToString ("yyyyMMdd");
						if (date != Raldavik.GAME_DATA.strDailyEvent)
							instance.GetPopupEvent ();
					}
				}
			}
			
			break;
		
		case "popup_event" :
			
			// Each event image is requested from PhotoManager as the list is built, so it is ready
			// or loading when the event menu opens.
			StoC_PopupEvent rcv4 = (StoC_PopupEvent)rcvData;
			if (rcv4.EventListData != null) {
				int eventCount = rcv4.EventListData.Length;
				Raldavik.GAME_DATA.listPopupEvent.Clear ();
				for (int i = 0; i < eventCount; i ++) {
					Debug.Log (string.Format("for i={0} count={1}", i, eventCount));
					if (!string.IsNullOrEmpty (rcv4.EventListData [i])) {
						Debug.Log (string.Format("insert i={0} count={1}", i, eventCount));
						Raldavik.POPUP_EVENT data = JsonReader.Deserialize<Raldavik.POPUP_EVENT> (rcv4.EventListData [i]);
						PhotoManager.instance.GetPhoto (data.image, null, (int)PhotoManager.TYPE.IMAGE);
						Raldavik.GAME_DATA.listPopupEvent.Add (data);
					}
				}
				
				// With no event, or no popup menu present, the chain continues to the daily login
				// reward. It is requested only when the login reply set daily_loginreward_check to
				// 1, and DailyRewardReceived is marked.
				if (PopupMenuScript.instance != null && Raldavik.GAME_DATA.listPopupEvent.Count > 0) {
					PopupMenuScript.instance.LoadMenu (PopupMenuScript.MenuID.EVENT);
				} else {
					if (Raldavik.FLAG.EventFromOption == false) {
						Raldavik.FLAG.EventFromOption = false;
						
						// 일일 매일 로그인 보상
						if (Raldavik.GAME_DATA.daily_loginreward_check == 1) {
							instance.GetDailyRewardList ();
							Raldavik.FLAG.DailyRewardReceived = true;
						}
					}
				}
			}
			
			break;
		// 오늘의가창곡
		case "free_song_list" :
			
			// FreeSongListData must not be null, since its Length is read directly. The list of
			// today's free song ids is rebuilt from the reply.
			StoC_FreeSongList rcv5 = (StoC_FreeSongList)rcvData;
			int freeSongCount = rcv5.FreeSongListData.Length;
			Raldavik.GAME_DATA.listFreeSong.Clear ();
			for (int i = 0; i < freeSongCount; i ++) {
				if (rcv5.FreeSongListData [i] != null) {
					Raldavik.FREE_SONG obj = JsonReader.Deserialize<Raldavik.FREE_SONG> (rcv5.FreeSongListData [i]);
					Raldavik.GAME_DATA.listFreeSong.Add (obj.song_idx);
				}
			}
			// Every known song is flagged Today 1 or 0 from the new list. Only a field of each
			// stored object changes, so the dictionary is not modified during the foreach.
			foreach (KeyValuePair<int, Raldavik.MUSIC_OBJECT> pair in Raldavik.GAME_DATA.dicMusicList) {
				if (Raldavik.GAME_DATA.listFreeSong.Contains (pair.Key))
					Raldavik.GAME_DATA.dicMusicList [pair.Key].Today = 1;
				else
					Raldavik.GAME_DATA.dicMusicList [pair.Key].Today = 0;
			}
			
			if (MusicListScript.instance != null) {
				MusicListScript.instance.UpdateMusicObject();
			}
			
			// The free music cooldown starts only after a successful reply.
			NextFreeMusicCallTime();
			
			break;
		default:
			
			// Fields shared by all other replies are applied first: a non-empty session id, a
			// positive user uid and a positive sequence replace the stored ones.
			StoC_Base rcv2 = (StoC_Base)rcvData;
			if (!string.IsNullOrEmpty (rcv2.session_id))
				Raldavik.ACCOUNT_DATA.session_id = rcv2.session_id;
			if (rcv2.user_uid > 0)
				Raldavik.ACCOUNT_DATA.user_uid = rcv2.user_uid;
			if (rcv2.seq > 0)
				RaldavikServer.sequence = rcv2.seq;

			Debug.Log(string.Format("default: {0}", rcvData.GetType()));
			// Login success stores account and flag data. When the reply carries a main card, it
			// replaces or adds that card with its separately sent exp. rcv.CardData must not be
			// null, because its Length is read.
			if (rcvData is StoC_AuthLogin) {
				StoC_AuthLogin rcv = (StoC_AuthLogin)rcvData;
				Raldavik.ACCOUNT_DATA.dbno = rcv.dbno;
				Raldavik.ACCOUNT_DATA.block_type = rcv.blocktype;
				Raldavik.ACCOUNT_DATA.block_date = rcv.blockdate;

				Raldavik.GAME_DATA.daily_loginreward_check = rcv.daily_loginreward_check;
				Raldavik.GAME_DATA.friends_slot_count = rcv.friends_slot_count;
				Raldavik.GAME_DATA.first_payment_check = rcv.first_payment_check;

				int cardCount = rcv.CardData.Length;
				if (cardCount > 0 && rcv.CardData [0] != null) {
					Raldavik.SPIRIT_CARD card = JsonReader.Deserialize<Raldavik.SPIRIT_CARD> (rcv.CardData [0]);
					Raldavik.GAME_DATA.main_card_id = card.card_idx;
					card.exp = rcv.CardDataExp;
					if (Raldavik.GAME_DATA.dicSpiritCardlist.ContainsKey (card.card_idx)) {
						Raldavik.GAME_DATA.dicSpiritCardlist [card.card_idx] = card;
					} else {
						Raldavik.GAME_DATA.dicSpiritCardlist.Add (card.card_idx, card);
					}
				}
				
				// 계정 전환
				if (convert_account == 1) {
					convert_account = 2;
					GetAuthConvertGuest ();
					
				} else if (convert_account == 2) {
					convert_account = 0;
					
					Raldavik.ACCOUNT_DATA.guest_sns_id = string.Empty;
					Raldavik.ACCOUNT_DATA.guest_type = 2;
					
					if (Application.platform == RuntimePlatform.IPhonePlayer)
						Raldavik.ACCOUNT_DATA.SetSnsType (30);
					else if (Application.platform == RuntimePlatform.Android)
						Raldavik.ACCOUNT_DATA.SetSnsType (2);
					UtilManager.instance.SaveAccountData ();
					
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [121]);
				}
				// 일반적 성공
				else {
					// A normal login continues to lobby info. GetLobbyInfo only sends when its
					// cooldown has passed, and a fresh session has 0 deadlines, so the first login
					// always requests it.
					instance.GetLobbyInfo ();
					
					// 첫 스테이징 API
					Raldavik.GAME_DATA.isFirstStep = true;
				}

				// Log : Send User's Login Information
				SetLogGameLogin ();
			}
			else if (rcvData is StoC_LobbyInfo) {
				// Copies the player's lobby state. friend_list is a comma-separated uid string;
				// each piece goes through long.Parse, so a non-numeric piece throws and stops the
				// handler.
				StoC_LobbyInfo rcv = (StoC_LobbyInfo)rcvData;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.dailyHeart = rcv.dailyheart;
				Raldavik.GAME_DATA.heart = rcv.heart;
				Raldavik.GAME_DATA.medal = rcv.medal;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.notesymbols = rcv.notesymbols;
				Raldavik.GAME_DATA.photo = rcv.photo;
				Raldavik.GAME_DATA.nickname = rcv.nickname;
				Raldavik.GAME_DATA.birth = rcv.birth;
				Raldavik.GAME_DATA.gender = rcv.gender;
				Raldavik.GAME_DATA.areano = rcv.areano;
				Raldavik.GAME_DATA.blood_type = rcv.blood_type;
				Raldavik.GAME_DATA.constellation = rcv.constellation;
				Raldavik.GAME_DATA.popularity = rcv.popularity;
				Raldavik.GAME_DATA.exp = rcv.exp;
				Raldavik.GAME_DATA.club_id = rcv.club_id;
				Raldavik.GAME_DATA.cash_exp = rcv.cash_exp;
				
				Raldavik.GAME_DATA.friend_count = 0;
				Raldavik.GAME_DATA.friend_uid.Clear ();
				if (!string.IsNullOrEmpty (rcv.friend_list)) {
					string[] str = rcv.friend_list.Split (',');
					for (int i = 0; i < str.Length; i ++) {
						// 내 리스트에 있는 친구 수는 제한이 없음.
						Raldavik.GAME_DATA.friend_uid.Add (long.Parse (str [i]));
					}
					Raldavik.GAME_DATA.friend_count = Raldavik.GAME_DATA.friend_uid.Count;
				}
				
				Raldavik.GAME_DATA.gamerank = rcv.gamerank;
				Raldavik.GAME_DATA.popularityrank = rcv.popularityrank;
				
				Raldavik.GAME_DATA.notesymbols_utc = rcv.notesymbols_utc;
				Raldavik.GAME_DATA.dailyheart_utc = rcv.dailyheart_recharge_utc;
				Raldavik.GAME_DATA.weekno = rcv.weekno;
				Raldavik.GAME_DATA.club_rejoin_utc = rcv.club_rejoin_utc;
				Raldavik.GAME_DATA.song_voucher_utc = rcv.song_voucher_utc;
				
				Raldavik.GAME_DATA.utc_date = rcv.utc_date;
				// The server's UTC time becomes the client clock, so every later cooldown check
				// and Next*CallTime is measured against server time.
				UtilManager.instance.SetClientTimeUTC (Raldavik.GAME_DATA.utc_date);
				UtilManager.instance.GetClientLocalTime ();
				
				// The note recharge timer is scheduled only while fewer than 5 note symbols are
				// held and both timestamps are non-zero.
				if (Raldavik.GAME_DATA.notesymbols < 5 && 
					Raldavik.GAME_DATA.notesymbols_utc != 0 && 
					Raldavik.GAME_DATA.utc_date != 0) {
					UtilManager.instance.SetNextNoteIncreaseTime (Raldavik.GAME_DATA.utc_date, Raldavik.GAME_DATA.notesymbols_utc);
				}
				if (Raldavik.GAME_DATA.dailyheart_utc != 0) {
					UtilManager.instance.SetNextDailyHeartChargeTime (Raldavik.GAME_DATA.dailyheart_utc);
				}
				if (Raldavik.GAME_DATA.club_rejoin_utc != 0) {
					UtilManager.instance.SetNextClubRejoinTime (Raldavik.GAME_DATA.club_rejoin_utc);
				}
				if (Raldavik.GAME_DATA.song_voucher_utc != 0) {
					UtilManager.instance.SetSongVoucherExpireTime (Raldavik.GAME_DATA.song_voucher_utc);
				}
				
				// 멤버 정보 업데이트
				if (SceneManager.instance.GetCurSceneID () != SceneManager.SceneID.MAIN) {
					SceneManager.instance.LoadSceneAndPage (SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.HOME);
				} else {
					if (HomeScript.instance != null)
						HomeScript.instance.SetProfileInfo ();
					if (StatusBarScript.instance != null)
						StatusBarScript.instance.UpdateStatusInfo ();
				}
				
				// 클럽 정보 업데이트
				if (Raldavik.GAME_DATA.club_id > 0) {
					GetClubInfo ();
				}
				
				// The lobby cooldown is re-armed only here, after a successful reply.
				NextLobbyInfoCallTime ();
			}
			else if (rcvData is StoC_FriendRecommendation) {
				// An empty reply keeps the previous recommendations, because the list is cleared
				// only when new users arrive.
				StoC_FriendRecommendation rcv = (StoC_FriendRecommendation)rcvData;
				int userMax = rcv.UserListData.Length;
				if (userMax > 0) {
					Raldavik.GAME_DATA.listRecommendedUsers.Clear ();
				}
				for (int i = 0; i < userMax; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE data = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listRecommendedUsers.Add (data);
					}
				}
				
				// The home widget refreshes only while the main home page is shown, and
				// RecommendedUsersScript.instance must exist there.
				if (SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && 
				    MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.HOME) {
					RecommendedUsersScript.instance.SetRecommendedUsers ();
				}
				
				NextRecommendCallTime ();
				
			} else if (rcvData is StoC_MusicTop1) {
				StoC_MusicTop1 rcv = (StoC_MusicTop1)rcvData;
				// A reply without a song index falls back to the song just played,
				// PLAY_DATA.song_idx.
				if (rcv.song_idx <= 0)
					rcv.song_idx = Raldavik.PLAY_DATA.song_idx;
				
				// The old entry leaves both the dictionary and the reference list before
				// re-adding, so Add cannot hit a duplicate key and the song moves to the newest
				// cache position.
				if (Raldavik.GAME_DATA.dicMusicTop1List.ContainsKey (rcv.song_idx)) {
					Raldavik.GAME_DATA.dicMusicTop1List.Remove (rcv.song_idx);
					Raldavik.GAME_DATA.listMusicTop1Ref.Remove (rcv.song_idx);
				}
				// When result_cnt is positive but the first user string is null, the previous
				// entry is already removed and no screen update happens.
				if (rcv.result_cnt > 0) {
					Raldavik.USER_PROFILE data;
					if (rcv.UserListData[0] != null) {
						data = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData[0]);
						Raldavik.GAME_DATA.dicMusicTop1List.Add (rcv.song_idx , data);
						UpdateGameDataMusicTop1Ref(rcv.song_idx);
						if(SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN) {
							if(MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICLIST 
							   || MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICINFO) {
								TopRankerScript.instance.UpdateTop1 (rcv.song_idx);
							}
						}
					}
				}
				else
				{
					if(SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN) {
						if(MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICLIST 
						   || MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.MUSICINFO) {
							// Tells the ranker widget the song has no top player, but only on the
							// music list or music info page.
							TopRankerScript.instance.UpdateNobody(rcv.song_idx);
						}
					}
				}
			}
			
			else if (rcvData is StoC_MusicTopRanker) {
				StoC_MusicTopRanker rcv = (StoC_MusicTopRanker)rcvData;
				// Cleared before the count check, so an empty result also empties the stored
				// ranker list; the list cell master is then told with false.
				Raldavik.GAME_DATA.listMusicTopRanker.Clear ();
				if (rcv.result_cnt > 0) {
					int count = rcv.UserListData.Length;
					for (int i = 0; i < count; i ++) {
						if (rcv.UserListData [i] != null) {
							Raldavik.USER_PROFILE data = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
							Raldavik.GAME_DATA.listMusicTopRanker.Add (data);
						}
					}
					
					if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN &&
						MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.MUSICLIST) {
						MusicListRankingCellMaster.instance.SetListItem (true);
					}
				}
				else
				{
					if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN &&
					    MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.MUSICLIST) {
						MusicListRankingCellMaster.instance.SetListItem (false);
					}
				}
			}
			
			else if (rcvData is StoC_ProfileInfo) {
				// Creates or updates the cached detail for player_uid, with the introduction
				// passed through the ban-word filter. Only newly created entries go through
				// UpdateGameDataUserListRef; an update leaves the uid's position in the eviction
				// order unchanged.
				StoC_ProfileInfo rcv = (StoC_ProfileInfo)rcvData;
				
				if (Raldavik.GAME_DATA.dicUserDetailList.ContainsKey (rcv.player_uid)) {
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].user_uid = rcv.player_uid;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].nickname = rcv.nickname;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].photo = rcv.photo;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].birth = rcv.birth;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].gender = rcv.gender;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].areano = rcv.areano;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].blood_type = rcv.blood_type;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].constellation = rcv.constellation;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].popularity = rcv.popularity;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].exp = rcv.exp;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].club_id = rcv.club_id;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].photo_slot_count = rcv.photo_slot_count;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].photo2 = rcv.photo2;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].photo3 = rcv.photo3;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].photo4 = rcv.photo4;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].refresh_time = GetNextUserDetailRefreshTime ();
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].gamerank = rcv.gamerank;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].popularityrank = rcv.popularityrank;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].cash_exp = rcv.cash_exp;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].clubname = rcv.clubname;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].clubrank = rcv.club_rank;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].myclub_rank = rcv.myclub_rank;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].clubmedal = rcv.medal;
					Raldavik.GAME_DATA.dicUserDetailList [rcv.player_uid].introduction = UtilManager.instance.FilteringBanWord(rcv.introduction);
				}
				else {
					Raldavik.USER_PROFILE_DETAIL value = new Raldavik.USER_PROFILE_DETAIL ();

					value.user_uid = rcv.player_uid;					
					value.nickname = rcv.nickname;
					value.photo = rcv.photo;
					value.birth = rcv.birth;
					value.gender = rcv.gender;
					value.areano = rcv.areano;
					value.blood_type = rcv.blood_type;
					value.constellation = rcv.constellation;
					value.popularity = rcv.popularity;
					value.exp = rcv.exp;
					value.club_id = rcv.club_id;
					value.photo_slot_count = rcv.photo_slot_count;
					value.photo2 = rcv.photo2;
					value.photo3 = rcv.photo3;
					value.photo4 = rcv.photo4;
					value.introduction = UtilManager.instance.FilteringBanWord (rcv.introduction);
					value.refresh_time = GetNextUserDetailRefreshTime ();
					
					value.gamerank = rcv.gamerank;
					value.popularityrank = rcv.popularityrank;
					
					value.cash_exp = rcv.cash_exp;
					value.clubname = rcv.clubname;
					value.clubrank = rcv.club_rank;
					value.myclub_rank = rcv.myclub_rank;
					value.clubmedal = rcv.medal;
					
					Raldavik.GAME_DATA.dicUserDetailList.Add (value.user_uid, value);

					UpdateGameDataUserListRef(value.user_uid);
				}
				
				// When the profile is the player's own, the lobby-level copies in GAME_DATA are
				// refreshed too, so the status bar and home page match.
				if (Raldavik.ACCOUNT_DATA.user_uid == rcv.player_uid) {
					Raldavik.GAME_DATA.nickname = rcv.nickname;
					Raldavik.GAME_DATA.photo = rcv.photo;
					Raldavik.GAME_DATA.birth = rcv.birth;
					Raldavik.GAME_DATA.gender = rcv.gender;
					Raldavik.GAME_DATA.areano = rcv.areano;
					Raldavik.GAME_DATA.blood_type = rcv.blood_type;
					Raldavik.GAME_DATA.constellation = rcv.constellation;
					Raldavik.GAME_DATA.popularity = rcv.popularity;
					Raldavik.GAME_DATA.exp = rcv.exp;
					Raldavik.GAME_DATA.club_id = rcv.club_id;
					Raldavik.GAME_DATA.photo_slot_count = rcv.photo_slot_count;
					Raldavik.GAME_DATA.photo2 = rcv.photo2;
					Raldavik.GAME_DATA.photo3 = rcv.photo3;
					Raldavik.GAME_DATA.photo4 = rcv.photo4;

					Raldavik.GAME_DATA.gamerank = rcv.gamerank;
					Raldavik.GAME_DATA.popularityrank = rcv.popularityrank;
					
					Raldavik.GAME_DATA.cash_exp = rcv.cash_exp;
					Raldavik.GAME_DATA.clubname = rcv.clubname;
				}
				
				// Opens the profile page inside whichever of the main, club, rank or message
				// scenes is active, unless it is already showing; other scenes get no page change.
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN) {
					if (MainUIManager.instance.GetCurPageID () != MainUIManager.PageID.PROFILE) {
						MainUIManager.instance.LoadPage (MainUIManager.PageID.PROFILE);
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.CLUB) {
					if (ClubUIManager.instance.GetCurPageID () != ClubUIManager.PageID.PROFILE) {
						ClubUIManager.instance.LoadPage (ClubUIManager.PageID.PROFILE);
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.RANK) {
					if (RankUIManager.instance.GetCurPageID () != RankUIManager.PageID.PROFILE) {
						RankUIManager.instance.LoadPage (RankUIManager.PageID.PROFILE);
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE) {
					if (MessageUIManager.instance.GetCurPageID () != MessageUIManager.PageID.PROFILE) {
						MessageUIManager.instance.LoadPage (MessageUIManager.PageID.PROFILE);
					}
				}
				
				if (ProfileScript.instance != null) {
					ProfileScript.instance.SetProfileInfo (rcv.player_uid);
				}
			}
			else if (rcvData is StoC_ProfileNicknameEdit) {
				if (PopupManager.instance != null) {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [37]);
				}
				// dicVoucherList must already hold key 701001, as loaded by the inventory reply,
				// or the indexer throws. Both the dictionary count and edit_nickname_voucher drop
				// by one, but not below 0.
				int itemCount = Raldavik.GAME_DATA.dicVoucherList [701001];
				if (itemCount > 0) {
					Raldavik.GAME_DATA.dicVoucherList [701001] = itemCount - 1;
				}
				if (Raldavik.GAME_DATA.edit_nickname_voucher > 0) {
					Raldavik.GAME_DATA.edit_nickname_voucher -= 1;
				}
				if (ProfileScript.instance != null) {
					ProfileScript.instance.RefreshProfileInfo ();
				}
				if (ProfileEditScript.instance != null) {
					ProfileEditScript.instance.CallbackNicknameOK (2);
				}
				
			}
			else if (rcvData is StoC_ProfileBirthEdit) {
				// Same voucher bookkeeping as the nickname edit, using key 702001 and
				// edit_birthday_voucher, then returns the edit screen to its menu.
				if (PopupManager.instance != null) {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [39]);
				}
				int itemCount = Raldavik.GAME_DATA.dicVoucherList [702001];
				if (itemCount > 0) {
					Raldavik.GAME_DATA.dicVoucherList [702001] = itemCount - 1;
				}
				if (Raldavik.GAME_DATA.edit_birthday_voucher > 0) {
					Raldavik.GAME_DATA.edit_birthday_voucher -= 1;
				}
				if (ProfileEditScript.instance != null) {
					ProfileEditScript.instance.BackToEditMenu ();
				}
				if (ProfileScript.instance != null) {
					ProfileScript.instance.RefreshProfileInfo ();
				}
				
			}
			else if (rcvData is StoC_ProfileIntroductionEdit) {
				// Same voucher bookkeeping, using key 703001 and edit_introduce_voucher.
				if (PopupManager.instance != null) {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [40]);
				}
				int itemCount = Raldavik.GAME_DATA.dicVoucherList [703001];
				if (itemCount > 0) {
					Raldavik.GAME_DATA.dicVoucherList [703001] = itemCount - 1;
				}
				if (Raldavik.GAME_DATA.edit_introduce_voucher > 0) {
					Raldavik.GAME_DATA.edit_introduce_voucher -= 1;
				}
				if (ProfileEditScript.instance != null) {
					ProfileEditScript.instance.BackToEditMenu ();
				}
				if (ProfileScript.instance != null) {
					ProfileScript.instance.RefreshProfileInfo ();
				}
			}
			else if (rcvData is StoC_StoreItemList) {
				// item_cate from the server is 1-based and the client arrays are 0-based; for
				// example, item_cate 3 fills slot 2. A category's list and dictionary are created
				// the first time they are needed, then cleared and refilled.
				StoC_StoreItemList rcv = (StoC_StoreItemList)rcvData;
				int category = rcv.item_cate - 1; // server - 1 = client
				int count = rcv.ItemListData.Length;
				if (Raldavik.GAME_DATA.listShopItemList [category] == null)
					Raldavik.GAME_DATA.listShopItemList [category] = new List<Raldavik.SHOP_ITEM> ();
				if (Raldavik.GAME_DATA.dicShopItemList [category] == null)
					Raldavik.GAME_DATA.dicShopItemList [category] = new Dictionary<int, Raldavik.SHOP_ITEM> ();
					
				Raldavik.GAME_DATA.listShopItemList [category].Clear ();
				Raldavik.GAME_DATA.dicShopItemList [category].Clear ();
				for (int i = 0; i < count; i ++) {
					if (rcv.ItemListData [i] != null) {
						Raldavik.SHOP_ITEM item = JsonReader.Deserialize<Raldavik.SHOP_ITEM> (rcv.ItemListData [i]);
						Raldavik.GAME_DATA.listShopItemList [category].Add (item);
						// A repeated item_code in one reply makes Dictionary.Add throw, leaving
						// the category partly filled.
						Raldavik.GAME_DATA.dicShopItemList [category].Add (item.item_code, item);
					}
				}
				// ShopScript.instance is used without a null check, so this reply needs the shop
				// screen to exist.
				ShopScript.instance.SetItemList (category);
				NextShopListCallTime (category);
			}
			else if (rcvData is StoC_InventoryList) {
				// Every voucher counter is zeroed before rebuilding, so an item missing from the
				// reply reads as 0. Item codes 701001 to 706001 map to the nickname, birthday and
				// introduction edit vouchers and the low, mid and high card vouchers.
				StoC_InventoryList rcv = (StoC_InventoryList)rcvData;
				Raldavik.GAME_DATA.edit_nickname_voucher = 0;
				Raldavik.GAME_DATA.edit_birthday_voucher = 0;
				Raldavik.GAME_DATA.edit_introduce_voucher = 0;
				Raldavik.GAME_DATA.card_voucher_low = 0;
				Raldavik.GAME_DATA.card_voucher_mid = 0;
				Raldavik.GAME_DATA.card_voucher_high = 0;
				Raldavik.GAME_DATA.dicVoucherList.Clear ();
				
				int count = rcv.ItemListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ItemListData [i] != null) {
						Raldavik.VOUCHER_OBJECT data = JsonReader.Deserialize<Raldavik.VOUCHER_OBJECT> (rcv.ItemListData [i]);
						// A repeated item_code in one reply makes Dictionary.Add throw.
						Raldavik.GAME_DATA.dicVoucherList.Add (data.item_code, data.item_count);
						switch (data.item_code) {
						case 701001:
							Raldavik.GAME_DATA.edit_nickname_voucher = data.item_count;
							break;
						case 702001:
							Raldavik.GAME_DATA.edit_birthday_voucher = data.item_count;
							break;
						case 703001:
							Raldavik.GAME_DATA.edit_introduce_voucher = data.item_count;
							break;
						case 704001:
							Raldavik.GAME_DATA.card_voucher_low = data.item_count;
							break;
						case 705001:
							Raldavik.GAME_DATA.card_voucher_mid = data.item_count;
							break;
						case 706001:
							Raldavik.GAME_DATA.card_voucher_high = data.item_count;
							break;
						}
					}
				}
				Debug.Log (string.Format ("card low={0} card mid={1} card high={2}", Raldavik.GAME_DATA.card_voucher_low, Raldavik.GAME_DATA.card_voucher_mid, Raldavik.GAME_DATA.card_voucher_high));
				
				if (ProfileEditScript.instance != null) {
					ProfileEditScript.instance.UpdateVoucherInfo ();
				}
				// The card shop list redraws only when the main scene shows the shop on the card
				// category and that category's list is loaded, so the voucher counts shown there
				// update.
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN &&
					MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.SHOP &&
					ShopScript.instance.GetCurCategory () == (int)ShopUIManager.PageID.SHOP_CARD && Raldavik.GAME_DATA.listShopItemList [(int)ShopUIManager.PageID.SHOP_CARD] != null) {
					ShopScript.instance.SetItemList ((int)ShopUIManager.PageID.SHOP_CARD);
				}
			}
			else if (rcvData is StoC_CardList) {
				// Rebuilds the owned cards. The main card is inserted at index 0 and others are
				// appended in reply order. Example: A (not main), B (main), C gives
				// listMyCardIndex B, A, C.
				StoC_CardList rcv = (StoC_CardList)rcvData;
				Raldavik.GAME_DATA.listMyCardIndex.Clear ();
				Raldavik.GAME_DATA.dicSpiritCardlist.Clear ();

				int count = rcv.CardListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.CardListData [i] != null) {
						Raldavik.SPIRIT_CARD spirit = JsonReader.Deserialize<Raldavik.SPIRIT_CARD> (rcv.CardListData [i]);
						Raldavik.GAME_DATA.dicSpiritCardlist.Add (spirit.card_idx, spirit);
						if (spirit.main_card == 1) {
							Raldavik.GAME_DATA.main_card_id = spirit.card_idx;
							Raldavik.GAME_DATA.listMyCardIndex.Insert (0, spirit.card_idx);
						} else {
							Raldavik.GAME_DATA.listMyCardIndex.Add (spirit.card_idx);
						}
					}
				}
				
				Debug.Log (string.Format ("//card// size = {0}", Raldavik.GAME_DATA.listMyCardIndex.Count));
				SpiritCellListMaster.instance.CallBack ();
			}
			else if (rcvData is StoC_CardDelete) {
				// Only the point total comes from the reply; the card list screen does the local
				// removal through RemoveCallBack.
				StoC_CardDelete rcv = (StoC_CardDelete)rcvData;
				Raldavik.GAME_DATA.point = rcv.point;
				
				long deleteCardIdx = rcv.card_idx;
				Debug.Log ("//삭제룸// 카드 삭제 콜백 받음.");
				
				SpiritCellListMaster.instance.RemoveCallBack ();
				
				StatusBarScript.instance.UpdateStatusInfo ();
			}
			else if (rcvData is StoC_CardMain) {
				StoC_CardMain rcv = (StoC_CardMain)rcvData;
				
				// Needs a non-empty first card string. The reply's CardDataExp overrides the exp
				// inside the card JSON before the card replaces or joins the cache.
				if (rcv.CardData != null && !string.IsNullOrEmpty (rcv.CardData [0])) {
					Raldavik.SPIRIT_CARD spirit = JsonReader.Deserialize<Raldavik.SPIRIT_CARD> (rcv.CardData [0]);
					Raldavik.GAME_DATA.main_card_id = spirit.card_idx;
					spirit.exp = rcv.CardDataExp;
					if (Raldavik.GAME_DATA.dicSpiritCardlist.ContainsKey (spirit.card_idx)) {
						Raldavik.GAME_DATA.dicSpiritCardlist [spirit.card_idx] = spirit;
					}
					else {
						Raldavik.GAME_DATA.dicSpiritCardlist.Add (spirit.card_idx, spirit);
					}
					
					Debug.Log ("" + Raldavik.GAME_DATA.main_card_id);
					
					SpiritCellListMaster.instance.CallBack_PutOn ();
				}
			}
			else if (rcvData is StoC_BuySongList) {
				// Rebuilds the purchased song list and writes each purchase id into the matching
				// dicMusicList entry; purchases of songs not in dicMusicList are kept only in
				// listBuySong.
				StoC_BuySongList rcv = (StoC_BuySongList)rcvData;
				int songCount = rcv.BuySongListData.Length;
				Raldavik.GAME_DATA.listBuySong.Clear ();
				for (int i = 0; i < songCount; i ++) {
					if (rcv.BuySongListData [i] != null) {
						Raldavik.BUY_SONG obj = new Raldavik.BUY_SONG ();
						obj = JsonReader.Deserialize<Raldavik.BUY_SONG> (rcv.BuySongListData [i]);
						Raldavik.GAME_DATA.listBuySong.Add (obj);
						if (Raldavik.GAME_DATA.dicMusicList.ContainsKey (obj.song_idx)) {
							Raldavik.GAME_DATA.dicMusicList [obj.song_idx].buyID = obj.song_buyid;
						}
					}
				}
			}
			else if (rcvData is StoC_SongBuy) {
				StoC_SongBuy rcv = (StoC_SongBuy)rcvData;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				// The bought-song list is requested again so buyID values reflect the new
				// purchase.
				GetBuySongList ();
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) { // NOT guest
					// The analytics lookup uses buying_song_id from GetSongBuy; that id must be a
					// key of dicMusicList when analytics is on, or the indexer throws.
					string itemId = Raldavik.GAME_DATA.dicMusicList [buying_song_id].MusicName;
					double itemPrice = (double)Raldavik.GAME_DATA.dicMusicList [buying_song_id].Cost;
					TDGAItem.OnPurchase (itemId, 1, itemPrice);
				}
				SongBuyPopupMaster.instance.CallBack ();
				SetLogSongBuy (buying_song_id);
				buying_song_id = 0;
			}
			else if (rcvData is StoC_SongVoucherCheck) {
				StoC_SongVoucherCheck rcv = (StoC_SongVoucherCheck)rcvData;
				Raldavik.GAME_DATA.song_voucher_utc = rcv.song_voucher_utc;
				if (Raldavik.GAME_DATA.song_voucher_utc != 0) {
					UtilManager.instance.SetSongVoucherExpireTime (Raldavik.GAME_DATA.song_voucher_utc);
				}
			}
			//연주 시작
			else if (rcvData is StoC_GameStart) {
				// Stores the play session key and the currencies spent to start. The reply's card
				// is marked as the main card and cached with its separately sent exp.
				StoC_GameStart rcv = (StoC_GameStart)rcvData;
				
				Raldavik.PLAY_DATA.enter_key = rcv.enter_key; 
				Raldavik.GAME_DATA.notesymbols = rcv.notesymbols; 
				Raldavik.GAME_DATA.notesymbols_utc = rcv.notesymbols_utc; 
				Raldavik.GAME_DATA.point = rcv.point; 
				Raldavik.GAME_DATA.diamond = rcv.diamond; 
				Raldavik.GAME_DATA.medal = rcv.medal; 
				Raldavik.GAME_DATA.exp = rcv.exp; 
				Raldavik.GAME_DATA.utc_date = rcv.utc_date;

				Raldavik.PLAY_DATA.HpKeeper = rcv.HpKeeper;
				Raldavik.PLAY_DATA.ComboGuardGage = rcv.GuardGage;
				Raldavik.PLAY_DATA.ComboGuardCount = rcv.ComboGuard;
				Raldavik.PLAY_DATA.FeverGage = rcv.FeverGage;
				if (!string.IsNullOrEmpty (rcv.CardData)) {
					Raldavik.SPIRIT_CARD card = JsonReader.Deserialize<Raldavik.SPIRIT_CARD> (rcv.CardData);
					card.main_card = 1;
					card.exp = rcv.CardDataExp;
					if (Raldavik.GAME_DATA.dicSpiritCardlist.ContainsKey (card.card_idx)) {
						Raldavik.GAME_DATA.dicSpiritCardlist [card.card_idx] = card;
					} else {
						Raldavik.GAME_DATA.dicSpiritCardlist.Add (card.card_idx, card);
					}
				}
				// The server time from this reply becomes the client clock before the note
				// recharge time is computed from it.
				UtilManager.instance.SetClientTimeUTC (Raldavik.GAME_DATA.utc_date);
				if (Raldavik.GAME_DATA.notesymbols < 5 && 
					Raldavik.GAME_DATA.notesymbols_utc != 0 && 
					Raldavik.GAME_DATA.utc_date != 0) {
					UtilManager.instance.SetNextNoteIncreaseTime (Raldavik.GAME_DATA.utc_date, Raldavik.GAME_DATA.notesymbols_utc);
				}
				
				// Log : Send Information at play start
				SetLogGamePlayStart ();
				// The in-play item log is sent only when items were chosen for this play.
				if (Raldavik.PLAY_DATA.use_item_info.Count > 0) {
					SetLogGameItemBuy ();
				}
				
				// TalkingData로 로그 전송
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) { // NOT guest
					Dictionary<string, object> data = new Dictionary<string, object>();
					data.Add("UserID", Raldavik.ACCOUNT_DATA.GetSnsId());
					data.Add("MusicID", Raldavik.PLAY_DATA.song_idx.ToString());
					// Analytics reads the current song's name, artist, cost and free flag from
					// dicMusicList; PLAY_DATA.song_idx must be a key there when analytics is on.
					data.Add("MusicName", Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx].MusicName);
					data.Add("ArtistName", Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx].Artist);
					data.Add("MusicPrice", Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx].Cost);
					data.Add("TodayFree", (Raldavik.GAME_DATA.dicMusicList[Raldavik.PLAY_DATA.song_idx].Today == 1) ? "TRUE" : "FALSE");
					
					TalkingDataGA.OnEvent("MusicPlay", data);
				}
				
				
				Debug.Log (" 실제로 플레이를 시작하랍니다.! ");
				
				// Hands control back to the loading script on the object named Main Camera, which
				// must exist in the active scene.
				CsLoadingMusicData loadingMusicData = GameObject.Find ("Main Camera").GetComponent<CsLoadingMusicData> ();
				loadingMusicData.GameStartConfirm ();
			}
			//연주끝 - 결과값
			else if (rcvData is StoC_GameResult) {
				// The get_* fields are what this play earned, while point, diamond, medal, exp and
				// heart are the new totals; the result screen is reached through the loading
				// script.
				StoC_GameResult rcv = (StoC_GameResult)rcvData;
				
				Raldavik.PLAY_DATA.get_point = rcv.get_point; 
				Raldavik.PLAY_DATA.get_exp = rcv.get_exp; 
				Debug.Log (("--> GET EXP : " + Raldavik.PLAY_DATA.get_exp + " <--"));
				Raldavik.PLAY_DATA.get_medal = rcv.get_medal; 
				Raldavik.PLAY_DATA.get_heart = rcv.get_heart; 
				Raldavik.PLAY_DATA.get_score = rcv.get_score; 
				Raldavik.GAME_DATA.point = rcv.point; 
				Raldavik.GAME_DATA.diamond = rcv.diamond; 
				Raldavik.GAME_DATA.medal = rcv.medal; 
				Raldavik.GAME_DATA.exp = rcv.exp;
				Raldavik.GAME_DATA.heart = rcv.heart;

				// Log : Send Information at play end
				SetLogGamePlayEnd ();
				
				CsLoadingMusicData loadingMusicData = GameObject.Find ("Main Camera").GetComponent<CsLoadingMusicData> ();
				loadingMusicData.GoToResultConfirm ();
				
				
			}
			//마이 랭크
			else if (rcvData is StoC_MyPlayRank) {
				// Updates rank and score for songs already known locally; unknown songs are
				// ignored. Nothing is cleared first, so songs absent from the reply keep their
				// previous values.
				StoC_MyPlayRank rcv = (StoC_MyPlayRank)rcvData;
				
				int count = rcv.RankListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.RankListData [i] != null) {
						Raldavik.PLAYRANK_DATA item = JsonReader.Deserialize<Raldavik.PLAYRANK_DATA> (rcv.RankListData [i]);
						if (Raldavik.GAME_DATA.dicMusicList.ContainsKey (item.song_idx)) {
							Raldavik.GAME_DATA.dicMusicList [item.song_idx].myPlayRank = item.song_rank;
							Raldavik.GAME_DATA.dicMusicList [item.song_idx].myScore = item.song_score;
						}
					}
				}
				
			}
			else if (rcvData is StoC_StoreNotesymbolsBuy) {
				StoC_StoreNotesymbolsBuy rcv = (StoC_StoreNotesymbolsBuy)rcvData;
				
				Raldavik.GAME_DATA.notesymbols = rcv.notesymbols;
				Raldavik.GAME_DATA.notesymbols_utc = rcv.notesymbols_utc;
				Raldavik.GAME_DATA.utc_date = rcv.utc_date;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				
				// Unlike the lobby path, the note recharge time is set here without checking the
				// held count or the timestamps.
				UtilManager.instance.SetClientTimeUTC (Raldavik.GAME_DATA.utc_date);
				UtilManager.instance.SetNextNoteIncreaseTime (Raldavik.GAME_DATA.utc_date, Raldavik.GAME_DATA.notesymbols_utc);
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					// Analytics looks the item up in client shop category 3, so that category must
					// be loaded and contain item_code when analytics is on. Only items with
					// money_type 2 are reported.
					string itemId = Raldavik.GAME_DATA.dicShopItemList [3] [rcv.item_code].item_name;
					int itemCount = Raldavik.GAME_DATA.dicShopItemList [3] [rcv.item_code].display_item_count;
					double itemPrice = (double)Raldavik.GAME_DATA.dicShopItemList [3] [rcv.item_code].item_price;
					if(Raldavik.GAME_DATA.dicShopItemList[3][rcv.item_code].money_type == 2) { // 다이아 소모
						TDGAItem.OnPurchase (itemId, itemCount, itemPrice);
					}
				}
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [10]);
				
				SetLogItemNotesymolsBuy (rcv.item_code);
				
			}
			//포인트 구매 

			else if (rcvData is StoC_StorePointBuy) {
				StoC_StorePointBuy rcv = (StoC_StorePointBuy)rcvData;

				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					// Same analytics pattern as the note purchase, using client shop category 1.
					string itemId = Raldavik.GAME_DATA.dicShopItemList [1] [rcv.item_code].item_name;
					int itemCount = Raldavik.GAME_DATA.dicShopItemList [1] [rcv.item_code].display_item_count;
					double itemPrice = (double)Raldavik.GAME_DATA.dicShopItemList [1] [rcv.item_code].item_price;
					if(Raldavik.GAME_DATA.dicShopItemList[1][rcv.item_code].money_type == 2) { // 다이아 소모
						TDGAItem.OnPurchase (itemId, itemCount, itemPrice);
					}
				}
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [10]);
				
				SetLogItemPointBuy (rcv.item_code);
				
			}
			//카드 구매

			else if (rcvData is StoC_StoreCardBuy) {
				StoC_StoreCardBuy rcv = (StoC_StoreCardBuy)rcvData;
				
				// The diamond count is captured before it is overwritten. Analytics reports the
				// purchase only when diamonds actually decreased, and the log receives the earlier
				// count.
				int beforeDiamond = Raldavik.GAME_DATA.diamond;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				
				// The bought card is built field by field from the reply, and its card_id is
				// appended to the owned index list.
				Raldavik.SPIRIT_CARD card = new Raldavik.SPIRIT_CARD ();
				card.card_id = rcv.card_id;
				card.grade = rcv.grade;
				card.star = rcv.star;
				card.exp = rcv.exp;
				card.skill1 = rcv.skill1;
				card.skill1_point = rcv.skill1_point;
				card.skill2 = rcv.skill2;
				card.skill2_point = rcv.skill2_point;
				card.skill3 = rcv.skill3;
				card.skill3_point = rcv.skill3_point;
				Raldavik.GAME_DATA.listMyCardIndex.Add (card.card_id);
				
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					string itemId = Raldavik.GAME_DATA.dicShopItemList [2] [rcv.item_code].item_name;
					int itemCount = Raldavik.GAME_DATA.dicShopItemList [2] [rcv.item_code].display_item_count;
					double itemPrice = (double)Raldavik.GAME_DATA.dicShopItemList [2] [rcv.item_code].item_price;
					if(Raldavik.GAME_DATA.dicShopItemList[2][rcv.item_code].money_type == 2) { // 다이아 소모
						if(beforeDiamond > Raldavik.GAME_DATA.diamond) {
							TDGAItem.OnPurchase (itemId, itemCount, itemPrice);
						}
					}
				}
				
				// Refreshing inventory category 2 updates the voucher counters, and that reply
				// also redraws the card shop when it is showing.
				GetInventoryList (2);
				
				// The card reveal object is activated before its data is set.
				SpiritOpenMaster.instance.ThisObject.SetActive(true);
				SpiritOpenMaster.instance.SetCardData(card, rcv.item_code);
				
				SetLogCharacterBuy (rcv.item_code, card, beforeDiamond);
				
			}
			//바우쳐 구매

			else if (rcvData is StoC_StoreVoucherBuy) {
				StoC_StoreVoucherBuy rcv = (StoC_StoreVoucherBuy)rcvData;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				
				// A zero song_voucher_utc leaves the existing expiry timer as it is.
				Raldavik.GAME_DATA.song_voucher_utc = rcv.song_voucher_utc;
				if (Raldavik.GAME_DATA.song_voucher_utc != 0) {
					UtilManager.instance.SetSongVoucherExpireTime (Raldavik.GAME_DATA.song_voucher_utc);
				}
				
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				
				if (MusicListScript.instance != null) {
					MusicListScript.instance.UpdateAllMusicDisplayObject();
				}
				
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					// Same analytics pattern, using client shop category 6.
					string itemId = Raldavik.GAME_DATA.dicShopItemList [6] [rcv.item_code].item_name;
					int itemCount = Raldavik.GAME_DATA.dicShopItemList [6] [rcv.item_code].display_item_count;
					double itemPrice = (double)Raldavik.GAME_DATA.dicShopItemList [6] [rcv.item_code].item_price;
					if (Raldavik.GAME_DATA.dicShopItemList [6] [rcv.item_code].money_type == 2) { // 다이아 소모
						TDGAItem.OnPurchase (itemId, itemCount, itemPrice);
					}
				}
				
				SetLogItemEtcBuy (rcv.item_code);
				
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [10]);

			}
			//캐쉬(다이아) 구매

			else if (rcvData is StoC_StoreDiamondBuy) {
				// Records the order and chooses the purchase callback URL from guest_login: 2 uses
				// order_uc, 3 uses order_kugou, and any other value uses order. is_cancel is
				// cleared for this new order.
				StoC_StoreDiamondBuy rcv = (StoC_StoreDiamondBuy)rcvData;
				Raldavik.IAP_DATA.order_id = rcv.order_id;
				Raldavik.IAP_DATA.order_itemcode = rcv.item_code;
				
				if(Raldavik.SYSTEM_CONFIG.guest_login == 2) {
					Raldavik.IAP_DATA.callback_url = Raldavik.SERVER_URL.order_uc;
				} else if(Raldavik.SYSTEM_CONFIG.guest_login == 3) {
					Raldavik.IAP_DATA.callback_url = Raldavik.SERVER_URL.order_kugou;
				} else {
					Raldavik.IAP_DATA.callback_url = Raldavik.SERVER_URL.order;
				}
				Raldavik.IAP_DATA.is_cancel = false;
				
				// 다이아 구매요청 전송
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) { // NOT guest
					string orderid = Raldavik.IAP_DATA.order_id.ToString ();
					// The analytics charge request reads item name, count and price from client
					// shop category 0, which must be loaded and contain the ordered item when
					// analytics is on.
					string iapid = string.Format ("{0}{1}", Raldavik.GAME_DATA.dicShopItemList [0] [Raldavik.IAP_DATA.order_itemcode].item_name, Raldavik.GAME_DATA.dicShopItemList [0] [Raldavik.IAP_DATA.order_itemcode].item_count);
					double itemPrice = (double)Raldavik.GAME_DATA.dicShopItemList [0] [Raldavik.IAP_DATA.order_itemcode].item_price;
					double count = (double)Raldavik.GAME_DATA.dicShopItemList [0] [Raldavik.IAP_DATA.order_itemcode].display_item_count;
					TDGAVirtualCurrency.OnChargeRequest (orderid, iapid, itemPrice, "CNY", count, string.Empty);
				}
				
				
				// The native purchase is started only after the server has issued the order id.
				NativeManager.instance.SnowFishBuy (2);
				
			}
			else if (rcvData is StoC_StoreDiamondBuyFail) {
				StoC_StoreDiamondBuyFail rcv = (StoC_StoreDiamondBuyFail)rcvData;

				// The failure popup is skipped when is_cancel is set; the flag is then cleared and
				// the nonstop block lifted.
				if (!Raldavik.IAP_DATA.is_cancel) {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [11]);
				}
				Raldavik.IAP_DATA.is_cancel = false;
				isNonstopBlock = false;

			}
			else if (rcvData is StoC_StoreDiamondBuyCheck) {
				StoC_StoreDiamondBuyCheck rcv = (StoC_StoreDiamondBuyCheck)rcvData;

				
				// Pending orders are re-polled through RetryOrderCheck, every 2 seconds when
				// guest_login is 2 and every second otherwise. Each retry adds one to
				// ordering_count, so after 10 retries the next pending reply gives up and sends
				// the check-fail request. A status other than 0 or 1 changes nothing.
				if (rcv.status == 0) { // 결제 진행 중
					if (ordering_count < 10) {
						isNonstopBlock = true;
						Raldavik.IAP_DATA.order_itemcode = rcv.item_code;
						if (Raldavik.SYSTEM_CONFIG.guest_login == 2) {
							Invoke ("RetryOrderCheck", 2);
						} else {
							Invoke ("RetryOrderCheck", 1);
						}
					} else {
						isNonstopBlock = false;
						ordering_count = 0;
						Raldavik.IAP_DATA.order_itemcode = 0;
						GetStoreDiamondBuyCheckFail (rcv.item_code);
					}
				} else if (rcv.status == 1) { // 결제 성공
					// Success applies the new totals, resets polling state and shows message 10.
					// It also sets first_payment_check to 0 and logs the in-app purchase.
					isNonstopBlock = false;
					Raldavik.GAME_DATA.point = rcv.point;
					Raldavik.GAME_DATA.diamond = rcv.diamond;
					Raldavik.GAME_DATA.cash_exp = rcv.cash_exp;
					
					// 진행중 팝업 닫기
					if (StatusBarScript.instance != null) {
						StatusBarScript.instance.UpdateStatusInfo ();
					}
					
					ordering_count = 0;
					Raldavik.IAP_DATA.order_itemcode = 0;
					// 결제 성공 팝업은 무조건 제공
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [10]);
					
					// 첫 결제 완료 플래그 수정
					Raldavik.GAME_DATA.first_payment_check = 0;
					
					// Log : Send Information of succeccful account in-app payment
					SetLogIAP (rcv.item_code);

					if (SubMenuScript.instance != null) {
						SubMenuScript.instance.UpdateSubtitle ();
					}
					
					// TalkingData 로그 전송
					if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
						TDGAVirtualCurrency.OnChargeSuccess (Raldavik.IAP_DATA.order_id.ToString ());
					}
					
				}
			} else if (rcvData is StoC_StoreDiamondBuyCheckFail) {
				StoC_StoreDiamondBuyCheckFail rcv = (StoC_StoreDiamondBuyCheckFail)rcvData;
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [12]);
			}
			else if (rcvData is StoC_StoreDiamondSupply) {
				// Applies a completed diamond supply the same way as a successful purchase check,
				// including popup, first-payment flag, log and unblocking.
				StoC_StoreDiamondSupply rcv = (StoC_StoreDiamondSupply)rcvData;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.cash_exp = rcv.cash_exp;
				// 진행중 팝업 닫기
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				
				ordering_count = 0;
				Raldavik.IAP_DATA.order_itemcode = 0;
				// 결제 성공 팝업은 무조건 제공
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [10]);
				
				// 첫 결제 완료 플래그 수정
				Raldavik.GAME_DATA.first_payment_check = 0;
				
				// Log : Send Information of succeccful account in-app payment
				SetLogIAP (rcv.item_code);
				isNonstopBlock = false;
				if (SubMenuScript.instance != null) {
					SubMenuScript.instance.UpdateSubtitle ();
				}
				
				// TalkingData 로그 전송
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					TDGAVirtualCurrency.OnChargeSuccess (Raldavik.IAP_DATA.order_id.ToString ());
				}
			}

			else if (rcvData is StoC_ChannelInfo360) {
				StoC_ChannelInfo360 rcv = (StoC_ChannelInfo360)rcvData;
				
				// Stores the channel tokens and channel details in IAP_DATA, then calls
				// SnowFishBuy with 3 and then 2, in that order.
				Raldavik.IAP_DATA.access_token = rcv.access_token;
				Raldavik.IAP_DATA.expires_in = rcv.expires_in;
				Raldavik.IAP_DATA.refresh_token = rcv.refresh_token;
				Raldavik.IAP_DATA.channel_id = rcv.channel_id;
				Raldavik.IAP_DATA.channel_name = rcv.channel_name;
				Raldavik.IAP_DATA.channel_avatar = rcv.channel_avatar;
				NativeManager.instance.SnowFishBuy (3);
				NativeManager.instance.SnowFishBuy (2);
			}
			//사진 저장

			else if (rcvData is StoC_ProfilePhotoEdit) {
				PhotoManager.instance.UploadCheckComplete ();
			}
			//사진 슬롯 구매

			else if (rcvData is StoC_ProfilePhotoSlotBuy) {
				StoC_ProfilePhotoSlotBuy rcv = (StoC_ProfilePhotoSlotBuy)rcvData;
				// GAME_DATA takes the server's slot count, while the cached own detail entry, if
				// present, is increased by one.
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.photo_slot_count = rcv.photo_slot_count;
				
				if (Raldavik.GAME_DATA.dicUserDetailList.ContainsKey (Raldavik.ACCOUNT_DATA.user_uid)) {
					Raldavik.GAME_DATA.dicUserDetailList [Raldavik.ACCOUNT_DATA.user_uid].photo_slot_count += 1;
				}				
				if (ProfileScript.instance != null) {
					ProfileScript.instance.RefreshProfileInfo ();
				}
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [10]);
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				
				SetLogPhotoSlotBuy (Raldavik.GAME_DATA.photo_slot_count);
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					TDGAItem.OnPurchase ("Photo Slot", 1, 10);  
				}
			}
			// 하트 보내기

			else if (rcvData is StoC_ProfileHeartSend) {
				StoC_ProfileHeartSend rcv = (StoC_ProfileHeartSend)rcvData;
				// The daily heart recharge timer is set only when its timestamp is non-zero and
				// differs from the reply's server time, which is applied to the client clock
				// first.
				Raldavik.GAME_DATA.dailyHeart = rcv.dailyheart;
				Raldavik.GAME_DATA.heart = rcv.heart;
				Raldavik.GAME_DATA.dailyheart_utc = rcv.dailyheart_recharge_utc;
				Raldavik.GAME_DATA.utc_date = rcv.utc_date;
				UtilManager.instance.SetClientTimeUTC (Raldavik.GAME_DATA.utc_date);
				if (Raldavik.GAME_DATA.dailyheart_utc != 0 &&
					Raldavik.GAME_DATA.dailyheart_utc != Raldavik.GAME_DATA.utc_date) {
					UtilManager.instance.SetNextDailyHeartChargeTime (Raldavik.GAME_DATA.dailyheart_utc);
				}
				
				StatusBarScript.instance.UpdateStatusInfo ();
				
				// Refreshes the profile page in whichever scene shows it; ProfileScript.instance
				// must exist when the profile page is current. In the rank scene, the friend,
				// in-club or total second tab that is showing is requested again so the ranking
				// reflects the sent heart.
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN) {
					if (MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.PROFILE)
						ProfileScript.instance.RefreshProfileInfo ();
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.CLUB) {
					if (ClubUIManager.instance.GetCurPageID () == ClubUIManager.PageID.PROFILE)
						ProfileScript.instance.RefreshProfileInfo ();
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.RANK) {
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.PROFILE)
						ProfileScript.instance.RefreshProfileInfo ();
					
					// 하트 보내기 하고나서 서버 통신으로 리랭킹
					if (RankUIManager.instance.pageID == RankUIManager.PageID.FRIEND_2)
						RankHome.instance.TabChange_FRIEND_2 ();
					else if (RankUIManager.instance.pageID == RankUIManager.PageID.INCLUB_2)
						RankHome.instance.TabChange_INCLUB_2 ();
					else if (RankUIManager.instance.pageID == RankUIManager.PageID.TOTAL_2)
						RankHome.instance.TabChange_TOTAL_2 ();
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE) {
					if (MessageUIManager.instance.GetCurPageID () == MessageUIManager.PageID.PROFILE)
						ProfileScript.instance.RefreshProfileInfo ();
				}
				
				if (heart_count > 0 && !string.IsNullOrEmpty (heart_receiver)) {
					SetLogHeartSend (heart_count, heart_receiver);
				}
				heart_count = 0;
				heart_receiver = string.Empty;
			}
			// 클럽

			else if (rcvData is StoC_ClubCreate) {
				// The new club becomes both the player's club and FLAG.club_home_id; the create
				// screen found by the name ClubCreat is then told of the success.
				StoC_ClubCreate rcv = (StoC_ClubCreate)rcvData;
				Raldavik.GAME_DATA.club_id = rcv.club_id;

				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					TDGAItem.OnPurchase ("Club Create", 1, 100);
				}

				Raldavik.FLAG.club_home_id = rcv.club_id;

				var cCtrl = GameObject.Find("ClubCreat").transform.GetComponent<CreatController>();
				cCtrl.FeedbackToClubCreatOK();
			}
			
			else if (rcvData is StoC_ClubSearch) {
				// Updates the player's current and pending club ids from the reply and passes the
				// found club to the club UI.
				StoC_ClubSearch rcv = (StoC_ClubSearch)rcvData;
				Raldavik.GAME_DATA.club_id = rcv.user_club_id;
				Raldavik.GAME_DATA.joining_club_id = rcv.waiting_club_id;
				Raldavik.CLUB_PROFILE item = new Raldavik.CLUB_PROFILE();
				item.club_id			= rcv.club_id;
				item.clubname			= rcv.clubname;
				item.club_photo			= rcv.club_photo;
				item.medal				= rcv.medal;
				item.club_join_type		= rcv.club_join_type;
				item.member_count		= rcv.member_count;
				
				ClubUIManager.instance.Button_ClubSearch_Callback(item);
			}
			
			else if (rcvData is StoC_ClubInfo) {
				// Stores the player's own club summary with the introduction filtered. new_member
				// is a comma-separated uid string parsed with long.Parse, so a non-numeric piece
				// throws.
				StoC_ClubInfo rcv = (StoC_ClubInfo)rcvData;

				Raldavik.GAME_DATA.clubname 		= rcv.clubname;
				Raldavik.GAME_DATA.club_photo 		= rcv.club_photo;
				Raldavik.GAME_DATA.club_intro 		= UtilManager.instance.FilteringBanWord(rcv.introduction);
				Raldavik.GAME_DATA.club_member_count = rcv.member_count;
				Raldavik.GAME_DATA.club_master_uid	= rcv.master_user_uid;
				Raldavik.GAME_DATA.club_join_type 	= rcv.club_join_type;
				Raldavik.GAME_DATA.club_new_notice	= rcv.new_notice;
				Raldavik.GAME_DATA.club_new_board 	= rcv.new_board;
				Raldavik.GAME_DATA.club_medal		= rcv.medal;
				Raldavik.GAME_DATA.club_rank		= rcv.club_rank;
				Raldavik.GAME_DATA.club_myrank		= rcv.myclub_rank;
				
				Raldavik.GAME_DATA.club_new_member_uid.Clear();
				if(!string.IsNullOrEmpty(rcv.new_member)) {
					string[] new_uids = rcv.new_member.Split(',');
					for(int i=0; i<new_uids.Length; i++) {
						Raldavik.GAME_DATA.club_new_member_uid.Add(long.Parse(new_uids[i]));
					}
				}
				// 메인화면에서 클럽정보 갱신
				if( SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN &&
				   MainUIManager.instance != null && 
				   MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.HOME && 
				   HomeScript.instance != null ) {
					HomeScript.instance.SetClubInfo ();
				}
			}
			else if (rcvData is StoC_ClubHome) {
				// Builds a detail object for the viewed club. user_club_id updates the player's
				// own club, and myclub_rank is kept only when the viewed club is the player's own;
				// otherwise it is 0.
				StoC_ClubHome rcv = (StoC_ClubHome)rcvData;

				Raldavik.CLUB_PROFILE_DETAIL new_obj = new Raldavik.CLUB_PROFILE_DETAIL();
				Raldavik.GAME_DATA.club_id = rcv.user_club_id;
				
				bool isMyClub = false;
				if (Raldavik.GAME_DATA.club_id == rcv.club_id)
					isMyClub = true;
				
				new_obj.club_id 			= rcv.club_id;
				new_obj.clubname			= rcv.clubname;
				new_obj.introduction		= UtilManager.instance.FilteringBanWord(rcv.introduction);
				new_obj.member_count 		= rcv.member_count;
				new_obj.club_join_type 		= rcv.club_join_type;
				new_obj.new_notice 			= rcv.new_notice;
				new_obj.new_board 			= rcv.new_board;
				new_obj.medal				= rcv.medal;
				new_obj.club_rank			= rcv.club_rank;
				new_obj.club_photo			= rcv.club_photo;
				if (isMyClub) {
					new_obj.myclub_rank = rcv.myclub_rank;
				}
				else {
					new_obj.myclub_rank = 0;
				}
				
				// Users are indexed by uid, keeping the first copy of a repeated uid. The master,
				// new members and 1st/2nd holders are resolved from this map.
				Dictionary<long, Raldavik.USER_PROFILE> dicUsers = new Dictionary<long, Raldavik.USER_PROFILE>();
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE data = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						if (!dicUsers.ContainsKey(data.user_uid)) {
							dicUsers.Add(data.user_uid, data);
						}
					}
				}
				
				// Set other data
				if (dicUsers.ContainsKey(rcv.master_user_uid)) {
					new_obj.master_user = dicUsers[rcv.master_user_uid];
				}
				
				if(!string.IsNullOrEmpty(rcv.new_member)) {
					string[] new_uids = rcv.new_member.Split(',');
					// The new_member array has one slot per listed uid; uids missing from the user
					// list leave their slot null.
					new_obj.new_member = new Raldavik.USER_PROFILE[new_uids.Length];
					
					for(int i=0; i<new_uids.Length; i++) {
						long new_uid = long.Parse(new_uids[i]);
						if (dicUsers.ContainsKey(new_uid)) {
							new_obj.new_member[i] = dicUsers[new_uid];
						}
					}
				}
				
				if (dicUsers.ContainsKey(rcv.game_1st)) {
					new_obj.game_1st_user = dicUsers[rcv.game_1st];
				}
				if (dicUsers.ContainsKey(rcv.medal_1st)) {
					new_obj.medal_1st_user = dicUsers[rcv.medal_1st];
				}
				if (dicUsers.ContainsKey(rcv.popularity_1st)) {
					new_obj.popularity_1st_user = dicUsers[rcv.popularity_1st];
				}
				if (dicUsers.ContainsKey(rcv.popularity_2nd)) {
					new_obj.popularity_2nd_user = dicUsers[rcv.popularity_2nd];
				}
				
				// Both branches store the object and move the club to the newest position in the
				// eviction list, which may trim older clubs.
				if (Raldavik.GAME_DATA.dicClubDetailList.ContainsKey(new_obj.club_id)) {
					Raldavik.GAME_DATA.dicClubDetailList[new_obj.club_id] = new_obj;
					UpdateGameDataClubListRef(new_obj.club_id);
				}
				else {
					Raldavik.GAME_DATA.dicClubDetailList.Add(new_obj.club_id, new_obj);
					UpdateGameDataClubListRef(new_obj.club_id);
				}
				SideMenuManager.instance.CallbackClubHomeData(rcv.club_id,rcv.gm_club_type);
			}
			
			else if (rcvData is StoC_ClubGmClubList) {
				// Rebuilds the GM club list and notifies the object named ClubJoin with false; the
				// plain club list reply below notifies it with true.
				StoC_ClubGmClubList rcv = (StoC_ClubGmClubList)rcvData;
				Raldavik.GAME_DATA.club_id = rcv.user_club_id;
				Raldavik.GAME_DATA.listGmClubList.Clear ();
				int count = rcv.ClubListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ClubListData [i] != null) {
						Raldavik.CLUB_PROFILE temp = JsonReader.Deserialize<Raldavik.CLUB_PROFILE> (rcv.ClubListData [i]);
						Raldavik.GAME_DATA.listGmClubList.Add (temp);
					}
				}
				Club_JoinCreat joinCreatCont = GameObject.Find("ClubJoin").transform.GetComponent<Club_JoinCreat>();
				joinCreatCont.GetClubListFeedback(false);
			}
			
			else if (rcvData is StoC_ClubList) {
				StoC_ClubList rcv = (StoC_ClubList)rcvData;
				Raldavik.GAME_DATA.joining_club_id = rcv.waiting_club_id;
				long totalcount = rcv.totalcount;
				Raldavik.GAME_DATA.club_id = rcv.user_club_id;
				Raldavik.GAME_DATA.listClubList.Clear ();
				int count = rcv.ClubListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ClubListData [i] != null) {
						Raldavik.CLUB_PROFILE temp = JsonReader.Deserialize<Raldavik.CLUB_PROFILE> (rcv.ClubListData [i]);
						Raldavik.GAME_DATA.listClubList.Add (temp);
					}
				}
				
				Club_JoinCreat joinCreatCont = GameObject.Find("ClubJoin").transform.GetComponent<Club_JoinCreat>();
				joinCreatCont.GetClubListFeedback(true);
			}
			
			// 클럽 가입 신청
			else if (rcvData is StoC_ClubJoin) {
				// The club applied to is FLAG.club_home_id. It is looked up first in the GM club
				// list, then in the normal list. A club_join_type of 0 leaves it as a pending
				// application with club_id 0; any other type makes the player a member at once and
				// clears the pending id.
				bool isFind = false;
				Raldavik.GAME_DATA.joining_club_id = Raldavik.FLAG.club_home_id;
				for(int i=0; i<Raldavik.GAME_DATA.listGmClubList.Count; i++) {
					if(Raldavik.GAME_DATA.listGmClubList[i].club_id == Raldavik.GAME_DATA.joining_club_id) {
						if(Raldavik.GAME_DATA.listGmClubList[i].club_join_type == 0) {
							Raldavik.GAME_DATA.club_id = 0;
						} else {
							Raldavik.GAME_DATA.club_id = Raldavik.GAME_DATA.joining_club_id;
							Raldavik.GAME_DATA.joining_club_id = 0;
						}
						isFind = true;
					}
				}
				if(!isFind) {
					for(int i=0; i<Raldavik.GAME_DATA.listClubList.Count; i++) {
						if(Raldavik.GAME_DATA.listClubList[i].club_id == Raldavik.GAME_DATA.joining_club_id) {
							if(Raldavik.GAME_DATA.listClubList[i].club_join_type == 0) {
								Raldavik.GAME_DATA.club_id = 0;
							} else {
								Raldavik.GAME_DATA.club_id = Raldavik.GAME_DATA.joining_club_id;
								Raldavik.GAME_DATA.joining_club_id = 0;
							}
							isFind = true;
						}
					}
				}
				
				if(!isFind) {
					Debug.Log("joining clubid not found.");
				}
				
				// When the club is in neither list, club_id is set to the home club id and
				// joining_club_id keeps that id too.
				if(!isFind) Raldavik.GAME_DATA.club_id = Raldavik.FLAG.club_home_id;
				
				ClubUIManager cConCont = GameObject.Find("Club").transform.GetComponent<ClubUIManager>();
				cConCont.JoinIsDone();
			}
			
			// 클럽 탈퇴하기
			else if (rcvData is StoC_ClubWithdrawal) {
				// Leaving clears both club ids. The clock is synced only when the reply carries a
				// time, while the rejoin timer is set from club_rejoin_utc even when it is 0.
				StoC_ClubWithdrawal rcv = (StoC_ClubWithdrawal)rcvData;
				Raldavik.GAME_DATA.club_id = 0;
				Raldavik.GAME_DATA.joining_club_id = 0;
				Raldavik.GAME_DATA.utc_date = rcv.utc_date;
				Raldavik.GAME_DATA.club_rejoin_utc = rcv.club_rejoin_utc;
				if (Raldavik.GAME_DATA.utc_date != 0) {
					UtilManager.instance.SetClientTimeUTC (Raldavik.GAME_DATA.utc_date);
				}				
				UtilManager.instance.SetNextClubRejoinTime (Raldavik.GAME_DATA.club_rejoin_utc);
				
				if (ProfileScript.instance != null) {
					ProfileScript.instance.RefreshProfileInfo ();
				}
				
			}
			
			else if (rcvData is StoC_ClubRejoinItemBuy) {
				StoC_ClubRejoinItemBuy rcv = (StoC_ClubRejoinItemBuy)rcvData;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
			}
			
			else if (rcvData is StoC_ClubJoinCancel) {
				Raldavik.GAME_DATA.joining_club_id = 0;
				Raldavik.GAME_DATA.club_id = 0;
			}
			
			else if (rcvData is StoC_ClubMemberList) {
				// totalcount goes to the list controller, which needs the full member count beyond
				// this page; the GM club member reply below does the same.
				StoC_ClubMemberList rcv = (StoC_ClubMemberList)rcvData;
				long totalcount = rcv.totalcount;
				Raldavik.GAME_DATA.listClubMemberList.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listClubMemberList.Add (temp);
					}
				}
				
				ClubMemberListMaster lstCont = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
				lstCont.CallBack(totalcount);
			}
			else if (rcvData is StoC_ClubGmClubMemberList) {
				StoC_ClubGmClubMemberList rcv = (StoC_ClubGmClubMemberList)rcvData;
				long totalcount = rcv.totalcount;
				Raldavik.GAME_DATA.listClubMemberList.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listClubMemberList.Add (temp);
					}
				}
				Debug.Log ("" + totalcount);
				ClubMemberListMaster lstCont = GameObject.Find("UserList").transform.GetComponent<ClubMemberListMaster>();
				lstCont.CallBack(totalcount);
			}
			
			else if (rcvData is StoC_ClubMemberSearch) {
				StoC_ClubMemberSearch rcv = (StoC_ClubMemberSearch)rcvData;
				int count = rcv.UserListData.Length;
				// Only the first match is shown, and an empty reply changes nothing.
				if (count> 0 && rcv.UserListData [0] != null) {
					Raldavik.USER_PROFILE lData = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [0]);

					Debug.Log (string.Format ("club member : uid={0} nick={1} ...", lData.user_uid, lData.nickname));
					ClubMemberListMaster lstCont = GameObject.Find ("UserList").transform.GetComponent<ClubMemberListMaster> ();
					
					lstCont.SettingMemberJustOne (lData);
				}
			}
			
			else if (rcvData is StoC_ClubMedalSend) {
				StoC_ClubMedalSend rcv = (StoC_ClubMedalSend)rcvData;
				
				Raldavik.GAME_DATA.medal = rcv.medal;
				StatusBarScript.instance.UpdateStatusInfo();
				ClubHome cHomeCont = GameObject.Find("ClubHome").transform.GetComponent<ClubHome>();
				cHomeCont.ClubMedalDonateComplete();
			}
			
			else if (rcvData is StoC_ClubPhotoEdit) {
				PhotoManager.instance.UploadCheckComplete ();
			}
			
			else if (rcvData is StoC_ClubIntroductionEdit) {
				PopupMenuScript.instance.objClubIntro.GetComponent<ClubIntroEdit>().ServerIntroEditComplete();
			}
			
			else if (rcvData is StoC_FriendRanking) {
				// Scores from another week are zeroed. Example: this_weekno 12 and an entry with
				// game_weekno 11 gets top_game_score 0; popularity is zeroed likewise by
				// popularity_weekno. The player's own entry then sets gamescore and popularity.
				StoC_FriendRanking rcv = (StoC_FriendRanking)rcvData;
				Raldavik.GAME_DATA.weekno = rcv.this_weekno;
				Raldavik.GAME_DATA.listFriendRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						if (Raldavik.GAME_DATA.weekno != temp.game_weekno) {
							temp.top_game_score = 0;
						}
						if (Raldavik.GAME_DATA.weekno != temp.popularity_weekno) {
							temp.popularity = 0;
						}
						if (Raldavik.ACCOUNT_DATA.user_uid == temp.user_uid) {
							Raldavik.GAME_DATA.gamescore = temp.gamescore;
							Raldavik.GAME_DATA.popularity = temp.popularity;
						}
						Raldavik.GAME_DATA.listFriendRanking.Add (temp);
					}
				}
				
				// Each ranking reply re-arms its own slot and then redraws the object named
				// RankHome_Absolute, which must exist.
				NextRankingCallTime (0);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			
			else if (rcvData is StoC_ClubRanking) {
				StoC_ClubRanking rcv = (StoC_ClubRanking)rcvData;
				Raldavik.GAME_DATA.listClubRanking.Clear ();
				
				int count = rcv.ClubListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ClubListData [i] != null) {
						Raldavik.CLUB_PROFILE temp = JsonReader.Deserialize<Raldavik.CLUB_PROFILE> (rcv.ClubListData [i]);
						Raldavik.GAME_DATA.listClubRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (5);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}

			else if (rcvData is StoC_GmClubRanking) {
				StoC_GmClubRanking rcv = (StoC_GmClubRanking)rcvData;
				Raldavik.GAME_DATA.listGmClubRanking.Clear ();
				
				int count = rcv.ClubListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ClubListData [i] != null) {
						Raldavik.CLUB_PROFILE temp = JsonReader.Deserialize<Raldavik.CLUB_PROFILE> (rcv.ClubListData [i]);
						Raldavik.GAME_DATA.listGmClubRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (4);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			
			else if (rcvData is StoC_AllPopularityRanking) {
				StoC_AllPopularityRanking rcv = (StoC_AllPopularityRanking)rcvData;
				// The player's rank and popularity are zeroed first, so a reply without the
				// player's own entry shows 0. myRankDataInfo must not be null.
				Raldavik.GAME_DATA.popularityrank = 0;
				Raldavik.GAME_DATA.popularity = 0;
				if (rcv.myRankDataInfo.Length > 0) {
					if (rcv.myRankDataInfo[0] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.myRankDataInfo[0]);
						Raldavik.GAME_DATA.club_id 			= temp.club_id;
						Raldavik.GAME_DATA.exp				= temp.game_exp;
						Raldavik.GAME_DATA.popularityrank	= temp.rank;
						Raldavik.GAME_DATA.popularity		= temp.myPopularity;
				
					}
				} else {
					Debug.Log(string.Format("null {0}", Raldavik.GAME_DATA.popularityrank));
				}
				
				Raldavik.GAME_DATA.listAllPopularityRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						// Each entry's popularity takes allPopularity so the ranking cells read
						// one field for every popularity list; the in-club list below copies
						// myPopularity the same way.
						temp.popularity = temp.allPopularity;
						Raldavik.GAME_DATA.listAllPopularityRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (10);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}

			
			else if (rcvData is StoC_AllGameScoreRanking) {
				StoC_AllGameScoreRanking rcv = (StoC_AllGameScoreRanking)rcvData;
				Raldavik.GAME_DATA.gamerank = 0;
				Raldavik.GAME_DATA.gamescore = 0;
				if (rcv.myRankDataInfo.Length > 0) {
					if (rcv.myRankDataInfo[0] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.myRankDataInfo[0]);
						Raldavik.GAME_DATA.club_id 		 = temp.club_id;
						Raldavik.GAME_DATA.exp			 = temp.game_exp;
						Raldavik.GAME_DATA.gamerank		 = temp.rank;
						Raldavik.GAME_DATA.gamescore	 = temp.mygamescore;
					}
				} else {
					Debug.Log(string.Format("null {0}", Raldavik.GAME_DATA.gamerank));
				}
				
				Raldavik.GAME_DATA.listAllGameScoreRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						// top_game_score takes gamescore so the all-players list uses the same
						// field as the friend ranking.
						temp.top_game_score = temp.gamescore;
						Raldavik.GAME_DATA.listAllGameScoreRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (9);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			
			else if (rcvData is StoC_InClubPopularityRanking) {
				StoC_InClubPopularityRanking rcv = (StoC_InClubPopularityRanking)rcvData;
				// Same reset-then-fill pattern for in-club popularity, stored in
				// popularityrank_inclub; the medal and game in-club replies below follow it too.
				Raldavik.GAME_DATA.popularityrank_inclub = 0;
				Raldavik.GAME_DATA.popularity = 0;
				if (rcv.myRankDataInfo.Length > 0 && rcv.myRankDataInfo [0] != null) {
					Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.myRankDataInfo [0]);
					Raldavik.GAME_DATA.club_id 						= temp.club_id;
					Raldavik.GAME_DATA.exp							= temp.game_exp;
					Raldavik.GAME_DATA.popularityrank_inclub	= temp.rank;
					Raldavik.GAME_DATA.popularity				= temp.myPopularity;
				}
				
				Raldavik.GAME_DATA.listInClubPopularityRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						temp.popularity = temp.myPopularity;
						Raldavik.GAME_DATA.listInClubPopularityRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (7);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			
			else if (rcvData is StoC_InClubMedalRanking) {
				StoC_InClubMedalRanking rcv = (StoC_InClubMedalRanking)rcvData;
				Raldavik.GAME_DATA.medalrank_inclub	 = 0;
				Raldavik.GAME_DATA.medaldonation 	= 0;
				if (rcv.myRankDataInfo.Length > 0 && rcv.myRankDataInfo[0] != null) {
					Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.myRankDataInfo[0]);
					Raldavik.GAME_DATA.club_id 		= temp.club_id;
					Raldavik.GAME_DATA.exp			= temp.game_exp;
					Raldavik.GAME_DATA.medalrank_inclub	= temp.rank;
					Raldavik.GAME_DATA.medaldonation = temp.medal;
				}

				Raldavik.GAME_DATA.listInClubMedalRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listInClubMedalRanking.Add (temp);
					}
				}
				NextRankingCallTime (8);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			
			else if (rcvData is StoC_InClubGameRanking) {
				StoC_InClubGameRanking rcv = (StoC_InClubGameRanking)rcvData;
				Raldavik.GAME_DATA.gamerank_inclub	 = 0;
				Raldavik.GAME_DATA.gamescore 		= 0;
				if (rcv.myRankDataInfo.Length > 0 && rcv.myRankDataInfo[0] != null) {
					Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.myRankDataInfo[0]);
					Raldavik.GAME_DATA.club_id 		= temp.club_id;
					Raldavik.GAME_DATA.exp			= temp.game_exp;
					Raldavik.GAME_DATA.gamerank_inclub	= temp.rank;
					Raldavik.GAME_DATA.gamescore	= temp.mygamescore;
				}
				
				Raldavik.GAME_DATA.listInClubGameRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listInClubGameRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (6);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			
			else if (rcvData is StoC_CashRanking) {
				// Cash ranking has no personal entry; only the list is rebuilt before re-arming
				// slot 11.
				StoC_CashRanking rcv = (StoC_CashRanking)rcvData;

				Raldavik.GAME_DATA.listCashRanking.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listCashRanking.Add (temp);
					}
				}
				
				NextRankingCallTime (11);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			// Near화면(처음) - 내 주변 다른 성별

			else if (rcvData is StoC_FriendNearbyOtherGender) {
				StoC_FriendNearbyOtherGender rcv = (StoC_FriendNearbyOtherGender)rcvData;
				Raldavik.GAME_DATA.listFriendNearbyOtherGender.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listFriendNearbyOtherGender.Add (temp);
					}
				}
				
				// The cooldown slot depends on the player's gender and matches
				// GetFriendNearbyOtherGender: gender 1 uses 3, any other value uses 2. The
				// equal-gender reply swaps them.
				int keyNumber;
				if (Raldavik.GAME_DATA.gender == 1) {
					keyNumber = 3;
				}
				else {
					keyNumber = 2;
				}
				
				NextRankingCallTime (keyNumber);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			// Near화면(병행) - 내 주변 같은 성별

			else if (rcvData is StoC_FriendNearbyEqualGender) {
				StoC_FriendNearbyEqualGender rcv = (StoC_FriendNearbyEqualGender)rcvData;
				Raldavik.GAME_DATA.listFriendNearbyEqualGender.Clear ();
				
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.USER_PROFILE temp = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listFriendNearbyEqualGender.Add (temp);
					}
				}
				
				int keyNumber;
				if (Raldavik.GAME_DATA.gender == 1) {
					keyNumber = 2;
				}
				else {
					keyNumber = 3;
				}
				
				NextRankingCallTime (keyNumber);
				
				RankHome rankCont = GameObject.Find("RankHome_Absolute").transform.GetComponent<RankHome>();
				rankCont.ServerCallback_RankingList();
			}
			// Friend 관련 RPC
			else if (rcvData is StoC_FriendList) {
				StoC_FriendList rcv = (StoC_FriendList)rcvData;
				// The slot count comes from the server, and the friend list redraws only in the
				// message scene.
				Raldavik.GAME_DATA.friends_slot_count = rcv.friends_slot_count;
				
				Raldavik.GAME_DATA.listFriendList.Clear ();
				int count = rcv.UserListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.UserListData [i] != null) {
						Raldavik.FRIEND_OBJECT temp = JsonReader.Deserialize<Raldavik.FRIEND_OBJECT> (rcv.UserListData [i]);
						Raldavik.GAME_DATA.listFriendList.Add (temp);
					}
				}
				
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
					FriendListScript.instance != null) {
					FriendListScript.instance.SetFriendList ();
				}
			} else if (rcvData is StoC_FriendSlotBuy) {
				StoC_FriendSlotBuy rcv = (StoC_FriendSlotBuy)rcvData;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.friends_slot_count = rcv.friends_slot_count;
				
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [66]);

				// The last entry of listFriendList is removed before redrawing, so the list must
				// not be empty here.
				Raldavik.GAME_DATA.listFriendList.RemoveAt(Raldavik.GAME_DATA.listFriendList.Count-1);

				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
				    FriendListScript.instance != null) {
					FriendListScript.instance.SetFriendList ();
				}
				
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				
				SetLogFriendSlotBuy (Raldavik.GAME_DATA.friends_slot_count);
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					TDGAItem.OnPurchase ("Friend Slot", 1, 5);  
				}
			} else if (rcvData is StoC_FriendAdd) {
				StoC_FriendAdd rcv = (StoC_FriendAdd)rcvData;
				// The friend uid list is rebuilt from the server's comma-separated list; an empty
				// string clears it. Each piece goes through long.Parse.
				if(!string.IsNullOrEmpty(rcv.friend_list)) {
					string[] str = rcv.friend_list.Split(',');
					Raldavik.GAME_DATA.friend_count = str.Length;
					Raldavik.GAME_DATA.friend_uid.Clear();
					for(int i=0; i<Raldavik.GAME_DATA.friend_count; i++) {
						Raldavik.GAME_DATA.friend_uid.Add(long.Parse(str[i]));
					}
				} else {
					Raldavik.GAME_DATA.friend_count = 0;
					Raldavik.GAME_DATA.friend_uid.Clear();
				}
				
				// Refreshes the profile page in whichever scene shows it. In the rank scene it
				// also refreshes the nearby lists and resets the sub-menu tab colours.
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN) {
					if (MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.CLUB) {
					if (ClubUIManager.instance.GetCurPageID () == ClubUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.RANK) {
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
					
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.NEAR) {
						RankCellListMaster.instance.NearFriendAddRefresh();
					}
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.NEAR_2) {  
						RankCellListMaster.instance.NearFriendAddRefresh();
					}
					
					RankSubMenuTap.instance.ButtonColorClear();
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE) {
					if (MessageUIManager.instance.GetCurPageID () == MessageUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
				}
			} else if (rcvData is StoC_FriendDelete) {
				// Same rebuild as friend add; in the message scene the friend list page refreshes
				// as well.
				StoC_FriendDelete rcv = (StoC_FriendDelete)rcvData;			
				Raldavik.GAME_DATA.friend_count = 0;
				Raldavik.GAME_DATA.friend_uid.Clear();
				if (!string.IsNullOrEmpty (rcv.friend_list)) {
					string[] str = rcv.friend_list.Split (',');
					Raldavik.GAME_DATA.friend_count = str.Length;
					Raldavik.GAME_DATA.friend_uid.Clear ();
					for (int i = 0; i < Raldavik.GAME_DATA.friend_count; i ++) {
						Raldavik.GAME_DATA.friend_uid.Add (long.Parse (str [i]));
					}
				}
				
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN) {
					if (MainUIManager.instance.GetCurPageID () == MainUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.CLUB) {
					if (ClubUIManager.instance.GetCurPageID () == ClubUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.RANK) {
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					}
					
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.NEAR) {
						RankCellListMaster.instance.NearFriendAddRefresh();
					}
					if (RankUIManager.instance.GetCurPageID () == RankUIManager.PageID.NEAR_2) {
						RankCellListMaster.instance.NearFriendAddRefresh();
					}
				
					RankSubMenuTap.instance.ButtonColorClear();
				} else if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE) {
					if (MessageUIManager.instance.GetCurPageID () == MessageUIManager.PageID.PROFILE) {
						ProfileScript.instance.RefreshProfileInfo ();
					} else if (MessageUIManager.instance.GetCurPageID () == MessageUIManager.PageID.FRIENDLIST) {
						FriendListScript.instance.RefreshFriendList ();
					}
				}
			}
			
			// 우편 관련 RPC
			else if (rcvData is StoC_PostboxList) {
				StoC_PostboxList rcv = (StoC_PostboxList)rcvData;
				Raldavik.GAME_DATA.listPostboxList.Clear ();
				int count = rcv.PostBoxListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.PostBoxListData [i] != null) {
						Raldavik.POSTBOX_OBJECT temp = JsonReader.Deserialize<Raldavik.POSTBOX_OBJECT> (rcv.PostBoxListData [i]);
						Raldavik.GAME_DATA.listPostboxList.Add (temp);
					}
				}
				
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
				    PostboxListScript.instance != null) {
					PostboxListScript.instance.SetPostboxList ();
				}
			} else if (rcvData is StoC_PostboxNewCheck) {
				StoC_PostboxNewCheck rcv = (StoC_PostboxNewCheck)rcvData;
				// Any value other than 1 hides the new-post badge.
				int flag = (rcv.PostBoxNewCheck == 1) ? 1 : 0;
				if (SubMenuScript.instance != null) {
					NGUITools.SetActive(SubMenuScript.instance.objMessageNewPost, flag == 1);
				}
			} else if (rcvData is StoC_PostboxUse) {
				StoC_PostboxUse rcv = (StoC_PostboxUse)rcvData;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.notesymbols = rcv.notesymbols;
				Raldavik.GAME_DATA.song_voucher_utc = rcv.song_voucher_utc;
				
				string itemStr = string.Empty;
				// Each post type picks its reward name from listPostItems entries 1 to 12; a type
				// not listed leaves the name empty.
				switch (rcv.post_type) {
				case Raldavik.POST_TYPE.POINT_100000:
					itemStr = listPostItems [1];
					break;
				case Raldavik.POST_TYPE.POINT_500000:
					itemStr = listPostItems [2];
					break;
				case Raldavik.POST_TYPE.DIAMOND_10:
					itemStr = listPostItems [3];
					break;
				case Raldavik.POST_TYPE.DIAMOND_100:
					itemStr = listPostItems [4];
					break;
				case Raldavik.POST_TYPE.DIAMOND_500:
					itemStr = listPostItems [5];
					break;
				case Raldavik.POST_TYPE.VOUCHER_NICKNAME_5:
					itemStr = listPostItems [6];
					break;
				case Raldavik.POST_TYPE.VOUCHER_NICKNAME_10:
					itemStr = listPostItems [7];
					break;
				case Raldavik.POST_TYPE.VOUCHER_NICKNAME_50:
					itemStr = listPostItems [8];
					break;
				case Raldavik.POST_TYPE.VOUCHER_BIRTHDAY_5:
					itemStr = listPostItems [9];
					break;
				case Raldavik.POST_TYPE.VOUCHER_BIRTHDAY_50:
					itemStr = listPostItems [10];
					break;
				case Raldavik.POST_TYPE.NOTESYMBOLS_5:
					itemStr = listPostItems [11];
					break;
				case Raldavik.POST_TYPE.SONG_VOUCHER_1:
					itemStr = listPostItems [12];
					break;
				}
				
				string msgStr = string.Empty;
				// More than one item appends the count and the suffix from entry 0. Example:
				// post_cnt 3 yields item name, a space, 3, then entry 0. The result is inserted
				// into in-game message 84.
				if (rcv.post_cnt > 1) {
					msgStr = string.Format ("{0} {1}{2}", itemStr, rcv.post_cnt, listPostItems [0]);
				} else {
					msgStr = string.Format ("{0}", itemStr);
				}
				string allStr = string.Format (Raldavik.GAME_DATA.dicIngameMessage [84], msgStr);
				PopupManager.instance.OpenPopup (allStr);
				
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
				    PostboxListScript.instance != null) {
					PostboxListScript.instance.DeleteTargetPostboxObject ();
				}
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				
				// Logged with the sender remembered by GetPostboxUse, which is then cleared.
				SetLogPostReceive (rcv.post_type, rcv.post_cnt, post_sender);
				post_sender = 0;
			}
			// 메시지 관련 RPC
			else if (rcvData is StoC_ChatMainNewCheck) {
				StoC_ChatMainNewCheck rcv = (StoC_ChatMainNewCheck)rcvData;
				Raldavik.GAME_DATA.isNewMessage = (rcv.newChatMessage == 1) ? true : false;
				if (SideMenuManager.instance != null) {
					SideMenuManager.instance.UpdateSideMenu ();
				}
			} else if (rcvData is StoC_ChatNewCheck) {
				StoC_ChatNewCheck rcv = (StoC_ChatNewCheck)rcvData;
				int flag = (rcv.ChatBoxNewCheck == 1) ? 1 : 0;
				if (SubMenuScript.instance != null) {
					NGUITools.SetActive(SubMenuScript.instance.objMessageNewChat, flag == 1);
				}
			} else if (rcvData is StoC_ChatList) {
				StoC_ChatList rcv = (StoC_ChatList)rcvData;
				// Each chat box in the reply is marked new and stamped with the current client UTC
				// as add_utc before going to the chat list screen; its user uid goes into
				// listNewChatUserList.
				Raldavik.GAME_DATA.listChatList.Clear ();
				Raldavik.GAME_DATA.listNewChatUserList.Clear ();
				int count = rcv.ChatBoxListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ChatBoxListData [i] != null) {
						Raldavik.CHAT_OBJECT temp = JsonReader.Deserialize<Raldavik.CHAT_OBJECT> (rcv.ChatBoxListData [i]);
						temp.isNew = true;
						temp.add_utc = UtilManager.instance.GetClientTimeUTC ();
						if (ChatListScript.instance != null) {
							ChatListScript.instance.AddChatList (temp);
						}
						Raldavik.GAME_DATA.listNewChatUserList.Add (temp.user_uid);
					}
				}
				
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
				    ChatListScript.instance != null) {
					ChatListScript.instance.SetChatList ();
				}
			} else if (rcvData is StoC_ChatContentsList) {
				StoC_ChatContentsList rcv = (StoC_ChatContentsList)rcvData;
				Raldavik.USER_PROFILE uData;
				// The chat partner's profile is taken from the first user entry when present; each
				// message is then wrapped as a USER-sent chatting object for the contents screen.
				if (rcv.ChatBoxUserInfo.Length > 0 && !string.IsNullOrEmpty (rcv.ChatBoxUserInfo [0])) {
					uData = JsonReader.Deserialize<Raldavik.USER_PROFILE> (rcv.ChatBoxUserInfo [0]);
					if (ChatContentsListScript.instance != null) {
						ChatContentsListScript.instance.SetProfile (uData);
					}
				}
				
				int count = rcv.ChatBoxContentsListData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.ChatBoxContentsListData [i] != null) {
						Raldavik.CHAT_CONTENTS_OBJECT temp = JsonReader.Deserialize<Raldavik.CHAT_CONTENTS_OBJECT> (rcv.ChatBoxContentsListData [i]);
						Raldavik.CHATTING_OBJECT obj = new Raldavik.CHATTING_OBJECT ();
						obj.sender_type = Raldavik.CHATTING_TYPE.USER;
						obj.date_send_utc = temp.date_send_utc;
						obj.chatmessage = temp.chatmessage;
						if (ChatContentsListScript.instance != null) {
							ChatContentsListScript.instance.AddChatMessage (obj);
							Debug.Log (string.Format ("[NM] Add Chat : {0}, {1}, {2}", obj.sender_type, obj.chatmessage, obj.date_send_utc));
						}
					}
				}
				
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
				    ChatContentsListScript.instance != null) {
					ChatContentsListScript.instance.SetChatContentsList ();
				}
			} else if (rcvData is StoC_ChatSend) {
				StoC_ChatSend rcv = (StoC_ChatSend)rcvData;
				long chatId = rcv.chat_id;
				// The player's own message is appended only while the chatting page is open.
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
				    MessageUIManager.instance.GetCurPageID () == MessageUIManager.PageID.CHATTING) {
					ChatContentsListScript.instance.AddChatMyMessage ();
				}
			}
			// 가수 응원

			else if (rcvData is StoC_VoteList) {
				StoC_VoteList rcv = (StoC_VoteList)rcvData;
				// VotePeriod : 0 = off, 1 = on
				if (rcv.VotePeriod == 0)
					Raldavik.GAME_DATA.isVotePeriod = false;
				else
					Raldavik.GAME_DATA.isVotePeriod = true;
				
				Raldavik.GAME_DATA.listVoteList.Clear ();
				// A null singer vote array shows message 44 instead of the vote screen.
				if (rcv.arrSingerVoteData != null) {
					int count = rcv.arrSingerVoteData.Length;
					for (int i = 0; i < count; i ++) {
						if (rcv.arrSingerVoteData [i] != null) {
							Raldavik.VOTE_OBJECT obj = JsonReader.Deserialize<Raldavik.VOTE_OBJECT> (rcv.arrSingerVoteData [i]);
							Raldavik.GAME_DATA.listVoteList.Add (obj);
						}
					}
					if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MAIN && 
					    PopupMenuScript.instance != null) {
						// isVoteUpdate tells apart the refresh after a vote from the first opening
						// after the singer list.
						if(isVoteUpdate) {
							SingerVoteScript.instance.SetVoteSingerInfo();
						} else {
							PopupMenuScript.instance.LoadMenu (PopupMenuScript.MenuID.SINGER_VOTE);
						}
					}
				} else {
					PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [44]);
				}
			} else if (rcvData is StoC_VoteSingerList) {
				// Rebuilds the singer table keyed by singer_idx; a repeated index makes Add throw.
				// When at least one singer arrived, it requests the vote list in opening mode.
				StoC_VoteSingerList rcv = (StoC_VoteSingerList)rcvData;
				// VotePeriod : 0 = off, 1 = on
				if (rcv.VotePeriod == 0)
					Raldavik.GAME_DATA.isVotePeriod = false;
				else
					Raldavik.GAME_DATA.isVotePeriod = true;
				
				Raldavik.GAME_DATA.dicVoteSingerList.Clear ();

				int count = rcv.singerInfoData.Length;
				for (int i = 0; i < count; i ++) {
					if (rcv.singerInfoData [i] != null) {
						Raldavik.VOTE_SINGER_INFO obj = JsonReader.Deserialize<Raldavik.VOTE_SINGER_INFO> (rcv.singerInfoData [i]);
						Raldavik.GAME_DATA.dicVoteSingerList.Add (obj.singer_idx, obj);
					}
				}

				if (count > 0) {
					isVoteUpdate = false;
					GetVoteList();
				}
			} else if (rcvData is StoC_VoteAlreadyCheck) {
				StoC_VoteAlreadyCheck rcv = (StoC_VoteAlreadyCheck)rcvData;
				Raldavik.GAME_DATA.vote_count = rcv.getVoteChkCnt;
				// VotePeriod : 0 = off, 1 = on
				if (rcv.VotePeriod == 0)
					Raldavik.GAME_DATA.isVotePeriod = false;
				else
					Raldavik.GAME_DATA.isVotePeriod = true;
				
				// A vote count of 0 goes on to SendVoteInsert; any other count goes to ClickVote.
				if (Raldavik.GAME_DATA.vote_count == 0) {
					if (SingerVoteScript.instance != null) {
						SingerVoteScript.instance.SendVoteInsert ();
					}
				} else {
					if (SingerVoteScript.instance != null) {
						SingerVoteScript.instance.ClickVote ();
					}
				}
			} else if (rcvData is StoC_VoteInsert) {
				StoC_VoteInsert rcv = (StoC_VoteInsert)rcvData;
				Raldavik.GAME_DATA.vote_count 	= rcv.getVoteChkCnt;
				// Diamonds and analytics update only when the reply's vote count is positive; the
				// popup, refresh and vote list request happen either way.
				if (Raldavik.GAME_DATA.vote_count > 0) {
					Raldavik.GAME_DATA.diamond		= rcv.diamond;
					if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
						TDGAItem.OnPurchase ("Vote", 1, 20);
					}
				}
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [42]);
				isVoteUpdate = true;
				GetVoteList();
			} else if (rcvData is StoC_GameExp50ProItemBuy) {
				StoC_GameExp50ProItemBuy rcv = (StoC_GameExp50ProItemBuy)rcvData;
				// get_exp is the exp gained from the item and result_exp the new total.
				Raldavik.PLAY_DATA.get_exp = rcv.get_exp; 
				Debug.Log (("--> GET EXP : " + Raldavik.PLAY_DATA.get_exp + " <--"));
				Raldavik.GAME_DATA.exp = rcv.result_exp; 
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					TDGAItem.OnPurchase ("Exp 50%", 1, 20);
				}
				ResultScript.instance.ExpUpConfirmCallback();
			} else if (rcvData is StoC_DailyRewardList) {
				StoC_DailyRewardList rcv = (StoC_DailyRewardList)rcvData;
				Raldavik.GAME_DATA.weekno = rcv.weekno;
				// Only the first item and user entries are read. Note symbols are replaced only by
				// a positive value, so 0 keeps the current count.
				if (rcv.ItemData != null && !string.IsNullOrEmpty (rcv.ItemData [0])) {
					Raldavik.GAME_DATA.daily_reward_item = JsonReader.Deserialize<Raldavik.DAILY_REWARD_ITEM> (rcv.ItemData [0]);
				}
				if (rcv.UserData != null && !string.IsNullOrEmpty (rcv.UserData [0])) {
					Raldavik.GAME_DATA.daily_reward_check = JsonReader.Deserialize<Raldavik.DAILY_REWARD_CHECK> (rcv.UserData [0]);
				}
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.medal = rcv.medal;
				Raldavik.GAME_DATA.heart = rcv.heart;
				Raldavik.GAME_DATA.dailyHeart = rcv.dailyheart;
				if (rcv.notesymbols > 0) {
					Raldavik.GAME_DATA.notesymbols = rcv.notesymbols;
				}
				if (PopupMenuScript.instance != null) {
					PopupMenuScript.instance.LoadMenu (PopupMenuScript.MenuID.DAILY_REWARD);
				}
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}

			} else if (rcvData is StoC_DailyRewardBuy) {
				StoC_DailyRewardBuy rcv = (StoC_DailyRewardBuy)rcvData;
				if (rcv.UserData != null && !string.IsNullOrEmpty (rcv.UserData [0])) {
					Raldavik.GAME_DATA.daily_reward_check = JsonReader.Deserialize<Raldavik.DAILY_REWARD_CHECK> (rcv.UserData [0]);
				}
				Raldavik.GAME_DATA.point = rcv.point;
				Raldavik.GAME_DATA.diamond = rcv.diamond;
				Raldavik.GAME_DATA.medal = rcv.medal;
				Raldavik.GAME_DATA.heart = rcv.heart;
				Raldavik.GAME_DATA.dailyHeart = rcv.dailyheart;
				if (rcv.notesymbols > 0) {
					Raldavik.GAME_DATA.notesymbols = rcv.notesymbols;
				}
				if (StatusBarScript.instance != null) {
					StatusBarScript.instance.UpdateStatusInfo ();
				}
				if (Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2) {
					TDGAItem.OnPurchase ("Daily Reward", 1, 20);
				}
				DailyRewardMaster.instance.CallBack ();
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [130]);
				
			} else if (rcvData is StoC_CouponInsert) {
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [106]);
			} else if (rcvData is StoC_SdkChannelInfo) {
				Debug.Log ("StoC_SdkChannelInfo 콜백 도착");
				StoC_SdkChannelInfo rcv = (StoC_SdkChannelInfo)rcvData;

				// For guest_login 2, the first reply saves the account id as the SNS id, resets
				// the encryption key and runs auth info again. That auth_info reply finds the SNS
				// id and asks for channel info a second time, and this second reply logs in and
				// resets uc_account to 0. For other values, login follows at once.
				if(Raldavik.SYSTEM_CONFIG.guest_login == 2) {
					if (uc_account == 0) {
						uc_account = 1;
						Raldavik.ACCOUNT_DATA.SetSnsId(rcv.accountId, 2);
						UtilManager.instance.SaveAccountData();
						RaldavikServer.instance.InitEncKey();
						GetAuthInfo();
					} else if (uc_account == 1) {
						uc_account = 0;
						GetAuthLogin();
					}
				} else {
					GetAuthLogin ();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Error code 1000 shows its message and quits, and emsg true shows message 1001 and returns to
	/// title. Then the command decides the popup. Every case except auth_login returns, so the
	/// error-code chain after the switch runs only for failed logins.
	/// </summary>
	public void OnServerReqError (string cmd, int errCode, bool emsg)
	{
		StringBuilder sb = new StringBuilder ();
		sb.AppendFormat ("server error : cmd={0}, errCode={1}, emsg={2}", cmd, errCode, emsg);
		// dicNetworkMessage must contain 1000 and 1001, since they are read without a key check
		// here and in the fallbacks below.
		if (errCode == 1000) {
			string msgStr = string.Format("{0} [{1}]", dicNetworkMessage[1000], errCode);
			PopupManager.instance.OpenPopup (msgStr, PopupManager.PopupType.OK, new CallbackPopupObject (OnQuit));
			return;
		} else if (emsg == true) {
			string msgStr = string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode);
			PopupManager.instance.OpenPopup (msgStr, PopupManager.PopupType.OK, new CallbackPopupObject (OnGotoTitle));
			return;
		}
		
		switch (cmd) {
		case "auth_login" :
			break;

		case "auth_convert_guestid" :
			
			// A failed conversion returns to plain guest state: convert_account 0, empty SNS id
			// and guest_type 1, then shows message 124.
			convert_account = 0;
			Raldavik.ACCOUNT_DATA.sns_id = string.Empty;
			Raldavik.ACCOUNT_DATA.guest_type = 1;
			PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [124]);
			
			return;
		
		case "profile_nickname_check" :
			
			// Codes 2319 and 2321 show their message without the code and must exist in the table.
			// Other codes show only when the table knows them; unknown codes show nothing for this
			// command.
			if (errCode == 2319) { // 닉네임에 사용할 수 없는 단어가 포함됨
				if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.LOGIN)
					LoginManager.instance.isNicknameOK = false;
				PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
			} else if (errCode == 2321) { // 닉네임에 너무 짧거나 긴 문자열 
				PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				}
			}
			return;
		
		case "club_name_check" :
			
			// Same pattern as the nickname check for codes 2504 and 2500; unknown codes show
			// nothing.
			if (errCode == 2504) { 	// 이미 사용하고 있는 이름
				PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
			} else if (errCode == 2500) { // 클럽명에 사용할 수 없는 단어가 포함됨.
				PopupManager.instance.OpenPopup(dicNetworkMessage[errCode]);
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				}
			}
			return;
		
		case "game_start" :
			// The loading script on Main Camera handles play errors itself, with 1 for a failed
			// start and 2 for a failed result.
			CsLoadingMusicData v = GameObject.Find ("Main Camera").GetComponent<CsLoadingMusicData> ();
			v.ServerError (1, errCode);
			return;
		
		case "game_result" :
			CsLoadingMusicData v2 = GameObject.Find ("Main Camera").GetComponent<CsLoadingMusicData> ();
			v2.ServerError (2, errCode);
			return;
		
		case "postbox_use" :
			
			// Unknown codes fall back to message 1001. The tapped postbox entry is removed from
			// the screen whichever message is shown.
			if(dicNetworkMessage.ContainsKey(errCode)) {
				PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
			} else {
				PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
			}
			
			if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.MESSAGE &&
			    PostboxListScript.instance != null) {
				PostboxListScript.instance.DeleteTargetPostboxObject ();
			}
			return;
		
		case "store_card_buy" :
			
			// Code 4109 uses in-game message 87 instead of the network table.
			if (errCode == 4109) { //보유 한도를 초과하였습니다.
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [87]);
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				} else {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
				}
			}
			
			return;
		
		case "sdk_channel_info" :
			
			// Code 9200 resets the encryption key and loads the login scene without a popup.
			if (errCode == 9200) { // 인증세션만료
				RaldavikServer.instance.InitEncKey();
				SceneManager.instance.LoadScene(SceneManager.SceneID.LOGIN);
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				} else {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
				}
			}
			return;
		
		case "friend_add" :
			
			// Codes 7001 for friend add, 8402 and 8404 for coupons, and 9100 for votes are shown
			// without the code suffix; other codes use the usual pattern.
			if (errCode == 7001) { // 자신의 uid를 친구등록 시도
				PopupManager.instance.OpenPopup (string.Format("{0}", dicNetworkMessage[errCode]));
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				} else {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
				}
			}
			return;
		
		case "coupon_insert" :
			
			if (errCode == 8402 || errCode == 8404) { // 잘못된 커폰번호입력 또는 커폰시간이 지났을 경우.
				PopupManager.instance.OpenPopup (string.Format("{0}", dicNetworkMessage[errCode]));
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				} else {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
				}
			}
			return;
		
		case "vote_insert" :
			
			if (errCode == 9100) { // (팝업) 응원기간이 아니거나, 응원가능정수가 0개 일경우.
				PopupManager.instance.OpenPopup (string.Format("{0}", dicNetworkMessage[errCode]));
			} else {
				if(dicNetworkMessage.ContainsKey(errCode)) {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
				} else {
					PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
				}
			}
			return;
		
		default :
			if(dicNetworkMessage.ContainsKey(errCode)) {
				PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
			} else {
				PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
			}
			return;
		}
		
		// Login failure 2313 during conversion retries the next step, or ends it with message 121
		// when conversion was already sent. Otherwise it opens the new-profile page, loading the
		// login scene first if needed.
		if (errCode == 2313) { // auth 로직에서 한번은 로그인 재시도함
			if (convert_account == 1) {
				convert_account = 2;
				GetAuthConvertGuest ();
			} else if (convert_account == 2) {
				convert_account = 0;
				PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [121]);
			} else if (SceneManager.instance.GetCurSceneID () != SceneManager.SceneID.LOGIN) {
				SceneManager.instance.LoadSceneAndPage (SceneManager.SceneID.LOGIN, (int)LoginManager.PageID.NEWPROFILE);
			} else {
				LoginManager.instance.LoadPage (LoginManager.PageID.NEWPROFILE);
			}
		} else if (errCode == 2314) { // withdrawn account: OK cancels the withdrawal (OnRejoin), cancel quits
			PopupManager.instance.OpenPopup (dicNetworkMessage[errCode], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject (OnRejoin));
		} else if (errCode == 3007) { // 접속연결해제
			PopupManager.instance.OpenPopup (string.Format("{0}", dicNetworkMessage[errCode]));
			RaldavikServer.instance.InitEncKey();
		} else if (errCode == 3003) { // GM-DBagent-통신장애-절차조정(APIagent참조)
		} else if (errCode == 3004) { // 게임버전
			GetAuthLogin ();
		} else {
			if(dicNetworkMessage.ContainsKey(errCode)) {
				PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[errCode], errCode));
			} else {
				PopupManager.instance.OpenPopup (string.Format("{0} [{1}]", dicNetworkMessage[1001], errCode));
			}
		}
	}
		
	/// <summary>
	/// Only result 0 acts. The encryption key and all cooldowns are reset so the next session
	/// refetches everything; the title screen is then reset in place or loaded.
	/// </summary>
	public void OnGotoTitle(int res) {
		if (res == 0) {
			RaldavikServer.instance.InitEncKey();
			ResetCallTimeAll();
			if (SceneManager.instance.GetCurSceneID () == SceneManager.SceneID.TITLE) {
				TitleManager.instance.BackToTheTitle();
			} else {
				SceneManager.instance.LoadScene(SceneManager.SceneID.TITLE);
			}
		}
	}
	#endregion

	#region "Call Timing Check, Reset"

	/// <summary>
	/// Zeroes every cooldown, including free music, so every gated request can be sent immediately.
	/// </summary>
	public void ResetCallTimeAll()
	{
		nextLobbyInfoCallTime = 0;
		nextRecommendCallTime = 0;
		for (int i = 0; i < nextShopListCallTime.Length; i ++) {
			nextShopListCallTime [i] = 0;
		}
		for (int i = 0; i < nextRankingCallTime.Length; i ++) {
			nextRankingCallTime [i] = 0;
		}
		nextFreeMusicCallTime = 0;
	}

	#endregion

	private void OnQuit (int res)
	{
		if (res == 0)
			Application.Quit ();
	}

	/// <summary>
	/// Result 0 asks the server to cancel the withdrawal, and that reply logs in again; any other
	/// result quits.
	/// </summary>
	private void OnRejoin (int res)
	{
		// 회원탈퇴 복구
		if (res == 0) {
			GetAuthWithdrawalCancel ();
		} else {
			Application.Quit ();
		}
	}

	/// <summary>
	/// Runs from Invoke by name. The count goes up before each poll so the pending-status handler
	/// can stop after 10 retries.
	/// </summary>
	private void RetryOrderCheck ()
	{
		ordering_count ++;
		GetStoreDiamondBuyCheck (Raldavik.IAP_DATA.order_itemcode);
	}

	#region "Request"
	/// <summary>
	/// The Get* methods below only send a request; the matching reply or error arrives later in
	/// OnServerReqComplete or OnServerReqError.
	/// </summary>
	public void GetAuthInfo ()
	{
		RaldavikServer.instance.RequestAuthinfo ();
	}

	public void GetGuestAccount ()
	{
		RaldavikServer.instance.RequestGetGuestAccount ();
	}

	public void GetAuthLogin ()
	{
		RaldavikServer.instance.RequestAuthlogin (false);
	}

	/// <summary>
	/// convert_account must be set before the request, because the login reply reads it to start
	/// the conversion step.
	/// </summary>
	public void GetConvertAuthLogin ()
	{
		convert_account = 1;
		RaldavikServer.instance.RequestAuthlogin (true);
	}

	public void GetNicknameCheck (string nickname)
	{
		RaldavikServer.instance.RequestGetNicknameCheck (nickname);
	}

	public void GetProfileCreate ()
	{
		RaldavikServer.instance.RequestProfileCreate ();
	}

	public void GetProfilePhotoEdit (string name, int slot)
	{
		RaldavikServer.instance.RequestProfilePhotoEdit (name, slot);
	}

	/// <summary>
	/// During the cooldown the call does nothing, and nothing tells the caller; the lobby reply
	/// re-arms the cooldown.
	/// </summary>
	public void GetLobbyInfo ()
	{
		if (IsLobbyInfoCallOK ()) {
			RaldavikServer.instance.RequestLobbyInfo ();
		}
	}

	public void GetRecommendedUsers ()
	{
		if (IsRecommendCallOK ()) {
			// The request also needs a location; with latitude and longitude both 0 nothing is
			// sent and no cooldown starts.
			if (Raldavik.GAME_DATA.latitude != 0f || Raldavik.GAME_DATA.longitude != 0f) {
				RaldavikServer.instance.RequestRecommendedUsers ();
			}
		}
	}

	public void GetMusicTop1 (int index)
	{
		RaldavikServer.instance.RequestMusicTop1 (index);
	}

	public void GetMusicTopRanker (int index)
	{
		RaldavikServer.instance.RequestMusicTopRanker (index);
	}

	public void GetProfileInfo (long player_uid)
	{
		// Uids of 1000 or less are not requested.
		if (player_uid > 1000) {
			RaldavikServer.instance.RequestProfileInfo (player_uid);
		}
	}

	public void GetProfileNicknameEdit (string nick)
	{
		RaldavikServer.instance.RequestProfileNicknameEdit (nick);
	}

	public void GetProfileBirthEdit (int birth, string blood, int constellation)
	{
		RaldavikServer.instance.RequestProfileBirthEdit (birth, blood, constellation);
	}

	public void GetProfileIntroductionEdit (string intro)
	{
		RaldavikServer.instance.RequestProfileIntroductionEdit (intro);
	}

	public void GetProfilePhotoSlotBuy ()
	{
		RaldavikServer.instance.RequestProfilePhotoSlotBuy ();
	}

	public void GetProfileHeartSend (long player_uid, int count)
	{
		// Players below level 3, computed from exp, get message 59 and nothing is sent. Otherwise
		// count and receiver are kept for the reply's log.
		if (UtilManager.instance.GetLevelFromExp (Raldavik.GAME_DATA.exp) < 3) {
			PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [59]);
		} else {
			heart_count = count;
			heart_receiver = player_uid.ToString ();
			RaldavikServer.instance.RequestProfileHeartSend (player_uid);
		}
	}

	public void GetAuthWithdrawal ()
	{
		RaldavikServer.instance.RequestAuthWithdrawal ();
	}

	public void GetAuthWithdrawalCancel ()
	{
		RaldavikServer.instance.RequestAuthWithdrawalCancel ();
	}

	public void GetAuthConvertGuest ()
	{
		RaldavikServer.instance.RequestAuthConvertGuest ();
	}

	public void GetStoreItemList (int client_category, bool forced)
	{
		// The client category is 0-based and the server's is 1-based: client 0 is sent as 1.
		// forced bypasses the cooldown but does not change it; the reply re-arms it.
		int serverCategory = client_category + 1;
		if (IsShopListCallOK (client_category) || forced) {
			Debug.Log (string.Format ("Shop call ok : forced={0}", forced));
			RaldavikServer.instance.RequestStoreItemList (serverCategory);
		} else {
			Debug.Log ("Shop call no!");
		}
	}

	public void GetInventoryList (int category)
	{
		RaldavikServer.instance.RequestInventoryList (category);
	}

	public void GetCardList ()
	{
		RaldavikServer.instance.RequestCardList ();
	}

	public void GetCardDelete (long card_idx)
	{
		RaldavikServer.instance.RequestCardDelete (card_idx);
	}

	public void GetCardMain (long card_idx)
	{
		RaldavikServer.instance.RequestCardMain (card_idx);
	}

	public void GetStoreNoteBuy (int itemcode)
	{
		RaldavikServer.instance.RequestStoreNotesymbolsBuy (itemcode);
	}

	public void GetStorePointBuy (int itemcode)
	{
		RaldavikServer.instance.RequestStorePointBuy (itemcode);
	}

	public void GetStoreCardBuy (int itemcode)
	{
		RaldavikServer.instance.RequestStoreCardBuy (itemcode);
	}

	public void GetStoreVoucherBuy (int itemcode)
	{
		RaldavikServer.instance.RequestStoreVoucherBuy (itemcode);
	}

	public void GetStoreDiamondBuy (int itemcode)
	{
		RaldavikServer.instance.RequestStoreDiamondBuy (itemcode);
	}

	public void GetStoreDiamondBuyFail (int itemcode)
	{
		RaldavikServer.instance.RequestStoreDiamondBuyFail (itemcode);
	}

	public void GetStoreDiamondBuyCheck (int itemcode)
	{
		RaldavikServer.instance.RequestStoreDiamondBuyCheck (itemcode);
	}

	public void GetStoreDiamondBuyCheckFail (int itemcode)
	{
		RaldavikServer.instance.RequestStoreDiamondBuyCheckFail (itemcode);
	}

	public void GetStoreDiamondSupply (int itemcode, string receipt)
	{
		RaldavikServer.instance.RequestStoreDiamondSupply (itemcode, receipt);
	}

	public void GetChannelInfo360 (string authcode)
	{
		RaldavikServer.instance.RequestChannelInfo360 (authcode);
	}

	public void GetSdkChannelInfo (string _appid, string _channelid, string _userid, string _token, string _channel_param)
	{
		RaldavikServer.instance.RequestSdkChannelInfo (_appid, _channelid, _userid, _token, _channel_param);
	}

	public void GetGameStart ()
	{
		RaldavikServer.instance.RequestGameStart ();
	}

	public void GetGameResult ()
	{
		RaldavikServer.instance.RequestGameResult ();
	}

	public void GetMyPlayRank ()
	{
		RaldavikServer.instance.RequestMyPlayRank ();
	}

	public void GetBuySongList ()
	{
		RaldavikServer.instance.RequestBuySongList ();
	}

	public void GetFreeSongList ()
	{
		// Sent only after the free music cooldown; the free_song_list reply re-arms it.
		if (IsFreeMusicCallOK ()) {
			RaldavikServer.instance.RequestFreeSongList ();
		}
	}

	public void GetSongBuy (int song_id)
	{
		// Stored before the request so the reply can name the song for analytics and logs.
		buying_song_id = song_id;
		RaldavikServer.instance.RequestSongBuy (song_id);
	}

	public void GetClubNameCheck (string name)
	{
		RaldavikServer.instance.RequestGetClubNameCheck (name);
	}

	public void GetClubCreate (string name, string photo, string intro)
	{
		RaldavikServer.instance.RequestGetClubCreate (name, photo, intro);
	}

	public void GetClubInfo ()
	{
		RaldavikServer.instance.RequestGetClubInfo ();
	}

	public void GetClubHome (long club_id)
	{
		// Club ids of 0 or less are not requested.
		if (club_id > 0) {
			RaldavikServer.instance.RequestGetClubHome (club_id);
		}
	}

	public void GetClubGmClubList ()
	{
		RaldavikServer.instance.RequestGetClubGmClubList ();
	}

	public void GetClubList (int page)
	{
		RaldavikServer.instance.RequestGetClubList (page);
	}

	public void GetClubJoin (long club_id)
	{
		RaldavikServer.instance.RequestGetClubJoin (club_id);
	}

	public void GetClubWithdrawal ()
	{
		RaldavikServer.instance.RequestGetClubWithdrawal ();
	}

	public void GetClubRejoinItemBuy ()
	{
		RaldavikServer.instance.RequestGetClubRejoinItemBuy ();
	}

	public void GetClubJoinCancel ()
	{
		RaldavikServer.instance.RequestGetClubJoinCancel ();
	}

	public void GetClubWaitingList (int page)
	{
		RaldavikServer.instance.RequestGetClubWaitingList (page);
	}

	public void GetClubMemberList (int page)
	{
		RaldavikServer.instance.RequestGetClubMemberList (page);
	}

	public void GetClubMemberApprove (long target_uid)
	{
		RaldavikServer.instance.RequestGetClubMemberApprove (target_uid);
	}

	public void GetClubMemberDelete (long target_uid)
	{
		RaldavikServer.instance.RequestGetClubMemberDelete (target_uid);
	}

	public void GetClubMedalSend (int medal)
	{
		RaldavikServer.instance.RequestGetClubMedalSend (medal);
	}

	public void GetClubJoinTypeEdit (int type)
	{
		RaldavikServer.instance.RequestGetClubJoinTypeEdit (type);
	}

	public void GetClubPhotoEdit (string photo)
	{
		RaldavikServer.instance.RequestGetClubPhotoEdit (photo);
	}

	public void GetClubIntroEdit (string intro)
	{
		RaldavikServer.instance.RequestGetClubIntroEdit (intro);
	}

	public void GetClubSearch (string name)
	{
		RaldavikServer.instance.RequestGetClubSearch (name);
	}

	public void GetClubMemberSearch (string nickname)
	{
		RaldavikServer.instance.RequestGetClubMemberSearch (nickname);
	}

	public void GetClubGmClubMemberList (int page)
	{
		RaldavikServer.instance.RequestGetClubGmClubMemberList (page);
	}

	public void GetFriendRanking ()
	{
		// Each ranking request below is gated by its own slot, matching the slot its reply
		// re-arms.
		if (IsRankingCallOK (0)) {
			RaldavikServer.instance.RequestGetFriendRanking ();
		}
	}

	public void GetGmClubRanking ()
	{
		if (IsRankingCallOK (4)) {
			RaldavikServer.instance.RequestGetGmClubRanking ();
		}
	}

	public void GetClubRanking ()
	{
		if (IsRankingCallOK (5)) {
			RaldavikServer.instance.RequestGetClubRanking ();
		}
	}

	public void GetInClubGameRanking ()
	{
		if (IsRankingCallOK (6)) {
			RaldavikServer.instance.RequestGetInClubGameRanking ();
		}
	}

	public void GetInClubPopularityRanking ()
	{
		if (IsRankingCallOK (7)) {
			RaldavikServer.instance.RequestGetInClubPopularityRanking ();
		}
	}

	public void GetInClubMedalRanking ()
	{
		if (IsRankingCallOK (8)) {
			RaldavikServer.instance.RequestGetInClubMedalRanking ();
		}
	}

	public void GetAllGameScoreRanking ()
	{
		if (IsRankingCallOK (9)) {
			RaldavikServer.instance.RequestGetAllGameScoreRanking ();
		}
	}

	public void GetAllPopularityRanking ()
	{
		if (IsRankingCallOK (10)) {
			RaldavikServer.instance.RequestGetAllPopularityRanking ();
		}
	}

	public void GetCashRanking ()
	{
		if (IsRankingCallOK (11)) {
			RaldavikServer.instance.RequestGetCashRanking ();
		}
	}

	public void GetFriendNearbyOtherGender ()
	{
		int keyNumber;
		// Picks the same slot as the other-gender reply: gender 1 uses 3, anything else 2.
		if (Raldavik.GAME_DATA.gender == 1) {
			keyNumber = 3;
		} else {
			keyNumber = 2;
		}
		if (IsRankingCallOK (keyNumber)) {
			RaldavikServer.instance.RequestGetFriendNearbyOtherGender ();
		}
	}

	public void GetFriendNearbyEqualGender ()
	{
		int keyNumber;
		// Mirror of the other-gender mapping: gender 1 uses 2, anything else 3.
		if (Raldavik.GAME_DATA.gender == 1) {
			keyNumber = 2;
		} else {
			keyNumber = 3;
		}
		if (IsRankingCallOK (keyNumber)) {
			RaldavikServer.instance.RequestGetFriendNearbyEqualGender ();
		}
	}

	public void GetFriendList ()
	{
		RaldavikServer.instance.RequestGetFriendList ();
	}

	public void GetFriendSlotBuy (int count)
	{
		RaldavikServer.instance.RequestGetFriendSlotBuy (count);
	}

	public void GetFriendAdd (long user_uid)
	{
		// Sends only while friend slots remain; slot count minus current friends must be above 0,
		// or message 58 is shown.
		int remainSlot = Raldavik.GAME_DATA.friends_slot_count - Raldavik.GAME_DATA.friend_uid.Count;
		Debug.Log (string.Format ("Add Friend : Slot={0} Friend={1}", Raldavik.GAME_DATA.friends_slot_count, Raldavik.GAME_DATA.friend_uid.Count));
		if (remainSlot > 0) {
			RaldavikServer.instance.RequestGetFriendAdd (user_uid);
		} else {
			PopupManager.instance.OpenPopup (Raldavik.GAME_DATA.dicIngameMessage [58]);
		}
	}

	public void GetFriendDelete (long user_uid)
	{
		RaldavikServer.instance.RequestGetFriendDelete (user_uid);
	}

	public void GetPostboxList ()
	{
		RaldavikServer.instance.RequestGetPostboxList ();
	}

	public void GetPostboxNewCheck ()
	{
		RaldavikServer.instance.RequestGetPostboxNewCheck ();
	}

	public void GetPostboxUse (long post_id, long sender)
	{
		// The sender is kept so the use reply can log who sent the post.
		post_sender = sender;
		RaldavikServer.instance.RequestGetPostboxUse (post_id);
	}

	public void GetChatMainNewCheck ()
	{
		RaldavikServer.instance.RequestGetChatMainNewCheck ();
	}

	public void GetChatNewCheck ()
	{
		RaldavikServer.instance.RequestGetChatNewCheck ();
	}

	public void GetChatList ()
	{
		RaldavikServer.instance.RequestGetChatList ();
	}

	public void GetChatContentsList (long sender_uid)
	{
		RaldavikServer.instance.RequestGetChatContentsList (sender_uid);
	}

	public void GetChatSend (long receiver_uid, string message)
	{
		RaldavikServer.instance.RequestGetChatSend (receiver_uid, message);
	}

	public void GetChatBoxDelete (long user_id)
	{
		RaldavikServer.instance.RequestGetChatBoxDelete (user_id);
	}

	public void GetVoteList ()
	{
		RaldavikServer.instance.RequestGetVoteList ();
	}

	public void GetVoteAlreadyCheck ()
	{
		RaldavikServer.instance.RequestGetVoteAlreadyCheck ();
	}

	public void GetVoteInsert (int singer_id)
	{
		RaldavikServer.instance.RequestGetVoteInsert (singer_id);
	}

	public void GetVoteSingerList ()
	{
		RaldavikServer.instance.RequestGetVoteSingerList ();
	}

	public void GetPopupNotice ()
	{
		RaldavikServer.instance.RequestGetPopupNotice ();
	}

	public void GetPopupEvent ()
	{
		RaldavikServer.instance.RequestGetPopupEvent ();
	}

	public void GetExp50ProItemBuy (int song_idx)
	{
		RaldavikServer.instance.RequestGetGameExp50ProItemBuy (song_idx);
	}

	public void GetDailyRewardList ()
	{
		RaldavikServer.instance.RequestGetDailyRewardList ();
	}

	public void GetDailyRewardBuy (int day_no)
	{
		RaldavikServer.instance.RequestGetDailyRewardBuy (day_no);
	}

	public void GetCouponInsert (string coupon_code)
	{
		RaldavikServer.instance.RequestGetCouponInsert (coupon_code);
	}
	#endregion

	#region "Log"
	/// <summary>
	/// Log requests go to the server through RaldavikServer; the reply handlers above call them
	/// after the matching success.
	/// </summary>
	public void SetLogGameJoin ()
	{
		RaldavikServer.instance.RequestLogGameJoin ();
	}

	public void SetLogGameLogin ()
	{
		RaldavikServer.instance.RequestLogGameLogin ();
	}

	public void SetLogGameLogout ()
	{
		RaldavikServer.instance.RequestLogGameLogout ();
	}

	public void SetLogGameWithdrawal ()
	{
		RaldavikServer.instance.RequestLogGameJoin ();
	}

	public void SetLogGameWithdrawalCancel ()
	{
		RaldavikServer.instance.RequestLogGameJoin ();
	}

	public void SetLogGamePlayStart ()
	{
		RaldavikServer.instance.RequestLogGamePlayStart ();
	}

	public void SetLogGamePlayEnd ()
	{
		RaldavikServer.instance.RequestLogGamePlayEnd ();
	}

	public void SetLogIAP (int itemcode)
	{
		RaldavikServer.instance.RequestLogIAP (itemcode);
	}

	public void SetLogItemPointBuy (int itemcode)
	{
		RaldavikServer.instance.RequestLogItemPointBuy (itemcode);
	}

	public void SetLogItemNotesymolsBuy (int itemcode)
	{
		RaldavikServer.instance.RequestLogItemNotesymbolsBuy (itemcode);
	}

	public void SetLogItemEtcBuy (int itemcode)
	{
		RaldavikServer.instance.RequestLogItemEtcBuy (itemcode);
	}

	public void SetLogCharacterBuy (int itemcode, Raldavik.SPIRIT_CARD card, int beforeDiamond)
	{
		RaldavikServer.instance.RequestLogCharacterBuy (itemcode, card, beforeDiamond);
	}

	public void SetLogSongBuy (int songid)
	{
		RaldavikServer.instance.RequestLogSongBuy (songid);
	}

	public void SetLogGameItemBuy ()
	{
		RaldavikServer.instance.RequestLogGameItemBuy ();
	}

	public void SetLogPhotoSlotBuy (int slot)
	{
		RaldavikServer.instance.RequestLogPhotoSlotBuy (slot);
	}

	public void SetLogFriendSlotBuy (int slot)
	{
		RaldavikServer.instance.RequestLogFriendSlotBuy (slot);
	}

	public void SetLogHeartSend (int count, string receiver)
	{
		RaldavikServer.instance.RequestLogHeartSend (count, receiver);
	}

	public void SetLogPostReceive (int type, int cnt, long sender)
	{
		RaldavikServer.instance.RequestLogPostReceive (type, cnt, sender);
	}
	#endregion
}
