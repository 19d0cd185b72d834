using System.Collections.Concurrent;
using System.Net;
using System.Text.Json;
using BraviVik;
using BraviVik.SAM;
using Raldavik;
using UnityEngine;
using Xunit;

// The profile form and the play through NetworkManager, RaldavikServer and the SAM codec, against a
// small listener that records each request and answers it (error_code 0 unless told otherwise).
public class ScreenTests : IDisposable {
	HttpListener listener = new HttpListener();
	ConcurrentQueue<JsonElement> requests = new ConcurrentQueue<JsonElement>();
	Dictionary<string, string> replies = new Dictionary<string, string>();
	string dir = Path.Combine(Path.GetTempPath(), "h7-" + Guid.NewGuid().ToString("N"));

	public ScreenTests() {
		int port = new System.Random().Next(20000, 60000);
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Engine.Reset();
		SERVER_URL.api = "http://127.0.0.1:" + port + "/api";
		SERVER_URL.patch = "http://127.0.0.1:" + port + "/patch";
		SYSTEM_CONFIG.guest_login = 1;
		GAME_DATA.isAuthProcess = true;
		foreach (int i in new[] { 3, 4, 18, 19, 20, 22, 24 }) GAME_DATA.dicIngameMessage[i] = "msg" + i;
		new GameObject("Managers").AddComponent<RaldavikServer>();
		foreach (Type t in new[] { typeof(UtilManager), typeof(ResourceManager), typeof(PopupManager), typeof(SceneManager), typeof(NetworkManager) })
			new GameObject(t.Name).AddComponent(t);
	}

	public void Dispose() {
		Engine.Reset();
		listener.Stop();
	}

	void Serve() {
		while (listener.IsListening) {
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); } catch { return; }
			MemoryStream ms = new MemoryStream();
			ctx.Request.InputStream.CopyTo(ms);
			PacketHeader h;
			string json = new SAMCodec().Decode(ms.ToArray(), out h);
			byte[] body = new byte[0];
			if (json != null) {
				JsonElement req = JsonDocument.Parse(json).RootElement.Clone();
				string cmd = req.GetProperty("cmd").GetString();
				requests.Enqueue(req);
				body = new SAMCodec().Encode(replies.TryGetValue(cmd, out string r) ? r : "{\"error_code\":0}", ZipType.None, EncType.None, h.seq_id);
			}
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}

	JsonElement? Sent(string cmd) {
		foreach (JsonElement r in requests) if (r.GetProperty("cmd").GetString() == cmd) return r;
		return null;
	}

	// Runs frames until cond holds (or about 5 s pass); the reply of a request arrives in real time.
	void FramesUntil(Func<bool> cond) {
		for (int i = 0; i < 500 && !cond(); i++) { Engine.Frame(); Thread.Sleep(10); }
	}

	NewProfileScript Form(string nickname) {
		SceneManager.instance.sceneID = SceneManager.SceneID.LOGIN;
		new GameObject("LoginManager").AddComponent<LoginManager>();
		NewProfileScript form = new GameObject("NewProfile").AddComponent<NewProfileScript>();
		Engine.Frame();
		form.inputNickname.value = nickname;
		form.ClickGender(2);
		form.SelectPopupLabel("year", "1995");
		form.SelectPopupLabel("month", "7");
		form.SelectPopupLabel("day", "4");
		ResourceManager.instance.listStrLocation.Add("TestArea");
		form.SelectPopupLabel("area", "TestArea");
		form.SelectPopupLabel("blood", "B");
		return form;
	}

	[Fact]
	public void EmptyNicknameIsNotSent() {
		NewProfileScript form = Form("");
		LoginManager.instance.isNicknameOK = true;
		form.ClickNicknameCheck();
		form.ClickOK();
		for (int i = 0; i < 30; i++) { Engine.Frame(); Thread.Sleep(10); }
		Assert.Empty(requests);
	}

	[Fact]
	public void RefusedNicknameIsNotCreated() {
		replies["profile_nickname_check"] = "{\"error_code\":2318}";
		NewProfileScript form = Form("Taken");
		LoginManager.instance.isNicknameOK = true;	// an earlier name's answer
		form.ClickNicknameCheck();
		FramesUntil(() => Sent("profile_nickname_check") != null);
		for (int i = 0; i < 30; i++) { Engine.Frame(); Thread.Sleep(10); }
		form.ClickOK();
		for (int i = 0; i < 30; i++) { Engine.Frame(); Thread.Sleep(10); }
		Assert.Null(Sent("profile_create"));
	}

	[Fact]
	public void AcceptedNicknameCreatesProfile() {
		NewProfileScript form = Form("Mina");
		form.ClickNicknameCheck();
		FramesUntil(() => LoginManager.instance.isNicknameOK);
		form.ClickOK();
		FramesUntil(() => Sent("profile_create") != null);
		JsonElement req = Sent("profile_create").Value;
		Assert.Equal("Mina", req.GetProperty("nickname").GetString());
		Assert.Equal(19950704, req.GetProperty("birth").GetInt32());
		Assert.Equal(2, req.GetProperty("gender").GetInt32());
		Assert.Equal(ResourceManager.instance.listStrLocation.Count, req.GetProperty("areano").GetInt32());
		Assert.Equal("B", req.GetProperty("blood_type").GetString());
		Assert.Equal(6, req.GetProperty("constellation").GetInt32());
	}

	// Notes at 517/1091/1641 ms are touched at frames 15/30/45 after the start (500/1000/1500 ms, or
	// one frame later): within 50 ms perfect, 50-100 perfect2, 100-150 good; the note at 1800 is not
	// touched. The play lasts 2 s.
	CsLoadingMusicData Play() {
		GAME_DATA.dicMusicList[1001] = new MUSIC_OBJECT { Index = 1001, JYJ = "t", PlayTime = 2 };
		Directory.CreateDirectory(Application.persistentDataPath + "/musicdata");
		File.WriteAllText(Application.persistentDataPath + "/musicdata/t_1.jyj", "# test\n517 1\n1091 2\n1641 3\n1800 4\n");
		PLAY_DATA.song_idx = 1001;
		PLAY_DATA.song_difficulty = 1;
		PLAY_DATA.enter_key = null;
		replies["game_start"] = "{\"error_code\":0,\"enter_key\":\"K1\"}";
		CsLoadingMusicData play = new GameObject("Main Camera").AddComponent<CsLoadingMusicData>();
		FramesUntil(() => PLAY_DATA.enter_key == "K1");
		return play;
	}

	JsonElement Result() {
		FramesUntil(() => Sent("game_result") != null);
		return Sent("game_result").Value;
	}

	void TouchThree(CsLoadingMusicData play) {
		for (int f = 1; f <= 45; f++) {
			Engine.Frame();
			if (f == 15) play.TouchLane(1);
			if (f == 30) play.TouchLane(2);
			if (f == 45) play.TouchLane(3);
		}
	}

	[Fact]
	public void JudgedNotesGiveCountsAndRank() {
		TouchThree(Play());
		JsonElement res = Result();
		Assert.Equal(new[] { 1, 1, 1, 0, 1, 3 }, new[] { PLAY_DATA.perfect, PLAY_DATA.perfect2, PLAY_DATA.good, PLAY_DATA.bad, PLAY_DATA.miss, PLAY_DATA.maxcombo });
		// 1000 + 900 + 500 of 4000 is 0.6: rank D (3), cleared.
		Assert.Equal(2400, res.GetProperty("score").GetInt32());
		Assert.Equal(3, res.GetProperty("clear_rank").GetInt32());
		Assert.Equal(1, res.GetProperty("clear_flag").GetInt32());
		Assert.Equal("K1", res.GetProperty("enter_key").GetString());
	}

	[Fact]
	public void UntouchedPlayEndsMissedAndFailed() {
		Play();
		JsonElement res = Result();
		Assert.Equal(4, PLAY_DATA.miss);
		Assert.Equal(1, res.GetProperty("clear_rank").GetInt32());
		Assert.Equal(0, res.GetProperty("clear_flag").GetInt32());
	}

	[Fact]
	public void GameClearEndsAllPerfect() {
		Play().Debug_GameClear();
		JsonElement res = Result();
		Assert.Equal(4, PLAY_DATA.perfect);
		Assert.Equal(4000, res.GetProperty("score").GetInt32());
		Assert.Equal(8, res.GetProperty("clear_rank").GetInt32());
		Assert.Equal(1, res.GetProperty("clear_flag").GetInt32());
	}

	[Fact]
	public void GameOverEndsFailed() {
		CsLoadingMusicData play = Play();
		TouchThree(play);
		play.GameOveringButton(1);
		JsonElement res = Result();
		// The same notes as a cleared D, but given up: failed, F.
		Assert.Equal(1, PLAY_DATA.miss);
		Assert.Equal(1, res.GetProperty("clear_rank").GetInt32());
		Assert.Equal(0, res.GetProperty("clear_flag").GetInt32());
	}
}
