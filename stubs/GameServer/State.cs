// Stand-in for the game server's database: players, clubs, chats and the seed data of stubs/GameServer/data,
// held in memory. The records are the client's own Raldavik types where they fit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JsonFx.Json;
using R = Raldavik;

namespace GameServer {
	public class User {
		public long uid, exp, club, wait, notesAt, heartAt, rejoinAt, voucherAt, topScore, mainCard, lastDay;
		public string sns, session = "", nick, photo = "", photo2 = "", photo3 = "", photo4 = "", blood = "", intro = "", lat = "0", lon = "0", key;
		public int birth, gender, areano, cons, point, diamond, medal, notes, heart, dailyHeart, cashExp, photoSlots = 1, friendSlots = 5,
			pop, popWeek, allPop, scoreWeek, clubMedal, votes, lastExp, playSong, week, seq;
		public bool gone;
		public List<long> friends = new List<long>();
		public Dictionary<int, int> inv = new Dictionary<int, int>();
		public Dictionary<int, long> songs = new Dictionary<int, long>();
		public Dictionary<int, R.PLAYRANK_DATA> best = new Dictionary<int, R.PLAYRANK_DATA>();
		public List<R.SPIRIT_CARD> cards = new List<R.SPIRIT_CARD>();
		public List<Gift> posts = new List<Gift>();
		public HashSet<string> coupons = new HashSet<string>();
		public R.DAILY_REWARD_CHECK daily;
		public long Score => best.Values.Sum(b => (long)b.song_score);
	}

	public class Club {
		public long id;
		public string name, photo = "", intro = "";
		public int gm, join_type, medal;
		public List<long> members = new List<long>(), waiting = new List<long>(), fresh = new List<long>();
	}

	public class Msg { public long id, from, to, at; public string text; }

	public class Coupon { public string code; public long expire; public int bundle, cnt; }

	// A post: a row of the postbox, holding cnt bundles of Raldavik.POST_TYPE bundle.
	public class Gift : R.POSTBOX_OBJECT { public int bundle; }

	public class World {
		public User start;
		public List<User> users;
		public List<Club> clubs;
		public R.VOTE_SINGER_INFO[] singers;
		public int vote_free, vote_max, free_count, resell_default;
		public long vote_until;
		public R.POPUP_NOTICE[] notices;
		public R.POPUP_EVENT[] events;
		public R.DAILY_REWARD_ITEM daily;
		public Coupon[] coupons;
		public string request_time, banned_extra;
	}

	public class Spirits { public R.SPIRIT_CARD_INFO[] cards; public R.SPIRIT_SKILL_INDEX[] skills; public R.SPIRIT_STAR_GRADE[] stars; }

	public partial class Server {
		public World W;
		public Spirits Sp;
		public R.MUSIC_OBJECT[] Songs;
		public R.SHOP_ITEM[][] Shop;
		R.ITEM_OBJECT[] items;
		R.SPIRIT_CARD_RESELLING[] resell;
		string[] banned;
		public readonly Dictionary<string, User> Accounts = new Dictionary<string, User>();
		public readonly Dictionary<long, User> Users = new Dictionary<long, User>();
		public readonly List<Msg> Chats = new List<Msg>();
		public readonly Dictionary<int, int> Votes = new Dictionary<int, int>();
		public readonly HashSet<long> Orders = new HashSet<long>();
		long nextUid = 1001, nextId = 1;
		readonly Random rnd = new Random();

		static T Load<T>(string path) {
			path = Path.Combine(AppContext.BaseDirectory, path);
			return File.Exists(path) ? JsonReader.Deserialize<T>(File.ReadAllText(path)) : default(T);
		}

		void Seed() {
			W = Load<World>("data/world.json");
			Sp = Load<Spirits>("data/spirits.json");
			Songs = Load<R.MUSIC_OBJECT[]>("data/songs.json");
			Shop = Load<R.SHOP_ITEM[][]>("data/shop.json");
			// The game's own tables, shared with the client build (src/Resources/Jsons).
			items = Load<R.ITEM_OBJECT[]>("Resources/Jsons/GameItemData.json") ?? new R.ITEM_OBJECT[0];
			resell = Load<R.SPIRIT_CARD_RESELLING[]>("Resources/Jsons/card_reselling.json") ?? new R.SPIRIT_CARD_RESELLING[0];
			banned = Load<string[]>("Resources/Jsons/ban_words.json") ?? new string[0];
			foreach (var u in W.users) Add(u);
			foreach (var c in W.clubs) {
				c.id = nextId++;
				foreach (var m in c.members) Users[m].club = c.id;
			}
		}

		User Add(User u) {
			u.uid = nextUid++;
			u.daily = new R.DAILY_REWARD_CHECK();
			foreach (var f in u.daily.GetType().GetFields()) f.SetValue(u.daily, "0");
			Users[u.uid] = u;
			return u;
		}

		User NewUser(string sns) {
			var u = Add(JsonReader.Deserialize<User>(JsonWriter.Serialize(W.start)));
			u.sns = sns;
			return Accounts[sns] = u;
		}

		public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		static long Day() => Now() / 86400;
		public static int Week() => (int)((Day() + 3) / 7);
		Club ClubOf(long id) => W.clubs.FirstOrDefault(c => c.id == id);
		User Find(long uid) => Users.TryGetValue(uid, out var u) ? u : null;
		static string J(object o) => JsonWriter.Serialize(o);
		static string[] Js<T>(IEnumerable<T> list) => list.Select(o => J(o)).ToArray();
		static object F(object o, string name) => o.GetType().GetField(name).GetValue(o);

		// Time-driven refills: one note symbol per 600 s up to 5, the daily hearts at midnight (UTC).
		void Refill(User u) {
			while (u.notes < 5 && u.notesAt > 0 && Now() >= u.notesAt) {
				u.notes++;
				u.notesAt = u.notes < 5 ? u.notesAt + 600 : 0;
			}
			if (Now() >= u.heartAt) { u.dailyHeart = W.start.dailyHeart; u.heartAt = (Day() + 1) * 86400; }
			if (u.voucherAt <= Now()) u.voucherAt = 0;
			if (u.rejoinAt <= Now()) u.rejoinAt = 0;
			if (u.week != Week()) {
				u.week = Week();
				u.votes = 0;
				foreach (var f in u.daily.GetType().GetFields()) f.SetValue(u.daily, "0");
			}
		}

		int Pop(User u) => u.popWeek == Week() ? u.pop : 0;
		long Top(User u) => u.scoreWeek == Week() ? u.topScore : 0;

		static double Dist(User a, User b) {
			double r(string s) => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture) * Math.PI / 180;
			double la1 = r(a.lat), la2 = r(b.lat), dl = r(b.lon) - r(a.lon);
			double h = Math.Pow(Math.Sin((la2 - la1) / 2), 2) + Math.Cos(la1) * Math.Cos(la2) * Math.Pow(Math.Sin(dl / 2), 2);
			return 6371 * 2 * Math.Asin(Math.Sqrt(h));
		}

		R.USER_PROFILE Prof(User u, User me = null, int rank = 0, int song = 0) {
			var c = ClubOf(u.club);
			return new R.USER_PROFILE {
				user_uid = u.uid, nickname = u.nick, photo = u.photo, birth = u.birth, gender = u.gender, areano = u.areano,
				blood_type = u.blood, constellation = u.cons, latitude = u.lat, longitude = u.lon,
				distance = me == null ? 0 : (float)Dist(me, u), club_id = u.club, clubname = c?.name, club_photo = c?.photo,
				game_exp = u.exp, cash_exp = u.cashExp, song_score = u.best.TryGetValue(song, out var b) ? b.song_score : 0,
				popularity = Pop(u), popularity_weekno = u.popWeek, top_game_score = Top(u), game_weekno = u.scoreWeek,
				allPopularity = u.allPop, mygamescore = u.Score, gamescore = u.Score, myPopularity = u.allPop,
				medal = u.clubMedal, rank = rank,
			};
		}

		R.CLUB_PROFILE ClubProf(Club c, int rank = 0) => new R.CLUB_PROFILE {
			club_id = c.id, clubname = c.name, club_photo = c.photo, club_join_type = c.join_type,
			member_count = c.members.Count, medal = c.medal, rank = rank, type = c.gm,
		};

		// Players with a profile, not withdrawn.
		IEnumerable<User> Players => Users.Values.Where(u => u.nick != null && !u.gone);

		// A ranking: the list sorted by the key, each with its 1-based rank.
		string[] Rank(IEnumerable<User> list, Func<User, long> key, User me, out string[] mine) {
			var s = list.OrderByDescending(key).ThenBy(u => u.uid).ToList();
			int i = s.IndexOf(me);
			mine = i < 0 ? new string[0] : new[] { J(Prof(me, null, i + 1)) };
			return s.Take(100).Select((u, n) => J(Prof(u, null, n + 1))).ToArray();
		}

		int ClubRank(Club c) => W.clubs.Where(x => x.gm == c.gm).OrderByDescending(x => x.medal).ThenBy(x => x.id).ToList().IndexOf(c) + 1;
	}
}
