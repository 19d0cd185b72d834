using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using JsonFx.Json;
using Raldavik;

/// <summary>
/// Shared helpers: the CDN table decryption, level tables, the ban-word filter, the clock kept in
/// step with the server, and the account, play and option data kept in PlayerPrefs.
/// </summary>
public class UtilManager : MonoBehaviour
{
	// The CDN tables are Base64 of AES-128-CBC (PKCS7) over the UTF-8 JSON.
	private const string AES_KEY = "RdvkCdnTableKey1";
	private const string AES_IV = "RdvkCdnTableIv01";

	/// <summary>
	/// Cumulative exp at the end of each level, and the exp at which each next vip or card level
	/// starts (Resources/Jsons/level_table.json).
	/// </summary>
	private class LEVEL_TABLE {
		public long[]	exp;
		public int[]	cash_exp;
		public int[]	card_exp;
	}
	private LEVEL_TABLE levelTable;
	private string[] banWords;

	// Server time minus the phone's time, in seconds; set by each reply that carries utc_date.
	private long clientTimeOffset = 0;
	private long nextNoteIncreaseTime = 0;
	private long nextDailyHeartChargeTime = 0;
	private long nextClubRejoinTime = 0;
	private long songVoucherExpireTime = 0;
	private float nextClockTime = 0f;

	private static UtilManager _instance = null;
	public static UtilManager instance {
		get {
			if (_instance == null) {
				Debug.Log("UtilManager is null.");
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (this.gameObject);
			return;
		}
		levelTable = JsonReader.Deserialize<LEVEL_TABLE>((Resources.Load("Jsons/level_table") as TextAsset).text);
		banWords = JsonReader.Deserialize<string[]>((Resources.Load("Jsons/ban_words") as TextAsset).text);
	}

	void Update()
	{
		// Once a second the status bar shows the time left to the next note and the clock.
		if (Time.time < nextClockTime || StatusBarScript.instance == null)
			return;
		nextClockTime = Time.time + 1f;
		StatusBarScript.instance.SetNoteTimer(GetRemainTimeFromNow(nextNoteIncreaseTime));
		StatusBarScript.instance.SetClock(GetClientLocalTime().ToString("HH:mm"));
	}

	public string AES_decrypt(string text)
	{
		byte[] data = Convert.FromBase64String(text);
		using (Aes aes = Aes.Create()) {
			aes.Key = Encoding.ASCII.GetBytes(AES_KEY);
			aes.IV = Encoding.ASCII.GetBytes(AES_IV);
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (ICryptoTransform dec = aes.CreateDecryptor()) {
				return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
			}
		}
	}

	/// <summary>
	/// A song counts as downloaded when its cover, audio and each chart it has are in musicdata,
	/// the files CsMusicDownLoader writes.
	/// </summary>
	public void CheckDownSongList()
	{
		string path = string.Format("{0}/musicdata/", Application.persistentDataPath);
		GAME_DATA.listDownSongIdx.Clear();
		foreach (KeyValuePair<int, MUSIC_OBJECT> kvp in GAME_DATA.dicMusicList) {
			MUSIC_OBJECT mo = kvp.Value;
			bool down = File.Exists(path + mo.Funi + ".funi");
			if (mo.Jacket != "0") down = down && File.Exists(path + mo.Jacket);
			if (mo.Normal != 0) down = down && File.Exists(path + mo.JYJ + "_1.jyj");
			if (mo.Hard != 0) down = down && File.Exists(path + mo.JYJ + "_2.jyj");
			if (mo.Expert != 0) down = down && File.Exists(path + mo.JYJ + "_3.jyj");
			mo.isDownloaded = down;
			if (down) GAME_DATA.listDownSongIdx.Add(kvp.Key);
		}
	}

	/// <summary>
	/// Each ban word (Resources/Jsons/ban_words.json), in any letter case, becomes one '*' per
	/// character.
	/// </summary>
	public string FilteringBanWord(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		StringBuilder sb = new StringBuilder(text);
		string lower = text.ToLowerInvariant();
		foreach (string word in banWords) {
			int pos = lower.IndexOf(word.ToLowerInvariant(), StringComparison.Ordinal);
			while (pos >= 0) {
				for (int i = 0; i < word.Length; i++) sb[pos + i] = '*';
				pos = lower.IndexOf(word.ToLowerInvariant(), pos + word.Length, StringComparison.Ordinal);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Full years from a yyyyMMdd birth to today; 0 when no birth is set.
	/// </summary>
	public int GetAgeFromBirth(int birth)
	{
		if (birth <= 0)
			return 0;
		DateTime now = GetClientLocalTime();
		int age = now.Year - birth / 10000;
		if (now.Month * 100 + now.Day < birth % 10000) age--;
		return age;
	}

	/// <summary>
	/// Level 1 up to the top level of the table: a level ends at its table exp, e.g. with 100 and
	/// 300, exp 99 is level 1 and 100 is level 2.
	/// </summary>
	public int GetLevelFromExp(long exp)
	{
		int level = 1;
		while (level < levelTable.exp.Length && exp >= levelTable.exp[level - 1]) level++;
		return level;
	}

	public long GetMaxExpFromLevel(int level)
	{
		return levelTable.exp[Mathf.Clamp(level, 1, levelTable.exp.Length) - 1];
	}

	/// <summary>
	/// Vip level 0 to 9: the number of thresholds reached.
	/// </summary>
	public int GetCashLevelFromCashExp(int cash_exp)
	{
		int level = 0;
		while (level < levelTable.cash_exp.Length && cash_exp >= levelTable.cash_exp[level]) level++;
		return level;
	}

	/// <summary>
	/// Card level from 1; it picks row level-1 of the skill index table.
	/// </summary>
	public int GetCardLevelFromCardExp(int card_exp)
	{
		int level = 1;
		while (level <= levelTable.card_exp.Length && card_exp >= levelTable.card_exp[level - 1]) level++;
		return level;
	}

	private long GetPhoneTimeUTC()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public void SetClientTimeUTC(long utc)
	{
		clientTimeOffset = utc - GetPhoneTimeUTC();
	}

	/// <summary>
	/// The server's time now, in Unix seconds.
	/// </summary>
	public long GetClientTimeUTC()
	{
		return GetPhoneTimeUTC() + clientTimeOffset;
	}

	public DateTime GetClientLocalTime()
	{
		return GetLocalTimeFormat(GetClientTimeUTC());
	}

	public DateTime GetLocalTimeFormat(long utc)
	{
		return DateTimeOffset.FromUnixTimeSeconds(utc).LocalDateTime;
	}

	/// <summary>
	/// Seconds from now to a server time; negative once it has passed.
	/// </summary>
	public int GetRemainTimeFromNow(long utc)
	{
		return (int)(utc - GetClientTimeUTC());
	}

	public int GetRejoinRemainTime()
	{
		return GetRemainTimeFromNow(nextClubRejoinTime);
	}

	public void SetNextClubRejoinTime(long utc)
	{
		nextClubRejoinTime = utc;
	}

	public void SetNextDailyHeartChargeTime(long utc)
	{
		nextDailyHeartChargeTime = utc;
	}

	/// <summary>
	/// notesymbols_utc is the server time at which the next note is added.
	/// </summary>
	public void SetNextNoteIncreaseTime(long utc_date, long notesymbols_utc)
	{
		nextNoteIncreaseTime = GetClientTimeUTC() + (notesymbols_utc - utc_date);
	}

	public void SetSongVoucherExpireTime(long utc)
	{
		songVoucherExpireTime = utc;
	}

	public void LoadAccountData()
	{
		ACCOUNT_DATA.sns_id = PlayerPrefs.GetString("sns_id");
		ACCOUNT_DATA.guest_sns_id = PlayerPrefs.GetString("guest_sns_id");
		ACCOUNT_DATA.sns_type = PlayerPrefs.GetInt("sns_type");
		ACCOUNT_DATA.guest_type = PlayerPrefs.GetInt("guest_type");
		ACCOUNT_DATA.channel_name = PlayerPrefs.GetString("channel_name");
	}

	public void SaveAccountData()
	{
		PlayerPrefs.SetString("sns_id", ACCOUNT_DATA.sns_id);
		PlayerPrefs.SetString("guest_sns_id", ACCOUNT_DATA.guest_sns_id);
		PlayerPrefs.SetInt("sns_type", ACCOUNT_DATA.sns_type);
		PlayerPrefs.SetInt("guest_type", ACCOUNT_DATA.guest_type);
		PlayerPrefs.SetString("channel_name", ACCOUNT_DATA.channel_name);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The options, and the items and speed chosen for play (as SAVE_PLAYDATA).
	/// </summary>
	public void LoadPlayData()
	{
		string str = PlayerPrefs.GetString("play_data");
		if (!string.IsNullOrEmpty(str)) {
			SAVE_PLAYDATA data = JsonReader.Deserialize<SAVE_PLAYDATA>(str);
			PLAY_DATA.music_speed = data.play_speed;
			PLAY_DATA.use_item_info.Clear();
			PLAY_DATA.use_item_info.AddRange(JsonReader.Deserialize<string[]>(data.play_item));
		}
		OPTION_DATA.PushOn = PlayerPrefs.GetInt("PushOn", OPTION_DATA.PushOn ? 1 : 0) == 1;
		OPTION_DATA.SpiritDisplay = PlayerPrefs.GetInt("SpiritDisplay", OPTION_DATA.SpiritDisplay ? 1 : 0) == 1;
		OPTION_DATA.MissEffect = PlayerPrefs.GetInt("MissEffect", OPTION_DATA.MissEffect ? 1 : 0) == 1;
		OPTION_DATA.TouchEffect = PlayerPrefs.GetInt("TouchEffect", OPTION_DATA.TouchEffect ? 1 : 0) == 1;
		OPTION_DATA.NetImageDown = PlayerPrefs.GetInt("NetImageDown", OPTION_DATA.NetImageDown ? 1 : 0) == 1;
		OPTION_DATA.TutorialCompleted = PlayerPrefs.GetInt("TutorialCompleted", OPTION_DATA.TutorialCompleted ? 1 : 0) == 1;
		OPTION_DATA.GraphicQuality = PlayerPrefs.GetInt("GraphicQuality", OPTION_DATA.GraphicQuality);
		OPTION_DATA.SyncValue = PlayerPrefs.GetInt("SyncValue", OPTION_DATA.SyncValue);
		OPTION_DATA.Volume_BGM = PlayerPrefs.GetFloat("Volume_BGM", OPTION_DATA.Volume_BGM);
		OPTION_DATA.Volume_FX = PlayerPrefs.GetFloat("Volume_FX", OPTION_DATA.Volume_FX);
	}

	public void SavePlayData()
	{
		SAVE_PLAYDATA data = new SAVE_PLAYDATA();
		data.play_item = JsonWriter.Serialize(PLAY_DATA.use_item_info.ToArray());
		data.play_speed = PLAY_DATA.music_speed;
		PlayerPrefs.SetString("play_data", JsonWriter.Serialize(data));
		PlayerPrefs.SetInt("PushOn", OPTION_DATA.PushOn ? 1 : 0);
		PlayerPrefs.SetInt("SpiritDisplay", OPTION_DATA.SpiritDisplay ? 1 : 0);
		PlayerPrefs.SetInt("MissEffect", OPTION_DATA.MissEffect ? 1 : 0);
		PlayerPrefs.SetInt("TouchEffect", OPTION_DATA.TouchEffect ? 1 : 0);
		PlayerPrefs.SetInt("NetImageDown", OPTION_DATA.NetImageDown ? 1 : 0);
		PlayerPrefs.SetInt("TutorialCompleted", OPTION_DATA.TutorialCompleted ? 1 : 0);
		PlayerPrefs.SetInt("GraphicQuality", OPTION_DATA.GraphicQuality);
		PlayerPrefs.SetInt("SyncValue", OPTION_DATA.SyncValue);
		PlayerPrefs.SetFloat("Volume_BGM", OPTION_DATA.Volume_BGM);
		PlayerPrefs.SetFloat("Volume_FX", OPTION_DATA.Volume_FX);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads the saved volumes and sets them on the music (SceneManager) and effects (SoundManager).
	/// </summary>
	public void LoadSoundVolume()
	{
		OPTION_DATA.Volume_BGM = PlayerPrefs.GetFloat("Volume_BGM", OPTION_DATA.Volume_BGM);
		OPTION_DATA.Volume_FX = PlayerPrefs.GetFloat("Volume_FX", OPTION_DATA.Volume_FX);
		SceneManager.instance.SetVolume(OPTION_DATA.Volume_BGM);
		if (SoundManager.instance != null)
			SoundManager.instance.SetVolume(OPTION_DATA.Volume_FX);
	}

	/// <summary>
	/// The days (yyyyMMdd) on which "not again today" was ticked for the notice and the event.
	/// </summary>
	public void LoadDailyCheck()
	{
		GAME_DATA.strDailyNotice = PlayerPrefs.GetString("DailyNotice");
		GAME_DATA.strDailyEvent = PlayerPrefs.GetString("DailyEvent");
	}

	public void SaveDailyNotice()
	{
		PlayerPrefs.SetString("DailyNotice", GAME_DATA.strDailyNotice);
		PlayerPrefs.Save();
	}

	public void SaveDailyEvent()
	{
		PlayerPrefs.SetString("DailyEvent", GAME_DATA.strDailyEvent);
		PlayerPrefs.Save();
	}

	public string LoadStringEnc(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public void SaveStringEnc(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
