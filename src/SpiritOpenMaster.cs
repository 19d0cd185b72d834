/*
 * Shows the spirit card opening. Awake finds the "SpiritOpenAnimation" object, hides it and
 * registers the first instance. SetCardData fills the card, plays a sound, picks a back-card
 * texture from the item code's third digit, and allows closing only after four seconds. For
 * item_code 12345, Remove(3) leaves "123" and Remove(0, 2) leaves "3", which selects the high
 * texture. A code with fewer than three digits makes Remove throw, and digits other than 1 to 3
 * leave the back card unchanged.
 */
using UnityEngine;
using System.Collections;

public class SpiritOpenMaster : MonoBehaviour {
	
	public GameObject ThisObject;
	public UITexture BackCard;
	
	public AudioClip Audio;
	
	public static SpiritOpenMaster instance = null;
	void Awake(){
		ThisObject = GameObject.Find("SpiritOpenAnimation");
		ThisObject.SetActive(false);
		
		if(instance == null) instance = this;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Set after four seconds by TouchPossible; Button_Close resets it, so each opening needs a new
	/// SetCardData before it can be closed.
	/// </summary>
	private bool ButtonTouchPossible;
	IEnumerator TouchPossible()
	{
		yield return new WaitForSeconds(4.0f);
		ButtonTouchPossible = true;
	}
	
	public SpiritCellList SPR;
	
	public void SetCardData(Raldavik.SPIRIT_CARD sc, int item_code)
	{
		SPR.SetDataForMusicList(sc);
		
		this.StartCoroutine("TouchPossible");
		
		AudioSource.PlayClipAtPoint(Audio, transform.position);
		
		Debug.Log("SpiritOpenMaster -> SetCardData() -> item_code : " + item_code);
		var ItemName = item_code.ToString();
		ItemName = ItemName.Remove(3);
		ItemName = ItemName.Remove(0, 2);
		Debug.Log("SpiritOpenMaster -> SetCardData() -> _IC : " + ItemName);
		
		switch(System.Convert.ToInt32(ItemName))
		{
		case 1: ResourceManager.instance.GetSpiritTexture("spirit_random_item_low", BackCard); break;
		case 2: ResourceManager.instance.GetSpiritTexture("spirit_random_item_medium", BackCard); break;
		case 3: ResourceManager.instance.GetSpiritTexture("spirit_random_item_high", BackCard); break;
		}
	}
	
	// 닫기
	public void Button_Close()
	{
		if(ButtonTouchPossible == false) return;
		ButtonTouchPossible = false;
		
		ThisObject.SetActive(false);
	}
}
