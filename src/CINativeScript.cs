/*
 * Keeps one instance alive across scene loads. Outside the Windows editor, Start fetches the
 * current Android activity and asks it for the guest login type. The answer arrives as a string,
 * is parsed to an integer, and is stored in the system config.
 */
using UnityEngine;

public class CINativeScript : MonoBehaviour
{
    private static CINativeScript _instance = null;
    /// <summary>
    /// Logs a message but still returns null if no instance has woken yet, so callers must check.
    /// </summary>
    public static CINativeScript instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.Log("CINativeScript is null.");
            }
            return _instance;
        }
    }

    AndroidJavaObject AndroidActivity;


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // A later copy, such as one from reloading the scene, destroys its own GameObject so
            // the first instance stays the only one.
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

        // Only the Windows editor is excluded; every other platform takes this Android path.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

            GuestLoginTypeRequest();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region GuestLoginTypeRequest

    public void GuestLoginTypeRequest()
    {
        Debug.Log("CINativeScript -> PackageNameRequest");

        // Depends on AndroidActivity, which is set only in Start, so this must not be called
        // before Start has run.
        AndroidActivity.Call("GuestLoginTypeRequest_U2N", new object[] { 1, string.Empty });
    }

    void GuestLoginTypeResponese(string Type)
    {
        // Convert.ToInt32 throws on non-integer text; "2" becomes 2.
        int iType = System.Convert.ToInt32(Type);

        Debug.Log("CINativeScript -> GuestLoginTypeResponese (Type) : " + iType);

        { Raldavik.SYSTEM_CONFIG.guest_login = iType; }
    }

    #endregion

}
