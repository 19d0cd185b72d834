/*
 * Fills one scroll list cell from a spirit card: name, level, stars, grade sprite, card and
 * background textures, and up to three skill icons with their computed values. SetData is the
 * entry point. It stores the card's idx so that SelectedRefresh and PutOnRefresh can later toggle
 * the selected and equipped markers by comparing it with SpiritCellListMaster's selection and the
 * game's main card id. A click reports the idx to SpiritCellListMaster unless the cell was filled
 * for the music list.
 */
using UnityEngine;
using System;

public class SpiritCellList : cUIScrollListBase {

	public UILabel Label_SpiritName;

	public UITexture Texture_SpiritBackGround;
	public UITexture Texture_SpiritPhoto;
	public GameObject Object_Selected;
	/// <summary>
	/// SetData turns on the first item.star of these, so star must be between 0 and 5.
	/// </summary>
	public GameObject[] Object_Star = new GameObject[5];
	public UISprite[]  Sprite_SpiritSkill = new UISprite[3];
	public UILabel[]   Label_SpiritSkill = new UILabel[3];

	public UILabel Spirit_Level;

	public UISprite Sprite_Grade;
	
	public GameObject Object_PutOnMark;



	/// <summary>
	/// card_idx of the card last passed to SetData; compared with the master's selected idx and
	/// with main_card_id.
	/// </summary>
	long IDX;

	/// <summary>
	/// Set only by SetDataForMusicList and never set back to false in this class; while true,
	/// clicks on the cell are ignored.
	/// </summary>
	bool MusicListMode = false;

	void Awake()
	{
		clear();
	}

	private void clear()
	{
		for(int i = 0 ; i < Object_Star.Length ; i++ )
		{
			Object_Star[i].SetActive(false);
		}
	}

	private void ReSetting()
	{

	}

	public void SelectedRefresh()
	{
		Debug.Log("SelectedRefresh() GAME_DATA.main_card_id : " + Raldavik.GAME_DATA.main_card_id);

		// Turns the selected marker on only for the cell whose idx equals the master's current
		// selection.
		if(IDX == SpiritCellListMaster.instance.GetSelectedIDX())
		{
			Object_Selected.SetActive(true);
		}else{
			Object_Selected.SetActive(false);
		}
	}
	public void PutOnRefresh()
	{
		if(IDX == Raldavik.GAME_DATA.main_card_id)
		{
			Object_PutOnMark.SetActive(true);
		}else{
			Object_PutOnMark.SetActive(false);
		}
	}
	public void SetData(Raldavik.SPIRIT_CARD item )
	{
		// Hides all stars first, because a reused cell may still show the previous card's stars.
		clear();

		IDX = item.card_idx;

		if(item.card_idx == Raldavik.GAME_DATA.main_card_id)
		{
			Object_PutOnMark.SetActive(true);
		}else{
			Object_PutOnMark.SetActive(false);
		}

		// Without a master, the selected marker keeps whatever state it had.
		if(SpiritCellListMaster.instance == null)
		{
			Debug.Log("SpiritCellListMaster.instance is NULL");
		}
		else
		{
			if(item.card_idx == SpiritCellListMaster.instance.GetSelectedIDX())
			{
				Object_Selected.SetActive(true);
			}else{
				Object_Selected.SetActive(false);
			}
		}

		// card_id is 1-based, so card_id 1 reads entry 0. Only the upper bound is checked; for an
		// id past the list, the label keeps its old text.
		if( (item.card_id-1) < Raldavik.GAME_DATA.listSpiritCardInfo.Count)
		{
			Label_SpiritName.text = Raldavik.GAME_DATA.listSpiritCardInfo[item.card_id-1].name;
		}

		// The level also indexes listSpiritSkillIndex below at level-1, so it must be at least 1
		// for any slot that has a skill.
		int spiritLevel = UtilManager.instance.GetCardLevelFromCardExp(item.exp);
		Spirit_Level.text = spiritLevel.ToString();
		Debug.Log(" -> Spirit Level is : " + spiritLevel );



		//별표
		int nowStar = 0;
		for(int i = 0 ; i < item.star ; i++)
		{
			Object_Star[i].SetActive(true);
			nowStar = i + 1;
		}

		//카드 등급 표시
		string strCardGradeSpriteName = string.Empty;
		string strCardGradeBackGround = string.Empty;
		// Grades 1 to 5 map to the letters D to S, which feed the grade sprite and both texture
		// names; any other grade leaves the sprite unchanged and both names empty.
		switch(item.grade)
		{
		case 1 : Sprite_Grade.spriteName = "spiritGrade_D";	strCardGradeSpriteName="D";	strCardGradeBackGround = "CardBack_D"; break;
		case 2 : Sprite_Grade.spriteName = "spiritGrade_C";	strCardGradeSpriteName="C";	strCardGradeBackGround = "CardBack_C"; break;
		case 3 : Sprite_Grade.spriteName = "spiritGrade_B";	strCardGradeSpriteName="B";	strCardGradeBackGround = "CardBack_B"; break;
		case 4 : Sprite_Grade.spriteName = "spiritGrade_A";	strCardGradeSpriteName="A";	strCardGradeBackGround = "CardBack_A"; break;
		case 5 : Sprite_Grade.spriteName = "spiritGrade_S";	strCardGradeSpriteName="S";	strCardGradeBackGround = "CardBack_S"; break;
		}

		string strCardTextureName = null;
		string strIDXName = string.Empty;
		// Ids 1 to 9 are padded to two digits, and 10 or higher use the number as is. Example:
		// card_id 7 with grade 4 gives Card_07_A.
		switch(item.card_id)
		{
		case 1  : strIDXName = "01";break;
		case 2  : strIDXName = "02";break;
		case 3  : strIDXName = "03";break;
		case 4  : strIDXName = "04";break;
		case 5  : strIDXName = "05";break;
		case 6  : strIDXName = "06";break;
		case 7  : strIDXName = "07";break;
		case 8  : strIDXName = "08";break;
		case 9  : strIDXName = "09";break;
		case 10  : strIDXName = "10";break;
		default : strIDXName = string.Format("{0}",item.card_id);break;
		}
		strCardTextureName = string.Format("Card_{0}_{1}",strIDXName,strCardGradeSpriteName);

		ResourceManager.instance.GetSpiritTexture(strCardTextureName, Texture_SpiritPhoto);
		ResourceManager.instance.GetSpiritTexture(strCardGradeBackGround, Texture_SpiritBackGround);
		
		// Slot i reads skill1, skill2 or skill3 for i = 0, 1 or 2. A skill number of 0, or one
		// above 9, leaves the slot's sprite name unchanged before MakePixelPerfect resizes it.
		for(int i = 0 ; i < Sprite_SpiritSkill.Length ; i++ )
		{
			int skillNum = 0;
			switch(i)
			{
			case 0 : skillNum = item.skill1;break;
			case 1 : skillNum = item.skill2;break;
			case 2 : skillNum = item.skill3;break;
			}
			switch(skillNum)
			{
				case 1 : Sprite_SpiritSkill[i].spriteName = "skillicon_exp"; break;
				case 2 : Sprite_SpiritSkill[i].spriteName = "skillicon_point"; break;
				case 3 : Sprite_SpiritSkill[i].spriteName = "skillicon_hpkeeper"; break;
				case 4 : Sprite_SpiritSkill[i].spriteName = "skillicon_guardgauge"; break;
				case 5 : Sprite_SpiritSkill[i].spriteName = "skillicon_comboguard"; break;
				case 6 : Sprite_SpiritSkill[i].spriteName = "skillicon_score"; break;
				case 7 : Sprite_SpiritSkill[i].spriteName = "skillicon_fever"; break;
				case 8 : Sprite_SpiritSkill[i].spriteName = "skillicon_heart"; break;
				case 9 : Sprite_SpiritSkill[i].spriteName = "skillicon_medal"; break;
			}
			Sprite_SpiritSkill[i].MakePixelPerfect();
		}
		
		for(int i = 0 ; i < Label_SpiritSkill.Length ; i++)
		{
			int skillNum = 0;
			switch(i)
			{
			case 0 : skillNum = item.skill1;break;
			case 1 : skillNum = item.skill2;break;
			case 2 : skillNum = item.skill3;break;
			}
			// Slots with no skill get no value text here; slots 1 and 2 are blanked after the
			// loop.
			if(skillNum != 0)
			{
				//0.인덱스에서 해당스킬을 가져옴.
				float _IndexSkillEffectPoint = 0.0f;
				switch(skillNum)
				{
				case 1 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_1; break;
				case 2 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_2; break;
				case 3 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_3; break;
				case 4 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_4; break;
				case 5 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_5; break;
				case 6 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_6; break;
				case 7 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_7; break;
				case 8 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_8; break;
				case 9 : _IndexSkillEffectPoint = Raldavik.GAME_DATA.listSpiritSkillIndex[spiritLevel-1].skill_9; break;
				}
				
				//1.등급 스킬포인트
				float _IndexAddRate = 0.0f;
				// Skills 1, 2 and 6 take a star-grade multiplier on the card's own points. The
				// others keep multiplier 1 and add a star-grade bonus instead. star must be at
				// least 1 for this lookup.
				float _IndexRate = 1.0f;
				switch(skillNum)
				{
				case 1 : _IndexRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_1; break;
				case 2 : _IndexRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_2; break;
				case 3 : _IndexAddRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_3; break;
				case 4 : _IndexAddRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_4; break;
				case 5 : _IndexAddRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_5; break;
				case 6 : _IndexRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_6; break;
				case 7 : _IndexAddRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_7; break;
				case 8 : _IndexAddRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_8; break;
				case 9 : _IndexAddRate = Raldavik.GAME_DATA.listStarGrade[item.star-1].skill_9; break;
				}

				// Value = card skill points × multiplier + level value + bonus. Example: skill 1
				// with 10 points, multiplier 1.5 and level value 2 gives 17; skill 3 with 5
				// points, level value 2 and bonus 3 gives 10.
				float _PureSpiritEffectPoint = 0.0f;
				if(i == 0){_PureSpiritEffectPoint = (item.skill1_point * _IndexRate) + (_IndexSkillEffectPoint + _IndexAddRate);}
				if(i == 1){_PureSpiritEffectPoint = (item.skill2_point * _IndexRate) + (_IndexSkillEffectPoint + _IndexAddRate);}
				if(i == 2){_PureSpiritEffectPoint = (item.skill3_point * _IndexRate) + (_IndexSkillEffectPoint + _IndexAddRate);}

				switch(skillNum)
				{
				// The int cast truncates, so 17.9 shows as 17; skills 3, 4 and 7 get a percent
				// sign.
				case 1 : Label_SpiritSkill[i].text = string.Format("{0}", (int)_PureSpiritEffectPoint);break;
				case 2 : Label_SpiritSkill[i].text = string.Format("{0}", (int)_PureSpiritEffectPoint);break;
				case 3 : Label_SpiritSkill[i].text = string.Format("{0}%", (int)_PureSpiritEffectPoint);break;
				case 4 : Label_SpiritSkill[i].text = string.Format("{0}%", (int)_PureSpiritEffectPoint);break;
				case 5 : Label_SpiritSkill[i].text = string.Format("{0}", (int)_PureSpiritEffectPoint);break;
				case 6 : Label_SpiritSkill[i].text = string.Format("{0}", (int)_PureSpiritEffectPoint);break;
				case 7 : Label_SpiritSkill[i].text = string.Format("{0}%", (int)_PureSpiritEffectPoint);break;
				case 8 : Label_SpiritSkill[i].text = string.Format("{0}", (int)_PureSpiritEffectPoint);break;
				case 9 : Label_SpiritSkill[i].text = string.Format("{0}", (int)_PureSpiritEffectPoint);break;
				}
			}
		}

		// Only the second and third slots are blanked when empty; slot 0 has no such reset.
		if(item.skill2 == 0)//스킬이 2개라기에..
		{
			Sprite_SpiritSkill[1].spriteName = string.Empty;
			Label_SpiritSkill[1].text = string.Empty;
		}
		if(item.skill3 == 0)
		{
			Sprite_SpiritSkill[2].spriteName = string.Empty;
			Label_SpiritSkill[2].text = string.Empty;
		}
	}

	public void SetDataForMusicList(Raldavik.SPIRIT_CARD item )
	{
		// The flag is set before SetData and stays set, so this cell ignores later clicks.
		MusicListMode = true;
		SetData(item);
	}

	public void Button_SpiritItem()
	{
		if(MusicListMode == true){
			return;
		}

		Debug.Log("SpiritCellList -> Button_SpiritItem() IDX : " + IDX);
		
		// Any exception from the master call is discarded, including the one thrown when no master
		// instance exists.
		try{
			SpiritCellListMaster.instance.SetSelectedIDX(IDX);
		}catch{}
	}
}
