// The game's scenes, which Unity loads from scene files that this repository does not have: for each
// scene, one line per object: PATH [Component ...] [word ...]. PATH runs from a root object through its
// children (~ for a space in a name); a step "Name@field" names the object Name and also gives it to
// the field `field`. A component's null GameObject/Component field takes the object at or below it
// named like the field (the engine fills the rest). Words: ">Type.Method" makes the object a button
// that calls Method on the scene's Type; "+a,b" makes children a and b; "field=a,b" makes children a
// and b the elements of an array field, and "field=PATH" gives a GameObject field the object at PATH;
// "field*N" gives an AudioClip[] field N clips. A leading '-' leaves the object inactive, as it is
// saved in the scene. A root "%a.b" is the prefab that Resources.Load("a/b") gives, which the scene's
// scripts copy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Phone {
	// The menu scenes' common parts: status bar, tabs, side menu and the popup menus ($ = the scene's root).
	const string Menus = @"
$/objBase StatusBarScript
$/objBase/objNotesymbol/Icons +Icon0,Icon1,Icon2,Icon3,Icon4
-$/objProfile ProfileScript
$/objProfile/objGridPhoto +1,2,3,4
$/objProfile/objGridPhoto/1 UITexture
$/objProfile/objGridPhoto/2 UITexture
$/objProfile/objGridPhoto/3 UITexture
$/objProfile/objGridPhoto/4 UITexture
$/objSubMenu SubMenuScript
$/objSideMenu SideMenuManager
$/objNewMember NewMemberScript
PopupMenu PopupMenuScript
-PopupMenu/objProfileEdit ProfileEditScript
PopupMenu/objProfileEdit/objEditIntroduce EditIntroduceScript
PopupMenu/objProfileEdit/objEditNickname/inputNickname UIInput
PopupMenu/objProfileEdit/objEditNickname/inputNickname/lblNickname@label UILabel
PopupMenu/objProfileEdit/objEditIntroduce/uiInput UIInput
PopupMenu/objProfileEdit/objEditIntroduce/uiInput/lblIntroduce@label UILabel
-PopupMenu/objSingerVote SingerVoteScript objSinger=0,1,2,3,4,5,6
-PopupMenu/objNotice NoticeScript
-PopupMenu/objEvent EventScript
-PopupMenu/objRankGuide RankGuideScript
-PopupMenu/ClubPop_MedalDonate@objClubDonate ClubMedalDonate ClubMedalDonateButton
-PopupMenu/objClubIntro ClubIntroEdit
-PopupMenu/objGameOption GameOptionMaster
-PopupMenu/objDailyReward@ThisObject DailyRewardMaster
-PopupMenu/objSongBuy@ThisObject SongBuyPopupMaster
-PopupMenu/objDownloadMusic@ThisObject CsMusicDownLoader";

	static readonly string[] Scenes = {
// 0: the splash, and the managers kept across scenes
@"CI CIScript
CINativeScript CINativeScript
SceneManager AudioSource AudioListener SceneManager bgmList*7
NetworkManager NetworkManager
RaldavikServer RaldavikServer
UtilManager UtilManager
ResourceManager ResourceManager
Popup PopupManager
-Popup/Window@popupWindow
Popup/Window/Text@lblText
Popup/Window/OK@btnOK >PopupManager.ClickOK
Popup/Window/Cancel@btnCancel >PopupManager.ClickCancel
Popup/Window/payment/lblPrice
PhotoManager PhotoManager
NativeManager NativeManager
SoundManager AudioSource SoundManager soundList*4
GPSManager GPSManager",
// 1 TITLE
@"Title TitleManager
Title/objTouchScreen >TitleManager.TouchScreen",
// 2 LOGIN
@"Login LoginManager
Login/objLoginMenu LoginMenuScript
Login/objLoginMenu/objBtnGuestLogin >LoginMenuScript.ClickGuestLogin
Login/objLoginMenu/objBtnWeiboLogin >LoginMenuScript.ClickWeiboLogin
Login/objWeiboLogin WeiboLoginScript
Login/objNewProfile NewProfileScript",
// 3 MAIN
@"Main MainUIManager
-Main/objHome HomeScript
-Main/objMusicList MusicListScript
Main/objMusicList/Ranking MusicListRankingMaster
Main/objMusicList/Ranking/List MusicListRankingCellMaster
-Main/objMusicInfo MusicInfoScript objItems=1,2,3,4,5,6
Main/objMusicInfo/musicInfoSpirit MusicInfoSpiritMaster
-Main/objRecommendedUsers RecommendedUsersScript
-Main/objResult ResultScript
Main/objResult/GOJ_RightPannel/Right_Button_EXP50 >ResultScript.ClickExpUp
-Main/objTopRanker TopRankerScript
-Main/objShop ShopScript ShopUIManager
-Main/SpiritOpenAnimation@objCardOpen SpiritOpenMaster
%prefabs.ShopItemObject ShopItemObjectScript
%prefabs.ShopItemObject/ItemName@objName" + Menus,
// 4 PLAY
@"Main~Camera CsLoadingMusicData",
// 5 SPIRIT
@"Spirit SpiritUIManager
Spirit/objHome SpiritCellListMaster" + Menus,
// 6 CLUB
@"Club ClubUIManager
Club/objSubMenu/objClubTopSubMenu ClubSubMenuTap
Club/objSubMenu/objClubJoinSubMenu ClubSubJoinMenuTap
Club/ClubHome@objHome ClubHome ClubUIButton objClubTopTab=Club/objSubMenu/objClubTopSubMenu
Club/ClubHome/ClubIntroDetailUiLabel UILabel
Club/ClubHome/Button_ClubJoin >ClubUIButton.ClubHomeInJoin
Club/ClubHome/Button_ClubMedalDonate >ClubUIButton.ClubDonateClick
Club/UserList@objMember ClubMemberListMaster
Club/UserList/ClubMemberInput UIInput
Club/ClubJoin@objJoin Club_JoinCreat
Club/ClubJoin/ClubSearchInput UIInput
Club/ClubJoin/JoinList JoinCellListMaster
Club/ClubCreat@objCreat CreatController" + Menus,
// 7 RANK
@"Rank RankUIManager
Rank/objSubMenu/objRankTopSubMenu RankSubMenuTap
Rank/RankHome_Absolute@objHome RankHome
Rank/RankHome_Absolute/RankList RankCellListMaster" + Menus,
// 8 MESSAGE
@"Message MessageUIManager
Message/objFriendList FriendListScript
Message/objChatList ChatListScript
Message/objPostboxList PostboxListScript
Message/objChatting ChatContentsListScript" + Menus,
	};

	public static void RegisterScenes() {
		for(int i = 0; i < Scenes.Length; i++) {
			string table = Scenes[i];
			Engine.RegisterScene(i, () => Build(table));
		}
	}

	static Type TypeOf(string n) {
		return typeof(SceneManager).Assembly.GetType(n) ?? typeof(GameObject).Assembly.GetType(n) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + n);
	}

	static void Build(string table) {
		string root = table.Substring(0, table.IndexOf(' '));
		var made = new Dictionary<string, GameObject>();
		var alias = new Dictionary<GameObject, string>();
		var added = new List<Component>();
		var later = new List<KeyValuePair<GameObject, string>>();
		var off = new List<GameObject>();
		foreach(string raw in table.Replace("$", root).Split('\n', StringSplitOptions.RemoveEmptyEntries)) {
			string[] t = raw.TrimStart('-').Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string path = t[0];
			GameObject go = null;
			string sofar = "";
			foreach(string step in path.Split('/')) {
				string[] s = step.Replace('~', ' ').Split('@');
				sofar += "/" + s[0];
				if(!made.TryGetValue(sofar, out GameObject next))
					made[sofar] = next = go != null ? Child(go, s[0]) : s[0][0] == '%' ? (GameObject)Resources.Load(s[0].Substring(1).Replace('.', '/')) : new GameObject(s[0]);
				if(s.Length > 1) alias[next] = s[1];
				go = next;
			}
			for(int n = 1; n < t.Length; n++) {
				if(t[n][0] == '+') foreach(string c in t[n].Substring(1).Split(',')) Child(go, c);
				else if(t[n][0] == '>' || t[n].IndexOfAny(new[] { '*', '=' }) > 0) later.Add(new KeyValuePair<GameObject, string>(go, t[n]));
				else if(TypeOf(t[n]) == null) Debug.LogWarning("The start: no type " + t[n]);
				else if(!go.GetComponentsInChildren<Component>().Any(c => c.gameObject == go && TypeOf(t[n]).IsInstanceOfType(c))) added.Add(go.AddComponent(TypeOf(t[n])));
			}
			if(raw[0] == '-') off.Add(go);
		}
		foreach(Component c in added)
			for(Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
				foreach(FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool ser = f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField");
					bool obj = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
					if(!ser || !obj || (f.GetValue(c) as UnityEngine.Object) != null) continue;
					GameObject hit = Named(c.gameObject, f.Name, alias);
					if(hit != null) f.SetValue(c, f.FieldType == typeof(GameObject) ? hit : (object)hit.GetComponent(f.FieldType));
				}
		foreach(var b in later) {
			string[] v = b.Value.TrimStart('>').Split('.', '*', '=');
			if(b.Value[0] == '>') {
				Type type = TypeOf(v[0]);
				Component target = added.FirstOrDefault(c => c.gameObject == b.Key && type.IsInstanceOfType(c)) ?? added.FirstOrDefault(c => type.IsInstanceOfType(c));
				if(target == null) continue;
				EventDelegate d = new EventDelegate();
				d.Set((MonoBehaviour)target, v[1]);
				b.Key.GetComponent<UIButton>().onClick.Add(d);
				continue;
			}
			foreach(Component c in added.Where(c => c.gameObject == b.Key)) {
				FieldInfo f = c.GetType().GetField(v[0]);
				if(f != null && f.FieldType == typeof(GameObject) && made.TryGetValue("/" + v[1], out GameObject at)) f.SetValue(c, at);
				if(f == null || !f.FieldType.IsArray) continue;
				Type et = f.FieldType.GetElementType();
				object[] items = b.Value.Contains('*')
					? Enumerable.Range(0, int.Parse(v[1])).Select(i => (object)Resources.Load("Sounds/" + v[0] + i, et)).ToArray()
					: v[1].Split(',').Select(name => et == typeof(GameObject) ? (object)Child(b.Key, name) : Child(b.Key, name).GetComponent(et)).ToArray();
				Array a = Array.CreateInstance(et, items.Length);
				Array.Copy(items, a, items.Length);
				f.SetValue(c, a);
			}
		}
		foreach(GameObject go in off) go.SetActive(false);
	}

	static GameObject Child(GameObject parent, string name) {
		for(int i = 0; i < parent.transform.childCount; i++)
			if(parent.transform.GetChild(i).name == name) return parent.transform.GetChild(i).gameObject;
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The object itself or the first one below it (breadth first) named, or aliased, like the field.
	static GameObject Named(GameObject top, string field, Dictionary<GameObject, string> alias) {
		var queue = new Queue<Transform>();
		queue.Enqueue(top.transform);
		while(queue.Count > 0) {
			Transform t = queue.Dequeue();
			if(t.gameObject != top && t.name == field || alias.TryGetValue(t.gameObject, out string a) && a == field) return t.gameObject;
			for(int i = 0; i < t.childCount; i++) queue.Enqueue(t.GetChild(i));
		}
		return null;
	}
}
