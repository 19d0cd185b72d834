/*
 * Shows the player's main spirit card in the music info panel. SpiritSetting looks up
 * dicSpiritCardlist[main_card_id] and passes it to the SpiritCellList under ZR_SpiritItem. One
 * second later it turns the ZR_SpiritItem object off and on again. It runs from Start and each
 * time MusicInfoScript refreshes.
 */
using UnityEngine;
using System.Collections;

public class MusicInfoSpiritMaster : MonoBehaviour
{
	private SpiritCellList SPR;
	
	public GameObject ZR_SpiritItem;
	
	private void Enable()
	{	
		Debug.Log ("MusicInfoSpiritMaster -> Enable()");
	}
	
	private void Awake()
	{	
		Debug.Log ("MusicInfoSpiritMaster -> Awake()");
		
		// FindChild returns null for a missing path, so GetComponent throws, and the catch then
		// tries the child directly under this transform.
		try{
			SPR = this.transform.FindChild("Panel/ZR_SpiritItem").GetComponent<SpiritCellList>();
		}catch{
			SPR = this.transform.FindChild("ZR_SpiritItem").GetComponent<SpiritCellList>();
		}
	}
	
	void Start ()
	{	
		Debug.Log ("MusicInfoSpiritMaster -> Start ()");
	
		SpiritSetting();
		
	}
	
	public void SpiritSetting()
	{
		Debug.Log ("--> MusicInfoSpiritMaster -> Start() -> GAME_DATA.main_card_id : "+ Raldavik.GAME_DATA.main_card_id);
	
		// main_card_id must be a key of dicSpiritCardlist.
		Raldavik.SPIRIT_CARD obj = Raldavik.GAME_DATA.dicSpiritCardlist[Raldavik.GAME_DATA.main_card_id];
		
		Debug.Log ("--> MusicInfoSpiritMaster -> Start() -> obj.card_id : "+ obj.card_id);
		Debug.Log ("--> MusicInfoSpiritMaster -> Start() -> obj.card_idx : "+ obj.card_idx);
		Debug.Log ("--> MusicInfoSpiritMaster -> Start() -> obj.grade : "+ obj.grade);
			
		// SPR is looked up again here if Awake left it null, trying the two child paths in the
		// opposite order.
		if(SPR == null){
			try{
				SPR = this.transform.FindChild("ZR_SpiritItem").GetComponent<SpiritCellList>();
			}catch{
				SPR = this.transform.FindChild("Panel/ZR_SpiritItem").GetComponent<SpiritCellList>();
			}
		}
		SPR.SetDataForMusicList(obj);
		
		StartCoroutine(ObjectFalseTrue());
	}

	// Update is called once per frame
	void Update ()
	{	
		
	}
	
	private IEnumerator ObjectFalseTrue()
	{
		yield return new WaitForSeconds(1.0f);
		
		// Turning the object off and on runs its OnDisable and OnEnable again. Any exception
		// raised, such as from an unassigned ZR_SpiritItem, is swallowed.
		try{
			ZR_SpiritItem.SetActive(false);
			ZR_SpiritItem.SetActive(true);
		}catch{
			
		}
		
	}
}
