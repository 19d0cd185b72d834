using UnityEngine;

public class MusangScript : MonoBehaviour {
	public UILabel Clubtitle;
		
	// Use this for initialization
	void Start () {
		// Sets the caption once at start, and Update never changes it.
		Clubtitle.text = "GameOver";
		Clubtitle.fontSize = 10;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
