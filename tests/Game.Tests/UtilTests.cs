/*
 * Checks the UtilManager helpers, GPS distance and the UIScrollView2 list against fixed inputs.
 * Every test starts with Engine.Reset, directly or through Util, and builds its component on a new
 * GameObject. Clock-based tests set the client time first, so their results do not depend on when
 * they run.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class UtilTests
{
	static UtilManager Util()
	{
		Engine.Reset();
		new GameObject("UtilManager").AddComponent<UtilManager>();
		return UtilManager.instance;
	}

	// 2024-06-15 12:00 UTC: the local date is the 15th or the 16th whatever the time zone.
	const long June15 = 1718452800;

	[Fact]
	public void LevelStartsAtTheTableExpAndVipCountsThresholds()
	{
		UtilManager u = Util();
		// Level 1 covers exp below 100, the value GetMaxExpFromLevel gives, so 100 starts level 2.
		// Cash levels reach 1 at 10 and stop at 9 however large the cash exp.
		Assert.Equal(1, u.GetLevelFromExp(99));
		Assert.Equal(2, u.GetLevelFromExp(100));
		Assert.Equal(100, u.GetMaxExpFromLevel(1));
		Assert.Equal(0, u.GetCashLevelFromCashExp(9));
		Assert.Equal(1, u.GetCashLevelFromCashExp(10));
		Assert.Equal(9, u.GetCashLevelFromCashExp(1000000));
	}

	[Fact]
	public void AgeCountsFullYearsFromBirth()
	{
		UtilManager u = Util();
		u.SetClientTimeUTC(June15);
		// The earlier birth number falls before the clock's local day and gives 20 full years. The
		// later one falls after it and leaves 19.
		Assert.Equal(20, u.GetAgeFromBirth(20040614));
		Assert.Equal(19, u.GetAgeFromBirth(20040617));
	}

	[Fact]
	public void RemainTimesCountFromTheServerClock()
	{
		UtilManager u = Util();
		u.SetClientTimeUTC(June15);
		// The range allows one second to pass between setting the clock and reading it.
		Assert.InRange(u.GetRemainTimeFromNow(June15 + 3600), 3599, 3600);
		u.SetNextClubRejoinTime(June15 + 60);
		Assert.InRange(u.GetRejoinRemainTime(), 59, 60);
		u.SetNextClubRejoinTime(June15 - 10);
		Assert.True(u.GetRejoinRemainTime() <= 0);
	}

	[Fact]
	public void BanWordsAreStarredOut()
	{
		UtilManager u = Util();
		// Matching ignores case and each matched character becomes one star, while spaces and
		// punctuation stay.
		Assert.Equal("you **** off, ** ok", u.FilteringBanWord("you FuCk off, 傻逼 ok"));
		Assert.Equal("hello", u.FilteringBanWord("hello"));
	}

	[Fact]
	public void DistanceIsGreatCircleKm()
	{
		Engine.Reset();
		GPSManager gps = new GameObject("GPSManager").AddComponent<GPSManager>();
		GPSManager.latitude = 37.5665f;
		GPSManager.longitude = 126.9780f;
		Assert.InRange(GPSManager.instance.GetDistanceFromMe(35.1796f, 129.0756f), 324.5f, 325.7f);
		Assert.InRange(GPSManager.instance.GetDistanceFromMe(37.5665f, 126.9780f), 0f, 0.01f);
	}

	[Fact]
	public void CdnTableDecrypts()
	{
		UtilManager u = Util();
		string json = "[{\"Index\":1,\"MusicName\":\"歌\"}]";
		using Aes aes = Aes.Create();
		// Sixteen ASCII bytes give a 128-bit key and IV. AES_decrypt must undo the Aes.Create
		// defaults and the Base64 step.
		aes.Key = Encoding.ASCII.GetBytes("RdztNixKmpzqSyn4");
		aes.IV = Encoding.ASCII.GetBytes("RdvkCdnTableIv01");
		byte[] plain = Encoding.UTF8.GetBytes(json);
		string text = System.Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		Assert.Equal(json, u.AES_decrypt(text));
	}

	[Fact]
	public void AccountDataIsSavedAndLoadedBack()
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "util-tests-" + System.Guid.NewGuid()));
		UtilManager u = Util();
		Raldavik.ACCOUNT_DATA.sns_id = "guest-42";
		Raldavik.ACCOUNT_DATA.sns_type = 2;
		Raldavik.ACCOUNT_DATA.guest_type = 1;
		u.SaveAccountData();
		// Clearing the fields between save and load means the asserts pass only if the values came
		// back from storage.
		Raldavik.ACCOUNT_DATA.sns_id = string.Empty;
		Raldavik.ACCOUNT_DATA.sns_type = 0;
		Raldavik.ACCOUNT_DATA.guest_type = 0;
		u.LoadAccountData();
		Assert.Equal("guest-42", Raldavik.ACCOUNT_DATA.sns_id);
		Assert.Equal(2, Raldavik.ACCOUNT_DATA.sns_type);
		Assert.Equal(1, Raldavik.ACCOUNT_DATA.guest_type);
	}

	public class Row : cUIScrollListBase
	{
		/// <summary>
		/// Starts at -1, so a row the fill callback never reached fails the check in Rows.
		/// </summary>
		public int data = -1;
	}

	[Fact]
	public void ListKeepsRowsOnlyForTheIndicesInView()
	{
		Engine.Reset();
		GameObject obj = new GameObject("ScrollView");
		obj.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 600, 300);
		UIScrollView2 view = obj.AddComponent<UIScrollView2>();
		view.cellHeight = 100;
		GameObject prefab = new GameObject("Row");
		prefab.AddComponent<Row>();
		view.Init(50, (item, index) => item.Target.GetComponent<Row>().data = index * 10, prefab);
		view.ResetPosition();
		// A 300-high clip over 100-high cells shows three rows. A move of 1000 scrolls ten cells,
		// and a far larger move stops at the last three of the 50.
		Assert.Equal("0 1 2", Rows(obj));
		view.MoveRelative(new Vector3(0, 1000, 0));
		Assert.Equal("10 11 12", Rows(obj));
		view.MoveRelative(new Vector3(0, 100000, 0));
		Assert.Equal("47 48 49", Rows(obj));
	}

	// The rows under the view, by name, each checked to hold its own index's data.
	static string Rows(GameObject obj)
	{
		var names = new System.Collections.Generic.List<int>();
		for (int i = 0; i < obj.transform.childCount; i++) {
			Transform t = obj.transform.GetChild(i);
			// Each row object is named by its index, so its data must be ten times that.
			Assert.Equal(int.Parse(t.name) * 10, t.GetComponent<Row>().data);
			names.Add(int.Parse(t.name));
		}
		names.Sort();
		return string.Join(" ", names);
	}
}
