/*
 * Runs the title screen: on start a coroutine makes sure four data files exist under the
 * persistent data folder, downloads any missing one from the server whose version list names them,
 * then reads each back through a file URL, decrypts it with UtilManager, parses the JSON and fills
 * the GAME_DATA collections. A timeout, request error, too-short file or decryption failure ends
 * the current run and starts a fresh one from the top. Where a local read failed, the bad file is
 * deleted first, so the next run downloads it again. When all four files are loaded,
 * JsonDataCompleted is set and ResourceManager is initialized. That flag gates TouchScreen, which
 * picks a login path from SYSTEM_CONFIG and ACCOUNT_DATA. Outside auto-login it schedules
 * BackToTheTitle to bring back the touch prompt after one second, and the paths that hand off
 * directly cancel that with BackToTheTitleCancel.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Raldavik;

public class TitleManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to reach Awake; a later instance still runs but does not replace
	/// it.
	/// </summary>
	public static TitleManager instance = null;
	public UILabel lblGameVersion;
	public GameObject objTouchScreen;
	public UILabel Label_JasonRefresh;
	
	/// <summary>
	/// Gate checked by TouchScreen. It is set at the end of a full JsonDataRefresh run and in
	/// CompleteDownload, and is never reset to false here.
	/// </summary>
	private bool JsonDataCompleted;
	
	void Awake()
	{
		if(instance == null) 
			instance = this;			
		// The touch prompt stays hidden until CompleteDownload or BackToTheTitle shows it.
		objTouchScreen.SetActive(false);
	}
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine(JsonDataRefresh());	
    }
	
	// Update is called once per frame
	void Update()
	{
	}

	IEnumerator JsonDataRefresh()
	{
		// The unzip request is made once per install, because the flag saved here persists.
		// ClearSaveData deletes all prefs, so the unzip runs again after it.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("first_unzip_loaded")))
		{
			NativeManager.instance.UnZipRequest();

			PlayerPrefs.SetString("first_unzip_loaded", "True");
			PlayerPrefs.Save();
		}

		// With no network the coroutine stops for good and does not retry, unlike the timeout and
		// error paths below.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Label_JasonRefresh.text = "Network is not reachable.";
			Debug.LogError("Network is NotReachable.");
			yield break;
		}

		int processNumber = 0;

		yield return new WaitForSeconds(0.03f);
		
		string	CDNPath						= Raldavik.SERVER_URL.music;
		string	FileName_MusicData			= string.Empty;
		string	FileName_CardInfo			= string.Empty;
		string	FileName_SkillIndex			= string.Empty;
		string	FileName_StarGrade			= string.Empty;
		// The version list and all four data files come from the same "0000/" folder under
		// SERVER_URL.music.
		string	VersionText_CDN				= string.Format("{0}0000/version.txt", CDNPath);

		Debug.Log("JsonDataRefresh() -> VersionText_CDN : " + VersionText_CDN);
		Label_JasonRefresh.text = string.Empty;

		WWW			www 					= new WWW(VersionText_CDN);
		
		// Each poll waits at least 0.0165 s, so 1800 polls give up after roughly 29.7 s or more.
		// The run then restarts from the top rather than failing.
		while (www.progress != 1)
		{
			yield return new WaitForSeconds(0.0165f);
			Label_JasonRefresh.text = string.Format("VERSION FILE CHECK {0}%", (www.progress * 100).ToString("0.0"));

			processNumber++;
			if (processNumber >= 1800)
			{
				Debug.Log("File Load Time Out [1]");
				www = null;
				StartCoroutine(JsonDataRefresh());
				yield break;
			}
		}

		yield return new WaitForSeconds(0.0165f);
		Label_JasonRefresh.text = string.Format( "VERSION FILE CHECK {0}%", (www.progress * 100).ToString("0.0") );

		// A request that ended in an error is asked again after 2 seconds, as a failed save is.
		if (www.error != null)
		{
			yield return new WaitForSeconds(2.0f);
			StartCoroutine(JsonDataRefresh());
			yield break;
		}

		string VersionText = www.text;
		Debug.Log( "JsonDataRefresh() -> VersionText : " + VersionText );

		// The version text is read as bar-separated names, and each Remove drops one name and its
		// bar. For example, "m.dat|c.dat|s.dat|g.dat|x" yields the four names and leaves "x",
		// which is ignored.
		FileName_MusicData = VersionText.Substring(0, VersionText.IndexOf("|"));
		VersionText = VersionText.Remove(0, VersionText.IndexOf("|") + 1);

		FileName_CardInfo= VersionText.Substring(0, VersionText.IndexOf("|"));
		VersionText = VersionText.Remove(0, VersionText.IndexOf("|") + 1);
		
		FileName_SkillIndex= VersionText.Substring(0, VersionText.IndexOf("|"));
		VersionText = VersionText.Remove(0, VersionText.IndexOf("|") + 1);
		
		FileName_StarGrade = VersionText.Substring(0, VersionText.IndexOf("|"));
		VersionText = VersionText.Remove(0, VersionText.IndexOf("|") + 1);

		// CLI_Path ends with a slash, because SaveFile joins it to a name by plain concatenation.
		string	CLI_Path					= string.Format("{0}/musicdata/", Application.persistentDataPath);
		string	CLI_FileName_MusicData		= string.Format("{0}/musicdata/{1}", Application.persistentDataPath, FileName_MusicData);
		string	CLI_FileName_CardInfo		= string.Format("{0}/musicdata/{1}", Application.persistentDataPath, FileName_CardInfo);
		string	CLI_FileName_SkillIndex		= string.Format("{0}/musicdata/{1}", Application.persistentDataPath, FileName_SkillIndex);
		string	CLI_FileName_StarGrade		= string.Format("{0}/musicdata/{1}", Application.persistentDataPath, FileName_StarGrade);

		// Names that resolve outside musicdata, such as "../x" or an absolute path, stop the run
		// with no retry, before anything is downloaded or written.
		if (IsInsideFolder(CLI_Path, FileName_MusicData) == false ||
		    IsInsideFolder(CLI_Path, FileName_CardInfo) == false ||
		    IsInsideFolder(CLI_Path, FileName_SkillIndex) == false ||
		    IsInsideFolder(CLI_Path, FileName_StarGrade) == false)
		{
			Debug.LogError("JsonDataRefresh() -> Invalid data file name in version file.");
			Label_JasonRefresh.text = "VERSION FILE CHECK FAILED";
			yield break;
		}

		Debug.Log("JsonDataRefresh() -> CLI_FileName_MusicData  : " + CLI_FileName_MusicData);
		Debug.Log("JsonDataRefresh() -> CLI_FileName_CardInfo   : " + CLI_FileName_CardInfo);
		Debug.Log("JsonDataRefresh() -> CLI_FileName_SkillIndex : " + CLI_FileName_SkillIndex);
		Debug.Log("JsonDataRefresh() -> CLI_FileName_StarGrade  : " + CLI_FileName_StarGrade);
		
		processNumber = 0;
		// A file is fetched only when it is absent locally. A present file is never compared with
		// the version list, so a changed name is what triggers a new download.
		if(System.IO.File.Exists(CLI_FileName_MusicData) == false)
		{	
			Debug.Log("JsonDataRefresh() -> CLI_FileName_MusicData  : File Not Found ");

			www = new WWW( string.Format( "{0}0000/{1}", CDNPath, FileName_MusicData ) );
			Debug.Log( string.Format("{0}0000/{1}", CDNPath, FileName_MusicData ) );

			while (www.progress != 1)
			{
				yield return new WaitForSeconds(0.0165f);
				// The count in brackets is processNumber / 60 in integer division, so 125 polls
				// shows 2. The loop allows 7200 polls here (about 118.8 s or more), against 3600
				// for the other three files.
				Label_JasonRefresh.text = string.Format("MUSIC DATA FILE CHECK {0}% ({1})", (www.progress * 100).ToString("0.0"), (processNumber / 60).ToString());
				
				processNumber++;
				if (processNumber >= 7200)
				{
					Debug.Log("File Load Time Out [2]");
					www = null;
					StartCoroutine(JsonDataRefresh());
					yield break;
				}
				
			}
			yield return new WaitForSeconds(0.0165f);
			Label_JasonRefresh.text = string.Format( "MUSIC DATA FILE CHECK {0}%", (www.progress * 100).ToString("0.0") );

			// Only the music data save is guarded. Here an exception from SaveFile becomes a
			// 2-second wait and a full restart.
			bool	SaveCompleted		= false;
			try
			{
				SaveFile( CLI_Path, FileName_MusicData, www.bytes );
				SaveCompleted = true;
			}
			catch
			{
				Label_JasonRefresh.text = "MUSIC DATA FILE SAVE FAILED";
				SaveCompleted = false;
			}

			if(SaveCompleted == false)
			{
				yield return new WaitForSeconds(2.0f);
				StartCoroutine(JsonDataRefresh());
				yield break;
			}


			Debug.Log("JsonDataRefresh() -> CLI_FileName_MusicData  : File Save Completed ");
		}
		
		processNumber = 0;
		if(System.IO.File.Exists(CLI_FileName_CardInfo) == false)
		{	
			Debug.Log("JsonDataRefresh() -> CLI_FileName_CardInfo  : File Not Found ");
				
			www = new WWW( string.Format( "{0}0000/{1}", CDNPath, FileName_CardInfo ) );
			Debug.Log( string.Format("{0}0000/{1}", CDNPath, FileName_CardInfo ) );
			
			while (www.progress != 1)
			{
				yield return new WaitForSeconds(0.0165f);
				Label_JasonRefresh.text = string.Format("SECOND DATA FILE CHECK {0}% ({1})", (www.progress * 100).ToString("0.0"), (processNumber / 60).ToString());

				processNumber++;
				if (processNumber >= 3600)
				{
					Debug.Log("File Load Time Out [3]");
					www = null;
					StartCoroutine(JsonDataRefresh());
					yield break;
				}
			}
			
			yield return new WaitForSeconds(0.0165f);
			Label_JasonRefresh.text = string.Format( "SECOND DATA FILE CHECK {0}%", (www.progress * 100).ToString("0.0") );
			
			// No try/catch here, so an exception from SaveFile ends the coroutine without a
			// restart.
			SaveFile( CLI_Path, FileName_CardInfo, www.bytes);
			
			Debug.Log("JsonDataRefresh() -> CLI_FileName_CardInfo  : File Save Completed ");
		}
		
		processNumber = 0;
		if(System.IO.File.Exists(CLI_FileName_SkillIndex) == false)
		{	
			Debug.Log("JsonDataRefresh() -> CLI_FileName_SkillIndex  : File Not Found ");
			
			www = new WWW( string.Format( "{0}0000/{1}", CDNPath, FileName_SkillIndex ) );
			Debug.Log( string.Format("{0}0000/{1}", CDNPath, FileName_SkillIndex ) );
			
			while (www.progress != 1)
			{
				yield return new WaitForSeconds(0.0165f);
				Label_JasonRefresh.text = string.Format("THIRD DATA FILE CHECK {0}% ({1})", (www.progress * 100).ToString("0.0"), (processNumber / 60).ToString());

				processNumber++;
				if (processNumber >= 3600)
				{
					Debug.Log("File Load Time Out [4]");
					www = null;
					StartCoroutine(JsonDataRefresh());
					yield break;
				}
			}
			
			yield return new WaitForSeconds(0.0165f);
			Label_JasonRefresh.text = string.Format( "THIRD DATA FILE CHECK {0}%", (www.progress * 100).ToString("0.0") );
			
			SaveFile( CLI_Path, FileName_SkillIndex, www.bytes);
			
			Debug.Log("JsonDataRefresh() -> CLI_FileName_SkillIndex  : File Save Completed ");
		}
		
		processNumber = 0;
		if(System.IO.File.Exists(CLI_FileName_StarGrade) == false)
		{	
			Debug.Log("JsonDataRefresh() -> CLI_FileName_StarGrade  : File Not Found ");
			
			www = new WWW( string.Format( "{0}0000/{1}", CDNPath, FileName_StarGrade ) );
			Debug.Log( string.Format("{0}0000/{1}", CDNPath, FileName_StarGrade ) );
			
			while (www.progress != 1)
			{
				yield return new WaitForSeconds(0.0165f);
				Label_JasonRefresh.text = string.Format("FOURTH DATA FILE CHECK {0}% ({1})", (www.progress * 100).ToString("0.0"), (processNumber / 60).ToString());

				processNumber++;
				if (processNumber >= 3600)
				{
					Debug.Log("File Load Time Out [5]");
					www = null;
					StartCoroutine(JsonDataRefresh());
					yield break;
				}
			}
			
			yield return new WaitForSeconds(0.0165f);
			Label_JasonRefresh.text = string.Format( "FOURTH DATA FILE CHECK {0}%", (www.progress * 100).ToString("0.0") );
			
			SaveFile( CLI_Path, FileName_StarGrade , www.bytes);
			
			Debug.Log("JsonDataRefresh() -> CLI_FileName_StarGrade  : File Save Completed ");
		}
		
		//========================================================================================================
		
		int proNumber = 0;
		string jsonStr = string.Empty;
		
		www = new WWW( string.Format( "file://{0}", CLI_FileName_MusicData ) );
		Debug.Log("wwwPath : " + string.Format( "file://{0}", CLI_FileName_MusicData ) );
		
		while (www.progress != 1)
		{
			Label_JasonRefresh.text = string.Format("FIRST DATA FILE LOAD {0}% ({1})", (www.progress * 100).ToString("0.0"), (proNumber / 60).ToString());

			proNumber++;
			yield return new WaitForSeconds(0.0165f);
			if (proNumber >= 1000)
			{
				System.IO.File.Delete( CLI_FileName_MusicData );
				StartCoroutine(JsonDataRefresh());
				yield break;
			}
		}
		
		// A read under 512 bytes counts as broken. Deleting the file makes File.Exists fail on the
		// restarted run, which then downloads it again.
		if(www.bytesDownloaded < 512)
		{
			Debug.Log("Downloaded First Data File is under 0.5KB ..!");
			System.IO.File.Delete( CLI_FileName_MusicData );
			StartCoroutine(JsonDataRefresh());
			yield break;
		}
		
		//decrypt.
		try
		{
			// Decryption errors take the same delete-and-restart path as a short file.
			jsonStr = UtilManager.instance.AES_decrypt(www.text);
		}
		catch (Exception e)
		{
			Debug.Log("www ERROR!!  e:" + e );
			System.IO.File.Delete( CLI_FileName_MusicData );
			StartCoroutine(JsonDataRefresh());	
			yield break;
		}
		
		MUSIC_OBJECT[] music = JsonFx.Json.JsonReader.Deserialize<MUSIC_OBJECT[]>(jsonStr);
		// The music dictionary is cleared before it is filled, so a restarted run rebuilds it
		// instead of mixing in old entries.
		GAME_DATA.dicMusicList.Clear();
		
		int count = music.Length;
		for (int i=0; i<count; i++)
		{
			MUSIC_OBJECT mo = music[i];
			// Every loaded entry is marked downloaded, and buyID and Today are reset to 0 whatever
			// the file held.
			mo.isDownloaded = true;
			mo.buyID = 0;
			mo.Today = 0;
			
			
			// When two entries share an Index, the first one in the file is kept.
			if (GAME_DATA.dicMusicList.ContainsKey(mo.Index) == false)
			{
				GAME_DATA.dicMusicList.Add(mo.Index, mo);
			}
			
		}
		
		//==============================================================================================
		
		proNumber = 0;
		jsonStr = string.Empty;
		
		www = new WWW( string.Format( "file://{0}", CLI_FileName_CardInfo ) );
		Debug.Log("wwwPath : " + string.Format( "file://{0}", CLI_FileName_CardInfo ) );
		
		while (www.progress != 1)
		{
			Label_JasonRefresh.text = string.Format("SECOND DATA FILE LOAD {0}% ({1})", (www.progress * 100).ToString("0.0"), (proNumber / 60).ToString());

			proNumber++;
			yield return new WaitForSeconds(0.0165f);
			if (proNumber >= 1000)
			{
				System.IO.File.Delete( CLI_FileName_CardInfo );
				StartCoroutine(JsonDataRefresh());
				yield break;
			}
		}

		if(www.bytesDownloaded < 512)
		{
			Debug.Log("Downloaded Second Data File is under 0.5KB ..!");
			System.IO.File.Delete( CLI_FileName_CardInfo );
			StartCoroutine(JsonDataRefresh());
			yield break;
		}
		
		//decrypt.
		try
		{
			jsonStr = UtilManager.instance.AES_decrypt(www.text);
		}
		catch (Exception e)
		{
			Debug.Log("www ERROR!!  e:" + e );
			System.IO.File.Delete( CLI_FileName_CardInfo );
			StartCoroutine(JsonDataRefresh());	
			yield break;
		}

		SPIRIT_CARD_INFO[] item = JsonFx.Json.JsonReader.Deserialize<SPIRIT_CARD_INFO[]>(jsonStr);
		
		count = item.Length;
		for (int i=0; i<count; i++)
		{
			SPIRIT_CARD_INFO data = item[i];
			
			
			// This list is not cleared first, unlike the music dictionary. An entry is added only
			// if the list's Contains does not already find it, so repeated runs skip what is
			// already present.
			if (GAME_DATA.listSpiritCardInfo.Contains(data) == false)
			{
				GAME_DATA.listSpiritCardInfo.Add(data);
			}
			
		}
		
		//==============================================================================================
		
		proNumber = 0;
		jsonStr = string.Empty;
		
		www = new WWW( string.Format( "file://{0}", CLI_FileName_SkillIndex ) );
		Debug.Log("wwwPath : " + string.Format( "file://{0}", CLI_FileName_SkillIndex ) );
		
		while (www.progress != 1)
		{
			Label_JasonRefresh.text = string.Format("THIRD DATA FILE LOAD {0}% ({1})", (www.progress * 100).ToString("0.0"), (proNumber / 60).ToString());

			proNumber++;
			yield return new WaitForSeconds(0.0165f);
			if (proNumber >= 1000)
			{
				System.IO.File.Delete( CLI_FileName_SkillIndex );
				StartCoroutine(JsonDataRefresh());
				yield break;
			}
		}
		
		if(www.bytesDownloaded < 512)
		{
			Debug.Log("Downloaded Third Data File is under 0.5KB ..!");
			System.IO.File.Delete( CLI_FileName_SkillIndex );
			StartCoroutine(JsonDataRefresh());
			yield break;
		}
		
		//decrypt.
		try
		{
			jsonStr = UtilManager.instance.AES_decrypt(www.text);
		}
		catch (Exception e)
		{
			Debug.Log("www ERROR!!  e:" + e );
			System.IO.File.Delete( CLI_FileName_SkillIndex );
			StartCoroutine(JsonDataRefresh());	
			yield break;
		}

		SPIRIT_SKILL_INDEX[] skill = JsonFx.Json.JsonReader.Deserialize<SPIRIT_SKILL_INDEX[]>(jsonStr);
		
		count = skill.Length;
		for (int i=0; i<count; i++)
		{
			SPIRIT_SKILL_INDEX data = skill[i];

			if (GAME_DATA.listSpiritSkillIndex.Contains(data) == false)
			{
				GAME_DATA.listSpiritSkillIndex.Add(data);
			}
			
		}
		
		//==============================================================================================
		
		proNumber = 0;
		jsonStr = string.Empty;

		www = new WWW( string.Format( "file://{0}", CLI_FileName_StarGrade ) );
		Debug.Log("wwwPath : " + string.Format( "file://{0}", CLI_FileName_StarGrade ) );

		while (www.progress != 1)
		{
			Label_JasonRefresh.text = string.Format("FOURTH DATA FILE LOAD {0}% ({1})", (www.progress * 100).ToString("0.0"), (proNumber / 60).ToString());
			
			proNumber++;
			if (proNumber >= 600)
			{
				FileCheckFailed();
			}
			yield return new WaitForSeconds(0.0165f);
			if (proNumber >= 1000)
			{
				System.IO.File.Delete( CLI_FileName_StarGrade );
				StartCoroutine(JsonDataRefresh());
				yield break;
			}
		}
		
		if(www.bytesDownloaded < 512)
		{
			Debug.Log("Downloaded Fourth Data File is under 0.5KB ..!");
			System.IO.File.Delete( CLI_FileName_StarGrade );
			StartCoroutine(JsonDataRefresh());
			yield break;
		}
		
		//decrypt.
		try
		{
			jsonStr = UtilManager.instance.AES_decrypt(www.text);
		}
		catch (Exception e)
		{
			Debug.Log("www ERROR!!  e:" + e );
			System.IO.File.Delete( CLI_FileName_StarGrade );
			StartCoroutine(JsonDataRefresh());
			yield break;
		}

		SPIRIT_STAR_GRADE[] StarGrade = JsonFx.Json.JsonReader.Deserialize<SPIRIT_STAR_GRADE[]>(jsonStr);
		count = StarGrade.Length;
		for (int i = 0; i < count; i++)
		{
			Raldavik.SPIRIT_STAR_GRADE data = StarGrade[i];
			if (GAME_DATA.listStarGrade.Contains(data) == false)
			{
				Raldavik.GAME_DATA.listStarGrade.Add(data);
			}
		}

		// The label ends as "CONNECTING" or empty, depending on the patch setting.
		if (Raldavik.SYSTEM_CONFIG.patch_enable == true)
		{
			Label_JasonRefresh.text = "CONNECTING";
		}
		else
		{
			Label_JasonRefresh.text = string.Empty;
		}

		// Set before ResourceManager.Initialize, so TouchScreen can proceed from this point.
		JsonDataCompleted = true;

		ResourceManager.instance.Initialize();

		// The version label uses in-game message 115 as a format string with version_display as
		// its single argument.
		lblGameVersion.text = string.Format(GAME_DATA.dicIngameMessage[115], GAME_DATA.version_display);

		yield break;
	}

	private void	FileCheckFailed()
	{
		
	}

	/// <summary>
	/// With auto-login, TouchScreen is called before the flag is set below. It proceeds only if
	/// JsonDataRefresh has already set JsonDataCompleted; otherwise it returns at its first check.
	/// </summary>
	public void CompleteDownload()
	{
		Label_JasonRefresh.text = string.Empty;

		if (SceneManager.instance.isAutoLogin == true)
		{
			TouchScreen();
		}
		else
		{
			NGUITools.SetActive(objTouchScreen, true);
		}
		
		JsonDataCompleted = true;
	}


	/// <summary>
	/// Saves the file.
	/// </summary>
	/// <param name="Path">Path.</param>
	/// <param name="FileName">File name.</param>
	/// <param name="bytes">File contents.</param>
	void SaveFile(string Path, string FileName, byte[] bytes)
	{
		// Path must end with a separator, because it is joined to FileName without one.
		string targetFile = string.Format("{0}{1}", Path, FileName);

		// The same containment check used on the version list is repeated here, so every write
		// goes through it.
		if (IsInsideFolder(Path, FileName) == false)
			throw new IOException("Invalid file name: " + FileName);
		
		if( Directory.Exists(Path) == false)
			Directory.CreateDirectory(Path);
		
		File.WriteAllBytes(targetFile, bytes);
	}


	private bool IsInsideFolder(string folder, string fileName)
	{
		// Appending a separator to the trimmed base stops a sibling such as "/d/musicdata2/x" from
		// passing the prefix test for "/d/musicdata".
		string basePath = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
		// Path.Combine returns fileName unchanged when it is rooted. GetFullPath resolves ".."
		// parts, so "../x" under "/d/musicdata/" becomes "/d/x" and fails the test.
		string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, fileName));
		return fullPath.StartsWith(basePath, StringComparison.Ordinal);
	}

	void	ClearSaveData()
	{
		// Deletes every PlayerPrefs key, including the unzip flag, not only account data.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Brings the title back to a waiting state. With auto-login it retries TouchScreen at once;
	/// otherwise it shows the prompt again.
	/// </summary>
	public void BackToTheTitle()
	{
		Debug.Log("Back To The Title (for OneSDK Login Cancel)");
		
		if (SceneManager.instance.isAutoLogin == true)
		{
			TouchScreen();
		}
		else
		{
			NGUITools.SetActive(objTouchScreen, true);
		}
	}

	public void BackToTheTitleCancel()
	{
		Debug.Log("Back To The Title Cancel.");
		
		// CancelInvoke matches by method name, so this string must stay equal to the
		// BackToTheTitle name that TouchScreen passes to Invoke.
		CancelInvoke("BackToTheTitle");
		
		NGUITools.SetActive(objTouchScreen, false);			
	}

	/// <summary>
	/// Does nothing until data loading has finished and NetworkManager reports the server OK, so
	/// early taps are ignored.
	/// </summary>
	public void TouchScreen()
	{
		if (JsonDataCompleted == false)
		{
			return;
		}

		if (NetworkManager.instance.IsServerOK() == false) 
			return;
		
		NGUITools.SetActive(objTouchScreen, false);
		if (SceneManager.instance.isAutoLogin == false)
		{
			// Without auto-login, the prompt comes back after one second unless a branch below
			// calls BackToTheTitleCancel first.
			Invoke("BackToTheTitle", 1.0f);
		}
		
		GAME_DATA.isAuthProcess = true;
		
		UtilManager.instance.LoadAccountData();
		
		// In the editor, the account's SNS id alone decides between requesting auth info and
		// opening the login menu.
		if	(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			BackToTheTitleCancel();
			
			if	(string.IsNullOrEmpty(ACCOUNT_DATA.GetSnsId()) == false)
				NetworkManager.instance.GetAuthInfo();
			else
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.LOGIN, (int)LoginManager.PageID.LOGINMENU);
		}
		else if (SYSTEM_CONFIG.guest_login == 1)
		{
			// With guest_login 1, a stored SNS id is routed by guest_type. Type 1 requests auth
			// info, and type 2 goes to a native login without cancelling the one-second timer. Any
			// other type wipes all prefs and opens the login menu.
			if	(string.IsNullOrEmpty(ACCOUNT_DATA.GetSnsId()) == false)
			{
				if	(Raldavik.ACCOUNT_DATA.guest_type == 1)
				{
					BackToTheTitleCancel();
					NetworkManager.instance.GetAuthInfo();
				}
				else if (Raldavik.ACCOUNT_DATA.guest_type == 2)
				{
					NativeManager.instance.UMSocialWeiboLogin();
				}
				else
				{
					BackToTheTitleCancel();
					ClearSaveData();
					SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.LOGIN, (int)LoginManager.PageID.LOGINMENU);
				}
			}
			else
			{
				SceneManager.instance.LoadSceneAndPage(SceneManager.SceneID.LOGIN, (int)LoginManager.PageID.LOGINMENU);
			}
		}
		else if (SYSTEM_CONFIG.guest_login == 2) // OneSDK Login
		{
			// With guest_login 2, login is passed to the native layer through ToAndroid with code
			// 1 and an empty string.
			NativeManager.instance.ToAndroid(1, string.Empty);
		}
		else
		{
			// The auto-login flag is cleared before auth is requested, so it is used once; later
			// taps take the native login path.
			if	(SceneManager.instance.isAutoLogin == true)
			{
				SceneManager.instance.isAutoLogin = false;
				NetworkManager.instance.GetAuthInfo();
			}
			else
			{
				NativeManager.instance.ToAndroid(1, string.Empty);			
			}	
		}
		
		return;
	}
	
}
