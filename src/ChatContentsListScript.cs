/*
 * Shows one conversation with another user: the partner's profile header, the message rows in a
 * scroll view, and the message history kept on disk per partner. SetProfile stores the partner and
 * also pushes them to the top of ChatListScript's conversation list. SetChatContentsList then
 * fills the header, rebuilds Raldavik.GAME_DATA.listChattingList from the partner's .msg file and
 * binds it to the scroll view. A sent message is held as pending text until AddChatMyMessage adds
 * it locally. The .msg file holds a JSON array without its closing bracket, so new messages are
 * appended as text and the bracket is restored only when reading.
 */
using UnityEngine;
using System.IO;
using JsonFx.Json;
using System.Text;

public class ChatContentsListScript : MonoBehaviour {

	public GameObject objScrollView;

	/// <summary>
	/// Row prefab loaded once in Awake and handed to the scroll view for every row it builds.
	/// </summary>
	GameObject objPF;

	public UILabel lblLevel;
	public UILabel lblNickname;
	public UILabel lblProfile;
	
	public UISprite sprUserCover;
	public UITexture texPhoto;
	
	public VipIconScript vip;

	public GameObject objInputLabel;
	
	/// <summary>
	/// Conversation partner set by SetProfile; most methods here read it, so it must be set before
	/// they run.
	/// </summary>
	Raldavik.USER_PROFILE target_profile;

	public static ChatContentsListScript instance = null;

	void Awake() {
		// Only the first instance created is stored in the static field; later instances leave it
		// unchanged.
		if (instance==null) instance = this;
		objPF = Resources.Load("Prefabs/ChatContentsListObject") as GameObject;
	}

	void Start() {
		Debug.Log("[ChatContentsListScript] Start");
	}

	void Update() {
	}

	public Raldavik.USER_PROFILE GetProfile() {
		return target_profile;
	}
	
	public void SetProfile(Raldavik.USER_PROFILE _profile) {
		this.target_profile = _profile;
		
		// The partner is copied into a CHAT_OBJECT, not new, with add_utc set to now, so the
		// conversation list gets an entry for them; since that list sorts newest first, the entry
		// moves to the top.
		if(ChatListScript.instance!=null)
		{
			Raldavik.CHAT_OBJECT co = new Raldavik.CHAT_OBJECT();
			co.user_uid = target_profile.user_uid;
			co.nickname = target_profile.nickname;
			co.photo = target_profile.photo;
			co.birth = target_profile.birth;
			co.gender = target_profile.gender;
			co.club_id = target_profile.club_id;
			co.clubname = target_profile.clubname;
			co.cash_exp = target_profile.cash_exp;
			co.club_photo = target_profile.club_photo;
			co.game_exp = target_profile.game_exp;
			
			co.isNew = false;
			co.add_utc = UtilManager.instance.GetClientTimeUTC();

			ChatListScript.instance.AddChatList(co);
		} 
		else 
		{
			Debug.Log("SetProfile : ChatListScript.instance is null.");
		}
	}

	public void ClearChatContentsList() {
		// Empties the rows and the header only; listChattingList is left as is until
		// LoadChatMessage clears it on the next fill.
		UIScrollView2 scrollView = objScrollView.GetComponent<UIScrollView2>();
		scrollView.RemoveAll();
		
		ClearUserInfo();
	}
	
	/// <summary>
	/// Order matters: the header reads target_profile, and rows can only be bound after
	/// LoadChatMessage has rebuilt listChattingList from disk.
	/// </summary>
	public void SetChatContentsList() {
		SetChatUserInfo();
		LoadChatMessage();
		SetChatContentsListItem();
	}
	
	private void SetChatContentsListItem() {
		UIScrollView2 scrollView = objScrollView.GetComponent<UIScrollView2>();

		// Sorts oldest first, so the newest message sits at the last index.
		Raldavik.GAME_DATA.listChattingList.Sort(CompareChatTime);

		int count = Raldavik.GAME_DATA.listChattingList.Count;
		// With no messages Init is skipped, but ResetPosition still runs on the emptied view.
		if(count>0)
		{
			// Rows are filled lazily through this callback; count is captured at Init time, and
			// the bounds check skips any index outside it.
			scrollView.Init(count,delegate(UIListItem item, int index)
			{
				ChatContentsListObjectScript script = item.Target.GetComponent<ChatContentsListObjectScript>();
				if(0<=index && index<count)
				{
					Raldavik.CHATTING_OBJECT cl = Raldavik.GAME_DATA.listChattingList[index];
					script.SetData(cl);
				}
			},objPF);
		}
		scrollView.ResetPosition();
	}

	private int CompareChatTime(Raldavik.CHATTING_OBJECT obj1, Raldavik.CHATTING_OBJECT obj2)
	{
		// Ascending by send time: an earlier date_send_utc gives a negative result and sorts
		// first.
		return obj1.date_send_utc.CompareTo(obj2.date_send_utc);
	}
	
	public void ClearUserInfo()
	{
		// Blanks the header; the VIP badge goes back to level 1.
		texPhoto.mainTexture = null;
		sprUserCover.spriteName = null;
		
		lblLevel.text = string.Empty;
		lblNickname.text = string.Empty;
		lblProfile.text = string.Empty;
		
		vip.SetLevel(1);
	}
	
	private void SetChatUserInfo()
	{
		StringBuilder txt = new StringBuilder();
		
		// The gender-based default photo is shown first, and GetPhoto then loads the real photo
		// into the same texture.
		texPhoto.mainTexture = PhotoManager.instance.GetDefaultPhoto(target_profile.gender);
		PhotoManager.instance.GetPhoto(target_profile.photo, texPhoto, (int)PhotoManager.TYPE.PROFILE);
		
		// Gender 1 gets a blue nickname and the UserCoverBig frame; every other value gets pink
		// and the girl frame.
		if(target_profile.gender==1)
		{
			Color32 nicknameColor = new Color32(37, 165, 255, 255);
			lblNickname.color = nicknameColor;
			
			sprUserCover.spriteName = "UserCoverBig";
		} 
		else 
		{
			Color32 nicknameColor = new Color32(254, 37, 99, 255);
			lblNickname.color = nicknameColor;
			
			sprUserCover.spriteName = "UserCoverBig-girl";
		}
		
		lblLevel.text = UtilManager.instance.GetLevelFromExp(target_profile.game_exp).ToString();
		lblNickname.text = target_profile.nickname;
		
		// constellation and areano are used as 1-based indexes into the resource string lists, so
		// each must be at least 1 and no larger than its list.
		string strConstellation = ResourceManager.instance.listStrConstellation[target_profile.constellation-1];
		int age = UtilManager.instance.GetAgeFromBirth(target_profile.birth);
		string strLocation = ResourceManager.instance.listStrLocation[target_profile.areano-1];
		// Distance formatting: values over 9999 are clamped, values from 1000 up are rounded up to
		// whole numbers, and a fractional part under 0.1 prints with no decimal. For example 12.05
		// prints 12Km, 12.5 prints 12.5Km and 1234.3 prints 1235Km; a dist of 0 prints 0Km.
		float dist = 0f;
		if ( dist > 9999f ) dist = 9999f;
		else if ( dist >= 1000f ) dist = Mathf.Ceil(dist);
		if ( dist % 1f < 0.1f ) txt.AppendFormat("{0} {1}\n{2:0}Km {3} {4}", age, strLocation, dist, target_profile.blood_type, strConstellation);
		else                    txt.AppendFormat("{0} {1}\n{2:0.0}Km {3} {4}", age, strLocation, dist, target_profile.blood_type, strConstellation);
		lblProfile.text = txt.ToString();
		
		// The VIP badge level comes from cash_exp, while the level label uses game_exp.
		vip.SetLevel( UtilManager.instance.GetCashLevelFromCashExp(target_profile.cash_exp) );
	}

	public void RefreshChattingList() {
		// Only issues requests: the new-chat and new-post checks and this partner's message list.
		NetworkManager.instance.GetChatNewCheck();
		NetworkManager.instance.GetPostboxNewCheck();
		
		NetworkManager.instance.GetChatContentsList(target_profile.user_uid);
	}

	public void ClickUserProfile() {

		NetworkManager.instance.GetProfileInfo(target_profile.user_uid);
	}

	public void ClickSendHeart() {
		// A send is offered while either dailyHeart or heart is positive; otherwise message 32 is
		// shown with a plain popup. Message 8 receives the nickname as its first format argument.
		if(Raldavik.GAME_DATA.dailyHeart>0 || Raldavik.GAME_DATA.heart>0)
		{
			string m = string.Format(Raldavik.GAME_DATA.dicIngameMessage[8],target_profile.nickname);
			PopupManager.instance.OpenPopup(m, PopupManager.PopupType.OK_CANCEL, OnPopupSendHeart);
		}
		else
		{
			PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[32]);
		}
	}

	public void OnPopupSendHeart(int res) {
		// Only a result of 0 sends one heart; any other result does nothing.
		if(res==0)
		{
			NetworkManager.instance.GetProfileHeartSend(target_profile.user_uid, 1);
		}
	}

	public void SendChatMessage(string message) {
		// Null or empty text is not sent. Both the UIInput value and its child Label are cleared,
		// and the text is kept in strWaitMyMessage for AddChatMyMessage.
		if(!string.IsNullOrEmpty(message))
		{
			NetworkManager.instance.GetChatSend(target_profile.user_uid, message);
			objInputLabel.GetComponent<UIInput>().value = string.Empty;
			objInputLabel.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
			strWaitMyMessage = message;
		} else {
			Debug.Log("Send Message is Empty");
		}
	}
	
	public void SaveChatMessageAll() {
		// Rewrites the whole .msg file from listChattingList. The last character of the serialized
		// array, its closing bracket, is dropped to keep the open form: "[{a},{b}]" is saved as
		// "[{a},{b}", and an empty list as "[".
		string strTargetDir = string.Format("{0}/message/{1}",Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/{1}.msg",strTargetDir,target_profile.user_uid);

		string s = JsonWriter.Serialize(Raldavik.GAME_DATA.listChattingList.ToArray());
		s = s.Remove(s.Length - 1);

		Debug.Log(string.Format("save {0}", s));

		if(!Directory.Exists(strTargetDir))
		{
			Directory.CreateDirectory(strTargetDir);
			File.WriteAllText(strFilepath,s);
		}
		else
		{
			File.WriteAllText(strFilepath,s);
		}
	}
	
	/// <summary>
	/// Text of the last sent message, waiting to be added locally; cleared after each
	/// AddChatMyMessage call.
	/// </summary>
	private string strWaitMyMessage = string.Empty;
	/// <summary>
	/// Adds the pending text once as an own message, sender_type 0, stamped with client time; a
	/// second call without a new send adds nothing.
	/// </summary>
	public void AddChatMyMessage( ) {
		if(!string.IsNullOrEmpty(strWaitMyMessage))
		{
			Raldavik.CHATTING_OBJECT co = new Raldavik.CHATTING_OBJECT();
			co.chatmessage = strWaitMyMessage;
			co.sender_type = 0;
			co.date_send_utc = UtilManager.instance.GetClientTimeUTC();
			AddChatMessage(co);
		}
		strWaitMyMessage = string.Empty;
	}
	
	public void AddChatMessage(Raldavik.CHATTING_OBJECT co) {
		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/{1}.msg", strTargetDir,target_profile.user_uid);
		
		// Adds to memory and rebinds the rows with a fresh sort, then appends only this message to
		// the file.
		Raldavik.GAME_DATA.listChattingList.Add(co);
		SetChatContentsListItem();
		
		string s = JsonWriter.Serialize(co);
		
		if(!Directory.Exists(strTargetDir))
		{
			Directory.CreateDirectory(strTargetDir);
		}
		
		// A missing file, or one of at most one character such as the "[" an empty save leaves, is
		// restarted: it is emptied and the message written as "[{...}". Otherwise a comma and the
		// object are appended, so "[{a}" becomes "[{a},{b}".
		if(!File.Exists(strFilepath) || new FileInfo(strFilepath).Length <= 1)
		{
			s = s.Insert(0,"[");
			File.WriteAllText(strFilepath, string.Empty);
		}
		else
		{
			s = s.Insert(0,",");
		}
		Debug.Log(string.Format("add {0}", s));
		File.AppendAllText(strFilepath, s);
	}

	public void LoadChatMessage() {
		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/{1}.msg", strTargetDir,target_profile.user_uid);

		// Cleared first, so a missing file leaves the conversation empty.
		Raldavik.GAME_DATA.listChattingList.Clear();

		if (File.Exists(strFilepath)) {
			string s = File.ReadAllText(strFilepath);
			// Restores the bracket the writers leave off: "[{a},{b}" is parsed as "[{a},{b}]".
			// Null entries are skipped.
			s = s.Insert(s.Length, "]");
			Raldavik.CHATTING_OBJECT[] arr = JsonReader.Deserialize<Raldavik.CHATTING_OBJECT[]>(s);
			
			if(arr!=null) 
			{
				int len = arr.Length;
				for (int i = 0; i < len; i++) {
				if(arr[i]!=null)Raldavik.GAME_DATA.listChattingList.Add(arr[i]);
				}
			}
		}
	}
}
