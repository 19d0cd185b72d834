/*
 * Fills a daily attendance reward panel from GAME_DATA and lets the player pay to claim a past
 * day. CallBack runs ItemSetting. ItemSetting parses each day and cumulative reward string into an
 * item image and a count, then sets check marks and dark overlays from the claim flags, and starts
 * two coroutines: one resizes the item textures again and again, and one shows a popup once after
 * a received flag is raised. The day buttons store a day number in PayCheck_DayNo and open a
 * payment popup; its callback either sends the purchase request or offers the diamond shop.
 */
using UnityEngine;
using System.Collections;
using Raldavik;

public class DailyRewardMaster : MonoBehaviour {
    /// <summary>
    /// Root of the panel; Button_PopUpClose and NotEnoughDiamond hide it with SetActive(false).
    /// </summary>
    public GameObject ThisObject;

    // 리워드 아이템
    public UILabel[] Label_Number = new UILabel[19];
    /// <summary>
    /// Label_Number, this array, Object_Checked and Texture_Item share one 19-slot layout: 0 to 6
    /// are days 1 to 7, and 7 to 18 are pairs for cumulative rewards c2 to c7, with item1 at the
    /// odd index and item2 at the next even one, so c3 uses 9 and 10. Object_SecondItem[k] holds
    /// the item2 of c(k+2). Unity's serialized inspector arrays replace these default sizes.
    /// </summary>
    public GameObject[] Object_Dark = new GameObject[19];
    public GameObject[] Object_Checked = new GameObject[19];
    public UITexture[] Texture_Item = new UITexture[19];

    // 타입에 다른 두번째 아이템은 비활성화된다
    public GameObject[] Object_SecondItem = new GameObject[6];

    //////////////////////////////////////////////////////////////////////////////////////////

    public static DailyRewardMaster instance = null;
    /// <summary>
    /// Only the first instance to wake is stored; later ones leave instance unchanged.
    /// </summary>
    private void Awake() {
        if(instance == null) {
            instance = this;
        }
    }
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Public entry point; it logs and runs ItemSetting, which nothing else in this class calls.
    /// </summary>
    public void CallBack() {
        Debug.Log("DailyRewardMaster -> CallBack()");

        ItemSetting();
    }

    // 보상 품목 셋팅
    void ItemSetting() {
        // 소모품
        string str = GAME_DATA.daily_reward_item.day1;
        // Each reward string is split at its first '|'. The part before it goes to GetPhoto as the
        // image key with type 5, and the part after it becomes the label text, so "12|300" gives
        // key "12" and label "300". With no '|', IndexOf returns -1 and Remove throws, so every
        // value must contain one.
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[0], 5);
        Label_Number[0].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.day2;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[1], 5);
        Label_Number[1].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.day3;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[2], 5);
        Label_Number[2].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.day4;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[3], 5);
        Label_Number[3].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.day5;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[4], 5);
        Label_Number[4].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.day6;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[5], 5);
        Label_Number[5].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.day7;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[6], 5);
        Label_Number[6].text = str.Remove(0, str.IndexOf("|") + 1);

        bool[] SecondItemCheck = new bool[7] { true, true, true, true, true, true, true };

        // 누적
        str = GAME_DATA.daily_reward_item.c2_item1;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[7], 5);
        Label_Number[7].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.c2_item2;
        // "0|0" means the reward has no second item. Its container is hidden and SecondItemCheck
        // is set false, so the later check-mark and dimming steps skip that slot. The same test
        // repeats for c3 to c7 with indices 1 to 5.
        if (str.Equals("0|0")) {
            Object_SecondItem[0].SetActive(false);
            SecondItemCheck[0] = false;
        }
        else {
            PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[8], 5);
            Label_Number[8].text = str.Remove(0, str.IndexOf("|") + 1);
        }

        str = GAME_DATA.daily_reward_item.c3_item1;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[9], 5);
        Label_Number[9].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.c3_item2;
        if (str.Equals("0|0")) {
            Object_SecondItem[1].SetActive(false);
            SecondItemCheck[1] = false;
        }
        else {
            PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[10], 5);
            Label_Number[10].text = str.Remove(0, str.IndexOf("|") + 1);
        }

        str = GAME_DATA.daily_reward_item.c4_item1;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[11], 5);
        Label_Number[11].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.c4_item2;
        if (str.Equals("0|0")) {
            Object_SecondItem[2].SetActive(false);
            SecondItemCheck[2] = false;
        }
        else {
            PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[12], 5);
            Label_Number[12].text = str.Remove(0, str.IndexOf("|") + 1);
        }

        str = GAME_DATA.daily_reward_item.c5_item1;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[13], 5);
        Label_Number[13].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.c5_item2;
        if (str.Equals("0|0")) {
            Object_SecondItem[3].SetActive(false);
            SecondItemCheck[3] = false;
        }
        else {
            PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[14], 5);
            Label_Number[14].text = str.Remove(0, str.IndexOf("|") + 1);
        }

        str = GAME_DATA.daily_reward_item.c6_item1;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[15], 5);
        Label_Number[15].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.c6_item2;
        if (str.Equals("0|0")) {
            Object_SecondItem[4].SetActive(false);
            SecondItemCheck[4] = false;
        }
        else {
            PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[16], 5);
            Label_Number[16].text = str.Remove(0, str.IndexOf("|") + 1);
        }

        str = GAME_DATA.daily_reward_item.c7_item1;
        PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[17], 5);
        Label_Number[17].text = str.Remove(0, str.IndexOf("|") + 1);

        str = GAME_DATA.daily_reward_item.c7_item2;
        if (str.Equals("0|0")) {
            Object_SecondItem[5].SetActive(false);
            SecondItemCheck[5] = false;
        }
        else {
            PhotoManager.instance.GetPhoto(str.Remove(str.IndexOf("|")), Texture_Item[18], 5);
            Label_Number[18].text = str.Remove(0, str.IndexOf("|") + 1);
        }

        // 출석 체크
        int Today = 1;      // 1 부터 7 까지 -- 오늘 출석할 인덱스 번호
        // Counts unclaimed days that come before the latest claimed day; each one dims one more
        // cumulative reward below.
        int Empty = 0;      // Empty 만큼 당일 출석하지 못했다
        // Every check mark is cleared first, like the dark overlays below, so a claim reset since an
        // earlier call does not stay marked.
        for(int i = 0; i < Object_Checked.Length; i++) {
            Object_Checked[i].SetActive(false);
        }
        // Later lines overwrite earlier ones, so Today ends as the highest day whose flag is
        // exactly "1". If no day is claimed it stays 1.
        if (GAME_DATA.daily_reward_check.day1.Equals("1")) { Object_Checked[0].SetActive(true); Today = 1; }
        if (GAME_DATA.daily_reward_check.day2.Equals("1")) { Object_Checked[1].SetActive(true); Today = 2; }
        if (GAME_DATA.daily_reward_check.day3.Equals("1")) { Object_Checked[2].SetActive(true); Today = 3; }
        if (GAME_DATA.daily_reward_check.day4.Equals("1")) { Object_Checked[3].SetActive(true); Today = 4; }
        if (GAME_DATA.daily_reward_check.day5.Equals("1")) { Object_Checked[4].SetActive(true); Today = 5; }
        if (GAME_DATA.daily_reward_check.day6.Equals("1")) { Object_Checked[5].SetActive(true); Today = 6; }
        if (GAME_DATA.daily_reward_check.day7.Equals("1")) { Object_Checked[6].SetActive(true); Today = 7; }

        for(int i = 0; i < Object_Dark.Length; i++) {
            Object_Dark[i].SetActive(false);
        }

        // A day is dimmed as missed only when its flag is "0" and a later day is claimed. Example:
        // with day1 to day3 flags "1", "0", "1", Today is 3, day2 is dimmed and Empty becomes 1.
        // Day3 is not dimmed because its flag is "1".
        if (GAME_DATA.daily_reward_check.day1.Equals("0") && Today >= 2) { Object_Dark[0].SetActive(true); Empty++; }
        if (GAME_DATA.daily_reward_check.day2.Equals("0") && Today >= 3) { Object_Dark[1].SetActive(true); Empty++; }
        if (GAME_DATA.daily_reward_check.day3.Equals("0") && Today >= 4) { Object_Dark[2].SetActive(true); Empty++; }
        if (GAME_DATA.daily_reward_check.day4.Equals("0") && Today >= 5) { Object_Dark[3].SetActive(true); Empty++; }
        if (GAME_DATA.daily_reward_check.day5.Equals("0") && Today >= 6) { Object_Dark[4].SetActive(true); Empty++; }
        if (GAME_DATA.daily_reward_check.day6.Equals("0") && Today >= 7) { Object_Dark[5].SetActive(true); Empty++; }


        Debug.Log("========================================= Today : " + Today + " , Empty : " + Empty);

        // Missed days dim cumulative rewards from the top down. One missed day dims c7 (slots 17
        // and 18), two also dim c6 (15 and 16), and six reach c2 (7 and 8). An item2 slot is
        // dimmed only when that reward has a second item. With Empty 1 from the example above,
        // only c7 is dimmed.
        if(Empty >= 1) {
            Object_Dark[17].SetActive(true);
            if (SecondItemCheck[5]) Object_Dark[18].SetActive(true);
        }
        if(Empty >= 2) {
            Object_Dark[15].SetActive(true);
            if (SecondItemCheck[4]) Object_Dark[16].SetActive(true);
        }
        if(Empty >= 3) {
            Object_Dark[13].SetActive(true);
            if (SecondItemCheck[3]) Object_Dark[14].SetActive(true);
        }
        if(Empty >= 4) {
            Object_Dark[11].SetActive(true);
            if (SecondItemCheck[2]) Object_Dark[12].SetActive(true);
        }
        if(Empty >= 5) {
            Object_Dark[9].SetActive(true);
            if (SecondItemCheck[1]) Object_Dark[10].SetActive(true);
        }
        if(Empty >= 6) {
            Object_Dark[7].SetActive(true);
            if (SecondItemCheck[0]) Object_Dark[8].SetActive(true);
        }

        // Claimed cumulative rewards are marked apart from the dimming above. An item2 slot gets
        // its mark only when the second item exists.
        if (GAME_DATA.daily_reward_check.c2.Equals("1")) {
            Object_Checked[7].SetActive(true);
            if(SecondItemCheck[0]) Object_Checked[8].SetActive(true);
        }
        if (GAME_DATA.daily_reward_check.c3.Equals("1")) {
            Object_Checked[9].SetActive(true);
            if (SecondItemCheck[1]) Object_Checked[10].SetActive(true);
        }
        if (GAME_DATA.daily_reward_check.c4.Equals("1")) {
            Object_Checked[11].SetActive(true);
            if (SecondItemCheck[2]) Object_Checked[12].SetActive(true);
        }
        if (GAME_DATA.daily_reward_check.c5.Equals("1")) {
            Object_Checked[13].SetActive(true);
            if (SecondItemCheck[3]) Object_Checked[14].SetActive(true);
        }
        if (GAME_DATA.daily_reward_check.c6.Equals("1")) {
            Object_Checked[15].SetActive(true);
            if (SecondItemCheck[4]) Object_Checked[16].SetActive(true);
        }
        if (GAME_DATA.daily_reward_check.c7.Equals("1")) {
            Object_Checked[17].SetActive(true);
            if (SecondItemCheck[5]) Object_Checked[18].SetActive(true);
        }

        // Both coroutines belong to this MonoBehaviour, so deactivating its GameObject stops them.
        StartCoroutine(MakePixel());
        StartCoroutine(OneSecAfter());
    }

    /// <summary>
    /// Waits half a second, then shows message 130 if FLAG.DailyRewardReceived is set.
    /// </summary>
    IEnumerator OneSecAfter() {
        yield return new WaitForSeconds(0.5f);

        if (FLAG.DailyRewardReceived) {
            // The flag is cleared first, so later CallBacks show no popup until other code raises
            // the flag again.
            FLAG.DailyRewardReceived = false;
            PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[130]);
        }
    }

    /// <summary>
    /// Runs twenty passes. Each pass waits 0.4 s, then calls MakePixelPerfect on every item
    /// texture, 0.05 s apart. With 19 textures a pass takes 0.4 + 19 × 0.05 = 1.35 s, so the loop
    /// ends about 27 s after it starts.
    /// </summary>
    IEnumerator MakePixel() {
        int i = 0;
        while (i < 20) {
            yield return new WaitForSeconds(0.4f);

            //맨 처음에 한 장 큰 이미지로 셋팅후
            for (int x = 0; x < Texture_Item.Length; x++) {
                //50 밀리초의 딜레이 후에
                yield return new WaitForSeconds(0.05f);

                // 하나씩 빈 공백 없이 맞춰준다
                Texture_Item[x].MakePixelPerfect();
            }
            i++;
        }
    }

    public void Button_PopUpClose() {
        ThisObject.SetActive(false);

        PopupMenuScript.instance.ClosePopupMenu();
    }

    public void Button_PayCheck_1() {
        PayCheckPopUpCreat(1);
    }

    public void Button_PayCheck_2() {
        PayCheckPopUpCreat(2);
    }

    public void Button_PayCheck_3() {
        PayCheckPopUpCreat(3);
    }

    public void Button_PayCheck_4() {
        PayCheckPopUpCreat(4);
    }

    public void Button_PayCheck_5() {
        PayCheckPopUpCreat(5);
    }

    public void Button_PayCheck_6() {
        PayCheckPopUpCreat(6);
    }

    private int PayCheck_DayNo;
    /// <summary>
    /// The popup callback receives only a result code, so the day is kept in PayCheck_DayNo for
    /// PayCheckConfirm. Pressing another day button before answering replaces the day that will be
    /// bought.
    /// </summary>
    public void PayCheckPopUpCreat(int Day_No) {
        PayCheck_DayNo = Day_No;
        // This 20 matches the literal 20 that PayCheckConfirm compares with GAME_DATA.diamond.
        PopupManager.instance.OpenPopupForPayment(GAME_DATA.dicIngameMessage[33], 1, 20, new CallbackPopupObject(PayCheckConfirm));
    }

    /// <summary>
    /// Only result 0 is acted on. Below 20 diamonds it opens an OK_CANCEL popup routed to
    /// NotEnoughDiamond; otherwise it sends the buy request for the stored day. No local diamond
    /// count changes here.
    /// </summary>
    void PayCheckConfirm(int res) {
        if (res == 0) {
            if(GAME_DATA.diamond < 20) {
                PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[25], PopupManager.PopupType.OK_CANCEL, new CallbackPopupObject(NotEnoughDiamond));
            }
            else {
                Debug.Log("DailyRewardMaster -> PayCheckConfirm() : 지난 출석 구매 시도. PayCheck_DayNo : " + PayCheck_DayNo);
                NetworkManager.instance.GetDailyRewardBuy(PayCheck_DayNo);
            }
        }
    }

    /// <summary>
    /// On result 0 it opens the shop's diamond page. If the MAIN scene is already loaded, it goes
    /// through MainUIManager; otherwise it loads MAIN with the shop and diamond pages. Then it
    /// hides this panel.
    /// </summary>
    void NotEnoughDiamond(int res) {
        if (res == 0) {
            if (SceneManager.instance.sceneID == SceneManager.SceneID.MAIN) {
                MainUIManager.instance.LoadPage(MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
            }
            else {
                SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.MAIN, (int)MainUIManager.PageID.SHOP, (int)ShopUIManager.PageID.SHOP_DIAMOND);
            }
            ThisObject.SetActive(false);
        }
    }
}
