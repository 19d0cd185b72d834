using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Raldavik;

/// <summary>
/// The play (PLAY scene, on "Main Camera") of PLAY_DATA's song and difficulty. It reads the chart
/// that CsMusicDownLoader saved as musicdata/{JYJ}_{difficulty}.jyj, one note a line "time_ms lane",
/// asks game_start, plays on GameStartConfirm, judges TouchLane touches, and at the end fills
/// PLAY_DATA and sends game_result; GoToResultConfirm then leaves for MAIN.
/// </summary>
public class CsLoadingMusicData : MonoBehaviour {
	public GameObject objPausePanel;
	public GameObject objDebugPanel;
	public UILabel lblDebug;

	// Judge windows in ms, widest last; a touch farther than BAD from every note is ignored.
	const int PERFECT = 50, PERFECT2 = 100, GOOD = 150, BAD = 200;

	int[] noteTime = new int[0];
	int[] noteLane = new int[0];
	bool[] noteJudged = new bool[0];
	int combo;
	float playTime;	// ms since the play began
	float endTime;
	int syncOffset;	// ms added to the play time when judging
	bool isPlaying;
	bool isPause;
	int exitMode;	// where GoToResultConfirm goes: 1 result, 2 song info, 3 song list
	int cheatStep;

	void Start() {
		// The intro animation that led here has ended: the back key works again.
		FLAG.NowIntroAnimation = false;
		NGUITools.SetActive(objPausePanel, false);
		NGUITools.SetActive(objDebugPanel, false);
		// The tutorial has no chart nor server play: it goes straight on to the song list.
		if (FLAG.tutorial_mode) {
			FLAG.tutorial_mode = false;
			SceneManager.instance.GameOverAndMusicList();
			return;
		}
		SetStart();
	}

	void Update() {
		if (!isPlaying || isPause) return;
		playTime += Time.deltaTime * 1000f;
		float t = playTime + syncOffset;
		for (int i = 0; i < noteTime.Length; i++) {
			if (!noteJudged[i] && noteTime[i] + BAD < t) Judge(i, 0);
		}
		lblDebug.text = string.Format("{0:0} P{1} P2{2} G{3} B{4} M{5} C{6}", playTime, PLAY_DATA.perfect, PLAY_DATA.perfect2, PLAY_DATA.good, PLAY_DATA.bad, PLAY_DATA.miss, combo);
		if (playTime >= endTime) EndPlay(true);
	}

	void LoadChart() {
		MUSIC_OBJECT music = GAME_DATA.dicMusicList[PLAY_DATA.song_idx];
		string path = string.Format("{0}/musicdata/{1}_{2}.jyj", Application.persistentDataPath, music.JYJ, PLAY_DATA.song_difficulty);
		List<int[]> notes = new List<int[]>();
		if (System.IO.File.Exists(path)) {
			foreach (string line in System.IO.File.ReadAllLines(path)) {
				string[] v = line.Split(new char[]{' ', '\t'}, System.StringSplitOptions.RemoveEmptyEntries);
				int time, lane;
				if (v.Length == 2 && int.TryParse(v[0], out time) && int.TryParse(v[1], out lane)) notes.Add(new int[]{time, lane});
			}
		}
		notes = notes.OrderBy(n => n[0]).ToList();
		noteTime = notes.Select(n => n[0]).ToArray();
		noteLane = notes.Select(n => n[1]).ToArray();
		endTime = Mathf.Max(music.PlayTime * 1000f, noteTime.Length > 0 ? noteTime[noteTime.Length - 1] + BAD + 1 : 0);
	}

	void ResetPlay() {
		noteJudged = new bool[noteTime.Length];
		PLAY_DATA.perfect = PLAY_DATA.perfect2 = PLAY_DATA.good = PLAY_DATA.bad = PLAY_DATA.miss = 0;
		PLAY_DATA.maxcombo = PLAY_DATA.score = 0;
		combo = 0;
		playTime = 0;
		isPause = false;
		exitMode = 1;
		NGUITools.SetActive(objPausePanel, false);
	}

	/// <summary>
	/// grade 4 perfect, 3 perfect2, 2 good, 1 bad, 0 miss. Bad and miss break the combo.
	/// </summary>
	void Judge(int i, int grade) {
		noteJudged[i] = true;
		switch (grade) {
		case 4: PLAY_DATA.perfect++; PLAY_DATA.score += 1000; break;
		case 3: PLAY_DATA.perfect2++; PLAY_DATA.score += 900; break;
		case 2: PLAY_DATA.good++; PLAY_DATA.score += 500; break;
		case 1: PLAY_DATA.bad++; PLAY_DATA.score += 100; break;
		default: PLAY_DATA.miss++; break;
		}
		combo = (grade >= 2) ? combo + 1 : 0;
		if (combo > PLAY_DATA.maxcombo) PLAY_DATA.maxcombo = combo;
	}

	/// <summary>
	/// A touch on a lane meets that lane's earliest open note within the BAD window.
	/// </summary>
	public void TouchLane(int lane) {
		if (!isPlaying || isPause) return;
		float t = playTime + syncOffset;
		for (int i = 0; i < noteTime.Length; i++) {
			if (noteJudged[i] || noteLane[i] != lane) continue;
			float d = Mathf.Abs(noteTime[i] - t);
			if (d > BAD) continue;
			Judge(i, d <= PERFECT ? 4 : d <= PERFECT2 ? 3 : d <= GOOD ? 2 : 1);
			return;
		}
	}

	/// <summary>
	/// Notes left open are missed. The rate is score / (notes * 1000); clear_rank is 8 (SS) when
	/// every note is perfect, else 7 (S) from 0.95, 6 (A) 0.90, 5 (B) 0.80, 4 (C) 0.70, 3 (D) 0.60,
	/// 2 (E) 0.50, and 1 (F) below. A play is cleared when it ran to its end with rank E or above;
	/// an end by GameOveringButton, or rank F, is failed: clear_flag 0 and clear_rank 1.
	/// </summary>
	void EndPlay(bool finished) {
		isPlaying = false;
		for (int i = 0; i < noteTime.Length; i++) {
			if (!noteJudged[i]) Judge(i, 0);
		}
		int notes = noteTime.Length;
		float rate = notes > 0 ? PLAY_DATA.score / (notes * 1000f) : 0f;
		float[] limit = {0.95f, 0.90f, 0.80f, 0.70f, 0.60f, 0.50f};
		int rank = 1;
		if (notes > 0 && PLAY_DATA.perfect == notes) rank = 8;
		else {
			for (int i = 0; i < limit.Length; i++) {
				if (rate >= limit[i]) { rank = 7 - i; break; }
			}
		}
		if (!finished) rank = 1;
		PLAY_DATA.clear_rank = rank;
		PLAY_DATA.clear_flag = (rank >= 2) ? 1 : 0;
		NetworkManager.instance.GetGameResult();
	}

	public void GameStartConfirm() {
		ResetPlay();
		isPlaying = true;
	}

	public void GoToResultConfirm() {
		if (exitMode == 2) SceneManager.instance.GameOverAndMusicInfo();
		else if (exitMode == 3) SceneManager.instance.GameOverAndMusicList();
		else SceneManager.instance.GameClear();
	}

	/// <summary>
	/// step 1 game_start, 2 game_result. Shows the network message for code and returns to MAIN.
	/// </summary>
	public void ServerError(int step, int code) {
		Debug.Log(string.Format("CsLoadingMusicData ServerError : step={0} code={1}", step, code));
		isPlaying = false;
		NET_MSG[] arr = JsonReader.Deserialize<NET_MSG[]>((Resources.Load("Jsons/network_message") as TextAsset).text);
		NET_MSG msg = arr.FirstOrDefault(m => m.error_code == code) ?? arr.FirstOrDefault(m => m.error_code == 1001);
		PopupManager.instance.OpenPopup(string.Format("{0} [{1}]", msg != null ? msg.message : string.Empty, code), PopupManager.PopupType.OK, OnServerErrorPopup);
	}

	void OnServerErrorPopup(int res) {
		SceneManager.instance.GameOverAndMusicInfo();
	}

	public void Debug_GoToMain() {
		isPlaying = false;
		SceneManager.instance.LoadScene(SceneManager.SceneID.MAIN);
	}

	/// <summary>
	/// Ends the play cleared with every open note perfect.
	/// </summary>
	public void Debug_GameClear() {
		if (!isPlaying) return;
		for (int i = 0; i < noteTime.Length; i++) {
			if (!noteJudged[i]) Judge(i, 4);
		}
		EndPlay(true);
	}

	/// <summary>
	/// n is the n-th song of the music list.
	/// </summary>
	public void SetDebugMusicSelect(int n) {
		if (n >= 1 && n <= GAME_DATA.dicMusicList.Count) PLAY_DATA.song_idx = GAME_DATA.dicMusicList.Keys.ElementAt(n - 1);
	}

	/// <summary>
	/// 1 normal, 2 hard, 3 expert, 4 tutorial (which has no chart file).
	/// </summary>
	public void SetDebugDifficultySelect(int d) {
		PLAY_DATA.song_difficulty = d;
	}

	/// <summary>
	/// Loads the chart and asks game_start; the play begins on GameStartConfirm.
	/// </summary>
	public void SetStart() {
		isPlaying = false;
		LoadChart();
		ResetPlay();
		NetworkManager.instance.GetGameStart();
	}

	/// <summary>
	/// The hidden cheat buttons touched in the order 1, 2, 3 open the debug panel.
	/// </summary>
	public void DebugOnCheatButton(int n) {
		cheatStep = (n == cheatStep + 1) ? n : 0;
		if (cheatStep == 3) {
			cheatStep = 0;
			NGUITools.SetActive(objDebugPanel, true);
		}
	}

	public void DebugTextSwitchSet() {
		NGUITools.SetActive(lblDebug.gameObject, !lblDebug.gameObject.activeSelf);
	}

	public void DebugScreenShot() {
		StartCoroutine(ScreenShot());
	}

	IEnumerator ScreenShot() {
		yield return new WaitForEndOfFrame();
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		texture.Apply(false, false);
		System.IO.File.WriteAllBytes(Application.persistentDataPath + "/screenshot.jpg", texture.EncodeToJPG());
		DestroyImmediate(texture);
	}

	/// <summary>
	/// Plays the song again from its beginning.
	/// </summary>
	public void DebugAllReset() {
		ResetPlay();
	}

	/// <summary>
	/// Ends the play failed and sends its result; type picks where GoToResultConfirm goes:
	/// 1 the result page, 2 the song info, 3 the song list.
	/// </summary>
	public void GameOveringButton(int type) {
		if (!isPlaying) return;
		exitMode = type;
		EndPlay(false);
	}

	public void GamePauseButton() {
		isPause = !isPause;
		NGUITools.SetActive(objPausePanel, isPause);
	}

	/// <summary>
	/// 1 minus, 2 plus: the judge timing moves by 10 ms.
	/// </summary>
	public void SyncSetting(int dir) {
		syncOffset += (dir == 1) ? -10 : 10;
	}

	/// <summary>
	/// 1 minus, 2 plus: the speed step 0 (x1) to 6 (x4) of MusicInfoScript.
	/// </summary>
	public void SpeedSetting(int dir) {
		PLAY_DATA.music_speed = Mathf.Clamp(PLAY_DATA.music_speed + ((dir == 1) ? -1 : 1), 0, 6);
	}

	public void SetTalkingData(string eventName) {
		if (SYSTEM_CONFIG.tdga_enable && ACCOUNT_DATA.guest_type == 2) {
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("UserID", ACCOUNT_DATA.GetSnsId());
			data.Add("MusicID", PLAY_DATA.song_idx.ToString());
			data.Add("PlayTime", ((int)(playTime / 1000f)).ToString());
			TalkingDataGA.OnEvent(eventName, data);
		}
	}
}
