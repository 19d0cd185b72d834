/*
 * Start and the public SetMusicList both route into the private overload, passing whether it is
 * the first call.
 */
using UnityEngine;

public class MusicListScrollView : MonoBehaviour {
	
	public int count;

	void Awake(){

	}
	// Use this for initialization
	void Start () {
		SetMusicList(true);
	}


	public void SetMusicList() {

		SetMusicList(false);
	}

	private void SetMusicList(bool isFirst) {

	}
}
