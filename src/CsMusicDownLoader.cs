/*
 * Downloads one song's files from a server into persistentDataPath/musicdata/ and drives a
 * progress bar and percent label while it runs. DownLoadRequest resets state and starts MRLoading.
 * MRLoading fetches the EyeCatch image, then the MrName file, then up to three pattern files, in
 * that order, and skips any file already on disk. It saves each file with SaveFile and reloads it
 * from disk to check it. Update blends five per-file progress fields into one percentage each
 * frame. A cancel press sets ThreadBreakRequest, which the coroutine polls; cancel and every
 * failed check go through DownLoadFiled, which deletes the song's files and shows the failure
 * panel.
 */
using UnityEngine;
using System.Collections;

public class CsMusicDownLoader : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the first instance only; later instances leave it pointing at the first
    /// one.
    /// </summary>
    public static CsMusicDownLoader instance = null;

    public GameObject ThisObject;
    public UILabel LoadingDownloadPercent;
    public UIProgressBar DownLoaderProgress;
    public GameObject Downloader_Ing;
    public GameObject Downloader_Fail;

    private bool DownLoadCompleted = false;
    /// <summary>
    /// Set by Button_DownLoadCancel and polled by every wait loop in MRLoading; Init clears it.
    /// </summary>
    private bool ThreadBreakRequest = false;
    /// <summary>
    /// When true, a successful download ends by opening a message popup; Button_DownLoadRestart
    /// always passes false.
    /// </summary>
    private bool ConfirmPopUp = false;
    /// <summary>
    /// True when the song's Jacket value is "0"; then no EyeCatch file is fetched or deleted.
    /// </summary>
    private bool NoEyeCatch = false;
    /// <summary>
    /// Folder segment of each server URL, the song index plus a trailing slash, e.g. "1001/".
    /// </summary>
    private string MusicIndex;
    private string MrName;
    private string EyeCatch;
    /// <summary>
    /// A pattern name stays empty for a difficulty whose level is 0, and every later step skips a
    /// difficulty whose name is empty.
    /// </summary>
    private string BmsName_NM = string.Empty;
    private string BmsName_HD = string.Empty;
    private string BmsName_EX = string.Empty;

    private string targetPath;
    private string CDNPath;
    /// <summary>
    /// Per-file progress in the range 0 to 1, weighted together by Update.
    /// </summary>
    private float LoadingExist_EYE_Pro = 0.0f;
    private float LoadingExist_MR_Pro = 0.0f;
    private float LoadingExist_PT1_Pro = 0.0f;
    private float LoadingExist_PT2_Pro = 0.0f;
    private float LoadingExist_PT3_Pro = 0.0f;
    private float LoadingPercent = 0.0f;

    /// <summary>
    /// Song index of the current or last request; Button_DownLoadRestart reuses it.
    /// </summary>
    private int MAIN_MusicIndex = 1001;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The weights sum to 1.0, so LoadingPercent stays in 0..1 when each part does. For
        // example, EyeCatch finished and MrName half done gives 0.2 + 0.65 * 0.5 = 0.525, shown as
        // "52.5%".
        LoadingPercent = (LoadingExist_EYE_Pro * 0.2f) + (LoadingExist_MR_Pro * 0.65f) + (LoadingExist_PT1_Pro * 0.03f) +
                           (LoadingExist_PT2_Pro * 0.06f) + (LoadingExist_PT3_Pro * 0.06f);

        DownLoaderProgress.value = LoadingPercent;
        LoadingDownloadPercent.text = string.Format("{0}%", (LoadingPercent * 100.0f).ToString("0.0"));
    }

    public void Button_DownLoadCancel()
    {
        // Repeated presses are ignored until Init clears the flag, which happens on the next
        // request or once a cancel is handled.
        if(ThreadBreakRequest)
        {
            return;
        }
        Debug.Log("CsMusicDownLoader -> Button_DownLoadCancel");
        ThreadBreakRequest = true;
        // The panel hides after 0.5 s even if no running coroutine picks up the flag; when one
        // does, DownLoadCancel also hides it.
        StartCoroutine("Exit");
    }

    IEnumerator Exit()
    {
        yield return new WaitForSeconds(0.5f);
        ThisObject.SetActive(false);
    }

    public void Button_DownLoadRestart()
    {
        Debug.Log("CsMusicDownLoader -> Button_DownLoadRestart");
        // Retries the same song without the confirmation popup; this works because Init leaves
        // MAIN_MusicIndex untouched.
        DownLoadRequest(MAIN_MusicIndex, false);
    }

    public void DownLoadRequest(int MusicIndex, bool _ConfirmPopUp)
    {
        ConfirmPopUp = _ConfirmPopUp;
        // Raised here and cleared on completion, failure or cancel.
        Raldavik.FLAG.NowDownloadMusic = true;
        // Init must run before the coroutine starts, so that stale names, progress and the cancel
        // flag from an earlier run don't carry over.
        Init();
        Downloader_Ing.SetActive(true);
        Downloader_Fail.SetActive(false);
        MAIN_MusicIndex = MusicIndex;
        DownLoadCompleted = false;
        StartCoroutine(MRLoading());
    }

    /// <summary>
    /// Clears the names and the path as well as progress, so it must come after any step that still
    /// needs the file names, as in DownLoadFiled.
    /// </summary>
    private void Init()
    {
        NoEyeCatch = false;
        MusicIndex = string.Empty;
        MrName = string.Empty;
        EyeCatch = string.Empty;
        targetPath = string.Empty;
        CDNPath = string.Empty;
        BmsName_NM = string.Empty;
        BmsName_HD = string.Empty;
        BmsName_EX = string.Empty;

        LoadingExist_EYE_Pro = 0.0f;
        LoadingExist_MR_Pro = 0.0f;
        LoadingExist_PT1_Pro = 0.0f;
        LoadingExist_PT2_Pro = 0.0f;
        LoadingExist_PT3_Pro = 0.0f;
        LoadingPercent = 0.0f;
        ThreadBreakRequest = false;
    }

    /// <summary>
    /// Runs the whole download as a chain of steps separated by short waits. Each step either
    /// skips, because the file exists or the difficulty is absent, or downloads, saves and reloads
    /// its file. A failed check or a cancel ends the coroutine through DownLoadFiled or
    /// DownLoadCancel.
    /// </summary>
    IEnumerator MRLoading()
    {

        Raldavik.FLAG.NowIntroAnimation = false;

        yield return new WaitForSeconds(0.1f);
        string PersisPath = Application.persistentDataPath;
        Debug.Log("뮤직 다운로더 시작");


        // Index 1001 gives "1001/", which is put between CDNPath and each file name in the server
        // URLs.
        MusicIndex = string.Format("{0}/", System.Convert.ToString(MAIN_MusicIndex)); // 폴더명
        MrName = string.Format("{0}.funi", Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].Funi);

        // A difficulty level of 0 leaves its pattern name empty; otherwise the names end in _1, _2
        // or _3 for Normal, Hard and Expert.
        if (Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].Normal != 0)
        {
            BmsName_NM = string.Format("{0}_1.jyj", Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].JYJ);
        }

        if (Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].Hard != 0)
        {
            BmsName_HD = string.Format("{0}_2.jyj", Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].JYJ);
        }

        if (Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].Expert != 0)
        {
            BmsName_EX = string.Format("{0}_3.jyj", Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].JYJ);
        }
        EyeCatch = string.Format("{0}", Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].Jacket);

        targetPath = string.Format("{0}/musicdata/", PersisPath); // 경로

        CDNPath = Raldavik.SERVER_URL.music;

        // Every platform branch builds the same persistentDataPath + "/musicdata/" as the line
        // above, so SaveFile and the existence checks all use one folder.
        if (Application.platform == RuntimePlatform.Android)
        {
            targetPath = string.Format("{0}{1}", PersisPath, "/musicdata/");
        }

        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            targetPath = string.Format("{0}{1}", PersisPath, "/musicdata/");
        }
        else
        {
            targetPath = string.Format("{0}{1}", PersisPath, "/musicdata/");
            Debug.Log("퍼시스턴트 데이터 패스 : " + PersisPath);
        }

        yield return new WaitForSeconds(0.1f);

        if (EyeCatch.Equals("0"))
        {
            NoEyeCatch = true;
        }


        // Skipped when the image is already saved, so a retry doesn't fetch it again.
        if (!(System.IO.File.Exists(string.Format("{0}{1}", targetPath, EyeCatch))) && (!NoEyeCatch))
        {
            WWW www = new WWW(CDNPath + MusicIndex + EyeCatch);
            int forTick = 0;
            // The loop ends when progress reaches 1 or the request reports done; progress is
            // sampled about every 0.0165 s.
            while (www.progress != 1f && www.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);
                LoadingExist_EYE_Pro = www.progress;

                forTick++;

                // This is integer division, so the step fails once forTick reaches 7200 (7199/120
                // is 59, 7200/120 is 60). At 0.0165 s per pass that takes at least about 119 s.
                // Only this download has a time limit.
                if (forTick / 120 >= 60)
                {
                    yield return new WaitForSeconds(0.5f);
                    DownLoadFiled();
                    yield break;
                }

                // A cancel is noticed at the next poll; DownLoadCancel deletes the song's files
                // and hides the panel.
                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.1f);
            LoadingExist_EYE_Pro = www.progress;
            SaveFile(targetPath, EyeCatch, www.bytes);
            yield return new WaitForSeconds(0.1f);
            www = new WWW(string.Format("{0}{1}{2}", "file://", targetPath, EyeCatch));

            while (www.progress != 1f)
            {

                yield return new WaitForSeconds(0.0165f);

                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.0165f);
            Texture2D EyeCatchTexture = www.texture;
            // Destroy waits for the end of the frame, after the height checks below.
            Destroy(EyeCatchTexture);
            // An image shorter than 500 pixels fails the step; a 480-pixel-high texture, for
            // example, deletes the song's files and shows the failure panel.
            if (EyeCatchTexture.height < 500)
            {
                Debug.Log("비정상 아이캐치! EyeCatchTexture.height : " + EyeCatchTexture.height);
                yield return new WaitForSeconds(0.5f);
                DownLoadFiled();
                yield break;
            }
        }

        yield return new WaitForSeconds(0.1f);

        // Follows the same download, save and reload sequence as the EyeCatch step, but with no
        // time limit and a size check in place of the image check.
        if (!System.IO.File.Exists(string.Format("{0}{1}", targetPath, MrName)))
        {
            WWW www1 = new WWW(CDNPath + MusicIndex + MrName);

            while (www1.progress != 1f && www1.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);
                LoadingExist_MR_Pro = www1.progress;

                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.1f);
            LoadingExist_MR_Pro = www1.progress;

            SaveFile(targetPath, MrName, www1.bytes);

            yield return new WaitForSeconds(0.1f);

            www1 = new WWW(string.Format("{0}{1}{2}", "file://", targetPath, MrName));

            while (www1.progress != 1f && www1.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);

                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.0165f);
            /// 로딩 완료
            if (www1.bytesDownloaded < 1024)
            {
                Debug.Log("Download Completed MR File is under 1KB ..!");
                yield return new WaitForSeconds(0.5f);
                DownLoadFiled();
                yield break;
            }
        }
        yield return new WaitForSeconds(0.1f);
        

        // The empty-name test skips a difficulty the song doesn't have; otherwise the file is
        // fetched only when it is missing.
        if (System.IO.File.Exists(targetPath + BmsName_NM) == false && BmsName_NM.Equals(string.Empty) == false)
        {
            Debug.Log("[노멀] 패턴 파일이 없음 : 다운로드");
            WWW www2 = new WWW(CDNPath + MusicIndex + BmsName_NM);

            while (www2.progress != 1f && www2.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);
                LoadingExist_PT1_Pro = www2.progress;


                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.15f);
            LoadingExist_PT1_Pro = www2.progress;

            // Any exception while writing the pattern file goes to the failure path instead of
            // stopping the coroutine with the exception.
            try
            {
                SaveFile(targetPath, BmsName_NM, www2.bytes);
            }
            catch
            {
                DownLoadFiled();
                yield break;
            }

            yield return new WaitForSeconds(0.15f);

            www2 = new WWW(string.Format("{0}{1}{2}", "file://", targetPath, BmsName_NM));

            while (www2.progress != 1f && www2.isDone != true)
            {

                yield return new WaitForSeconds(0.0165f);


                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.0165f);

            /// 로딩 완료
            if (www2.bytesDownloaded < 1024)
            {
                Debug.Log("Download Completed Pattern File is under 1KB ..!");
                yield return new WaitForSeconds(0.5f);
                DownLoadFiled();
                yield break;
            }
        }
        // Set to 1 whether the file was downloaded, already present or not needed, so the Normal
        // share of the bar is always filled past this point.
        LoadingExist_PT1_Pro = 1f;

        yield return new WaitForSeconds(0.1f);
        // Hard pattern step, under the same rules as Normal.
        if (System.IO.File.Exists(targetPath + BmsName_HD) == false && BmsName_HD.Equals(string.Empty) == false)
        {
            Debug.Log("[하드] 패턴 파일이 없음 : 다운로드");
            WWW www3 = new WWW(CDNPath + MusicIndex + BmsName_HD);

            while (www3.progress != 1f && www3.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);
                LoadingExist_PT2_Pro = www3.progress;


                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.15f);
            LoadingExist_PT2_Pro = www3.progress;
            try
            {
                SaveFile(targetPath, BmsName_HD, www3.bytes);
            }
            catch
            {
                DownLoadFiled();
                yield break;
            }

            yield return new WaitForSeconds(0.15f);

            www3 = new WWW(string.Format("{0}{1}{2}", "file://", targetPath, BmsName_HD));

            while (www3.progress != 1f && www3.isDone != true)
            {

                yield return new WaitForSeconds(0.0165f);

                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.0165f);

            /// 로딩 완료
            if (www3.bytesDownloaded < 1024)
            {
                Debug.Log("Download Completed Pattern File is under 1KB ..!");
                yield return new WaitForSeconds(0.5f);
                DownLoadFiled();
                yield break;
            }
        }
        LoadingExist_PT2_Pro = 1f;


        yield return new WaitForSeconds(0.1f);
        // Expert pattern step, under the same rules as Normal.
        if (System.IO.File.Exists(targetPath + BmsName_EX) == false && BmsName_EX.Equals(string.Empty) == false)
        {
            Debug.Log("[익스] 패턴 파일이 없음 : 다운로드");
            WWW www4 = new WWW(CDNPath + MusicIndex + BmsName_EX);

            while (www4.progress != 1f && www4.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);
                LoadingExist_PT3_Pro = www4.progress;


                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.15f);
            LoadingExist_PT3_Pro = www4.progress;
            try
            {
                SaveFile(targetPath, BmsName_EX, www4.bytes);
            }
            catch
            {
                DownLoadFiled();
                yield break;
            }

            yield return new WaitForSeconds(0.15f);

            www4 = new WWW(string.Format("{0}{1}{2}", "file://", targetPath, BmsName_EX));

            while (www4.progress != 1f && www4.isDone != true)
            {
                yield return new WaitForSeconds(0.0165f);

                if (ThreadBreakRequest)
                {
                    yield return new WaitForSeconds(0.1f);
                    DownLoadCancel();
                    yield break;
                }

            }
            yield return new WaitForSeconds(0.0165f);

            /// 로딩 완료
            if (www4.bytesDownloaded < 1024)
            {
                Debug.Log("Download Completed Pattern File is under 1KB ..!");
                yield return new WaitForSeconds(0.5f);
                DownLoadFiled();
                yield break;
            }
        }
        LoadingExist_PT3_Pro = 1f;

        yield return new WaitForSeconds(0.1f);
        // Marks the song as downloaded and records its index once; the Contains check keeps repeat
        // downloads from adding duplicates.
        Raldavik.GAME_DATA.dicMusicList[MAIN_MusicIndex].isDownloaded = true;

        if (!Raldavik.GAME_DATA.listDownSongIdx.Contains(MAIN_MusicIndex))
        {
            Raldavik.GAME_DATA.listDownSongIdx.Add(MAIN_MusicIndex);
        }

        DownLoadCompleted = true;
        Debug.Log("DownLoadCompleted ..!");


        yield return new WaitForSeconds(0.2f);
        // The panel hides and NowDownloadMusic clears only after the music list has been told to
        // unlock the song.
        MusicListScript.instance.UnlockMusic(MAIN_MusicIndex);
        Raldavik.FLAG.NowDownloadMusic = false;
        ThisObject.SetActive(false);

        if (ConfirmPopUp)
        {
            // The flag is reset before the popup opens, so the popup appears once per request made
            // with _ConfirmPopUp true.
            ConfirmPopUp = false;
            PopupManager.instance.OpenPopup(Raldavik.GAME_DATA.dicIngameMessage[129]);
        }

    }

    /// <summary>
    /// Path must already end in a separator because it is joined to FileName directly. The folder
    /// is created if missing, and an existing file is overwritten.
    /// </summary>
    private void SaveFile(string Path, string FileName, byte[] bytes)
    {
        string SaveTotalPath = string.Format("{0}{1}", Path, FileName);
        Debug.Log(string.Format("{0}{1}", "SaveFile -> Path     : ", Path));
        Debug.Log(string.Format("{0}{1}", "SaveFile -> FileName : ", FileName));

        if (!System.IO.Directory.Exists(Path))
        {
            System.IO.Directory.CreateDirectory(Path);
        }

        System.IO.File.WriteAllBytes(SaveTotalPath, bytes);
    }

    /// <summary>
    /// Shared failure path. It clears the download flag and deletes every file of the current song
    /// that exists, including files that were there before this run. It then resets state and swaps
    /// the in-progress panel for the failure panel.
    /// </summary>
    private void DownLoadFiled()
    {
        Raldavik.FLAG.NowDownloadMusic = false;

        // The NoEyeCatch test skips the delete when the song has no cover file.
        if (System.IO.File.Exists(string.Format("{0}{1}", targetPath, EyeCatch)) && NoEyeCatch == false)
        {
            System.IO.File.Delete(string.Format("{0}{1}", targetPath, EyeCatch));
        }

        if (System.IO.File.Exists(string.Format("{0}{1}", targetPath, MrName)))
        {
            System.IO.File.Delete(string.Format("{0}{1}", targetPath, MrName));
        }

        // Empty pattern names are skipped, so targetPath itself is never passed as a file to
        // delete.
        if (System.IO.File.Exists(string.Format("{0}{1}", targetPath, BmsName_NM)) && BmsName_NM.Equals(string.Empty) == false)
        {
            System.IO.File.Delete(string.Format("{0}{1}", targetPath, BmsName_NM));
        }

        if (System.IO.File.Exists(string.Format("{0}{1}", targetPath, BmsName_HD)) && BmsName_HD.Equals(string.Empty) == false)
        {
            System.IO.File.Delete(string.Format("{0}{1}", targetPath, BmsName_HD));
        }

        if (System.IO.File.Exists(string.Format("{0}{1}", targetPath, BmsName_EX)) && BmsName_EX.Equals(string.Empty) == false)
        {
            System.IO.File.Delete(string.Format("{0}{1}", targetPath, BmsName_EX));
        }



        // Runs after the deletes because Init clears the names and the path they need.
        Init();
        Downloader_Ing.SetActive(false);
        Downloader_Fail.SetActive(true);

    }


    /// <summary>
    /// Reuses the failure cleanup, then hides the whole panel, so the failure view that
    /// DownLoadFiled sets up is not left showing.
    /// </summary>
    private void DownLoadCancel()
    {

        Raldavik.FLAG.NowDownloadMusic = false;
        DownLoadFiled();
        ThisObject.SetActive(false);
    }


}
