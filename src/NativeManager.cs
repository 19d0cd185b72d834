/*
 * Bridges the game to native platform SDKs. Outbound methods send requests through the current
 * Android activity, Bonjour or the Social sharing API. Inbound handlers receive results as strings
 * and write them into Raldavik.ACCOUNT_DATA or Raldavik.IAP_DATA. Channel logins converge on
 * AuthPass, which maps the channel id to an sns type and a display name, saves the account and
 * asks NetworkManager for auth info. Purchase handlers report back using IAP_DATA.order_itemcode,
 * so that field must hold the pending order from the SnowFishBuy call until the result arrives.
 */
using UnityEngine;
using System;

public class NativeManager : MonoBehaviour
{
	/// <summary>
	/// Java activity handle used for every Android call. It stays null unless Start ran on Android.
	/// Only PushSetting, UnZipRequest and Kugou_ExitBeforeRequest_N2U check the platform
	/// themselves, so callers of the other Android methods must already be on Android.
	/// </summary>
	private AndroidJavaObject AndroidActivity = null;

	private static NativeManager _instance = null;
	/// <summary>
	/// Logs when read before any Awake has set the singleton, but still returns null, so callers
	/// must handle null themselves.
	/// </summary>
	public static NativeManager instance {
		get {
			if (_instance == null) {
				Debug.Log("NativeManager is null.");
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Keeps the first instance as the singleton and keeps it alive across scene loads. Any later
	/// copy destroys its whole GameObject, not just this component, so every other component on a
	/// duplicate's GameObject is lost as well.
	/// </summary>
	void Awake()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (this.gameObject);
		}
	}
	
	void Start()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            // This is the usual Unity route to the running Android activity: UnityPlayer exposes
            // it as the static field currentActivity.
            AndroidJavaClass JC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidActivity = JC.GetStatic<AndroidJavaObject>("currentActivity");
        }

        Debug.Log("dalvolin(Nornero) , 4399手机游戏 37玩 HTC聚乐");


        // Both app ids are set at startup, before any of the UMSocial methods below authorize or
        // share.
        Social.SetAppKey(Raldavik.SDK_APP_INFO.umeng_appkey);
        Social.SetWechatAppId(Raldavik.SDK_APP_INFO.wechat_appid);
    }
	
	void Update()
	{
	}

	/// <summary>
	/// Finishes a social login started by UMSocialWeiboLogin. Type 2 (Android) or 30 (iPhone) picks
	/// the channel name, and any other type keeps the previous name. The uid is stored as sns id
	/// with the constant 2, and the account is saved before the analytics start and the auth
	/// request.
	/// </summary>
	private void NativeLoginSuccess(string uid , int type)
	{
		switch(type)
		{
		case 2:
			Raldavik.ACCOUNT_DATA.channel_name = "dalvolin(Nornero)";
			break;
		case 30:
			Raldavik.ACCOUNT_DATA.channel_name = "Apple";
			break;
		}
        
		Raldavik.ACCOUNT_DATA.SetSnsType(type);
		Raldavik.ACCOUNT_DATA.SetSnsId(uid, 2);

		UtilManager.instance.SaveAccountData();
		
		// Analytics start only when enabled in SYSTEM_CONFIG and guest_type is 2; AuthPass applies
		// the same check.
		if(Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2)
		{
			TalkingDataGA.OnStart(Raldavik.SDK_APP_INFO.tdga_appid, Raldavik.ACCOUNT_DATA.channel_name);
		}
		
		// LoginManager may be absent from the current scene, so the page switch is skipped in that
		// case while the auth request below still goes out.
		if(LoginManager.instance != null)
		{
			LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
		}
		
		NetworkManager.instance.GetAuthInfo();
	}

	public void PPLogin()
	{
		Bonjour.initSDK( 0,
	                       		"YOUR_PP_APP_KEY",
	                       		false,
	                       		6,
	                       		true,
	                       		true,
	                       		true,
	                       		"close recharge message",
	                       		true,
	                       		true,
	                       		false,
	                       		false,
	                       		"NativeManager");
	}
	
	public void PPLoginView()
	{
		Bonjour.showLoginView();
	}
	
	/// <summary>
	/// PP login result. The notification string serves as both channel user id and token, with a
	/// fixed product code and the "{obrelor-pp}" channel id, which AuthPass maps to sns type 31.
	/// </summary>
	void U3D_loginCallBack(string paramNoti)
	{
		Debug.Log("U3D_loginCallBack------LoginState:"+Bonjour.PPLoginState());
		
		Raldavik.ACCOUNT_DATA.ProductCode  		= "0123456789";
		Raldavik.ACCOUNT_DATA.ChannelId	   		= "{obrelor-pp}";
		Raldavik.ACCOUNT_DATA.ChannelUserId 	= paramNoti;
		Raldavik.ACCOUNT_DATA.Token	       		= paramNoti;
        
		AuthPass();
	}
	
	void U3D_logOffCallBack()
	{
		Debug.Log("U3D_logOffCallBack-");
	}
	
	void U3D_payResultCallBack(string paramNoti)
	{
		if(int.Parse(paramNoti) == 0)
		{
		}
		Debug.Log("U3D_payResultCallBack-"+paramNoti);
	}
	
	void U3D_closePageViewCallBack(string paramNoti)
	{
		Debug.Log("U3D_closePageViewCallBack-"+paramNoti);
	}
	
	void U3D_closeWebViewCallBack(string paramNoti)
	{
		Debug.Log("U3D_closeWebViewCallBack-"+paramNoti);
	}
	
	/// <summary>
	/// Reopens the Bonjour login view, the same call PPLoginView makes.
	/// </summary>
	void U3D_ppVerifyingUpdatePassCallBack()
	{
		
		Bonjour.showLoginView();
		
	}

    /// <summary>
    /// Reuses an existing SINA authorization only when an sns id is also stored. In that case the
    /// auth request goes out first and the login page loads after it, with no new Authorize round
    /// trip.
    /// </summary>
    public void UMSocialWeiboLogin()
	{
		if(Social.IsAuthorized(Platform.SINA) && !string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.GetSnsId()))
		{
			NetworkManager.instance.GetAuthInfo();
				
			if(LoginManager.instance != null)
			{
				LoginManager.instance.LoadPage(LoginManager.PageID.WEIBOLOGIN);
			}
		}
		else
		{
			// An authorization without a stored sns id is deleted with a null callback, and
			// Authorize is called right after it.
			if(Social.IsAuthorized(Platform.SINA))
			{
				Social.DeleteAuthorization(Platform.SINA, null);
			}

			Social.Authorize(Platform.SINA, (Platform platform, int stCode, string usid, string token) => {
				// Status 200 means success. The running platform picks the login type, 30 on
				// iPhone and 2 on Android; on any other platform a successful authorization does
				// nothing.
				if (stCode == 200) {

					if(Application.platform == RuntimePlatform.IPhonePlayer)
					{
						NativeLoginSuccess(usid, 30);
					}
					else if(Application.platform == RuntimePlatform.Android)
					{
						NativeLoginSuccess(usid, 2);
					}
				}
				else
				{
					Debug.Log ("Auth Fail.");
				}
			});
		}
	}

	/// <summary>
	/// Re-authorizes SINA for account conversion. When an authorization exists, Authorize runs
	/// inside the delete callback, so it starts only after a delete that returned 200; a delete
	/// with any other status ends the flow without a log. The new usid is written straight to
	/// sns_id, not through SetSnsId, before GetConvertAuthLogin is called.
	/// </summary>
	public void UMSocialWeiboConvertLogin()
	{
		if(Social.IsAuthorized(Platform.SINA))
		{
			Social.DeleteAuthorization(Platform.SINA, 
				                           (Platform platform, int stCode, string usid, string token) => {
				if (stCode == 200) {

					Debug.Log("Delete Auth Success");

					Social.Authorize(Platform.SINA, (Platform platform1, int stCode1, string usid1, string token1) => {
						
						if (stCode1 == 200) {
							Raldavik.ACCOUNT_DATA.sns_id = usid1;
							
							Debug.Log("Convert Auth Success 1");
							NetworkManager.instance.GetConvertAuthLogin();
						}
						else
						{
							Debug.Log ("Auth Fail. 1");
						}
					});
				}
			});
		}
		else
		{
			Social.Authorize(Platform.SINA, (Platform platform2, int stCode2, string usid2, string token2) => {
				
				if (stCode2 == 200) {
					Raldavik.ACCOUNT_DATA.sns_id = usid2;
					
					Debug.Log("Convert Auth Success 2");
					NetworkManager.instance.GetConvertAuthLogin();
				}
				else
				{
					Debug.Log ("Auth Fail. 2");
				}
			});
		}
	}

	/// <summary>
	/// Shares the text together with the image at persistentDataPath/screenshot.jpg. Nothing in
	/// this method writes that file, so it has to exist before the call.
	/// </summary>
	public void UMSocialWeiboPost(string _text)
	{
		if(Social.IsAuthorized(Platform.SINA))
		{
			Social.ShareDelegate OnShareCallBack = (Platform platform2, int stCode2, string errorMsg) => {
				if (stCode2 == 200) {
					Debug.Log("Post OK");
				}
				else {
					Debug.Log(string.Format("Post Fail : {0}", errorMsg));
				}
			};
			
			Social.DirectShare(Platform.SINA, _text, string.Format("{0}/screenshot.jpg", Application.persistentDataPath), OnShareCallBack);
		}
		else
		{
			// When authorization comes first, a successful post by a player whose guest_type is 1
			// also records the usid from that authorization as sns_id. Players with any other
			// guest_type keep their current id.
			Social.Authorize(Platform.SINA, (Platform platform, int stCode, string usid, string token) => {
				if (stCode == 200) {
					
					Social.ShareDelegate OnShareCallBack = (Platform platform2, int stCode2, string errorMsg) => {
						if (stCode2 == 200) {
							Debug.Log("Post OK");
							
							if(Raldavik.ACCOUNT_DATA.guest_type == 1)
							{
								Raldavik.ACCOUNT_DATA.sns_id = usid;
							}
						}
						else {
							Debug.Log(string.Format("Post Fail : {0}", errorMsg));
						}
					};
					
					Social.DirectShare(Platform.SINA, _text, string.Format("{0}/screenshot.jpg", Application.persistentDataPath), OnShareCallBack);
				}
				else
				{
					Debug.Log ("Auth Fail.");
				}
			});
		}
	}

	/// <summary>
	/// Checks and requests authorization on WEIXIN_CIRCLE. Unlike UMSocialWeiboPost, a successful
	/// post here never changes any account field; only the usid is logged.
	/// </summary>
	public void UMSocialWeChatPost(string _text)
	{
		if(Social.IsAuthorized(Platform.WEIXIN_CIRCLE))
		{
			Social.ShareDelegate OnShareCallBack = (Platform platform2, int stCode2, string errorMsg) => {
				if (stCode2 == 200) {
					Debug.Log("Post OK");
				}
				else {
					Debug.Log(string.Format("Post Fail : {0}", errorMsg));
				}
			};
			
			Social.DirectShare(Platform.SINA, _text, string.Format("{0}/screenshot.jpg", Application.persistentDataPath), OnShareCallBack);
		}
		else
		{
			Debug.Log("Call Authorize.");
			Social.Authorize(Platform.WEIXIN_CIRCLE, (Platform platform, int stCode, string usid, string token) => {
				if (stCode == 200) {

					Debug.Log(string.Format("Auth Success : usid={0}", usid));

					Social.ShareDelegate OnShareCallBack = (Platform platform2, int stCode2, string errorMsg) => {
						if (stCode2 == 200) {
							Debug.Log("Post OK");
						}
						else {
							Debug.Log(string.Format("Post Fail : {0}", errorMsg));
						}
					};

					Social.DirectShare(Platform.SINA, _text, string.Format("{0}/screenshot.jpg", Application.persistentDataPath) , OnShareCallBack);
				}
				else
				{
					Debug.Log ("Auth Fail.");
				}
			});
		}
	}

	/// <summary>
	/// Opens the share panel with the same screenshot path; the result is only logged.
	/// </summary>
	public void UMSocialMultiPost(string _text)
	{
		Debug.Log("UMSocialMultiPost");
		Platform[] platform = new Platform[1];
		
		Social.ShareDelegate OnShareCallBack = (Platform platform2, int stCode2, string errorMsg) => {
			if (stCode2 == 200) {
				Debug.Log("Post OK");
			}
			else {
				Debug.Log(string.Format("Post Fail : {0}", errorMsg));
			}
		};
		
		Social.OpenShareWithImagePath(platform, _text, string.Format("{0}/screenshot.jpg", Application.persistentDataPath), OnShareCallBack);
	}



	/// <summary>
	/// Both Weibo requests pass the fixed arguments 1 and "1" to the activity, so AndroidActivity
	/// must be set.
	/// </summary>
	public void WeiboLoginRequest()
	{
		Debug.Log("WeiboLoginRequest()");
		
		AndroidActivity.Call("WeiboLogin", 1, "1");
	}
	
	public void WeiboFunctionRequest()
	{
		Debug.Log("WeiboFunctionRequest()");
		
		AndroidActivity.Call("WeiboFunction", 1, "1");
	}
	
	
	/// <summary>
	/// Sends a request to the activity by TYPE: 1 passes "0", 2 builds an order payload, and 3
	/// sends channel details. Any other TYPE only logs.
	/// </summary>
	public void SnowFishBuy(int TYPE)
	{
		Debug.Log("SnowFishBuy() - 안드로이드로 요청 : SDK360 -> TYPE : " + TYPE);
		
		if(TYPE == 1)
		{
			AndroidActivity.Call ("SnowFishBuy", TYPE, "0");
		}
		else if(TYPE == 2)
		{
			Debug.Log("SnowFishBuy() - 안드로이드로 요청 : 네이티브로 구매 요청!!!");
			
			// The two conditions on guest_login cover every value, so exactly one payload is sent.
			// Its fields are price, name, quantity 1, "user_uid|order_id" and callback url, each
			// followed by a comma. For example, price 6, name Gems, uid 42, order A1 and url u
			// give "6,Gems,1,42|A1,u,".
			if(Raldavik.SYSTEM_CONFIG.guest_login != 2)
			{
				AndroidActivity.Call ("SnowFish_U2N_1" , 
				                      3,  
				                      Raldavik.GAME_DATA.dicShopItemList[0][Raldavik.IAP_DATA.order_itemcode].item_price + "," + 
				                      Raldavik.GAME_DATA.dicShopItemList[0][Raldavik.IAP_DATA.order_itemcode].item_name  + "," + 
				                      1 														 					 + "," +
				                      Raldavik.ACCOUNT_DATA.user_uid + "|" + Raldavik.IAP_DATA.order_id					 + "," +
				                      Raldavik.IAP_DATA.callback_url												 + ","			
				                    );
			}
			
			// When guest_login is 2, the second field is order_id instead of the item name, so the
			// same example gives "6,A1,1,42|A1,u,".
			if(Raldavik.SYSTEM_CONFIG.guest_login == 2)
			{
				AndroidActivity.Call ("SnowFish_U2N_1" , 
				                      3,  
				                      Raldavik.GAME_DATA.dicShopItemList[0][Raldavik.IAP_DATA.order_itemcode].item_price + "," + 
				                      Raldavik.IAP_DATA.order_id + "," +
				                      1 														 					 + "," +
				                      Raldavik.ACCOUNT_DATA.user_uid + "|" + Raldavik.IAP_DATA.order_id					 + "," +
				                      Raldavik.IAP_DATA.callback_url												 + ","			
				                    );
			}



		}
		else if(TYPE == 3)
		{
			// Sends four channel fields from IAP_DATA, each followed by a comma including the
			// last, for example "t,c,n,a,".
			AndroidActivity.Call("SnowFishBuy", TYPE, Raldavik.IAP_DATA.access_token + "," + 
			                     				  Raldavik.IAP_DATA.channel_id + "," + 
			                     				  Raldavik.IAP_DATA.channel_name + "," + 
			                     				  Raldavik.IAP_DATA.channel_avatar + ",");
		}
	}
	
	/// <summary>
	/// The string argument is ignored; the native back key is simply forwarded to SceneManager.
	/// </summary>
	void BackButton_FromAndroid(string Nothing)
	{
		Debug.Log("BackButton ( Native )");
		SceneManager.instance.ClickBackButton();
	}
	
	/// <summary>
	/// Repeats the tail of NativeLoginSuccess (store the id with 2, save, request auth) but sets
	/// neither sns type nor channel name.
	/// </summary>
	void WeiboUID_FromAndroid(string UID)
	{
		Debug.Log("WeiboUID_FromAndroid (WeiboUID) : " + UID);

		Raldavik.ACCOUNT_DATA.SetSnsId(UID, 2);
		
		UtilManager.instance.SaveAccountData();
		NetworkManager.instance.GetAuthInfo();
	}
	
	void SDK360AuthCode_FromAndroid(string authCode)
	{
		Debug.Log("SDK360AuthCode_FromAndroid (WeiboUID) received");
		
		NetworkManager.instance.GetChannelInfo360(authCode);
	}
	
	/// <summary>
	/// Ignores the auth code and repeats the TYPE 2 purchase request through the singleton, so
	/// IAP_DATA must still hold the pending order.
	/// </summary>
	void SDK360AlreadyLogin_FromAndroid(string authCode)
	{
		instance.SnowFishBuy( 2 );
	}
	
	/// <summary>
	/// The message is only logged; the server check uses the stored order_itemcode.
	/// </summary>
	void SDK360PaySuccess_FromAndroid( string message )
	{
		Debug.Log("SDK360AuthCode_FromAndroid (message) : " + message );
	
		NetworkManager.instance.GetStoreDiamondBuyCheck( Raldavik.IAP_DATA.order_itemcode );
	}

	public void MyPhotoCropRequest()
	{
		Debug.Log("MyPhotoCropRequest()");
		
		AndroidActivity.Call("MyPhotoCrop", 1, "1");
	}
	
	/// <summary>
	/// Only the exact string "FAILED" marks failure. Any other value, even an empty string, is
	/// passed on as the cropped image path, and a null argument makes Equals throw
	/// NullReferenceException.
	/// </summary>
	void MyPhotoCropDone_FromAndroid(string SuccessPath)
	{
		Debug.Log("MyPhotoCropDone (WeiboUID) : " + SuccessPath);
		
		if(SuccessPath.Equals("FAILED"))
		{
			PhotoManager.instance.GetImageFromDeviceFail();
		}
		else
		{
			PhotoManager.instance.GetImageFromDeviceComplete( SuccessPath );
		}
	}
	
	
	/// <summary>
	/// Forwards only when a is 1, to the same SnowFish_U2N_1 entry that SnowFishBuy calls with 3;
	/// any other value is only logged.
	/// </summary>
	public void ToAndroid(int a, string b)
	{
		Debug.Log("DebugNativeManager -> ToAndroid( " + a + " , " + b + " )");
		
		if(a == 1)
		{
			AndroidActivity.Call("SnowFish_U2N_1", a, b);
		}
	}

	/// <summary>
	/// Maps the flag to 1 for on and 2 for off. The two ifs are complementary, so exactly one call
	/// is made on Android and none elsewhere.
	/// </summary>
	public void PushSetting(bool pushOn)
	{
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (pushOn)
        {
            AndroidActivity.Call("PushSetting_U2N", 1, string.Empty);
        }

        if (pushOn == false)
        {
            AndroidActivity.Call("PushSetting_U2N", 2, string.Empty);
        }
    }

	/// <summary>
	/// Parses a pipe-delimited "product|channel|user|token|" message. Each step takes the text
	/// before the first pipe, then drops that text together with the pipe. Each of the four fields,
	/// including the last, needs a trailing pipe: a missing one makes IndexOf return -1, and Remove
	/// then throws ArgumentOutOfRangeException. "P|C|U|T|x" yields P, C, U and T, and the x is
	/// ignored.
	/// </summary>
	void SnowFish_LoginRequest(string str)
	{
		Debug.Log("NativeManager -> SnowFish_LoginRequest()");
		
		string getProductCode   = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getChannelId     = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getChannelUserId = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getToken         = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getProductCode   : " + getProductCode);
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getChannelId     : " + getChannelId);
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getChannelUserId : " + getChannelUserId);
		// The token is masked in the log while the other three fields are printed.
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getToken         : ***");
		
		Raldavik.ACCOUNT_DATA.ProductCode   	= getProductCode;
		Raldavik.ACCOUNT_DATA.ChannelId     	= getChannelId;
		Raldavik.ACCOUNT_DATA.ChannelUserId 	= getChannelUserId;
		Raldavik.ACCOUNT_DATA.Token         	= getToken;
        
		AuthPass();
	}
	
	/// <summary>
	/// Reads "user|param|" with the same pipe rules, then stores Channel_Param as the two fields
	/// joined again, so "u1|p1|" gives "u1|p1". The fixed channel id makes AuthPass choose sns type
	/// 40.
	/// </summary>
	private void Kugou_LoginRequest(string str)
	{
		string getChannelUserId     = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getChannel_Param     = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		
		Raldavik.ACCOUNT_DATA.ProductCode   	= string.Empty;
		Raldavik.ACCOUNT_DATA.ChannelId     	= "{obrelor-kugou}";
		Raldavik.ACCOUNT_DATA.ChannelUserId 	= getChannelUserId;
		Raldavik.ACCOUNT_DATA.Token         	= string.Empty;
		
		Raldavik.ACCOUNT_DATA.Channel_Param     = getChannelUserId + "|" + getChannel_Param;
        
		AuthPass();
	}
	
	/// <summary>
	/// Parses the same format as SnowFish_LoginRequest. Instead of AuthPass, it stores the sns id,
	/// saves, turns on auto-login and returns to the title through NetworkManager, and it never
	/// sets the sns type or channel name.
	/// </summary>
	void SnowFish_ReLoginRequest(string str)
	{
		Debug.Log("NativeManager -> SnowFish_LoginRequest()");
		
		string getProductCode   = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getChannelId     = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getChannelUserId = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		string getToken         = str.Remove(str.IndexOf("|"));	str = str.Remove(0, str.IndexOf("|") + 1);
		
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getProductCode   : " + getProductCode);
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getChannelId     : " + getChannelId);
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getChannelUserId : " + getChannelUserId);
		Debug.Log("NativeManager -> SnowFish_LoginRequest() getToken         : ***");
		
		Raldavik.ACCOUNT_DATA.ProductCode   	= getProductCode;
		Raldavik.ACCOUNT_DATA.ChannelId     	= getChannelId;
		Raldavik.ACCOUNT_DATA.ChannelUserId 	= getChannelUserId;
		Raldavik.ACCOUNT_DATA.Token         	= getToken;
		
		// For this one channel id, the parsed user id is replaced by the sns id already stored, so
		// that account keeps its earlier id.
		if(Raldavik.ACCOUNT_DATA.ChannelId == "{4ff036a1-3254eafe}")
		{
			Raldavik.ACCOUNT_DATA.ChannelUserId 	= Raldavik.ACCOUNT_DATA.GetSnsId();
		}
		
		if(string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.ChannelUserId) == false)
		{
			Raldavik.ACCOUNT_DATA.SetSnsId(Raldavik.ACCOUNT_DATA.ChannelUserId, 2);	// 각 채널별로 snsType은 2를 사용하기로 결정
		}
		
		UtilManager.instance.SaveAccountData();
		
		SceneManager.instance.isAutoLogin = true;
		
		NetworkManager.instance.OnGotoTitle(0);
	}

	private void SnowFish_LoginSuccess(string str)
	{
		Debug.Log("NativeManager -> SnowFish_LoginSuccess() : " + str);
	}
	
	/// <summary>
	/// Common end of the PP, SnowFish, Kugou and UC logins. The ChannelId written by the caller is
	/// matched exactly and case-sensitively against the table, and a match sets the sns type and
	/// display name. Two pairs of entries share a display name but differ in type, so only the sns
	/// type tells them apart.
	/// </summary>
	void AuthPass()
	{
		// Calls BackToTheTitleCancel when a TitleManager exists; it is the counterpart of the
		// BackToTheTitle call in SnowFish_LoginFailed.
		if(TitleManager.instance != null)
		{
			TitleManager.instance.BackToTheTitleCancel();
		}
		
		switch(Raldavik.ACCOUNT_DATA.ChannelId)
		{
		case "{E7FDED80-15C8FD56}": Raldavik.ACCOUNT_DATA.SetSnsType( 1  );	Raldavik.ACCOUNT_DATA.channel_name = "360";				break;	// 360
		case "{DD72FEA8-BCEE13F4}": Raldavik.ACCOUNT_DATA.SetSnsType( 3  );	Raldavik.ACCOUNT_DATA.channel_name = "小米(Xiaomi)";	break;	// xiaomi
		case "{164B940D-82A0EC42}": Raldavik.ACCOUNT_DATA.SetSnsType( 4  );	Raldavik.ACCOUNT_DATA.channel_name = "OPPO";				break;	// oppo
		case "{B4447B49-BC295EFE}": Raldavik.ACCOUNT_DATA.SetSnsType( 5  );	Raldavik.ACCOUNT_DATA.channel_name = "豌豆荚(Wandoujia)";break;	// wandoujia
		case "{FB589C6D-EBE9A197}": Raldavik.ACCOUNT_DATA.SetSnsType( 6  );	Raldavik.ACCOUNT_DATA.channel_name = "当乐网(Dangle)";		break;	// dangle
		case "{A15DC579-667D6DA6}": Raldavik.ACCOUNT_DATA.SetSnsType( 7  );	Raldavik.ACCOUNT_DATA.channel_name = "百度多酷(Baidu)";	break;	// baidu
		case "{F52F35C5-A04A1876}": Raldavik.ACCOUNT_DATA.SetSnsType( 8  );	Raldavik.ACCOUNT_DATA.channel_name = "UC";				break;	// uc
		case "{11B5148E-C73B3613}": Raldavik.ACCOUNT_DATA.SetSnsType( 9  );	Raldavik.ACCOUNT_DATA.channel_name = "斯凯科技（冒泡客）(Moposdk)";	break;	// mopo
		case "{FC9729AE-50FCAD69}": Raldavik.ACCOUNT_DATA.SetSnsType( 10 );	Raldavik.ACCOUNT_DATA.channel_name = "木蚂蚁(Mumayi)";		break;	// mumayi
		case "{F64D801F-9C555C7C}": Raldavik.ACCOUNT_DATA.SetSnsType( 11 );	Raldavik.ACCOUNT_DATA.channel_name = "腾讯应用宝(TecentApp)";break;	// tecent
		case "{5FE465A0-70528702}": Raldavik.ACCOUNT_DATA.SetSnsType( 12 );	Raldavik.ACCOUNT_DATA.channel_name = "电信爱游戏(ChinaTelecom)";	break;	// chinatelecom
		case "{F7373E8E-BC2700D7}": Raldavik.ACCOUNT_DATA.SetSnsType( 13 );	Raldavik.ACCOUNT_DATA.channel_name = "联通沃商店(ChinaUnicom)";	break;	// chinaunion
		case "{0993AC81-D95D4E48}": Raldavik.ACCOUNT_DATA.SetSnsType( 14 );	Raldavik.ACCOUNT_DATA.channel_name = "金立(Gionee)";		break;	// gionee
		case "{CE1EC100-25C4FE44}": Raldavik.ACCOUNT_DATA.SetSnsType( 15 );	Raldavik.ACCOUNT_DATA.channel_name = "移动游戏基地(ChinaMobile)";	break;	// chinamobile
		case "{C826E32D-4F9C1C68}": Raldavik.ACCOUNT_DATA.SetSnsType( 16 );	Raldavik.ACCOUNT_DATA.channel_name = "华为(Huawei)";		break;	// huawei
		case "{64A9CB03-9DF350BE}": Raldavik.ACCOUNT_DATA.SetSnsType( 17 );	Raldavik.ACCOUNT_DATA.channel_name = "丫丫玩(Yaya)";		break;	// yaya
		case "{A2D2F4AE-D400E281}": Raldavik.ACCOUNT_DATA.SetSnsType( 18 );	Raldavik.ACCOUNT_DATA.channel_name = "安智市场(AndroidMarket)";	break;	// androidmarket
		case "{4CB4C42B-71641CB3}": Raldavik.ACCOUNT_DATA.SetSnsType( 19 );	Raldavik.ACCOUNT_DATA.channel_name = "4399手机游戏";		break;	// 4399
		case "{152E84D3-CAB12856}": Raldavik.ACCOUNT_DATA.SetSnsType( 20 );	Raldavik.ACCOUNT_DATA.channel_name = "机锋网(Jifeng)";		break;	// jifeng
		case "{3E1CD1D5-A636F2C7}": Raldavik.ACCOUNT_DATA.SetSnsType( 21 );	Raldavik.ACCOUNT_DATA.channel_name = "N多市场(Nda)";		break;	// nda
		case "{81AB24E2-162D54BC}": Raldavik.ACCOUNT_DATA.SetSnsType( 22 );	Raldavik.ACCOUNT_DATA.channel_name = "联想(Lenovo)";		break;	// lenovo
		case "{3C3A138E-B2E6A951}": Raldavik.ACCOUNT_DATA.SetSnsType( 23 );	Raldavik.ACCOUNT_DATA.channel_name = "糖果游戏(Candy)";	break;	// candy
		case "{C06EF2BF-7E87C46C}": Raldavik.ACCOUNT_DATA.SetSnsType( 24 );	Raldavik.ACCOUNT_DATA.channel_name = "37玩";				break;	// 37
		case "{ABF07CC5-115B9437}": Raldavik.ACCOUNT_DATA.SetSnsType( 25 );	Raldavik.ACCOUNT_DATA.channel_name = "凤凰网(Phoenix)";	break;	// phoenix
		case "{C6B57081-95B3725C}": Raldavik.ACCOUNT_DATA.SetSnsType( 26 );	Raldavik.ACCOUNT_DATA.channel_name = "HTC聚乐";			break;	// jule
		case "{obrelor-pp}"     : Raldavik.ACCOUNT_DATA.SetSnsType( 31 );	Raldavik.ACCOUNT_DATA.channel_name = "PP";				break;	// pp
		case "{obrelor-kugou}"  : Raldavik.ACCOUNT_DATA.SetSnsType( 40 );	Raldavik.ACCOUNT_DATA.channel_name = "酷狗(Kugou)";		break;	// kugou
		case "{obrelor-zhangyue}" : Raldavik.ACCOUNT_DATA.SetSnsType( 41 );	Raldavik.ACCOUNT_DATA.channel_name = "掌阅(Zhangyue)";		break;	// zhangyue
		case "{42AC3F04-D0229A31}": Raldavik.ACCOUNT_DATA.SetSnsType( 51 );	Raldavik.ACCOUNT_DATA.channel_name = "海马(Haima)";		break;	// haima
		case "{48FA26AE-A2335CF1}": Raldavik.ACCOUNT_DATA.SetSnsType( 52 );	Raldavik.ACCOUNT_DATA.channel_name = "掌阅(Zhangyue)";		break;	// xiaomi_sdk
		case "{57ADC33A-8E62A919}": Raldavik.ACCOUNT_DATA.SetSnsType( 53 );	Raldavik.ACCOUNT_DATA.channel_name = "PPS";				break;	// pps
		case "{5EFCB428-547E62B1}": Raldavik.ACCOUNT_DATA.SetSnsType( 54 );	Raldavik.ACCOUNT_DATA.channel_name = "步步高(Vivo)";	break;	// vivo
		case "{ACAA9433-B9649EA6}": Raldavik.ACCOUNT_DATA.SetSnsType( 55 );	Raldavik.ACCOUNT_DATA.channel_name = "应用汇(Yingyonghui)";	break;	// yingyonghui
		case "{84C1B0C4-356B6863}": Raldavik.ACCOUNT_DATA.SetSnsType( 56 );	Raldavik.ACCOUNT_DATA.channel_name = "拇指玩(Muzhiwan)";	break;	// muzhiwan
		case "{60AA725A-32D4C67B}": Raldavik.ACCOUNT_DATA.SetSnsType( 57 );	Raldavik.ACCOUNT_DATA.channel_name = "酷狗(Kugou)";		break;	// kugou_sdk
		// Any id not listed above, including null, falls here with type 99 and the name "Unknown".
		default                   : Raldavik.ACCOUNT_DATA.SetSnsType( 99 );	Raldavik.ACCOUNT_DATA.channel_name = "Unknown";			break;	// none	
		}
		
		// Unknown channels get a generated user id. Range(0, 100) on ints returns 0 to 99, and the
		// format pads it to three digits, so 7 gives "obrelor007". This overwrites any id the
		// caller parsed.
		if(Raldavik.ACCOUNT_DATA.sns_type == 99)
		{
			Raldavik.ACCOUNT_DATA.ChannelUserId = "obrelor" + string.Format("{0:000}" , UnityEngine.Random.Range(0, 100));
		}
		
		// Empty ids are skipped, so this step never passes an empty or null value to SetSnsId.
		if(string.IsNullOrEmpty(Raldavik.ACCOUNT_DATA.ChannelUserId) == false)
		{
			Raldavik.ACCOUNT_DATA.SetSnsId(Raldavik.ACCOUNT_DATA.ChannelUserId, 2);
		}
		
		UtilManager.instance.SaveAccountData();
		
		if(Raldavik.SYSTEM_CONFIG.tdga_enable && Raldavik.ACCOUNT_DATA.guest_type == 2)
		{
			TalkingDataGA.OnStart(Raldavik.SDK_APP_INFO.tdga_appid, Raldavik.ACCOUNT_DATA.channel_name);
		}
		
		NetworkManager.instance.GetAuthInfo();
	}

	/// <summary>
	/// Android only: this asks the activity to run its exit request.
	/// </summary>
	public void NativeExit()
	{
		Debug.Log("NativeExitRequest");
		
        AndroidActivity.Call("ExitRequest_U2N", 1, string.Empty);
    }

    public void NativeSetRoleData()
    {
        Debug.Log("NativeSetRoleData");
        Debug.Log("REW NSRD : " + Raldavik.ACCOUNT_DATA.GetSnsId() + " , " + Raldavik.GAME_DATA.nickname);
        // The level is derived from exp at call time, so it matches GAME_DATA at the moment of the
        // call.
        AndroidActivity.Call("SetRoleData_U2N", Raldavik.ACCOUNT_DATA.GetSnsId(), Raldavik.GAME_DATA.nickname, UtilManager.instance.GetLevelFromExp(Raldavik.GAME_DATA.exp));
    }

	// 가입 실패 시에 타이틀로 돌아가게 만들기
	private void SnowFish_LoginFailed(string message)
	{
		Debug.Log("NativeManager -> SnowFish_LoginFailed (message) : " + message);
		
		if(TitleManager.instance != null)
		{
			TitleManager.instance.BackToTheTitle();
		}
	}

	// 구매 성공 시에 DB체크 하기
	private void SnowFish_PurchaseSuccess(string message)
	{
		// The message is only logged. The check uses the order_itemcode stored when the purchase
		// began, so that field must not change before this handler runs.
		Debug.Log("NativeManager -> SnowFish_PurchaseSuccess (message) : " + message);
		
		NetworkManager.instance.GetStoreDiamondBuyCheck(Raldavik.IAP_DATA.order_itemcode);
	}
	
	// 구매 실패 시에 데이터 삭제하기
	private void SnowFish_PurchaseFailed(string message)
	{
		Debug.Log("NativeManager -> SnowFish_PurchaseFailed (message) : " + message);
		// Reports the failure for the same stored order_itemcode; the message itself is only
		// logged.
		NetworkManager.instance.GetStoreDiamondBuyFail(Raldavik.IAP_DATA.order_itemcode);
	}
	
	// 로그아웃 후 타이틀로 이동
	private void SnowFish_LogOutCallback(string message)
	{
		Debug.Log("NativeManager -> SnowFish_LogOutCallback (message) : " + message);

		// Ends the same way as SnowFish_ReLoginRequest, turning on auto-login and returning to the
		// title, but without touching account data.
		SceneManager.instance.isAutoLogin = true;
		
		NetworkManager.instance.OnGotoTitle(0);
	}

	/// <summary>
	/// A UC login supplies only a session id, used as both user id and token; AuthPass maps this
	/// channel id to sns type 8.
	/// </summary>
	private void UC_LoginSuccess(string Sid)
	{
		Debug.Log("NativeManager -> UC_LoginSuccess");
		
		Raldavik.ACCOUNT_DATA.ProductCode  	= "0123456789";
		Raldavik.ACCOUNT_DATA.ChannelId	   	= "{F52F35C5-A04A1876}";
		Raldavik.ACCOUNT_DATA.ChannelUserId = Sid;
		Raldavik.ACCOUNT_DATA.Token	       	= Sid;
        
		AuthPass();
	}



	/// <summary>
	/// The order id appears only in the log. Success runs the server check for the stored
	/// order_itemcode.
	/// </summary>
	private void UC_OrderIdSend(string oId)
	{
		Debug.Log("NativeManager -> UC_OrderIdSend (oId) : " + oId);
		
		NetworkManager.instance.GetStoreDiamondBuyCheck(Raldavik.IAP_DATA.order_itemcode);
	}

	/// <summary>
	/// As with UC_OrderIdSend, the order id is only logged, and the failure is reported for the
	/// stored order_itemcode.
	/// </summary>
	private void UC_OrderIdFailed(string oId)
	{
		Debug.Log("NativeManager -> UC_OrderIdFailed (oId) : " + oId);
		
		NetworkManager.instance.GetStoreDiamondBuyFail(Raldavik.IAP_DATA.order_itemcode);
	}

    public void PackageNameRequest() // 호출 출처 -> NetworkManager
    {
        Debug.Log("PackageNameRequest");

        AndroidActivity.Call("PackageNameRequest_U2N", 1, string.Empty);
    }

    void PackageNameReceive(string packageName)
    {
    }

    /* iPhone 모드에서는 적용되지 않음 */
    public void UnZipRequest()
    {
        Debug.Log("UnZipRequest");

        // Unlike PackageNameRequest, this returns early off Android, so it does nothing on other
        // platforms.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidActivity.Call("UnZipRequest_U2N", 1, string.Empty);
    }

    /// <summary>
    /// Kugou purchase results mirror the SnowFish ones: success triggers the server check for the
    /// stored order_itemcode.
    /// </summary>
    private void Kugou_PurchaseSuccess_N2U(string message)
    {
        Debug.Log("NativeManager -> Kugou_PurchaseSuccess_N2U (message) : " + message);

        NetworkManager.instance.GetStoreDiamondBuyCheck(Raldavik.IAP_DATA.order_itemcode);
    }

    private void Kugou_PurchaseFailed_N2U(string message)
    {
        // The failure is reported for the stored order_itemcode; the message is only logged.
        Debug.Log("NativeManager -> Kugou_PurchaseFailed_N2U (message) : " + message);

        NetworkManager.instance.GetStoreDiamondBuyFail(Raldavik.IAP_DATA.order_itemcode);
    }

    // SDK 요청에 의한 이탈 프로세스 (Android ONLY)
    public void Kugou_ExitBeforeRequest_N2U()
    {
        Debug.Log("Kugou_ExitBeforeRequest_N2U");

        // Returns early off Android, so AndroidActivity is used only where Start could have set
        // it.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidActivity.Call("Kugou_ExitBeforeRequest_U2N", 1, string.Empty);
    }
}
