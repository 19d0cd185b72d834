// Songs and a play with its result, as a player reaches them from the home screen.
using System.Globalization;
using System.Linq;
using Raldavik;
using UnityEngine;
using Xunit;

public class SongTests {
	// A new player at the song list, past the tutorial question.
	static GameRun List(string nick) {
		GameRun g = Players.NewPlayer(nick);
		g.Run("call SideMenuManager.ClickPlay");
		g.Run("tap Popup/Window/Cancel");
		g.Run("call SideMenuManager.ClickPlay");
		return g;
	}

	// The song's row touched, then the play button: its details, or the buy popup of a locked song.
	static void Choose(GameRun g, int song) {
		g.Run("tap Main/objMusicList/objScrollView/" + MusicListScript.instance.listMusicObject.FindIndex(m => m.Index == song));
		g.Run("call SideMenuManager.ClickPlay");
	}

	// From the song details: the download asked and done.
	static void Download(GameRun g, int song) {
		g.Run("call SideMenuManager.ClickPlay");
		g.Run("tap Popup/Window/OK");
		g.Until(() => GAME_DATA.dicMusicList[song].isDownloaded && PopupManager.instance.popupWindow.activeSelf, "download of " + song);
		g.Run("tap Popup/Window/OK");
	}

	internal static string Label(GameRun g, string path) {
		string line = g.Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
		return line?.Substring(path.Length + 2);
	}

	internal static int Number(GameRun g, string path) => int.Parse(Label(g, path), NumberStyles.AllowThousands, CultureInfo.InvariantCulture);

	// A new player's play of song 1 (free) on Normal, started and running; gives the notes of its chart.
	static int[][] Play(GameRun g) {
		Choose(g, 1);
		Download(g, 1);
		g.Run("call SideMenuManager.ClickPlay");
		g.Until(() => Camera()?.lblDebug.text.Length > 0, "the play");
		return System.IO.File.ReadAllLines(Application.persistentDataPath + "/musicdata/p1_1.jyj")
			.Select(l => l.Split(' ').Select(int.Parse).ToArray()).ToArray();
	}

	// The play scene's script (GameObject.Find would make one before the scene is there).
	static CsLoadingMusicData Camera() => Engine.Roots().FirstOrDefault(r => r.name == "Main Camera")?.GetComponent<CsLoadingMusicData>();

	// Touches each note on its lane when the play's clock (the debug line's first number) passes its time
	// plus off(i) ms; a null offset leaves the note.
	static void Touch(GameRun g, int[][] notes, System.Func<int, int?> off) {
		int next = 0;
		g.Until(() => {
			float t = float.Parse(Camera().lblDebug.text.Split(' ')[0], CultureInfo.InvariantCulture);
			for (; next < notes.Length && (off(next) == null || t >= notes[next][0] + off(next)); next++)
				if (off(next) != null) Phone.Run("call CsLoadingMusicData.TouchLane " + notes[next][1]);
			return next == notes.Length;
		}, "touches", 4000);
	}

	static void Result(GameRun g) {
		g.Until(() => SceneManager.instance.sceneID == SceneManager.SceneID.MAIN && MainUIManager.instance.GetCurPageID() == MainUIManager.PageID.RESULT, "result", 4000);
		g.Frames(60);
	}

	[Fact]
	public void SongListedBoughtAtItsPriceDownloadedAndDetailed() {
		GameRun g = List("SoBuyer");
		Assert.Equal(GAME_DATA.dicMusicList.Count, g.Screen().Split('\n').Count(l => l.Contains("/lblMusicName: ")));
		g.Run("call MusicListScript.SetSorting Free");
		Assert.Equal(new[] { "Morning Road" }, g.Screen().Split('\n').Where(l => l.Contains("/lblMusicName: ")).Select(l => l.Split(": ")[1]));
		g.Run("call MusicListScript.SetSorting All");

		MUSIC_OBJECT song = GAME_DATA.dicMusicList.Values.First(m => m.Cost > 0 && m.Today == 0);
		int diamonds = Number(g, "Main/objBase/objDiamond/Label");
		Choose(g, song.Index);
		Assert.Equal(song.Cost.ToString(), Label(g, "PopupMenu/objSongBuy/Label_Cost"));
		g.Run("call SongBuyPopupMaster.Button_SongBuy");
		Assert.Equal(diamonds - song.Cost, Number(g, "Main/objBase/objDiamond/Label"));

		g.Run("tap Popup/Window/OK");
		g.Run("call SideMenuManager.ClickPlay");
		Assert.Equal(song.MusicName, Label(g, "Main/objMusicInfo/lblMusicName"));
		Assert.Equal("P800", Label(g, "Main/objMusicInfo/4/Price"));
		Assert.NotEmpty(Label(g, "Main/objMusicInfo/musicInfoSpirit/Panel/ZR_SpiritItem/Label_SpiritName"));
		Download(g, song.Index);
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/musicdata/" + song.JYJ + "_1.jyj"));
		Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/musicdata/" + song.Funi + ".funi"));
	}

	// The details page opened with no song chosen still refreshes the rest of the page (the items).
	[Fact]
	public void DetailsWithNoSongChosenStillShowTheItems() {
		GameRun g = List("SoNoSong");
		Assert.Equal(0, PLAY_DATA.song_idx);
		Assert.Equal("called MainUIManager.LoadPage", g.Run("call MainUIManager.LoadPage MUSICINFO"));
		Assert.Equal("P800", Label(g, "Main/objMusicInfo/4/Price"));
	}

	// The music queued after a once-played clip stays off once the start button stops the music.
	[Fact]
	public void StartStopsTheMusicQueuedAfterAOnceClip() {
		GameRun g = List("SoQuiet");
		Choose(g, 1);
		Download(g, 1);
		SceneManager.instance.PlayBGMOnceAndLoop((int)SceneManager.BgmID.RESULT, (int)SceneManager.BgmID.MUSIC_SELECT);
		g.Run("call SideMenuManager.ClickPlay");
		Assert.False(SceneManager.instance.GetComponent<AudioSource>().isPlaying);
	}

	// A song file, then a chart, cut off on the network: the failure view each time; the retry then
	// completes the download.
	[Fact]
	public void CutDownloadShowsFailureAndRetryCompletes() {
		GameRun g = List("SoCut");
		GameServer.Server s = Players.Server;
		try {
			Choose(g, 1);
			s.Fail = ".funi";
			g.Run("call SideMenuManager.ClickPlay");
			g.Run("tap Popup/Window/OK");
			g.Until(() => CsMusicDownLoader.instance.Downloader_Fail.activeSelf, "failure view of the song file");
			s.Fail = "_1.jyj";
			g.Run("call CsMusicDownLoader.Button_DownLoadRestart");
			g.Until(() => CsMusicDownLoader.instance.Downloader_Fail.activeSelf, "failure view of the chart");
			Assert.False(GAME_DATA.dicMusicList[1].isDownloaded);
			s.Fail = null;
			g.Run("call CsMusicDownLoader.Button_DownLoadRestart");
			g.Until(() => GAME_DATA.dicMusicList[1].isDownloaded, "download after the retry");
		} finally {
			s.Fail = null;
		}
	}

	// The play ended by the debug panel's clear (every note perfect), its result, the EXP50 item, then
	// the song's best score in the list and its top ranker.
	[Fact]
	public void PlayResultShowsItsGainsAndExp50AddsHalf() {
		GameRun g = List("SoPlayer");
		long exp = GAME_DATA.exp;
		int points = Number(g, "Main/objBase/objPoint/Label"), medals = Number(g, "Main/objBase/objMedal/Label");
		int n = Play(g).Length;
		g.Run("call CsLoadingMusicData.Debug_GameClear");
		Result(g);
		Assert.Equal(n.ToString(), Label(g, "Main/objResult/lblPerfect"));
		Assert.Equal("grade_SS", ResultScript.instance.sprRank.spriteName);
		int score = Number(g, "Main/objResult/UILabel_SCORE");
		int gotExp = Number(g, "Main/objResult/lblExp");
		Assert.True(gotExp > 0 && gotExp == GAME_DATA.exp - exp);
		Assert.Equal(points + Number(g, "Main/objResult/lblPoint"), Number(g, "Main/objBase/objPoint/Label"));
		Assert.True(Number(g, "Main/objResult/lblMedal") >= 1);
		Assert.Equal(medals + Number(g, "Main/objResult/lblMedal"), Number(g, "Main/objBase/objMedal/Label"));

		int diamonds = Number(g, "Main/objBase/objDiamond/Label");
		g.Run("tap Main/objResult/GOJ_RightPannel/Right_Button_EXP50");
		g.Run("tap Popup/Window/OK");
		Assert.Equal(gotExp + gotExp / 2, Number(g, "Main/objResult/UILabel_EXP"));
		Assert.Equal(diamonds - 20, Number(g, "Main/objBase/objDiamond/Label"));

		g.Run("call ResultScript.GoToMusicList");
		g.Run("tap Main/objMusicList/objScrollView/" + MusicListScript.instance.listMusicObject.FindIndex(m => m.Index == 1));
		Assert.Equal(n * 1000, Number(g, Row(g, "Main/objMusicList/objScrollView/", "lblMusicName: Morning Road") + "lblScore"));
		g.Run("call MusicListRankingMaster.Button_Slide_Open");
		Assert.Equal(score, Number(g, Row(g, "Main/objMusicList/Ranking/List/objScrollView/", "Label_UserName: SoPlayer") + "Label_Score"));
	}

	// The path of the list row under rows that shows text.
	static string Row(GameRun g, string rows, string text) {
		string line = g.Screen().Split('\n').First(l => l.StartsWith(rows) && l.EndsWith("/" + text));
		return line.Substring(0, line.LastIndexOf('/') + 1);
	}

	// Every fourth note from the first and the fourth perfect, the second late by 60 ms (perfect2),
	// the third by 110 ms (good): 0.85 of the best score is rank B, cleared.
	[Fact]
	public void JudgedNotesGiveCountsAndRank() {
		GameRun g = List("SoJudged");
		int[][] notes = Play(g);
		Touch(g, notes, i => new[] { 0, 60, 110, 0 }[i % 4]);
		Result(g);
		int n = notes.Length;
		Assert.Equal((n + 3) / 4 + (n + 0) / 4, Number(g, "Main/objResult/lblPerfect"));
		Assert.Equal((n + 2) / 4, Number(g, "Main/objResult/lblPerfect2"));
		Assert.Equal((n + 1) / 4, Number(g, "Main/objResult/lblGood"));
		Assert.Equal(0, Number(g, "Main/objResult/lblMiss"));
		Assert.Equal(n, Number(g, "Main/objResult/lblMaxCombo"));
		Assert.Equal("grade_B", ResultScript.instance.sprRank.spriteName);
		Assert.Equal(1, PLAY_DATA.clear_flag);
	}

	[Fact]
	public void UntouchedPlayMissesEveryNoteAndFails() {
		GameRun g = List("SoIdle");
		int n = Play(g).Length;
		Result(g);
		Assert.Equal(n, Number(g, "Main/objResult/lblMiss"));
		Assert.Equal("grade_F", ResultScript.instance.sprRank.spriteName);
		Assert.Equal(0, PLAY_DATA.clear_flag);
	}

	// Every note but the last touched perfectly, then the play given up: failed, F.
	[Fact]
	public void GivenUpPlayFailsWhateverItsNotes() {
		GameRun g = List("SoQuitter");
		int[][] notes = Play(g);
		Touch(g, notes.SkipLast(1).ToArray(), i => 0);
		Phone.Run("call CsLoadingMusicData.GameOveringButton 1");
		Result(g);
		Assert.Equal(notes.Length - 1, Number(g, "Main/objResult/lblPerfect"));
		Assert.Equal(1, Number(g, "Main/objResult/lblMiss"));
		Assert.Equal("grade_F", ResultScript.instance.sprRank.spriteName);
		Assert.Equal(0, PLAY_DATA.clear_flag);
	}
}
