/*
 * Builds the game's client-to-server requests, sends them one after another, and hands the decoded
 * replies to subscribers through two events. Each public Request method fills a CtoS packet and
 * passes it to Send or SendLog. Most packets are stamped by Make with the account identity,
 * session and current sequence. Send and SendLog add the packet to a shared queue that a single
 * SendQueue coroutine drains by running Post on each item. Post picks compression and encryption
 * from whether the sam codec holds an AES key, then turns the reply into either OnReqComplete<T>
 * or an error event. OnReqComplete<T> checks error_code, deserializes into the reply type fixed at
 * send time, and stores new keys when that type is StoC_AuthInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using JsonFx.Json;
using BraviVik;
using BraviVik.SAM;

/// <summary>
/// Game server requests. Each request is a SAM packet POSTed to SERVER_URL.api, one at a time in the order
/// made. Plain until auth_info hands out the keys; then requests go Gzip + AES and log records XOR.
/// </summary>
public class RaldavikServer : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake and kept for the app's lifetime; later copies destroy themselves.
	/// </summary>
	public static RaldavikServer instance = null;
	/// <summary>
	/// The seq the server handed out last; every request carries it.
	/// </summary>
	public static int sequence;

	/// <summary>
	/// rcvData is the reply already deserialized into the type T chosen when the request was
	/// queued, so a subscriber casts it according to cmd.
	/// </summary>
	public delegate void ServerReqComplete (string cmd, System.Object rcvData);
	/// <summary>
	/// errCode is either the server's nonzero error_code or one of Post's own codes, 1000 or 1001.
	/// emsg is the server's emsg for a server error, false for 1000 and true for 1001.
	/// </summary>
	public delegate void ServerReqError (string cmd, int errCode, bool emsg);
	public event ServerReqComplete onServerReqComplete;
	public event ServerReqError onServerReqError;

	private const int STORE_TYPE = 2;		// Android
	/// <summary>
	/// Sent with auth_login only.
	/// </summary>
	private const int VERSION_CODE = 1;

	/// <summary>
	/// Holds the AES and XOR keys. Post reads aes_key on every send, OnReqComplete&lt;T&gt; fills
	/// both keys from an auth_info reply, and InitEncKey clears them.
	/// </summary>
	private SAMCodec sam = new SAMCodec ();
	/// <summary>
	/// Holds RequestObject and RequestLogObject items mixed in call order; SendQueue tells them
	/// apart by type.
	/// </summary>
	private Queue<object> queue = new Queue<object> ();
	/// <summary>
	/// True while SendQueue runs. StartCoroutine runs the body up to its first yield before
	/// returning, so this is already true by then. A second Send in the same frame only enqueues
	/// and starts no second drain.
	/// </summary>
	private bool isSending;

	/// <summary>
	/// The first instance survives scene loads. Any later one destroys its whole GameObject, not
	/// just this component, so both this and instance stay unique.
	/// </summary>
	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Drops the keys: plain packets until the next auth_info.
	/// </summary>
	public void InitEncKey ()
	{
		// Post checks only aes_key to decide whether to encrypt, so clearing it turns every later
		// packet plain, requests and logs alike.
		sam.aes_key = null;
		sam.xor_key = null;
		Raldavik.ACCOUNT_DATA.json_key = null;
	}

	#region "Sending"
	/// <summary>
	/// Reads sequence and the account fields when the packet is built, not when it is posted. A
	/// request queued behind others therefore carries the values as they were at the call. Requests
	/// built without Make leave these fields at their defaults.
	/// </summary>
	private T Make<T> (string cmd) where T : CtoS_Base, new ()
	{
		T data = new T ();
		data.cmd = cmd;
		data.sns_id = Raldavik.ACCOUNT_DATA.GetSnsId ();
		data.user_uid = Raldavik.ACCOUNT_DATA.user_uid;
		data.session_id = Raldavik.ACCOUNT_DATA.session_id;
		data.seq = sequence;
		return data;
	}

	/// <summary>
	/// Uses the packet's own cmd, which Make has already set.
	/// </summary>
	private void Send<T> (CtoS_Base data)
	{
		Send<T> (data.cmd, data);
	}

	private void Send<T> (string cmd, object data)
	{
		// isComp is true for every request. OnReqComplete<T> is bound here, so the reply type for
		// this command is fixed when it is queued.
		queue.Enqueue (new RequestObject (cmd, Raldavik.SERVER_URL.api, data, true, OnReqComplete<T>, false));
		if (!isSending)
			StartCoroutine (SendQueue ());
	}

	private void SendLog (CtoS_Log data)
	{
		// Log records go with isComp false and no completion callback. They are never compressed,
		// are XOR-encrypted once keys exist, and can only fail silently into the debug log.
		queue.Enqueue (new RequestLogObject (data.cmd, Raldavik.SERVER_URL.api, data, false));
		if (!isSending)
			StartCoroutine (SendQueue ());
	}

	/// <summary>
	/// Loops until the queue is empty, so items queued while a Post is waiting are picked up in the
	/// same run. A fresh coroutine starts only after this one clears isSending.
	/// </summary>
	private IEnumerator SendQueue ()
	{
		isSending = true;
		while (queue.Count > 0) {
			object req = queue.Dequeue ();
			// The as-cast separates requests from log records; any item that is not a
			// RequestObject is taken as a RequestLogObject.
			RequestObject obj = req as RequestObject;
			if (obj != null) {
				// Yielding Post's enumerator makes Unity run it as a nested coroutine and wait for
				// it. The next item is not sent until this reply, and the handlers it triggers,
				// have finished.
				yield return Post (obj.cmd, obj.url, obj.data, obj.isComp, obj.onReqComplete);
			} else {
				RequestLogObject log = (RequestLogObject)req;
				yield return Post (log.cmd, log.url, log.data, log.isComp, null);
			}
		}
		isSending = false;
	}

	/// <summary>
	/// A log record (onReqComplete null) only logs its failure; a request reports it: 1000 when the server
	/// cannot be reached, 1001 with emsg when the reply packet is refused.
	/// </summary>
	private IEnumerator Post (string cmd, string url, object data, bool isComp, RequestComplete onReqComplete)
	{
		// The choice is made at send time. A request queued before the auth_info reply but posted
		// after it already goes encrypted.
		bool enc = !string.IsNullOrEmpty (sam.aes_key);
		ZipType zip = (enc && isComp) ? ZipType.Gzip : ZipType.None;
		// The three cases: no key gives None and None; a key with a request gives Gzip and Aes; a
		// key with a log record gives no compression and Xor.
		EncType encType = !enc ? EncType.None : (isComp ? EncType.Aes : EncType.Xor);
		// Only requests show the indicator; log records post without it.
		if (onReqComplete != null)
			NetworkManager.instance.StartIndicator ();
		// Only the low byte of sequence goes into the packet header. For example, a sequence of
		// 300 is encoded as 44.
		WWW www = new WWW (url, sam.Encode (data, zip, encType, (byte)sequence));
		yield return www;

		PacketHeader header;
		bool failed = !string.IsNullOrEmpty (www.error);
		// Decode returns null for a reply packet it refuses, and that is the 1001 case below. The
		// header is not used here.
		string json = failed ? null : sam.Decode (www.bytes, out header);
		// Logs every failure, for requests and log records alike, with the transport error or "bad
		// packet".
		if (json == null)
			Debug.Log (string.Format ("[Server] {0} failed : {1}", cmd, failed ? www.error : "bad packet"));
		// Log records stop here. No event fires, and the indicator, which was never started for
		// them, is left alone.
		if (onReqComplete == null)
			yield break;
		if (failed) {
			ReqError (cmd, 1000, false);
		} else if (json == null) {
			ReqError (cmd, 1001, true);
		} else {
			// This is OnReqComplete<T>, which raises the events synchronously. Any request a
			// handler makes is queued behind the items already waiting.
			onReqComplete (cmd, json);
		}
		// The indicator stays while a handler keeps the block (a payment still being checked).
		if (!NetworkManager.instance.IsNonstopBlock ())
			NetworkManager.instance.StopIndicator ();
	}

	/// <summary>
	/// Deserializes twice. The first pass reads only the base fields to find an error; the second
	/// builds the reply type T from the same JSON.
	/// </summary>
	private void OnReqComplete<T> (string cmd, string json)
	{
		StoC_Base res = JsonReader.Deserialize<StoC_Base> (json);
		// On a nonzero error_code, T is never built, no keys are stored and onServerReqComplete
		// does not fire.
		if (res.error_code != 0) {
			ReqError (cmd, res.error_code, res.emsg);
			return;
		}
		T rcv = JsonReader.Deserialize<T> (json);
		// Only an auth_info reply carries keys. They take effect from the next Post, so the
		// auth_info exchange itself stays plain.
		if (rcv is StoC_AuthInfo) {
			sam.aes_key = (rcv as StoC_AuthInfo).aes_key;
			sam.xor_key = (rcv as StoC_AuthInfo).xor_key;
		}
		// Both events are null when nothing subscribes, so each is checked before it is raised.
		if (onServerReqComplete != null)
			onServerReqComplete (cmd, rcv);
	}

	private void ReqError (string cmd, int errCode, bool emsg)
	{
		if (onServerReqError != null)
			onServerReqError (cmd, errCode, emsg);
	}
	#endregion

	#region "Request"
	/// <summary>
	/// Built without Make, so only cmd and sns_id are set. It goes plain unless keys are still held
	/// from an earlier session.
	/// </summary>
	public void RequestAuthinfo ()
	{
		CtoS_AuthInfo data = new CtoS_AuthInfo ();
		data.cmd = "auth_info";
		data.sns_id = Raldavik.ACCOUNT_DATA.GetSnsId ();
		Send<StoC_AuthInfo> (data.cmd, data);
	}

	/// <summary>
	/// Carries only cmd.
	/// </summary>
	public void RequestGetGuestAccount ()
	{
		CtoS_GetGuestAccount data = new CtoS_GetGuestAccount ();
		data.cmd = "auth_get_guest_account";
		Send<StoC_GetGuestAccount> (data.cmd, data);
	}

	/// <summary>
	/// convert: log in with the new sns account (sns_id) that the guest account is turned into.
	/// </summary>
	public void RequestAuthlogin (bool convert)
	{
		// Make has already put GetSnsId() in sns_id. When convert is true that value is replaced
		// by ACCOUNT_DATA.sns_id.
		CtoS_AuthLogin data = Make<CtoS_AuthLogin> ("auth_login");
		if (convert)
			data.sns_id = Raldavik.ACCOUNT_DATA.sns_id;
		data.sns_type = Raldavik.ACCOUNT_DATA.sns_type;
		// InvariantCulture keeps the decimal point, so 37.5 goes out as "37.5" even where the
		// device locale would write "37,5".
		data.latitude = Raldavik.GAME_DATA.latitude.ToString (CultureInfo.InvariantCulture);
		data.longitude = Raldavik.GAME_DATA.longitude.ToString (CultureInfo.InvariantCulture);
		data.store_type = STORE_TYPE;
		data.version_code = VERSION_CODE;
		Send<StoC_AuthLogin> (data);
	}

	/// <summary>
	/// Built without Make, so no user or session fields are sent.
	/// </summary>
	public void RequestGetNicknameCheck (string nickname)
	{
		CtoS_NicknameCheck data = new CtoS_NicknameCheck ();
		data.cmd = "profile_nickname_check";
		data.nickname = nickname;
		Send<StoC_NicknameCheck> (data.cmd, data);
	}

	public void RequestProfileCreate ()
	{
		CtoS_ProfileCreate data = Make<CtoS_ProfileCreate> ("profile_create");
		data.sns_type = Raldavik.ACCOUNT_DATA.sns_type;
		data.nickname = Raldavik.GAME_DATA.nickname;
		data.birth = Raldavik.GAME_DATA.birth;
		data.gender = Raldavik.GAME_DATA.gender;
		data.areano = Raldavik.GAME_DATA.areano;
		data.blood_type = Raldavik.GAME_DATA.blood_type;
		data.photo = Raldavik.GAME_DATA.photo;
		data.constellation = Raldavik.GAME_DATA.constellation;
		data.club_id = Raldavik.GAME_DATA.club_id;
		data.latitude = Raldavik.GAME_DATA.latitude.ToString (CultureInfo.InvariantCulture);
		data.longitude = Raldavik.GAME_DATA.longitude.ToString (CultureInfo.InvariantCulture);
		Send<StoC_ProfileCreate> (data);
	}

	/// <summary>
	/// Sends all four slots, slot (1 to 4) set to name.
	/// </summary>
	public void RequestProfilePhotoEdit (string name, int slot)
	{
		CtoS_ProfilePhotoEdit data = Make<CtoS_ProfilePhotoEdit> ("profile_photo_edit");
		// Example: slot 2 and name "a.png" send photo, photo3 and photo4 from GAME_DATA and photo2
		// as "a.png". A slot outside 1 to 4 resends all four unchanged.
		data.photo = (slot == 1) ? name : Raldavik.GAME_DATA.photo;
		data.photo2 = (slot == 2) ? name : Raldavik.GAME_DATA.photo2;
		data.photo3 = (slot == 3) ? name : Raldavik.GAME_DATA.photo3;
		data.photo4 = (slot == 4) ? name : Raldavik.GAME_DATA.photo4;
		Send<StoC_ProfilePhotoEdit> (data);
	}

	public void RequestLobbyInfo ()
	{
		// A bare CtoS_Base carries only the fields Make stamps.
		Send<StoC_LobbyInfo> (Make<CtoS_Base> ("lobby_info"));
	}

	public void RequestRecommendedUsers ()
	{
		CtoS_FriendRecommendation data = Make<CtoS_FriendRecommendation> ("friend_recommendation");
		data.latitude = Raldavik.GAME_DATA.latitude.ToString (CultureInfo.InvariantCulture);
		data.longitude = Raldavik.GAME_DATA.longitude.ToString (CultureInfo.InvariantCulture);
		Send<StoC_FriendRecommendation> (data);
	}

	public void RequestMusicTop1 (int index)
	{
		CtoS_MusicTop1 data = Make<CtoS_MusicTop1> ("music_top1");
		data.song_idx = index;
		// top1 is always sent as 1.
		data.top1 = 1;
		Send<StoC_MusicTop1> (data);
	}

	public void RequestMusicTopRanker (int index)
	{
		CtoS_MusicTopRanker data = Make<CtoS_MusicTopRanker> ("music_top_ranker");
		data.song_idx = index;
		Send<StoC_MusicTopRanker> (data);
	}

	public void RequestProfileInfo (long player_uid)
	{
		CtoS_ProfileInfo data = Make<CtoS_ProfileInfo> ("profile_info");
		data.player_uid = player_uid;
		Send<StoC_ProfileInfo> (data);
	}

	public void RequestProfileNicknameEdit (string nick)
	{
		CtoS_ProfileNicknameEdit data = Make<CtoS_ProfileNicknameEdit> ("profile_nickname_edit");
		data.nickname = nick;
		Send<StoC_ProfileNicknameEdit> (data);
	}

	public void RequestProfileBirthEdit (int birth, string blood, int constellation)
	{
		CtoS_ProfileBirthEdit data = Make<CtoS_ProfileBirthEdit> ("profile_birth_edit");
		data.birth = birth;
		data.blood_type = blood;
		data.constellation = constellation;
		Send<StoC_ProfileBirthEdit> (data);
	}

	public void RequestProfileIntroductionEdit (string intro)
	{
		CtoS_ProfileIntroductionEdit data = Make<CtoS_ProfileIntroductionEdit> ("profile_introduction_edit");
		data.introduction = intro;
		Send<StoC_ProfileIntroductionEdit> (data);
	}

	public void RequestProfilePhotoSlotBuy ()
	{
		Send<StoC_ProfilePhotoSlotBuy> (Make<CtoS_ProfilePhotoSlotBuy> ("profile_photo_slot_buy"));
	}

	public void RequestProfileHeartSend (long player_uid)
	{
		CtoS_ProfileHeartSend data = Make<CtoS_ProfileHeartSend> ("profile_heart_send");
		data.recv_user_uid = player_uid;
		Send<StoC_ProfileHeartSend> (data);
	}

	public void RequestAuthWithdrawal ()
	{
		// The reply is read only as StoC_Base, so subscribers get just the base fields.
		Send<StoC_Base> (Make<CtoS_Base> ("auth_withdrawal"));
	}

	public void RequestAuthWithdrawalCancel ()
	{
		CtoS_AuthWithdrawalCancel data = Make<CtoS_AuthWithdrawalCancel> ("auth_withdrawal_cancel");
		data.sns_type = Raldavik.ACCOUNT_DATA.sns_type;
		Send<StoC_Base> (data);
	}

	/// <summary>
	/// Turns the guest account (guest_sns_id) into the sns account just logged in.
	/// </summary>
	public void RequestAuthConvertGuest ()
	{
		CtoS_AuthConvertGuest data = Make<CtoS_AuthConvertGuest> ("auth_convert_guestid");
		// Overrides the GetSnsId() value from Make with ACCOUNT_DATA.sns_id and sends the guest id
		// alongside it.
		data.sns_id = Raldavik.ACCOUNT_DATA.sns_id;
		data.guest_sns_id = Raldavik.ACCOUNT_DATA.guest_sns_id;
		data.sns_type = Raldavik.ACCOUNT_DATA.sns_type;
		Send<StoC_AuthConvertGuestID> (data);
	}

	public void RequestStoreItemList (int category)
	{
		CtoS_StoreItemList data = Make<CtoS_StoreItemList> ("store_item_list");
		data.item_cate = category;
		data.store_type = STORE_TYPE;
		// iap_display is always 1 here, and the same STORE_TYPE as auth_login is sent.
		data.iap_display = 1;
		Send<StoC_StoreItemList> (data);
	}

	public void RequestInventoryList (int category)
	{
		CtoS_InventoryList data = Make<CtoS_InventoryList> ("inventory_list");
		data.cate = category;
		Send<StoC_InventoryList> (data);
	}

	public void RequestCardList ()
	{
		CtoS_CardList data = Make<CtoS_CardList> ("card_list");
		// Sends the current main card id with the list request.
		data.card_idx = Raldavik.GAME_DATA.main_card_id;
		Send<StoC_CardList> (data);
	}

	public void RequestCardDelete (long card_idx)
	{
		CtoS_CardDelete data = Make<CtoS_CardDelete> ("card_delete");
		data.card_idx = card_idx;
		Send<StoC_CardDelete> (data);
	}

	public void RequestCardMain (long card_idx)
	{
		CtoS_CardMain data = Make<CtoS_CardMain> ("card_main");
		data.card_idx = card_idx;
		Send<StoC_CardMain> (data);
	}

	public void RequestStoreNotesymbolsBuy (int itemcode)
	{
		CtoS_StoreNotesymbolsBuy data = Make<CtoS_StoreNotesymbolsBuy> ("store_notesymbols_buy");
		data.item_code = itemcode;
		Send<StoC_StoreNotesymbolsBuy> (data);
	}

	public void RequestStorePointBuy (int itemcode)
	{
		CtoS_StorePointBuy data = Make<CtoS_StorePointBuy> ("store_point_buy");
		data.item_code = itemcode;
		Send<StoC_StorePointBuy> (data);
	}

	public void RequestStoreCardBuy (int itemcode)
	{
		CtoS_StoreCardBuy data = Make<CtoS_StoreCardBuy> ("store_card_buy");
		data.item_code = itemcode;
		Send<StoC_StoreCardBuy> (data);
	}

	public void RequestStoreVoucherBuy (int itemcode)
	{
		CtoS_StoreVoucherBuy data = Make<CtoS_StoreVoucherBuy> ("store_voucher_buy");
		data.item_code = itemcode;
		Send<StoC_StoreVoucherBuy> (data);
	}

	public void RequestStoreDiamondBuy (int itemcode)
	{
		CtoS_StoreDiamondBuy data = Make<CtoS_StoreDiamondBuy> ("store_diamond_buy");
		data.item_code = itemcode;
		data.store_type = STORE_TYPE;
		Send<StoC_StoreDiamondBuy> (data);
	}

	public void RequestStoreDiamondBuyFail (int itemcode)
	{
		CtoS_StoreDiamondBuyFail data = Make<CtoS_StoreDiamondBuyFail> ("store_diamond_buy_fail");
		data.item_code = itemcode;
		// This and the next two purchase requests read IAP_DATA.order_id when built, so it must be
		// set before the call.
		data.order_id = Raldavik.IAP_DATA.order_id;
		Send<StoC_StoreDiamondBuyFail> (data);
	}

	public void RequestStoreDiamondBuyCheck (int itemcode)
	{
		CtoS_StoreDiamondBuyCheck data = Make<CtoS_StoreDiamondBuyCheck> ("store_diamond_buy_check");
		data.item_code = itemcode;
		data.order_id = Raldavik.IAP_DATA.order_id;
		Send<StoC_StoreDiamondBuyCheck> (data);
	}

	public void RequestStoreDiamondBuyCheckFail (int itemcode)
	{
		CtoS_StoreDiamondBuyCheckFail data = Make<CtoS_StoreDiamondBuyCheckFail> ("store_diamond_buy_check_fail");
		data.item_code = itemcode;
		data.order_id = Raldavik.IAP_DATA.order_id;
		Send<StoC_StoreDiamondBuyCheckFail> (data);
	}

	public void RequestStoreDiamondSupply (int itemcode, string receipt)
	{
		CtoS_StoreDiamondSupply data = Make<CtoS_StoreDiamondSupply> ("store_diamond_supply");
		data.item_code = itemcode;
		data.order_id = Raldavik.IAP_DATA.order_id;
		// The receipt string is passed through untouched, next to the same order_id.
		data.receipt_data = receipt;
		Send<StoC_StoreDiamondSupply> (data);
	}

	public void RequestChannelInfo360 (string authcode)
	{
		CtoS_ChannelInfo360 data = Make<CtoS_ChannelInfo360> ("channel_info_360");
		data.authorization_code = authcode;
		Send<StoC_ChannelInfo360> (data);
	}

	public void RequestSdkChannelInfo (string _appid, string _channelid, string _userid, string _token, string _channel_param)
	{
		CtoS_SdkChannelInfo data = Make<CtoS_SdkChannelInfo> ("sdk_channel_info");
		data.appid = _appid;
		data.channelid = _channelid;
		data.userid = _userid;
		data.token = _token;
		data.channel_param = _channel_param;
		Send<StoC_SdkChannelInfo> (data);
	}

	public void RequestGameStart ()
	{
		CtoS_GameStart data = Make<CtoS_GameStart> ("game_start");
		data.song_idx = Raldavik.PLAY_DATA.song_idx;
		data.song_difficulty = Raldavik.PLAY_DATA.song_difficulty;
		// ToArray copies the list when the packet is built, so later changes to use_item_info do
		// not alter the queued request.
		data.use_item_info = Raldavik.PLAY_DATA.use_item_info.ToArray ();
		data.card_idx = Raldavik.GAME_DATA.main_card_id;
		Send<StoC_GameStart> (data);
	}

	public void RequestGameResult ()
	{
		CtoS_GameResult data = Make<CtoS_GameResult> ("game_result");
		// Every game_result field is read from PLAY_DATA as it stands at this call.
		data.enter_key = Raldavik.PLAY_DATA.enter_key;
		data.song_idx = Raldavik.PLAY_DATA.song_idx;
		data.song_difficulty = Raldavik.PLAY_DATA.song_difficulty;
		data.score = Raldavik.PLAY_DATA.score;
		data.clear_flag = Raldavik.PLAY_DATA.clear_flag;
		data.clear_rank = Raldavik.PLAY_DATA.clear_rank;
		Send<StoC_GameResult> (data);
	}

	public void RequestMyPlayRank ()
	{
		Send<StoC_MyPlayRank> (Make<CtoS_MyPlayRank> ("my_play_rank"));
	}

	public void RequestBuySongList ()
	{
		Send<StoC_BuySongList> (Make<CtoS_Base> ("buy_song_list"));
	}

	public void RequestFreeSongList ()
	{
		// Built without Make, so no account or session fields are sent.
		CtoS_FreeSongList data = new CtoS_FreeSongList ();
		data.cmd = "free_song_list";
		Send<StoC_FreeSongList> (data.cmd, data);
	}

	public void RequestSongBuy (int song_id)
	{
		CtoS_SongBuy data = Make<CtoS_SongBuy> ("song_buy");
		data.song_idx = song_id;
		Send<StoC_SongBuy> (data);
	}

	public void RequestGetClubNameCheck (string name)
	{
		// Built without Make, like the nickname check.
		CtoS_ClubNameCheck data = new CtoS_ClubNameCheck ();
		data.cmd = "club_name_check";
		data.clubname = name;
		Send<StoC_ClubNameCheck> (data.cmd, data);
	}

	public void RequestGetClubCreate (string name, string photo, string intro)
	{
		CtoS_ClubCreate data = Make<CtoS_ClubCreate> ("club_create");
		data.clubname = name;
		data.club_photo = photo;
		data.introduction = intro;
		Send<StoC_ClubCreate> (data);
	}

	public void RequestGetClubInfo ()
	{
		Send<StoC_ClubInfo> (Make<CtoS_ClubInfo> ("club_info"));
	}

	public void RequestGetClubHome (long club_id)
	{
		CtoS_ClubHome data = Make<CtoS_ClubHome> ("club_home");
		data.club_id = club_id;
		Send<StoC_ClubHome> (data);
	}

	public void RequestGetClubGmClubList ()
	{
		Send<StoC_ClubGmClubList> (Make<CtoS_ClubGmClubList> ("club_gm_club_list"));
	}

	public void RequestGetClubList (int page)
	{
		CtoS_ClubList data = Make<CtoS_ClubList> ("club_list");
		data.page = page;
		Send<StoC_ClubList> (data);
	}

	public void RequestGetClubJoin (long club_id)
	{
		CtoS_ClubJoin data = Make<CtoS_ClubJoin> ("club_join");
		data.club_id = club_id;
		Send<StoC_ClubJoin> (data);
	}

	public void RequestGetClubWithdrawal ()
	{
		Send<StoC_ClubWithdrawal> (Make<CtoS_ClubWithdrawal> ("club_withdrawal"));
	}

	public void RequestGetClubRejoinItemBuy ()
	{
		Send<StoC_ClubRejoinItemBuy> (Make<CtoS_ClubRejoinItemBuy> ("club_rejoin_item_buy"));
	}

	public void RequestGetClubJoinCancel ()
	{
		Send<StoC_ClubJoinCancel> (Make<CtoS_ClubJoinCancel> ("club_join_cancel"));
	}

	public void RequestGetClubWaitingList (int page)
	{
		CtoS_ClubWaitingList data = Make<CtoS_ClubWaitingList> ("club_waiting_list");
		data.page = page;
		Send<StoC_ClubWaitingList> (data);
	}

	public void RequestGetClubMemberList (int page)
	{
		CtoS_ClubMemberList data = Make<CtoS_ClubMemberList> ("club_member_list");
		data.page = page;
		Send<StoC_ClubMemberList> (data);
	}

	public void RequestGetClubMemberApprove (long target_uid)
	{
		CtoS_ClubMemberApprove data = Make<CtoS_ClubMemberApprove> ("club_member_approve");
		data.club_user_uid = target_uid;
		Send<StoC_ClubMemberApprove> (data);
	}

	public void RequestGetClubMemberDelete (long target_uid)
	{
		CtoS_ClubMemberDelete data = Make<CtoS_ClubMemberDelete> ("club_member_delete");
		data.club_user_uid = target_uid;
		Send<StoC_ClubMemberDelete> (data);
	}

	public void RequestGetClubMedalSend (int medal)
	{
		CtoS_ClubMedalSend data = Make<CtoS_ClubMedalSend> ("club_medal_send");
		data.medal = medal;
		Send<StoC_ClubMedalSend> (data);
	}

	public void RequestGetClubJoinTypeEdit (int type)
	{
		CtoS_ClubJoinTypeEdit data = Make<CtoS_ClubJoinTypeEdit> ("club_join_type_edit");
		data.club_join_type = type;
		Send<StoC_ClubJoinTypeEdit> (data);
	}

	public void RequestGetClubPhotoEdit (string photo)
	{
		CtoS_ClubPhotoEdit data = Make<CtoS_ClubPhotoEdit> ("club_photo_edit");
		data.club_photo = photo;
		Send<StoC_ClubPhotoEdit> (data);
	}

	public void RequestGetClubIntroEdit (string intro)
	{
		CtoS_ClubIntroductionEdit data = Make<CtoS_ClubIntroductionEdit> ("club_introduction_edit");
		data.introduction = intro;
		Send<StoC_ClubIntroductionEdit> (data);
	}

	public void RequestGetClubSearch (string name)
	{
		CtoS_ClubSearch data = Make<CtoS_ClubSearch> ("club_search");
		data.clubname = name;
		Send<StoC_ClubSearch> (data);
	}

	public void RequestGetClubMemberSearch (string nickname)
	{
		CtoS_ClubMemberSearch data = Make<CtoS_ClubMemberSearch> ("club_member_search");
		data.nickname = nickname;
		Send<StoC_ClubMemberSearch> (data);
	}

	public void RequestGetClubGmClubMemberList (int page)
	{
		CtoS_ClubGmClubMemberList data = Make<CtoS_ClubGmClubMemberList> ("club_gm_club_member_list");
		data.page = page;
		Send<StoC_ClubGmClubMemberList> (data);
	}

	public void RequestGetFriendRanking ()
	{
		Send<StoC_FriendRanking> (Make<CtoS_FriendRanking> ("friend_ranking"));
	}

	public void RequestGetGmClubRanking ()
	{
		Send<StoC_GmClubRanking> (Make<CtoS_GmClubRanking> ("gm_club_ranking"));
	}

	public void RequestGetClubRanking ()
	{
		Send<StoC_ClubRanking> (Make<CtoS_ClubRanking> ("club_ranking"));
	}

	public void RequestGetInClubGameRanking ()
	{
		Send<StoC_InClubGameRanking> (Make<CtoS_InClubGameRanking> ("in_club_game_ranking"));
	}

	public void RequestGetInClubPopularityRanking ()
	{
		Send<StoC_InClubPopularityRanking> (Make<CtoS_InClubPopularityRanking> ("in_club_popularity_ranking"));
	}

	public void RequestGetInClubMedalRanking ()
	{
		Send<StoC_InClubMedalRanking> (Make<CtoS_InClubMedalRanking> ("in_club_medal_ranking"));
	}

	public void RequestGetAllGameScoreRanking ()
	{
		Send<StoC_AllGameScoreRanking> (Make<CtoS_AllGameScoreRanking> ("all_game_score_ranking"));
	}

	public void RequestGetAllPopularityRanking ()
	{
		Send<StoC_AllPopularityRanking> (Make<CtoS_AllPopularityRanking> ("all_popularity_ranking"));
	}

	public void RequestGetCashRanking ()
	{
		Send<StoC_CashRanking> (Make<CtoS_CashRanking> ("cash_ranking"));
	}

	public void RequestGetFriendNearbyOtherGender ()
	{
		CtoS_FriendNearbyOtherGender data = Make<CtoS_FriendNearbyOtherGender> ("friend_nearby_other_gender");
		data.latitude = Raldavik.GAME_DATA.latitude.ToString (CultureInfo.InvariantCulture);
		data.longitude = Raldavik.GAME_DATA.longitude.ToString (CultureInfo.InvariantCulture);
		Send<StoC_FriendNearbyOtherGender> (data);
	}

	public void RequestGetFriendNearbyEqualGender ()
	{
		CtoS_FriendNearbyEqualGender data = Make<CtoS_FriendNearbyEqualGender> ("friend_nearby_equal_gender");
		data.latitude = Raldavik.GAME_DATA.latitude.ToString (CultureInfo.InvariantCulture);
		data.longitude = Raldavik.GAME_DATA.longitude.ToString (CultureInfo.InvariantCulture);
		Send<StoC_FriendNearbyEqualGender> (data);
	}

	public void RequestGetFriendList ()
	{
		Send<StoC_FriendList> (Make<CtoS_FriendList> ("friend_list"));
	}

	public void RequestGetFriendSlotBuy (int count)
	{
		CtoS_FriendSlotBuy data = Make<CtoS_FriendSlotBuy> ("friend_slot_buy");
		data.slot_count = count;
		Send<StoC_FriendSlotBuy> (data);
	}

	public void RequestGetFriendAdd (long user_uid)
	{
		CtoS_FriendAdd data = Make<CtoS_FriendAdd> ("friend_add");
		data.friend_user_uid = user_uid;
		Send<StoC_FriendAdd> (data);
	}

	public void RequestGetFriendDelete (long user_uid)
	{
		CtoS_FriendDelete data = Make<CtoS_FriendDelete> ("friend_delete");
		data.friend_user_uid = user_uid;
		Send<StoC_FriendDelete> (data);
	}

	public void RequestGetPostboxList ()
	{
		Send<StoC_PostboxList> (Make<CtoS_PostboxList> ("postbox_list"));
	}

	public void RequestGetPostboxNewCheck ()
	{
		Send<StoC_PostboxNewCheck> (Make<CtoS_PostboxNewCheck> ("postbox_new_check"));
	}

	public void RequestGetPostboxUse (long post_id)
	{
		CtoS_PostboxUse data = Make<CtoS_PostboxUse> ("postbox_use");
		data.post_id = post_id;
		Send<StoC_PostboxUse> (data);
	}

	public void RequestGetChatMainNewCheck ()
	{
		Send<StoC_ChatMainNewCheck> (Make<CtoS_ChatMainNewCheck> ("chat_main_new_check"));
	}

	public void RequestGetChatNewCheck ()
	{
		Send<StoC_ChatNewCheck> (Make<CtoS_ChatNewCheck> ("chat_new_check"));
	}

	public void RequestGetChatList ()
	{
		Send<StoC_ChatList> (Make<CtoS_ChatList> ("chat_list"));
	}

	public void RequestGetChatContentsList (long sender_uid)
	{
		CtoS_ChatContentsList data = Make<CtoS_ChatContentsList> ("chat_contents_list");
		data.sender_user_uid = sender_uid;
		Send<StoC_ChatContentsList> (data);
	}

	public void RequestGetChatSend (long receiver_uid, string message)
	{
		CtoS_ChatSend data = Make<CtoS_ChatSend> ("chat_send");
		data.receiver_user_uid = receiver_uid;
		data.chatmessage = message;
		Send<StoC_ChatSend> (data);
	}

	public void RequestGetChatBoxDelete (long user_id)
	{
		CtoS_ChatBoxDelete data = Make<CtoS_ChatBoxDelete> ("chat_box_delete");
		data.sender_user_uid = user_id;
		// The reply is read only as StoC_Base.
		Send<StoC_Base> (data);
	}

	public void RequestGetVoteList ()
	{
		Send<StoC_VoteList> (Make<CtoS_VoteList> ("vote_list"));
	}

	public void RequestGetVoteAlreadyCheck ()
	{
		Send<StoC_VoteAlreadyCheck> (Make<CtoS_VoteAlreadyCheck> ("vote_already_check"));
	}

	public void RequestGetVoteInsert (int singer_id)
	{
		CtoS_VoteInsert data = Make<CtoS_VoteInsert> ("vote_insert");
		data.singer_idx = singer_id;
		Send<StoC_VoteInsert> (data);
	}

	public void RequestGetVoteSingerList ()
	{
		Send<StoC_VoteSingerList> (Make<CtoS_VoteSingerList> ("vote_singer_list"));
	}

	public void RequestGetPopupNotice ()
	{
		// Built without Make, so no account fields are sent; the same holds for popup_event.
		CtoS_PopupNotice data = new CtoS_PopupNotice ();
		data.cmd = "popup_notice";
		Send<StoC_PopupNotice> (data.cmd, data);
	}

	public void RequestGetPopupEvent ()
	{
		CtoS_PopupEvent data = new CtoS_PopupEvent ();
		data.cmd = "popup_event";
		Send<StoC_PopupEvent> (data.cmd, data);
	}

	public void RequestGetGameExp50ProItemBuy (int song_idx)
	{
		CtoS_GameExp50ProItemBuy data = Make<CtoS_GameExp50ProItemBuy> ("game_exp50_pro_item_buy");
		data.song_idx = song_idx;
		Send<StoC_GameExp50ProItemBuy> (data);
	}

	public void RequestGetDailyRewardList ()
	{
		Send<StoC_DailyRewardList> (Make<CtoS_DailyRewardList> ("daily_reward_list"));
	}

	public void RequestGetDailyRewardBuy (int day_no)
	{
		CtoS_DailyRewardBuy data = Make<CtoS_DailyRewardBuy> ("daily_reward_buy");
		data.day_no = day_no;
		// weekno is taken from GAME_DATA, not passed in by the caller.
		data.weekno = Raldavik.GAME_DATA.weekno;
		Send<StoC_DailyRewardBuy> (data);
	}

	public void RequestGetCouponInsert (string coupon_code)
	{
		CtoS_CouponInsert data = Make<CtoS_CouponInsert> ("coupon_insert");
		data.coupon_no = coupon_code;
		data.sns_type = Raldavik.ACCOUNT_DATA.sns_type;
		Send<StoC_CouponInsert> (data);
	}
	#endregion

	#region "Log"
	public void RequestLogGameJoin ()
	{
		// Every log record uses CtoS_Log, and fields a record does not set stay at their defaults.
		SendLog (Make<CtoS_Log> ("log_game_join"));
	}

	public void RequestLogGameLogin ()
	{
		SendLog (Make<CtoS_Log> ("log_game_login"));
	}

	public void RequestLogGameLogout ()
	{
		SendLog (Make<CtoS_Log> ("log_game_logout"));
	}

	public void RequestLogGamePlayStart ()
	{
		CtoS_Log data = Make<CtoS_Log> ("log_game_play_start");
		data.song_idx = Raldavik.PLAY_DATA.song_idx;
		SendLog (data);
	}

	public void RequestLogGamePlayEnd ()
	{
		CtoS_Log data = Make<CtoS_Log> ("log_game_play_end");
		data.song_idx = Raldavik.PLAY_DATA.song_idx;
		SendLog (data);
	}

	public void RequestLogIAP (int itemcode)
	{
		SendItemLog ("log_iap", itemcode);
	}

	public void RequestLogItemPointBuy (int itemcode)
	{
		SendItemLog ("log_item_point_buy", itemcode);
	}

	public void RequestLogItemNotesymbolsBuy (int itemcode)
	{
		SendItemLog ("log_item_notesymbols_buy", itemcode);
	}

	public void RequestLogItemEtcBuy (int itemcode)
	{
		SendItemLog ("log_item_etc_buy", itemcode);
	}

	/// <summary>
	/// Shared by the four item-purchase logs, which differ only in cmd.
	/// </summary>
	private void SendItemLog (string cmd, int itemcode)
	{
		CtoS_Log data = Make<CtoS_Log> (cmd);
		data.item_code = itemcode;
		SendLog (data);
	}

	public void RequestLogCharacterBuy (int itemcode, Raldavik.SPIRIT_CARD card, int beforeDiamond)
	{
		CtoS_Log data = Make<CtoS_Log> ("log_character_buy");
		data.item_code = itemcode;
		// card is dereferenced, so it must not be null.
		data.card_idx = card.card_idx;
		data.diamond = beforeDiamond;
		SendLog (data);
	}

	public void RequestLogSongBuy (int songid)
	{
		CtoS_Log data = Make<CtoS_Log> ("log_song_buy");
		data.song_idx = songid;
		SendLog (data);
	}

	public void RequestLogGameItemBuy ()
	{
		CtoS_Log data = Make<CtoS_Log> ("log_game_item_buy");
		data.song_idx = Raldavik.PLAY_DATA.song_idx;
		// count is the number of entries in use_item_info at this call.
		data.count = Raldavik.PLAY_DATA.use_item_info.Count;
		SendLog (data);
	}

	public void RequestLogPhotoSlotBuy (int slot)
	{
		CtoS_Log data = Make<CtoS_Log> ("log_photo_slot_buy");
		data.count = slot;
		SendLog (data);
	}

	public void RequestLogFriendSlotBuy (int slot)
	{
		CtoS_Log data = Make<CtoS_Log> ("log_friend_slot_buy");
		data.count = slot;
		SendLog (data);
	}

	public void RequestLogHeartSend (int count, string receiver)
	{
		CtoS_Log data = Make<CtoS_Log> ("log_heart_send");
		data.count = count;
		// long.TryParse leaves target_uid at 0 when receiver is not a number. For example, "12345"
		// gives 12345 and "abc" gives 0, and the record is sent either way.
		long.TryParse (receiver, out data.target_uid);
		SendLog (data);
	}

	public void RequestLogPostReceive (int type, int cnt, long sender)
	{
		CtoS_Log data = Make<CtoS_Log> ("log_post_receive");
		data.type = type;
		data.count = cnt;
		// Here the id is already a long, so no parsing is needed.
		data.target_uid = sender;
		SendLog (data);
	}
	#endregion
}
