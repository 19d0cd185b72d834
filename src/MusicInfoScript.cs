/*
 * Fills the song detail panel and keeps the player's choices for the next play in
 * Raldavik.PLAY_DATA. UpdateInfoByPlayData is the entry point. It repairs out-of-range difficulty
 * and speed values, then selects the song. The song must come first because the difficulty step
 * returns early without it. After that it applies difficulty, speed, equipped items and the spirit
 * card. Update counts the shown best score up from zero after each refresh, and the click handlers
 * change one choice at a time and write it back to PLAY_DATA.
 */
using UnityEngine;

/////////////////////////
///// MusicInfo UI ///////

public class MusicInfoScript : MonoBehaviour {

	public GameObject objMusicInfoObject = null;
	/// <summary>
	/// Each slot's GameObject name is an item index: it is parsed with int.Parse and also used as
	/// the string stored in use_item_info. Every slot needs Frame, Icon and Price children.
	/// </summary>
	public GameObject[] objItems = new GameObject[6];
	public GameObject objNormalCheckbox = null;
	public GameObject objHardCheckbox = null;
	public GameObject objExpertCheckbox = null;
	public GameObject objSpeedValue = null;

	/// <summary>
	/// Null when song_idx is 0 or less; the score animation and SelectDifficultyCheckbox do nothing
	/// while it is null.
	/// </summary>
	private Raldavik.MUSIC_OBJECT selectedMusic = null;
	
	public UITexture texMusicThumbnail;
	public UISprite sprMusicSeason;
	public UISprite sprMusicLevel;
	public UILabel lblMusicRound;
	public UILabel lblMusicName;
	public UILabel lblMusicArtist;
	public UILabel lblMusicTime;
	public UILabel lblMusicScore;
	
	public UILabel lblItemName;
	public UILabel lblItemDesc;
	
	public MusicInfoSpiritMaster musicInfoSpirit;
	
	/// <summary>
	/// Fraction of the best score currently shown, from 0 to 1.
	/// </summary>
	private float MusicScoreAni_Baesu = 0.0f;
	
	/// <summary>
	/// Indexed by music_speed, so valid speeds are 0 to 6. Each entry is also the sprite name shown
	/// on the speed button.
	/// </summary>
	private string[] strMusicSpeed = new string[]{"x1","x1.5","x2","x2.5","x3","x3.5","x4"};
	private int musicSpeed = 1;
	
	/// <summary>
	/// Values match PLAY_DATA.song_difficulty, which SelectDifficultyCheckbox switches on.
	/// </summary>
	public enum MusicDifficulty : int
	{
		NORMAL = 1,
		HARD,
		EXPERT
	}

	// Singleton
    public static MusicInfoScript instance = null;
	
    /// <summary>
    /// Only the first instance registers as the singleton.
    /// </summary>
    void Awake() {
		if (instance == null) {
			instance = this;
		}
    }
    
	// Use this for initialization
	void Start ()
	{
		Debug.Log("[MusicInfoScript] Start"); 

	}
	
	// Update is called once per frame
	void Update () {
		MusicScoreAnimation();
	}
	
	
  	/// <summary>
  	/// Adds 0.015 per frame and clamps at 1, so the count reaches the full score around the 67th
  	/// frame after AnimationInit. At 0.5, a score of 1234567 shows as 0617283, since the format
  	/// pads to seven digits.
  	/// </summary>
  	private void MusicScoreAnimation()
	{
		if(selectedMusic == null)
			return;
		if(MusicScoreAni_Baesu >= 1.0f)
			return;
		
		if(MusicScoreAni_Baesu < 1.0f)
		{
			MusicScoreAni_Baesu = MusicScoreAni_Baesu + 0.015f;
		}
		
		if(MusicScoreAni_Baesu > 1.0f)
		{
			MusicScoreAni_Baesu = 1.0f;
		}
		
		lblMusicScore.text = ((int) (selectedMusic.myScore * MusicScoreAni_Baesu)).ToString("0000000");
	}
	
	/// <summary>
	/// Restarting from 0 makes the following Update frames count the score up again.
	/// </summary>
	private void AnimationInit()
	{
		MusicScoreAni_Baesu = 0.0f;
	}

	public void UpdateInfoByPlayData(){
		AnimationInit();
		// A difficulty of 0 or below falls back to NORMAL, and a negative speed falls back to 1,
		// the x1.5 entry.
		if(Raldavik.PLAY_DATA.song_difficulty <= 0){
			Raldavik.PLAY_DATA.song_difficulty = (int) MusicDifficulty.NORMAL;
		}
		
		if(Raldavik.PLAY_DATA.music_speed < 0){
			Raldavik.PLAY_DATA.music_speed = 1;
		}
		
		SelectMusicObject(Raldavik.PLAY_DATA.song_idx);
		SelectDifficultyCheckbox(Raldavik.PLAY_DATA.song_difficulty);
		SelectMusicSpeed(Raldavik.PLAY_DATA.music_speed);
		
		// UpdateItemEquip also recomputes use_item_cost, so a total left over from an earlier song
		// is replaced.
		UpdateItemEquip();
		musicInfoSpirit.SpiritSetting();
	}
	
	public void UpdateSpiritInfo(){
		musicInfoSpirit.SpiritSetting();
	}
	
	public void SelectMusicObject(int index)
	{
		// index must be a key of dicMusicList. A value of 0 or below clears the selection and
		// leaves the labels as they were.
		if(index > 0){
			selectedMusic = Raldavik.GAME_DATA.dicMusicList[index];
			UpdateMusicInfoObject();
		}
		else{
			selectedMusic = null;
		}
		
	}
	
	private void UpdateMusicInfoObject()
	{
		if(selectedMusic == null)
			return;
		
		System.Text.StringBuilder strTmp = new System.Text.StringBuilder();
		
		// The photo key is the song index and the thumbnail joined by a slash. The default
		// thumbnail is shown until GetPhoto fills the texture.
		strTmp.AppendFormat("{0}/{1}", selectedMusic.Index.ToString(), selectedMusic.Thumbnail);
		texMusicThumbnail.mainTexture = PhotoManager.instance.GetDefaultMusicThumbnail();
		PhotoManager.instance.GetPhoto(strTmp.ToString(), texMusicThumbnail, (int)PhotoManager.TYPE.MUSIC_THUMBNAIL);
		
		// The builder is emptied before each reuse.
		strTmp.Remove(0, strTmp.Length);
		
		int seasonNo = selectedMusic.Season;
		// Season 3 gives the sprite season3. A song with no season gets original_songs when Type
		// is above 0, and popular_songs otherwise.
		if(seasonNo>0)
		{
			strTmp.AppendFormat("season{0}", selectedMusic.Season);
			sprMusicSeason.spriteName = strTmp.ToString();
		}
		else
		{
			if(selectedMusic.Type>0){
				sprMusicSeason.spriteName = "original_songs";
			}else{
				sprMusicSeason.spriteName = "popular_songs";
			}
		}
		
		sprMusicSeason.MakePixelPerfect();
		
		strTmp.Remove(0, strTmp.Length);
		
		int round = selectedMusic.Round;
		// A round of 0 or less leaves the round label empty.
		if(round > 0)
		{
			strTmp.AppendFormat("第{0}期", round);	
			lblMusicRound.text = strTmp.ToString();
		}
		else
		{
			lblMusicRound.text = string.Empty;
		}
		
		lblMusicName.text = selectedMusic.MusicName;
		lblMusicArtist.text = selectedMusic.Artist;
		
		strTmp.Remove(0, strTmp.Length);
		
		// PlayTime is in seconds, with the seconds padded to two digits: 185 gives 3:05.
		strTmp.AppendFormat("{0}:{1:D2}", selectedMusic.PlayTime/60, selectedMusic.PlayTime%60);
		lblMusicTime.text = strTmp.ToString();
		
		// The level bar is 33 units wide per level, so Normal 4 gives 132.
		// SelectDifficultyCheckbox sets it again for the chosen chart.
		sprMusicLevel.width = selectedMusic.Normal*33;
		
		// The score label starts at zero, and MusicScoreAnimation counts it up.
		lblMusicScore.text = 0.ToString("0000000");
	}
	
	/// <summary>
	/// Empties the list and recomputes, which leaves use_item_cost at 0.
	/// </summary>
	public void AllItmesUnequip(){
		Raldavik.PLAY_DATA.use_item_info.Clear();
		UpdateItemEquip();
	}
	
	/// <summary>
	/// Rebuilds every slot's look from use_item_info. A slot not in the list gets a hidden frame
	/// and a gray icon; a listed slot gets a visible frame, a white icon and its cost added to the
	/// total. The price label is filled only for indices found in dicGameItemList.
	/// </summary>
	public void UpdateItemEquip(){
		//item frame
		int total = 0 ;
		for(int i = 0 ; i < objItems.Length; i++){
			string n = objItems[i].name;
			if(Raldavik.PLAY_DATA.use_item_info.Contains(n) == false){
				objItems[i].transform.FindChild("Frame").GetComponent<UISprite>().alpha = 0.0f;
				Transform anI = objItems[i].transform.FindChild("Icon");
				anI.GetComponent<UISprite>().color = Color.gray;
				anI.GetComponent<UIButton>().defaultColor = Color.gray;
			 }else{
				objItems[i].transform.FindChild("Frame").GetComponent<UISprite>().alpha = 1.0f;
				Transform anI = objItems[i].transform.FindChild("Icon");
				anI.GetComponent<UISprite>().color = Color.white;
				anI.GetComponent<UIButton>().defaultColor = Color.white;
				total += Raldavik.GAME_DATA.dicGameItemList[int.Parse(n)].Cost;
			}
			
			int itemIdx = int.Parse(n);
			if( Raldavik.GAME_DATA.dicGameItemList.ContainsKey(itemIdx) ){
				objItems[i].transform.FindChild("Price").GetComponent<UILabel>().text = string.Format("P{0}", Raldavik.GAME_DATA.dicGameItemList[itemIdx].Cost.ToString());
			}
		}
		
		
		Raldavik.PLAY_DATA.use_item_cost = total;
		StatusBarScript.instance.UpdateStatusInfo();
	}
	
	/// <summary>
	/// Stores the requested difficulty, falling back to NORMAL when the song has no chart for it
	/// (Hard or Expert at 0 or below). Both optional toggles are turned on first, so the checks
	/// below alone decide which are hidden. Every button is reset to its off sprite before the
	/// chosen one gets its on sprite and sets the level bar width. A value of 0 matches no case, so
	/// no toggle is switched on.
	/// </summary>
	public void SelectDifficultyCheckbox(int difficuty){
		if(selectedMusic == null)
			return;
		Raldavik.PLAY_DATA.song_difficulty = difficuty;
		
		NGUITools.SetActive(objHardCheckbox, true);
		NGUITools.SetActive(objExpertCheckbox, true);
		if(Raldavik.PLAY_DATA.song_difficulty == (int) MusicDifficulty.HARD){
			if(selectedMusic.Hard <= 0)
				Raldavik.PLAY_DATA.song_difficulty = (int) MusicDifficulty.NORMAL;
		}else if(Raldavik.PLAY_DATA.song_difficulty == (int) MusicDifficulty.EXPERT){
			if(selectedMusic.Expert <= 0)
				Raldavik.PLAY_DATA.song_difficulty = (int) MusicDifficulty.NORMAL;
		}
		
		switch(Raldavik.PLAY_DATA.song_difficulty){
		case (int) MusicDifficulty.NORMAL : 
			objNormalCheckbox.GetComponent<UIToggle>().value = true;
			break;
		}
		
		UISprite spriteButtonToBeShpped;
		
		spriteButtonToBeShpped = objNormalCheckbox.transform.FindChild("Background").GetComponent<UISprite>();
		spriteButtonToBeShpped.spriteName = "normal_off";
		spriteButtonToBeShpped.MakePixelPerfect();
		objNormalCheckbox.GetComponent<UIButton>().normalSprite = "normal_off";
		
		if(selectedMusic.Hard > 0){
			spriteButtonToBeShpped = objHardCheckbox.transform.FindChild("Background").GetComponent<UISprite>();
			spriteButtonToBeShpped.spriteName = "hard_off";
			spriteButtonToBeShpped.MakePixelPerfect();
			objHardCheckbox.GetComponent<UIButton>().normalSprite = "hard_off";
		}else{
			NGUITools.SetActive(objHardCheckbox, false);
			if(Raldavik.PLAY_DATA.song_difficulty == (int) MusicDifficulty.HARD){
				Raldavik.PLAY_DATA.song_difficulty = (int) MusicDifficulty.NORMAL;
			}
		}
		
		if(selectedMusic.Expert > 0){
			NGUITools.SetActive(objExpertCheckbox, true);
			spriteButtonToBeShpped = objExpertCheckbox.transform.FindChild("Background").GetComponent<UISprite>();
			spriteButtonToBeShpped.spriteName = "expert_off";
			spriteButtonToBeShpped.MakePixelPerfect();
			objExpertCheckbox.GetComponent<UIButton>().normalSprite = "expert_off";
		}else{
			NGUITools.SetActive(objExpertCheckbox, false);
			if(Raldavik.PLAY_DATA.song_difficulty == (int) MusicDifficulty.EXPERT){
				Raldavik.PLAY_DATA.song_difficulty = (int) MusicDifficulty.NORMAL;
			}
		}
		
		
		switch(Raldavik.PLAY_DATA.song_difficulty)
		{
			case (int) MusicDifficulty.NORMAL:
				objNormalCheckbox.GetComponent<UIButton>().normalSprite = "normal_on";
				spriteButtonToBeShpped = objNormalCheckbox.transform.FindChild("Background").GetComponent<UISprite>();
				spriteButtonToBeShpped.spriteName = "normal_on";
				spriteButtonToBeShpped.MakePixelPerfect();
				objNormalCheckbox.GetComponent<UIToggle>().value = true;
				
				sprMusicLevel.width = selectedMusic.Normal*33;
				break;
			case (int) MusicDifficulty.HARD:
				objHardCheckbox.GetComponent<UIButton>().normalSprite = "hard_on";
				spriteButtonToBeShpped = objHardCheckbox.transform.FindChild("Background").GetComponent<UISprite>();
				spriteButtonToBeShpped.spriteName = "hard_on";
				spriteButtonToBeShpped.MakePixelPerfect();
				objHardCheckbox.GetComponent<UIToggle>().value = true;
				
				sprMusicLevel.width = selectedMusic.Hard*33;
				break;
			case (int) MusicDifficulty.EXPERT:
				objExpertCheckbox.GetComponent<UIButton>().normalSprite = "expert_on";
				spriteButtonToBeShpped = objExpertCheckbox.transform.FindChild("Background").GetComponent<UISprite>();
				spriteButtonToBeShpped.spriteName = "expert_on";
				spriteButtonToBeShpped.MakePixelPerfect();
				objExpertCheckbox.GetComponent<UIToggle>().value = true;
				
				sprMusicLevel.width = selectedMusic.Expert*33;
				break;
				
		}
	}

	/// <summary>
	/// speed must be 0 to 6. It is stored both in PLAY_DATA and in musicSpeed, which
	/// ClickMusicSpeed steps from.
	/// </summary>
	public void SelectMusicSpeed(int speed){
		objSpeedValue.GetComponent<UIButton>().normalSprite = strMusicSpeed[speed];
		UISprite tmp = objSpeedValue.GetComponent<UISprite>();
		tmp.spriteName = strMusicSpeed[speed];
		tmp.MakePixelPerfect();
		Raldavik.PLAY_DATA.music_speed = speed;
		musicSpeed = speed;
	}
	
	/// <summary>
	/// Maps the clicked toggle's GameObject name to a difficulty; any other name passes 0.
	/// </summary>
	public void ClickMusicDifficulty(GameObject obj)
	{
		int selectDifficulty = 0;
		if(obj.name == "NormalCheckbox"){
			selectDifficulty = (int) MusicDifficulty.NORMAL;
		}else if (obj.name == "HardCheckbox"){
			selectDifficulty = (int) MusicDifficulty.HARD;
		}else if (obj.name == "ExpertCheckbox"){
			selectDifficulty = (int) MusicDifficulty.EXPERT;
		}
		
		SelectDifficultyCheckbox(selectDifficulty);
		
	}
	
	/// <summary>
	/// Steps to the next speed and wraps after the last one: 5 becomes 6, and 6 becomes 0.
	/// </summary>
	public void ClickMusicSpeed()
	{
		if(musicSpeed < strMusicSpeed.Length-1)
			musicSpeed++;
		else
			musicSpeed= 0;
		
		SelectMusicSpeed(musicSpeed);
	}

	public void ClickSpiritChange()
	{
		SceneManager.instance.LoadScene(SceneManager.SceneID.SPIRIT);
	}

	
	/// <summary>
	/// The clicked object's name is the item index. The item's name and description are shown, and
	/// its entry in use_item_info is added or removed.
	/// </summary>
	public void ClickItemEquip(GameObject obj)
	{
		string str = obj.name;
		int itemIdx = int.Parse(str);
		
		lblItemName.text = Raldavik.GAME_DATA.dicGameItemList[itemIdx].Item;
		lblItemDesc.text = Raldavik.GAME_DATA.dicGameItemList[itemIdx].Function;
		

		if(Raldavik.PLAY_DATA.use_item_info.Contains(str) == true){
			Raldavik.PLAY_DATA.use_item_info.Remove(str);
			obj.transform.FindChild("Frame").GetComponent<UISprite>().alpha = 0.0f;
			Transform anI = obj.transform.FindChild("Icon");
				anI.GetComponent<UISprite>().color = Color.gray;
				anI.GetComponent<UIButton>().defaultColor = Color.gray;
			
		}
		else{
			Raldavik.PLAY_DATA.use_item_info.Add(str);
			obj.transform.FindChild("Frame").GetComponent<UISprite>().alpha = 1.0f;
			Transform anI = obj.transform.FindChild("Icon");
				anI.GetComponent<UISprite>().color = Color.white;
				anI.GetComponent<UIButton>().defaultColor = Color.white;
			
		}
		// The total is summed again over the whole list rather than adjusted, so items costing 100
		// and 250 give 350 whatever the click order.
		int total = 0;
		for(int i = 0, j= Raldavik.PLAY_DATA.use_item_info.Count ; i < j; i++){
			total += Raldavik.GAME_DATA.dicGameItemList[int.Parse(Raldavik.PLAY_DATA.use_item_info[i])].Cost;
		}
		Raldavik.PLAY_DATA.use_item_cost = total;
		StatusBarScript.instance.UpdateStatusInfo();
		
		
	}
}
