/*
 * Handles buttons on a club's home page: opening the donate popup and joining the club whose ID is
 * in FLAG.club_home_id. A join first checks UtilManager's rejoin cooldown. When no time is left,
 * it shows an OK/Cancel confirmation whose callback sends the request through the ClubUIManager on
 * the GameObject named "Club". Otherwise it shows a popup with the remaining hours and minutes.
 */
using UnityEngine;

public class ClubUIButton : MonoBehaviour {

    private void Start()
    {
    }

    private void Update()
	{
    }

    public void ClubDonateClick()
    {
        PopupMenuScript.instance.LoadMenu(PopupMenuScript.MenuID.CLUB_DONATE);
    }


    public void ClubHomeInJoin()
    {
        if (UtilManager.instance.GetRejoinRemainTime() <= 0)
        {
            if (!Raldavik.FLAG.club_now_view_official)
                PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[68], PopupManager.PopupType.OK_CANCEL, PopupCallBack_Join);
            else if (Raldavik.FLAG.club_now_view_official)
                PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[68], PopupManager.PopupType.OK_CANCEL, PopupCallBack_Join);
        }   else    {
            // The remaining seconds are split into whole hours and leftover minutes, and the
            // seconds are dropped. For example, 5000 s gives 5000/3600 = 1 hour and (5000 %
            // 3600)/60 = 1400/60 = 23 minutes.
            int remainhour = UtilManager.instance.GetRejoinRemainTime() / 3600;
            int remainmin = (UtilManager.instance.GetRejoinRemainTime() % 3600) / 60;

            Debug.Log(string.Format("club remain : sec={0} -> hour={1} min={2}", UtilManager.instance.GetRejoinRemainTime(), remainhour, remainmin));

            PopupManager.instance.OpenPopup(string.Format(Raldavik.GAME_DATA.dicIngameMessage[60], remainhour, remainmin));
        }        
    }

    public void PopupCallBack_Join(int result)
    {
        // Only result 0 sends the request. Any other popup result does nothing.
        if (result == 0)
        {
            // GameObject.Find searches by name on every call, so the club scene's root object must
            // be named "Club". The isNormalClub argument below is the inverse of
            // FLAG.club_now_view_official.
            ClubUIManager CUM = GameObject.Find("Club").transform.GetComponent<ClubUIManager>();

            if (!Raldavik.FLAG.club_now_view_official)
            {
                CUM.JoinRequest(Raldavik.FLAG.club_home_id, true);
            }
            if (Raldavik.FLAG.club_now_view_official)
            {
                CUM.JoinRequest(Raldavik.FLAG.club_home_id, false);
            }
        }
    }

}
