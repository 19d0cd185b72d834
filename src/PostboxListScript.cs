/*
 * Shows the shared postbox list in a scroll view and handles taps on its rows. ClickPostboxUse
 * remembers the matched row's index and post id, then sends the use request.
 * DeleteTargetPostboxObject removes that remembered row, rebuilds the view and resets the index
 * and id to -1 and 0.
 */
using UnityEngine;
using System;

public class PostboxListScript : MonoBehaviour
{
	public GameObject objScrollView;
	
	private GameObject objPF;

	private int 	target_listIndex;
	private long 	target_post_id;

	public static PostboxListScript instance = null;
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}

		objPF = Resources.Load("Prefabs/PostboxListObject") as GameObject;

		target_listIndex = -1;
		target_post_id = 0;

	}

	// Use this for initialization
	void Start ()
	{
		Debug.Log( "[PostboxListScript] Start" );
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void SetPostboxList()
	{
		SetPostboxListItem();
	}

	private void SetPostboxListItem()
	{
		UIScrollView2 _scrollView = objScrollView.GetComponent<UIScrollView2>();
		
		int nCount = Raldavik.GAME_DATA.listPostboxList.Count;

		_scrollView.Init(
			nCount,
			delegate(UIListItem item, int index)
			{
				PostboxListObjectScript listObject = item.Target.GetComponent<PostboxListObjectScript>();

				
				if(0 <= index && index < nCount)
				{
					Raldavik.POSTBOX_OBJECT data = Raldavik.GAME_DATA.listPostboxList[index];
					listObject.SetData(data);
				}
			},
			objPF
		);

		
		_scrollView.ResetPosition();
	}

	public void ClickSenderProfile(GameObject obj)
	{
		// The row object's name must be its list index as a decimal string, or int.Parse throws.
		int nIndex = int.Parse(obj.name);
		long uid = Raldavik.GAME_DATA.listPostboxList[nIndex].sender_user_uid;

		// 시스템 메세지가 아닐 경우만 프로필 정보 조회
		if (uid != 1) {
			NetworkManager.instance.GetProfileInfo(uid);
		}

	}

	public void ClickPostboxUse(long post_id)
	{
		long target_uid = 0;
		target_post_id = post_id;
		int nCount = Raldavik.GAME_DATA.listPostboxList.Count;
		for (int i=0; i<nCount; i++) {
			if (Raldavik.GAME_DATA.listPostboxList[i].post_id == target_post_id) {
				target_uid = Raldavik.GAME_DATA.listPostboxList[i].sender_user_uid; 
				target_listIndex = i;
				// Setting i to nCount ends the loop at the first match. With no match the uid
				// stays 0 and the request is still sent with it.
				i = nCount;
			}
		}

		NetworkManager.instance.GetPostboxUse(target_post_id, target_uid);
	}

	public void DeleteTargetPostboxObject()
	{
		// The bounds check turns the -1 reset value, or an index past a shrunken list, into a
		// no-op.
		if (0 <= target_listIndex && target_listIndex < Raldavik.GAME_DATA.listPostboxList.Count) {
			Raldavik.GAME_DATA.listPostboxList.RemoveAt(target_listIndex);
			SetPostboxList();
		} 

		Debug.Log("DeleteTargetPostboxObject : listindex=" + target_listIndex + " id=" + target_post_id);
		target_listIndex = -1;
		target_post_id = 0;

		NetworkManager.instance.GetPostboxNewCheck();
	}
}
