/*
 * Loads the game's built-in text and JSON tables into the shared GAME_DATA collections, then
 * fetches patched textures, background music and spirit images from versioned asset bundles on the
 * patch server. Awake keeps one persistent instance and loads in-game messages; Initialize runs
 * the remaining loaders once and, on a patch-enabled device build, reads the server's bundle
 * version list and starts three download coroutines. Each coroutine writes its progress into its
 * own slot of arrProgress, and ProgressDisplay averages the slots and hands control back to
 * TitleManager once the average reaches 1. LoadMaterialFromResources has to fill materialAtlas
 * before LoadTextureFromAssetBundle runs, because textures are matched to materials by index. UI
 * atlases are cloned and cached on demand through GetAtlas and ReleaseAtlas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Raldavik;

using System;
using System.Text;
using JsonFx.Json;

using ICSharpCode.SharpZipLib.Zip;
using System.IO;

public class ResourceManager : MonoBehaviour
{
    bool bResourceDownloadError = false;


    /// <summary>
    /// Font whose dynamicFont is replaced by LoadFontFromAssetBundle.
    /// </summary>
    public UIFont fontSHS;

	bool isInitDone = false;

    static AssetBundle _SpiritBundle = null;

    /// <summary>
    /// Maps a bundle key such as "TEXTURE", "BGM", "SPIRIT" or "FONT" to the version number read
    /// from bundle_version.txt. A key that is absent makes the matching loader use version 0.
    /// </summary>
    Dictionary<string, int> bundleVersions = new Dictionary<string, int>();

    /// <summary>
    /// Holds atlas clones made by GetAtlas, keyed by the Resources path passed in.
    /// </summary>
    public Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();
	public Dictionary<string, UIAtlas> dicAtlases = new Dictionary<string, UIAtlas>();

	[HideInInspector]
	public List<string> listStrConstellation = new List<string>();

	[HideInInspector]
	public List<string> listStrGender = new List<string>();

	[HideInInspector]
	public List<string> listStrLocation = new List<string>();

	/// <summary>
	/// Filled by LoadMaterialFromResources with one entry per strAtlasName entry, nulls included,
	/// so index i always refers to the same atlas in both.
	/// </summary>
	public List<Material> materialAtlas = new List<Material>();

	
	private static ResourceManager _instance = null;
	/// <summary>
	/// When no instance exists, this logs the problem but still returns null, so callers must
	/// handle null themselves.
	/// </summary>
	public static ResourceManager instance { get { if(_instance == null) { Debug.Log("[Error] ResourceManager is null."); } return _instance; } }

	void Awake()
    {
		if (_instance == null)
		{
			// The first instance of ResourceManager is the winner.
			_instance = this;
			// Here we make ResourceManager persistent when loading new scenes.
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
		else
		{
			// This must be a duplicate of a previous ResourceManager,
			// because there's already a currentManager, and that previous ResourceManager can be used for the next scene.
			// So weju destroy this one.
			UnityEngine.Object.Destroy(gameObject);
		}
        // This runs on duplicate instances too, before their destruction takes effect.
        // LoadIngameMessage skips keys that already exist, so loading the same file a second time
        // does not throw.
        LoadIngameMessage();
	}

    void Start()
    {
    }
	
	void Update()
    {
	}

    /// <summary>
    /// Only the first call does the loading. Later calls just signal TitleManager that the download
    /// is complete, which lets the title flow repeat without adding GAME_DATA entries twice.
    /// </summary>
    public void Initialize()
    {
        if (isInitDone == false)
        {
            LoadText();
            // GAME_DATA.dicGameItemList.Add throws on a duplicate Index, so this must not run
            // twice; the isInitDone guard prevents that.
            LoadGameItemList();
            LoadSpiritDataList();        // CPP - reselling
            LoadOneLineTip();

            // Version
            UtilManager.instance.CheckDownSongList();

            if (Raldavik.SYSTEM_CONFIG.patch_enable == true)
            {
                // Editor play mode skips all bundle work and reports 100% at once. Device builds
                // download, and they call CompleteDownload later through ProgressDisplay.
                if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
                {
                    // This must come before the coroutine starts, because
                    // LoadTextureFromAssetBundle walks materialAtlas.
                    LoadMaterialFromResources();
                    StartCoroutine(LoadBundleVersionInfo());
                }
                else
                {
                    TitleManager.instance.Label_JasonRefresh.text = string.Format("DOWNLOADING {0}%", 100);
                    TitleManager.instance.CompleteDownload();
                }
            }
            else
            {
                TitleManager.instance.CompleteDownload();
            }

            isInitDone = true;
        }
        else
        {
            TitleManager.instance.CompleteDownload();
        }
    }

	/// <summary>
	/// Each block splits one text asset on '\n' only and skips empty lines; Windows line endings
	/// leave '\r' on each item.
	/// </summary>
	void LoadText()
    {
        // 전국 행정 구역 text v3.2
        {
        StringReader sr = new StringReader((Resources.Load("Texts/locations") as TextAsset).text);

        string str = sr.ReadToEnd();

        sr.Close();

        if (str.Length <= 0)
        {
            Debug.Log("sr error");
        }
        else
        {
            listStrLocation.Clear();

            // For example, "a\nb\n" splits into "a", "b" and "", and the empty last piece is
            // skipped, so two entries are added. If the file is empty, the list is logged as an
            // error and left as it was, not cleared.
            string[] items = str.Split('\n');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Length > 0)
                {
                    listStrLocation.Add(items[i]);
                }
            }

        }
        }

        // 별자리 text
        {
        StringReader sr = new StringReader((Resources.Load("Texts/constellations") as TextAsset).text);

        string str = sr.ReadToEnd();

        sr.Close();

        if (str.Length <= 0)
        {
            Debug.Log("sr error");
        }
        else
        {
            listStrConstellation.Clear();

            string[] items = str.Split('\n');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Length > 0)
                {
                    listStrConstellation.Add(items[i]);
                }
            }

        }
        }

        // 성별 text
        {
        StringReader sr = new StringReader((Resources.Load("Texts/genders") as TextAsset).text);

        string str = sr.ReadToEnd();

        sr.Close();

        if (str.Length <= 0)
        {
            Debug.Log("sr error");
        }
        else
        {
            listStrGender.Clear();

            string[] items = str.Split('\n');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Length > 0)
                {
                    listStrGender.Add(items[i]);
                }
            }
        }
        }
}
	
	void LoadMusicList()
    {
	}

	void LoadGameItemList()
    {
		// Expects a JSON array; each ITEM_OBJECT is keyed by its Index field.
		string jsonRawData = (Resources.Load("Jsons/GameItemData") as TextAsset).text;
		ITEM_OBJECT[] items = JsonReader.Deserialize<ITEM_OBJECT[]>(jsonRawData);
		int iCount = items.Length;
		for(int i=0; i<iCount; i++)
		{
			ITEM_OBJECT item = items[i];
			GAME_DATA.dicGameItemList.Add (item.Index, item);
		}
	}

    void LoadIngameMessage()
    {
        string jsonRawData = (Resources.Load("Jsons/ingame_message") as TextAsset).text;
        INGAME_MSG[] items = JsonReader.Deserialize<INGAME_MSG[]>(jsonRawData);
        int iCount = items.Length;
        for (int i = 0; i < iCount; i++)
        {
			INGAME_MSG item = items[i];

            // When a msg_id appears more than once, the first message wins.
            if (GAME_DATA.dicIngameMessage.ContainsKey(item.msg_id) == false)
            {
                GAME_DATA.dicIngameMessage.Add(item.msg_id, item.message);
            }
		}
    }

    // CPP - reselling
    void LoadSpiritDataList()
    {
        string jsonRawData = (Resources.Load("Jsons/card_reselling") as TextAsset).text;
        SPIRIT_CARD_RESELLING[] items = JsonReader.Deserialize<SPIRIT_CARD_RESELLING[]>(jsonRawData);
        int iCount = items.Length;
        for (int i = 0; i < iCount; i++)
        {
            SPIRIT_CARD_RESELLING item = items[i];
            Raldavik.GAME_DATA.listCardReselling.Add(item);
        }
    }

    void LoadOneLineTip()
    {
        string jsonRawData = (Resources.Load("Jsons/game_tip") as TextAsset).text;
        ONE_LINE_TIP[] items = JsonReader.Deserialize<ONE_LINE_TIP[]>(jsonRawData);
        int iCount = items.Length;
        for (int i = 0; i < iCount; i++)
        {
            ONE_LINE_TIP item = items[i];
            Raldavik.GAME_DATA.listOneLineTip.Add(item);
        }
    }

	
	/// <summary>
	/// Clones the atlas loaded from Resources and caches the clone. If a cached clone has been
	/// destroyed, Unity's == null comparison catches it and a fresh clone replaces it in the same
	/// key. A path that Resources cannot load leaves null in the cache.
	/// </summary>
	public UIAtlas GetAtlas(string atlasName)
	{
		if (dicAtlases.ContainsKey(atlasName) == false)
		{
			UIAtlas atlas = Instantiate (Resources.Load (atlasName, typeof(UIAtlas))) as UIAtlas;
			dicAtlases.Add (atlasName, atlas);
		}
		else if (dicAtlases[atlasName] == null)
		{
			UIAtlas atlas = Instantiate (Resources.Load (atlasName, typeof(UIAtlas))) as UIAtlas;
			dicAtlases[atlasName] = atlas;
		}
		
		return dicAtlases[atlasName];
	}

	public void ReleaseAtlas(string atlasName)
	{
		if (dicAtlases.ContainsKey(atlasName) == true)
		{
			// Destroys the cloned atlas object, then removes its key so a later GetAtlas builds a
			// new clone.
			DestroyImmediate(dicAtlases[atlasName]);
			dicAtlases.Remove (atlasName);
		}
	}


    // Patch
    // Patch
    // Patch

    string[] strAtlasName = new string[]
    {
        "atlas_login",
        "atlas_main",
        "atlas_profile",
        "atlas_shop",
        "atlas_shop_items",
        "atlas_sidemenu",
        "atlas_statusbar",
        "atlas_submenu",
        "atlas_title",
        "ClubUI",
        "ConsumerClassAtlas",
        "DailyCheckUI",
        "Loading",
        "MainSceneAtlas",
        "MainSceneAtlas_Detail",
        "MessageUI",
        "NumberFont",
        "NumberFont2",
        "OpeningAtlas",
        "ProfileAtlas",
        "ProfileAtlas-Addtive",
        "RankingUI",
        "ResultUI",
        "SpiritUI"
    };

    /// <summary>
    /// Index i in this list fills SceneManager.instance.bgmList[i + 1]; bgmList[0] is not touched
    /// by the bundle loader.
    /// </summary>
    string[] strBgmName = new string[]
    {
        "BGM_musicselect",
        "BGM_result",
        "BGM_lobby",
        "BGM_shop",
        "BGM_club",
        "BGM_ranking",
    };
    
    /// <summary>
    /// Progress per download, from 0 to 1: slot 0 is texture (LoadFontFromAssetBundle also writes
    /// it), slot 1 is BGM, and slot 2 is spirit.
    /// </summary>
    float[] arrProgress = new float[3];

    void ProgressDisplay()
    {
        // Averages the slots. For example, {1.0, 0.5, 0.25} gives 0.333 + 0.167 + 0.083 = 0.583,
        // which is shown as 58%. Only when all three reach 1.0 does the average reach 1.
        float iProgress = 0.0f;
        for (int i = 0; i < arrProgress.Length; i++)
        {
            iProgress += arrProgress[i] / arrProgress.Length;
        }

        if (iProgress < 0)
        {
            iProgress = 0.0f;
        }

        TitleManager.instance.Label_JasonRefresh.text = string.Format("下载中 {0}%", (int)(iProgress * 100));

        // Each call that finds the average at 1 calls CompleteDownload again. The texture and BGM
        // loaders set their slot to 1 both before and after their asset loops, so the call can
        // happen more than once.
        if (iProgress >= 1.0f)
        {
            TitleManager.instance.Label_JasonRefresh.text = string.Format("下载中 {0}%", 100);
            TitleManager.instance.CompleteDownload();
        }
    }

    IEnumerator LoadBundleVersionInfo ()
    {
        string _versionUrl = string.Format ("{0}/bundle_version.txt", Raldavik.SERVER_URL.patch);

        // LoadFromCacheOrDownload relies on Unity's cache, so nothing is requested until the cache
        // reports ready.
        while (Caching.ready == false)
        {
            yield return null;
        }

        WWW www = new WWW (_versionUrl);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError (www.error);
            // Without the version list no bundle is fetched; the title goes on with what it has.
            TitleManager.instance.CompleteDownload();
        }
        else
        {
            string version = www.text;

            // Removes tabs and turns CRLF and lone CR into LF, so one split on '\n' works for any
            // line ending. For example, "TEXTURE:3\r\nBGM:2" becomes the lines "TEXTURE:3" and
            // "BGM:2".
            string verStr = version.Replace("\t", string.Empty).Replace("\r\n", "\r").Replace("\r", "\n");
            string[] verStr2 = verStr.Split('\n');
            for (int i=0; i<verStr2.Length; i++)
            {
                if (string.IsNullOrEmpty (verStr2[i]) == true)
                {
                    continue;
                }

                string[] verInfo = verStr2[i].Split(':');
                // Lines without a colon, or with an empty key or value such as "SPIRIT:", are
                // skipped. A value that is not a number makes int.Parse throw, which ends this
                // coroutine.
                if (verInfo.Length < 2 || string.IsNullOrEmpty (verInfo[0]) == true || string.IsNullOrEmpty (verInfo[1]) == true)
                {
                    continue;
                }
                // Indexer assignment, so a repeated key keeps its last value.
                bundleVersions[verInfo[0]] = int.Parse (verInfo[1]);
            }

            // The three bundle coroutines start only when at least one version line was parsed;
            // they run side by side and share arrProgress.
            if (bundleVersions.Count > 0)
            {
                StartCoroutine (LoadTextureFromAssetBundle());
                StartCoroutine (LoadBgmFromAssetBundle());
                StartCoroutine (LoadSpiritAssetBundle());
            }
        }
    }

    void LoadMaterialFromResources()
    {
        string filePath = string.Empty;
        materialAtlas.Clear ();
        for (int i=0; i<strAtlasName.Length; i++)
        {
            // A missing material still adds a null entry, which keeps materialAtlas aligned with
            // strAtlasName.
            filePath = string.Format ("Atlases/{0}_mat", strAtlasName[i]);
            Material mAtlas = Resources.Load (filePath) as Material;
            materialAtlas.Add (mAtlas);

            Debug.Log (string.Format("Material {0} : Name={1} Instance={2}", i, filePath, materialAtlas[i]));
        }
    }

    IEnumerator LoadTextureFromAssetBundle ()
    {
        AssetBundle _TextureBundle = null;
        string _textureBundleUrl = string.Empty;
        int _version = 0;

        if (bundleVersions.ContainsKey ("TEXTURE") == true)
        {
            _version = bundleVersions["TEXTURE"];
        }

        _textureBundleUrl = string.Format ("{0}/bundle/atlas_a.unity3d", Raldavik.SERVER_URL.patch);

        // The version number picks the cached copy. When the server's version for "TEXTURE" goes
        // up, the bundle is downloaded again; otherwise the cached one is used.
        WWW www = WWW.LoadFromCacheOrDownload (_textureBundleUrl, _version);
        Debug.Log (string.Format("LoadFromCacheOrDownload Start : url={0} version={1}", _textureBundleUrl, _version));

        // Polls every 0.1 seconds instead of yielding the WWW, so the progress label updates while
        // the download runs.
        while (www.isDone == false)
        {
			// 다운로드 진행
		    arrProgress[0] = www.progress;
			ProgressDisplay();

            yield return new WaitForSeconds(0.1f);
        }

        if (www.error != null)
        {
            Debug.LogError (string.Format("LoadFromCacheOrDownload Error : url={0} eror={1}", _textureBundleUrl, www.error));
		    // A failed bundle is left out, so that the title still goes on.
		    arrProgress[0] = 1.0f;
			ProgressDisplay();
        }
        else
        {
            Debug.Log (string.Format("LoadFromCacheOrDownload Done : url={0} version={1}", _textureBundleUrl, _version));

            _TextureBundle = www.assetBundle;
			
			// 다운로드 진행
		    arrProgress[0] = 1.0f;
			ProgressDisplay();
			
            for (int i=0; i<materialAtlas.Count; i++)
            {
                if (materialAtlas[i] == null)
                {
                    continue;
                }
                // Each material's texture is looked up in the bundle by the atlas name plus
                // "_tex", for example "atlas_main_tex" for "atlas_main".
                string textureName = string.Format ("{0}_tex", strAtlasName[i]);
                Debug.Log (string.Format ("{0} : textureName={1}", i, textureName));
                if (string.IsNullOrEmpty (textureName) == false)
                {
                    if (_TextureBundle != null)
                    {
                        materialAtlas[i].mainTexture = _TextureBundle.Load (textureName) as Texture;
                    }
                    else
                    {
                        Debug.LogError ("_TextureBundle is null");
                    }
                }
                // Yields once per material, so the assignments are spread over frames rather than
                // done in one.
                yield return null;
            }

            // Unload(false) frees the bundle but keeps the textures already loaded from it, so the
            // materials keep their new textures.
            _TextureBundle.Unload(false);
			
			// 다운로드 진행
		    arrProgress[0] = 1.0f;
			ProgressDisplay();
        }
    }

    IEnumerator LoadBgmFromAssetBundle ()
    {
        AssetBundle _BgmBundle = null;
        string _bgmBundleUrl = string.Empty;
        int _version = 0;

        if (bundleVersions.ContainsKey ("BGM") == true)
        {
            _version = bundleVersions["BGM"];
        }

        _bgmBundleUrl = string.Format ("{0}/bundle/bgm_a.unity3d", Raldavik.SERVER_URL.patch);

        WWW www = WWW.LoadFromCacheOrDownload (_bgmBundleUrl, _version);
        Debug.Log (string.Format("LoadFromCacheOrDownload Start : url={0} version={1}", _bgmBundleUrl, _version));

        while (www.isDone == false)
        {
			// 다운로드 진행
		    arrProgress[1] = www.progress;
			ProgressDisplay();
			
            yield return new WaitForSeconds(0.1f);
        }

        if (www.error != null)
        {
            Debug.LogError (string.Format("LoadFromCacheOrDownload Error : url={0} eror={1}", _bgmBundleUrl, www.error));
		    arrProgress[1] = 1.0f;
			ProgressDisplay();
        }
        else
        {
            Debug.Log (string.Format("LoadFromCacheOrDownload Done : url={0} version={1}", _bgmBundleUrl, _version));

            _BgmBundle = www.assetBundle;
			
			// 다운로드 진행
		    arrProgress[1] = 1.0f;
			ProgressDisplay();
			
            for (int i=0; i<strBgmName.Length; i++)
            {
                // If no SceneManager exists, every clip is skipped, but the loop still finishes
                // and the bundle is still unloaded.
                if (SceneManager.instance == null)
                {
                    continue;
                }
                Debug.Log (string.Format ("{0} : bgmName={1}", i, strBgmName[i]));
                if (string.IsNullOrEmpty (strBgmName[i]) == false)
                {
                    if (_BgmBundle != null)
                    {
                        SceneManager.instance.bgmList[i+1] = _BgmBundle.Load (strBgmName[i]) as AudioClip;
                    }
                    else
                    {
                        Debug.LogError ("_BgmBundle is null");
                    }
                }
                yield return null;
            }

            _BgmBundle.Unload(false);
			
			// 다운로드 진행
		    arrProgress[1] = 1.0f;
			ProgressDisplay();
        }
    }

    /// <summary>
    /// When patching is enabled, this reads from the static bundle that LoadSpiritAssetBundle keeps
    /// loaded. Before that bundle arrives, the call logs the problem and leaves the texture
    /// unchanged. When patching is off, it loads from Resources under Images/SpiritUI.
    /// </summary>
    public void GetSpiritTexture(string _name, UITexture _texture)
    {
        if (Raldavik.SYSTEM_CONFIG.patch_enable == true)
        {
            if (_SpiritBundle == null)
            {
                Debug.Log (string.Format("_SpiritBundle is null : {0}", _name));
                return;
            }

            _texture.mainTexture = _SpiritBundle.Load (_name) as Texture;

            Debug.Log (string.Format("_SpiritBundle Set : {0}", _name));
        }
        else
        {
            string filePath = string.Format ("Images/SpiritUI/{0}", _name);
            _texture.mainTexture = Resources.Load (filePath) as Texture;
        }
    }

    IEnumerator LoadSpiritTextureFromAssetBundle (string _name, UITexture _texture)
    {
        // This local hides the static field, so a bundle loaded here is used for a single texture
        // and unloaded, and it never fills the shared one.
        AssetBundle _SpiritBundle = null;
        string _spiritBundleUrl = string.Empty;
        int _version = 0;

        if (bundleVersions.ContainsKey ("SPIRIT") == true)
        {
            _version = bundleVersions["SPIRIT"];
        }

        _spiritBundleUrl = string.Format ("{0}/bundle/spirit_a.unity3d", Raldavik.SERVER_URL.patch);

        WWW www = WWW.LoadFromCacheOrDownload (_spiritBundleUrl, _version);
        while (www.isDone == false)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (www.error != null)
        {
            Debug.LogError (string.Format("LoadFromCacheOrDownload Error : url={0} eror={1}", _spiritBundleUrl, www.error));
        }
        else
        {
            _SpiritBundle = www.assetBundle;
            _texture.mainTexture = _SpiritBundle.Load (_name) as Texture;
            _SpiritBundle.Unload (false);

            Debug.Log (string.Format ("Bundle Load 1 : name={0} texture={1}", _name, _texture));
        }

        // Deactivating and reactivating the parent makes its components run their disable and
        // enable handlers again after the texture has been set. This happens whether or not the
        // download succeeded.
        _texture.parent.gameObject.SetActive (false);
        _texture.parent.gameObject.SetActive (true);
    }

    IEnumerator LoadSpiritAssetBundle()
    {
        string _spiritBundleUrl = string.Empty;
        int _version = 0;

        if (bundleVersions.ContainsKey ("SPIRIT") == true)
        {
            _version = bundleVersions["SPIRIT"];
        }

        _spiritBundleUrl = string.Format ("{0}/bundle/spirit_a.unity3d", Raldavik.SERVER_URL.patch);

        WWW www = WWW.LoadFromCacheOrDownload (_spiritBundleUrl, _version);
        Debug.Log (string.Format("LoadFromCacheOrDownload Start : url={0} version={1}", _spiritBundleUrl, _version));

        while (www.isDone == false)
        {
			// 다운로드 진행
		    arrProgress[2] = www.progress;	
			ProgressDisplay();
			
            yield return new WaitForSeconds(0.1f);
        }

        if (www.error != null)
        {
            Debug.LogError (string.Format("LoadFromCacheOrDownload Error : url={0} eror={1}", _spiritBundleUrl, www.error));
		    arrProgress[2] = 1.0f;
			ProgressDisplay();
        }
        else
        {
            Debug.Log (string.Format("LoadFromCacheOrDownload Done : url={0} version={1}", _spiritBundleUrl, _version));

            // Unlike the texture and BGM bundles, this one is kept loaded in the static field so
            // that GetSpiritTexture can load images from it later.
            _SpiritBundle = www.assetBundle;
			
			// 다운로드 진행
		    arrProgress[2] = 1.0f;	
			ProgressDisplay();
        }
    }

    /// <summary>
    /// Reports through arrProgress slot 0, the same slot as the texture loader, and puts the
    /// bundle's "SourceHanSansCN-Regular" font into fontSHS.
    /// </summary>
    IEnumerator LoadFontFromAssetBundle ()
    {
        AssetBundle _FontBundle = null;
        string _fontBundleUrl = string.Empty;
        int _version = 0;

        if (bundleVersions.ContainsKey ("FONT") == true)
        {
            _version = bundleVersions["FONT"];
        }

        _fontBundleUrl = string.Format ("{0}/bundle/font_a.unity3d", Raldavik.SERVER_URL.patch);

        WWW www = WWW.LoadFromCacheOrDownload (_fontBundleUrl, _version);
        Debug.Log (string.Format("LoadFromCacheOrDownload Start : url={0} version={1}", _fontBundleUrl, _version));

        while (www.isDone == false)
        {
		    arrProgress[0] = www.progress;
			ProgressDisplay();
			
            yield return new WaitForSeconds(0.1f);
        }

        if (www.error != null)
        {
            Debug.LogError (string.Format("LoadFromCacheOrDownload Error : url={0} eror={1}", _fontBundleUrl, www.error));
		    arrProgress[0] = 1.0f;
			ProgressDisplay();
        }
        else
        {
           Debug.Log (string.Format("LoadFromCacheOrDownload Done : url={0} version={1}", _fontBundleUrl, _version));

            _FontBundle = www.assetBundle;
			
		    arrProgress[0] = 1.0f;
			ProgressDisplay();

            if (_FontBundle != null)
            {
                fontSHS.dynamicFont = _FontBundle.Load ("SourceHanSansCN-Regular") as Font;
            }
            else
            {
                Debug.LogError ("_FontBundle is null");
            }

            // Unload(false) keeps the font already assigned to fontSHS while freeing the bundle
            // itself.
            _FontBundle.Unload(false);

            arrProgress[0] = 1.0f;
            ProgressDisplay();
        }
    }
}
