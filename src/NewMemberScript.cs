/*
 * Shows one profile card for a newly joined member. SetNewMember stores the given profile and
 * fills the card's frame, nickname, photo and a three-line profile label, or hides the card when
 * given null. Start and Clear hide both the card and the nobody placeholder. ClickNewMember hands
 * the stored uid to the club UI and asks the network layer for that user's full profile. The
 * static instance points at the first copy to wake.
 */
using UnityEngine;
using System.Globalization;
using System.Text;

public class NewMemberScript : MonoBehaviour
{
    public static NewMemberScript instance = null;
    private void Awake()
    {
        if(instance == null) instance = this;
    }

    public GameObject objNobody;
    public GameObject objNewMember;
    private long NewMemberUid;
    /// <summary>
    /// Starts as an empty profile rather than null, so ClickNewMember passes its null check even
    /// before SetNewMember has run.
    /// </summary>
    private Raldavik.USER_PROFILE newMemberProfile = new Raldavik.USER_PROFILE();

    void Start()
    {
        NGUITools.SetActive(objNobody, false);
        NGUITools.SetActive(objNewMember, false);
    }
    
    void Update()
    {
    }

    public void Clear()
    {
        NGUITools.SetActive(objNobody, false);
        NGUITools.SetActive(objNewMember, false);
    }

    public void SetNewMember(Raldavik.USER_PROFILE user)
    {
        if(user != null)
        {
            newMemberProfile = user;
            SetNewMemberInfo();
        }
        else
        {
            NGUITools.SetActive(objNewMember, false);
        }
    }
    
    /// <summary>
    /// Fills the card from newMemberProfile. The child names Frame, Nickname, Texture and Profile
    /// must exist directly under objNewMember, or the lookups below return null and the next call
    /// throws.
    /// </summary>
    private void SetNewMemberInfo()
    {
        if(newMemberProfile == null) return;

        NewMemberUid = newMemberProfile.user_uid;

        NGUITools.SetActive(objNobody, false);
        NGUITools.SetActive(objNewMember, true);
        
        UISprite frame = objNewMember.transform.FindChild("Frame").GetComponent<UISprite>();
        // Gender 1 picks the boy frame and blue nickname. Every other value picks the girl frame
        // and pink nickname.
        if(newMemberProfile.gender == 1) frame.spriteName = "userpanel-middle-boy";
        else frame.spriteName = "userpanel-middle-girl";
        
        UILabel nick = objNewMember.transform.FindChild("Nickname").GetComponent<UILabel>();
        nick.text = newMemberProfile.nickname;
        if(newMemberProfile.gender == 1) nick.color = new Color32(20, 148, 238, 255); //blue
        else nick.color = new Color32(219, 40, 94, 255); //pink
        
        UITexture tex = objNewMember.transform.FindChild("Texture").GetComponent<UITexture>();
        // The gender default photo is assigned before GetPhoto is handed the same texture to load
        // the member's own photo.
        tex.mainTexture = PhotoManager.instance.GetDefaultPhoto(newMemberProfile.gender);
        PhotoManager.instance.GetPhoto(newMemberProfile.photo, tex);

        StringBuilder msg = new StringBuilder();
        UILabel lblProfile = objNewMember.transform.FindChild("Profile").GetComponent<UILabel>();
        // constellation and areano are used as 1-based list positions: a value of 1 reads entry 0.
        string constellation = ResourceManager.instance.listStrConstellation[newMemberProfile.constellation-1];
        int age = UtilManager.instance.GetAgeFromBirth(newMemberProfile.birth);
        string local = ResourceManager.instance.listStrLocation[newMemberProfile.areano-1];

        // The coordinates come with a dot separator, so they parse in the invariant culture
        // whatever the phone's locale.
        float tDist = GPSManager.instance.GetDistanceFromMe(float.Parse(newMemberProfile.latitude, CultureInfo.InvariantCulture), float.Parse(newMemberProfile.longitude, CultureInfo.InvariantCulture));
        // Distances over 9999 are clamped, and those over 1000 are rounded up to whole km, so they
        // lose their fraction. Example: 1234.56 becomes 1235 and prints "1235Km". A fraction of
        // 0.1 or more keeps one decimal, so 3.4 prints "3.4Km", while 2.05 prints "2Km". The
        // [20f930]…[-] markup colours the distance in NGUI.
        if(tDist > 9999) tDist = 9999;
        else if(tDist > 1000) tDist = Mathf.Ceil(tDist);
        
        if(tDist % 1 >= 0.1f) msg.AppendFormat("{0}\n{1} [20f930]{2:0.0}Km[-]\n{3} {4} ", age, local, tDist, newMemberProfile.blood_type, constellation);
        else msg.AppendFormat("{0}\n{1} [20f930]{2:0}Km[-]\n{3} {4} ", age, local, tDist, newMemberProfile.blood_type, constellation);
        lblProfile.text = msg.ToString();
    }
    
    public void ClickNewMember()
    {
        if(newMemberProfile != null)
        {
            ClubUIManager.instance.SetUserProfileUID(newMemberProfile.user_uid);
            NetworkManager.instance.GetProfileInfo(newMemberProfile.user_uid);
        }
    }
}
