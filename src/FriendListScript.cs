/*
 * Fills a scroll view with one row per entry in the shared friend list. The row prefab is loaded
 * once in Awake, and a callback hands each row its data. RefreshFriendList first drops entries
 * whose uid is missing from friend_uid, then rebuilds the view. When the list exactly fills the
 * slot count, a placeholder row is appended.
 */
using UnityEngine;
using System;

public class FriendListScript : MonoBehaviour
{
	public GameObject objScrollView;
	private GameObject objPF;

	public static FriendListScript instance = null;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}

		objPF = Resources.Load("Prefabs/FriendListObject") as GameObject;
	}

	// Use this for initialization
	void Start ()
	{
		Debug.Log( "[FriendListScript] Start" );
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void SetFriendList()
	{
		SetFriendListItem();
	}
	
	private void SetFriendListItem()
	{
		UIScrollView2 _scrollView = objScrollView.GetComponent<UIScrollView2>();

		// Only an exact fill adds the placeholder: with 5 slots and 5 friends this gives 0, and
		// one uid-0 row is appended, making 6 rows; a negative remainder adds nothing.
		int nRemainEmptySlot = Raldavik.GAME_DATA.friends_slot_count - Raldavik.GAME_DATA.listFriendList.Count;
		if (nRemainEmptySlot == 0) {
			Raldavik.FRIEND_OBJECT lockFriend = new Raldavik.FRIEND_OBJECT();
			lockFriend.user_uid = 0;
			lockFriend.nickname = "Lock Slot";

			Raldavik.GAME_DATA.listFriendList.Add(lockFriend);
		}

		int nCount = Raldavik.GAME_DATA.listFriendList.Count;

		if(nCount > 0)
		{
			_scrollView.Init(
				nCount,
				delegate(UIListItem item, int index)
				{
					FriendListObjectScript listObject = item.Target.GetComponent<FriendListObjectScript>();
					
					
					if(0 <= index && index < nCount)
					{
						Raldavik.FRIEND_OBJECT data = Raldavik.GAME_DATA.listFriendList[index];
						listObject.SetData(data);
					}
				},
				objPF
				);
		}
		else
		{
			_scrollView.RemoveAll();
		}
		
		_scrollView.ResetPosition();
	}

	public void RefreshFriendList()
	{
		if (Raldavik.GAME_DATA.friend_uid.Count == 0) {
			Raldavik.GAME_DATA.listFriendList.Clear();
		}

		for (int i = 0; i < Raldavik.GAME_DATA.listFriendList.Count; i++) {
			if (!Raldavik.GAME_DATA.friend_uid.Contains(Raldavik.GAME_DATA.listFriendList[i].user_uid)) {
				Raldavik.GAME_DATA.listFriendList.RemoveAt(i);
				// Stepping i back after RemoveAt keeps the entry that shifted into slot i from
				// being skipped.
				i--;
			}
		}

		SetFriendList();
	}
}
