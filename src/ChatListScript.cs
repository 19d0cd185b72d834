/*
 * Maintains the list of conversation partners: each CHAT_OBJECT in Raldavik.GAME_DATA.listChatList
 * is one partner, shown newest first in a scroll view and stored in chatter.lst under the user's
 * message folder. The file uses the same open-array form as the message files: saves drop the
 * closing bracket, appends add "[" or "," before one object, and loading adds "]". LoadChatList
 * also merges duplicate partners and marks those in listNewChatUserList as new, then rewrites the
 * file compacted. DeleteChatBox removes a partner from memory, the file and the server, and
 * deletes that partner's .msg file.
 */
using UnityEngine;

using System.IO;

using JsonFx.Json;

public class ChatListScript : MonoBehaviour {
	public GameObject objScrollView;

	GameObject objPF;

	public static ChatListScript instance = null;

	void Awake() {
		if (instance==null) instance = this;
		objPF = Resources.Load("Prefabs/ChatListObject") as GameObject;
	}
	
	void Start() {
		Debug.Log("[ChatListScript] Start");
	}

	void Update() {
	}

	/// <summary>
	/// Reloads from disk, which also rewrites the file, before binding the rows.
	/// </summary>
	public void SetChatList() {
		LoadChatList();
		
		SetChatListItem();
	}

	private void SetChatListItem() {
		UIScrollView2 scrollView = objScrollView.GetComponent<UIScrollView2>();
		
		Raldavik.GAME_DATA.listChatList.Sort(CompareAddTime);
		
		int count = Raldavik.GAME_DATA.listChatList.Count;
		if(count>0)
		{
			Debug.Log("count="+count);
			scrollView.Init(count,delegate(UIListItem item, int index)
			{
				ChatListObjectScript script = item.Target.GetComponent<ChatListObjectScript>();
				if(0<=index && index<count)
				{
					Debug.Log(string.Format("list count={0} index={1}",Raldavik.GAME_DATA.listChatList.Count,index));
					Raldavik.CHAT_OBJECT csl = Raldavik.GAME_DATA.listChatList[index];
					script.SetData(csl);
				}
			},objPF);
		}
		scrollView.ResetPosition();
	}
	
	//최근 받은 순으로 정렬
	private int CompareAddTime(Raldavik.CHAT_OBJECT obj1, Raldavik.CHAT_OBJECT obj2)
	{
		// Operands are swapped so a later add_utc sorts first.
		return obj2.add_utc.CompareTo(obj1.add_utc);
	}

	public void RefreshChatList() {
		NetworkManager.instance.GetChatNewCheck();
		NetworkManager.instance.GetPostboxNewCheck();
		
		NetworkManager.instance.GetChatList();
	}

	public void SaveChatListAll() {
		
		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/chatter.lst", strTargetDir);

		
		string s = JsonWriter.Serialize(Raldavik.GAME_DATA.listChatList.ToArray());
		// Drops the closing bracket of the serialized array, which LoadChatList adds back.
		s = s.Remove(s.Length - 1);
		Debug.Log(string.Format("save {0}", s));

		if(!Directory.Exists(strTargetDir))
		{
			Directory.CreateDirectory(strTargetDir);
			File.WriteAllText(strFilepath, s);
		}
		else
		{
			Debug.Log("overwrite");
			File.WriteAllText(strFilepath, s);
		}
	}

	public void AddChatList(Raldavik.CHAT_OBJECT co) {

		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/chatter.lst", strTargetDir);

		//동일한 user_uid 가 있으면 삭제함.
		int curCount = Raldavik.GAME_DATA.listChatList.Count;
		// Removes the first entry with the same user_uid; setting i to curCount ends the loop
		// right after RemoveAt, so no shifted index is read. The new object is then appended and
		// the sort places it by add_utc.
		for (int i = 0; i < curCount; i++) {
			if (Raldavik.GAME_DATA.listChatList[i].user_uid == co.user_uid) {
				Raldavik.GAME_DATA.listChatList.RemoveAt(i);
				i = curCount;
			}
		}
		Raldavik.GAME_DATA.listChatList.Add(co);
		SetChatListItem();
		
		string s = JsonWriter.Serialize(co);
		if(!Directory.Exists(strTargetDir))
		{
			Directory.CreateDirectory(strTargetDir);
		}

		// A new file starts the array with "[" before the object; an existing one gets a comma, so
		// "[{a}" becomes "[{a},{b}".
		if(!File.Exists(strFilepath))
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
	
	public void LoadChatList() 
	{
		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/chatter.lst", strTargetDir);

		Raldavik.GAME_DATA.listChatList.Clear();

		if (File.Exists(strFilepath)) {
			string s = File.ReadAllText(strFilepath);
			s = s.Insert(s.Length, "]");
			Raldavik.CHAT_OBJECT[] arr = JsonReader.Deserialize<Raldavik.CHAT_OBJECT[]>(s);

			// Maps each user_uid to its index in listChatList, so a later entry for the same
			// partner replaces the earlier one in place instead of adding a row. Example: entries
			// A1, B, A2 give [A2, B].
			System.Collections.Generic.Dictionary<long, int> map = new System.Collections.Generic.Dictionary<long, int>();
			if(arr!=null)
			{
				int len = arr.Length;
				for (int i = 0; i < len; i++) {
					if(arr[i]==null) continue;
					long tmpUid = arr[i].user_uid;
					if (map.ContainsKey(tmpUid)) {
						// Partners in listNewChatUserList are marked new and their add_utc set to
						// now, which sorts them to the top; others are marked not new.
						if(Raldavik.GAME_DATA.listNewChatUserList.Contains(tmpUid)) {
							arr[i].isNew = true;
							arr[i].add_utc = UtilManager.instance.GetClientTimeUTC();
						}else{
							arr[i].isNew = false;
						}
						Raldavik.GAME_DATA.listChatList[map[tmpUid]] = arr[i];
					} else {
						if(Raldavik.GAME_DATA.listNewChatUserList.Contains(tmpUid)) {
							arr[i].isNew = true;
							arr[i].add_utc = UtilManager.instance.GetClientTimeUTC();
						}else{
							arr[i].isNew = false;
						}
						Raldavik.GAME_DATA.listChatList.Add(arr[i]);
						map.Add(tmpUid,Raldavik.GAME_DATA.listChatList.Count-1);
					}
				}
			}
			// The merged list is written back, replacing the appended history with one entry per
			// partner; this happens only when the file exists.
			SaveChatListAll();
		}
	}

	public void DeleteChatBox(long user_id) {
		int cnt = Raldavik.GAME_DATA.listChatList.Count;
		// With a single entry the list is cleared and the rows removed without comparing its uid;
		// otherwise the first matching entry is removed.
		if(cnt==1)
		{
			Raldavik.GAME_DATA.listChatList.Clear();
			objScrollView.GetComponent<UIScrollView2>().RemoveAll();
		}
		else
		{
			for(int i=0 ; i<cnt ; i++)
			{
				if(Raldavik.GAME_DATA.listChatList[i].user_uid==user_id)
				{
					Raldavik.GAME_DATA.listChatList.RemoveAt(i);
					i = cnt;
				}
			}
		}

		// An emptied list deletes chatter.lst instead of saving a bare "[".
		if(Raldavik.GAME_DATA.listChatList.Count>0)
		{
			SaveChatListAll();
		}
		else
		{
			DeleteChatFile();
		}

		// The server is told, the partner's message file is deleted, and the rows are rebound from
		// the updated list.
		NetworkManager.instance.GetChatBoxDelete(user_id);
		DeleteChatContentsFile(user_id);
		
		SetChatListItem();
	}
	
	public void DeleteChatContentsFile(long user_id) {
		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		// Same path scheme as ChatContentsListScript: message folder, own uid, then the partner
		// uid with a .msg extension.
		string strFilepath = string.Format("{0}/{1}.msg", strTargetDir, user_id);
		Debug.Log(string.Format("delete file {0}.msg", user_id));
		if (File.Exists(strFilepath)) {
			File.Delete(strFilepath);
		}
	}
	
	public void DeleteChatFile() {
		string strTargetDir = string.Format("{0}/message/{1}", Application.persistentDataPath, Raldavik.ACCOUNT_DATA.user_uid);
		string strFilepath = string.Format("{0}/chatter.lst", strTargetDir);

		Debug.Log("delete file chatter.lst");
		if (File.Exists(strFilepath)) {
			File.Delete(strFilepath);
		}
	}
}
