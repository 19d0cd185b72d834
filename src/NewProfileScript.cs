using UnityEngine;

using Raldavik;

/// <summary>
/// The NEWPROFILE page of the login scene: a new player's profile form. The nickname is checked
/// first (the answer sets LoginManager.isNicknameOK); OK writes the values into GAME_DATA, where
/// RaldavikServer.RequestProfileCreate reads them, and asks for profile_create.
/// Values come in as SelectPopupLabel(name, value), the way a profile popup row reports them.
/// </summary>
public class NewProfileScript : MonoBehaviour {
	public static NewProfileScript instance = null;

	public UIInput inputNickname;
	public UILabel lblGender;
	public UILabel lblBirth;
	public UILabel lblArea;
	public UILabel lblBlood;
	public UITexture texPhoto;

	string strCheckedNickname = string.Empty;
	string strPhoto = string.Empty;
	int gender = 0;
	int birthYear = 0;
	int birthMonth = 0;
	int birthDay = 0;
	int areano = 0;
	string bloodType = string.Empty;

	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	void Start() {
	}

	/// <summary>
	/// An empty name is not sent. A new check clears the last answer first, so a refused name
	/// (any error reply) leaves isNicknameOK false.
	/// </summary>
	public void ClickNicknameCheck() {
		string name = inputNickname.value;
		if (string.IsNullOrEmpty(name)) {
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[3]);
			return;
		}
		LoginManager.instance.isNicknameOK = false;
		strCheckedNickname = name;
		NetworkManager.instance.GetNicknameCheck(name);
	}

	/// <summary>
	/// 1 male, 2 female.
	/// </summary>
	public void ClickGender(int _gender) {
		gender = _gender;
		lblGender.text = (gender == 1) ? "男" : "女";
	}

	/// <summary>
	/// name is year, month, day, area (a name of ResourceManager.listStrLocation) or blood
	/// (A, B, AB, O).
	/// </summary>
	public void SelectPopupLabel(string name, string value) {
		switch (name) {
		case "year":
			birthYear = int.Parse(value);
			break;
		case "month":
			birthMonth = int.Parse(value);
			break;
		case "day":
			birthDay = int.Parse(value);
			break;
		case "area":
			// areano is 1-based; 0 means not chosen.
			areano = ResourceManager.instance.listStrLocation.IndexOf(value) + 1;
			lblArea.text = value;
			break;
		case "blood":
			bloodType = value;
			lblBlood.text = value;
			break;
		}
		lblBirth.text = string.Format("{0}.{1}.{2}", birthYear, birthMonth, birthDay);
	}

	public void ClickPhoto() {
		PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[24], PopupManager.PopupType.OK_CANCEL, OnRegisterPhoto);
	}

	void OnRegisterPhoto(int res) {
		if (res == 0) {
			// Slot 1, type 0: the profile photo; PhotoManager answers with RegisterProfilePhoto.
			PhotoManager.instance.OpenGalleryOfDevice(1, 0);
		}
	}

	public void RegisterProfilePhoto(string path) {
		strPhoto = path;
		PhotoManager.instance.GetPhoto(strPhoto, texPhoto);
	}

	/// <summary>
	/// Sends only the name whose check was accepted; each missing value shows its message.
	/// </summary>
	public void ClickOK() {
		string name = inputNickname.value;
		int msg = 0;
		if (string.IsNullOrEmpty(name)) msg = 3;
		else if (!LoginManager.instance.isNicknameOK || name != strCheckedNickname) msg = 4;
		else if (gender == 0) msg = 18;
		else if (birthYear == 0 || birthMonth == 0 || birthDay == 0) msg = 19;
		else if (areano == 0) msg = 20;
		else if (bloodType == string.Empty) msg = 22;
		if (msg != 0) {
			PopupManager.instance.OpenPopup(GAME_DATA.dicIngameMessage[msg]);
			return;
		}

		GAME_DATA.nickname = name;
		GAME_DATA.gender = gender;
		// Birth as YYYYMMDD, as ProfileEditScript sends it.
		GAME_DATA.birth = birthYear * 10000 + birthMonth * 100 + birthDay;
		GAME_DATA.areano = areano;
		GAME_DATA.blood_type = bloodType;
		GAME_DATA.constellation = GetConstellation(birthMonth * 100 + birthDay);
		GAME_DATA.photo = strPhoto;
		NetworkManager.instance.GetProfileCreate();
	}

	/// <summary>
	/// The ranges of ProfileEditScript.CheckConstellation: 1 from 1/20 to 2/18, ... 11 from 11/23
	/// to 12/21, and 12 from 12/22 over the year end to 1/19. date is MMDD.
	/// </summary>
	int GetConstellation(int date) {
		int[] start = {120, 219, 321, 420, 521, 622, 723, 823, 923, 1024, 1123, 1222};
		for (int i = 0; i < 11; i++) {
			if (date >= start[i] && date < start[i + 1]) return i + 1;
		}
		return 12;
	}

	/// <summary>
	/// The back key: leaves the form for the login menu (or the title, as LoginManager decides).
	/// </summary>
	public void ClickCancel() {
		LoginManager.instance.LoadPage(LoginManager.PageID.LOGINMENU);
	}
}
