// Stand-in for the game server's API: one handler per cmd of RaldavikServer, each answering with the
// cmd's StoC_ class, computed from the request and the state (State.cs). A refusal answers the
// error_code that the client's handlers expect (NetworkManager.OnServerReqError).
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Category = ShopUIManager.PageID;
using Money = ShopUIManager.MoneyTypeID;
using R = Raldavik;

namespace GameServer {
	public class Refusal : Exception { public int code; public Refusal(int c) : base("refused " + c) { code = c; } }

	public partial class Server {
		readonly Dictionary<string, Func<string, User, object>> api = new Dictionary<string, Func<string, User, object>>();

		static void Need(bool ok, int code) { if (!ok) throw new Refusal(code); }

		// A cmd answered without a login.
		void On<T>(string cmd, Func<T, object> f) => api[cmd] = (j, u) => f(JsonReader.Deserialize<T>(j));
		// A cmd of a logged-in player: its session names the player (3007 when it is gone).
		void My<T>(string cmd, Func<T, User, object> f) => api[cmd] = (j, u) => { Need(u != null, 3007); Refill(u); return f(JsonReader.Deserialize<T>(j), u); };

		object Call(string json, ref string note) {
			var b = JsonReader.Deserialize<CtoS_Base>(json);
			var u = Players.FirstOrDefault(x => x.session != "" && x.session == b.session_id);
			note = b.cmd;
			object r;
			try {
				Need(b.cmd != null && api.ContainsKey(b.cmd), 1001);
				r = api[b.cmd](json, u);
			} catch (Refusal e) {
				note += " refused " + e.code;
				return new StoC_Base { error_code = e.code };
			}
			if (r is StoC_Base s && u != null) {
				s.user_uid = u.uid;
				s.session_id = u.session;
				s.seq = ++u.seq;
			}
			return r;
		}

		void Pay(User u, Money money, int price) {
			if (money == Money.DIAMOND) { Need(u.diamond >= price, 4002); u.diamond -= price; }
			else if (money == Money.POINT) { Need(u.point >= price, 4001); u.point -= price; }
		}

		void Grant(User u, string what, int n) {
			switch (what) {
			case "point": u.point += n; break;
			case "diamond": u.diamond += n; break;
			case "medal": u.medal += n; break;
			case "heart": u.heart += n; break;
			case "notesymbols": u.notes += n; break;
			case "voucher": u.voucherAt = Math.Max(u.voucherAt, Now()) + 86400L * n; break;
			default: if (int.TryParse(what, out var code)) Inv(u, code, n); break;
			}
		}

		static void Inv(User u, int code, int n) => u.inv[code] = (u.inv.TryGetValue(code, out var c) ? c : 0) + n;

		// A change voucher used up (4005 when there is none).
		static void Use(User u, int code) { Need(u.inv.GetValueOrDefault(code) > 0, 4005); Inv(u, code, -1); }

		// The bundles of Raldavik.POST_TYPE 1..12: the postbox row's type code and what one bundle holds.
		static readonly (int row, string what, int n)[] Bundle = { default, (12000, "point", 100000), (12000, "point", 500000),
			(11000, "diamond", 10), (11000, "diamond", 100), (11000, "diamond", 500), (21000, "701001", 5), (21000, "701001", 10),
			(21000, "701001", 50), (22000, "702001", 5), (22000, "702001", 50), (31000, "notesymbols", 5), (25000, "voucher", 1) };

		// A post of cnt bundles; sender null is a system sender (1, the manager).
		void Post(User to, User from, int bundle, int cnt) => to.posts.Add(new Gift {
			post_id = nextId++, bundle = bundle, post_kind = Bundle[bundle].row / 10000 * 10000, post_type = Bundle[bundle].row, post_cnt = cnt,
			date_expire_utc = Now() + 7 * 86400, sender_user_uid = from?.uid ?? 1, sender_nickname = from?.nick, sender_gender = from?.gender ?? 0, sender_photo = from?.photo,
		});

		// A nickname or club name: refused when too short or long, holding a banned word, or taken.
		void CheckName(string name, int banned, int length, int taken, IEnumerable<string> used) {
			Need(name != null && name.Trim().Length >= 2 && name.Length <= 10, length);
			Need(!this.banned.Any(w => name.ToLowerInvariant().Contains(w.ToLowerInvariant())), banned);
			Need(!used.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)), taken);
		}

		T Lobby<T>(User u) where T : StoC_LobbyInfo, new() => new T {
			point = u.point, diamond = u.diamond, medal = u.medal, notesymbols = u.notes, heart = u.heart, dailyheart = u.dailyHeart,
			nickname = u.nick, photo = u.photo, birth = u.birth, gender = u.gender, areano = u.areano, blood_type = u.blood,
			constellation = u.cons, popularity = Pop(u), exp = u.exp, club_id = u.club, friend_list = string.Join(",", u.friends),
			cash_exp = u.cashExp, gamerank = Players.Count(x => x.Score > u.Score) + 1, popularityrank = Players.Count(x => x.allPop > u.allPop) + 1,
			notesymbols_utc = u.notesAt, dailyheart_recharge_utc = u.heartAt, utc_date = Now(), weekno = Week(),
			club_rejoin_utc = u.rejoinAt, song_voucher_utc = u.voucherAt,
		};

		R.SPIRIT_CARD Main(User u) => u.cards.FirstOrDefault(c => c.main_card == 1);

		// The main card's bonus for a skill (1 exp, 2 point, 3 hp keeper, 4 guard gauge, 5 combo guard, 6 score, 7 fever, 8 heart, 9 medal).
		int Skill(User u, int s) {
			var c = Main(u);
			return c == null ? 0 : (c.skill1 == s ? c.skill1_point : 0) + (c.skill2 == s ? c.skill2_point : 0) + (c.skill3 == s ? c.skill3_point : 0);
		}

		R.SPIRIT_CARD NewCard(User u, int grade) {
			var c = new R.SPIRIT_CARD { card_idx = nextId++, card_id = rnd.Next(1, Sp.cards.Length + 1), grade = grade, star = rnd.Next(1, grade + 1),
				skill1 = rnd.Next(1, 10), skill1_point = grade * rnd.Next(1, 6) };
			if (grade >= 3) { c.skill2 = rnd.Next(1, 10); c.skill2_point = grade * rnd.Next(1, 6); }
			if (grade >= 5) { c.skill3 = rnd.Next(1, 10); c.skill3_point = grade * rnd.Next(1, 6); }
			u.cards.Add(c);
			return c;
		}

		bool Playable(User u, R.MUSIC_OBJECT s) => s.Cost == 0 || u.songs.ContainsKey(s.Index) || u.voucherAt > Now() || Free().Contains(s.Index);

		// Today's free songs: a window over the song list that moves on each day.
		IEnumerable<int> Free() => Enumerable.Range(0, W.free_count).Select(i => Songs[(int)((Day() + i) % Songs.Length)].Index);

		// Attendance on day d (0 = Monday) of this week, and the streak rewards it completes.
		void Attend(User u, int d) {
			var f = u.daily.GetType();
			f.GetField("day" + (d + 1)).SetValue(u.daily, "1");
			Reward(u, (string)F(W.daily, "day" + (d + 1)));
			int n = Enumerable.Range(1, 7).Count(i => (string)F(u.daily, "day" + i) == "1");
			for (int c = 2; c <= Math.Min(n, 7); c++)
				if ((string)F(u.daily, "c" + c) == "0") {
					f.GetField("c" + c).SetValue(u.daily, "1");
					Reward(u, (string)F(W.daily, "c" + c + "_item1"));
					Reward(u, (string)F(W.daily, "c" + c + "_item2"));
				}
		}

		void Reward(User u, string item) {
			var p = item.Split('|');
			if (p[0] != "0") Grant(u, p[0], int.Parse(p[1]));
		}

		Club MyClub(User u) { var c = ClubOf(u.club); Need(c != null, 2502); return c; }
		Club Mastered(User u) { var c = MyClub(u); Need(c.members[0] == u.uid, 2508); return c; }

		// A member in: the last three to come in are the club's new members.
		void Enter(Club c, User x) {
			ClubOf(x.wait)?.waiting.Remove(x.uid);
			c.members.Add(x.uid); c.fresh.Add(x.uid);
			if (c.fresh.Count > 3) c.fresh.RemoveAt(0);
			x.club = c.id; x.wait = 0; x.clubMedal = 0;
		}

		void Leave(Club c, User u) {
			c.members.Remove(u.uid);
			c.fresh.Remove(u.uid);
			u.club = 0;
			if (c.members.Count == 0) W.clubs.Remove(c);
		}

		// The members of the player's club by the medals they won for it, a page of them with their rank.
		string[] Members(User u, int page, out long n) {
			var m = MyClub(u).members.Select(Find).OrderByDescending(x => x.clubMedal).ToList();
			n = m.Count;
			return Page(m, page).Select(x => J(Prof(x, u, m.IndexOf(x) + 1))).ToArray();
		}

		int InRank(Club c, User u) => c.members.Select(Find).OrderByDescending(m => m.clubMedal).ToList().IndexOf(u) + 1;

		// The official (gm 1) or the players' clubs (gm 0) by their medals, with their rank.
		IEnumerable<string> Clubs(int gm) => W.clubs.Where(c => c.gm == gm).OrderByDescending(c => c.medal).ThenBy(c => c.id).Select((c, n) => J(ClubProf(c, n + 1)));

		static IEnumerable<T> Page<T>(IEnumerable<T> list, int page) => list.Skip(Math.Max(page - 1, 0) * 10).Take(10);

		IEnumerable<User> Near(User u, string lat, string lon, Func<User, bool> which) {
			if (!string.IsNullOrEmpty(lat)) { u.lat = lat; u.lon = lon; }
			return Players.Where(x => x != u && which(x)).OrderBy(x => Dist(u, x)).Take(20);
		}

		R.CHAT_OBJECT ChatProf(User x) {
			var c = ClubOf(x.club);
			return new R.CHAT_OBJECT { user_uid = x.uid, nickname = x.nick, photo = x.photo, birth = x.birth, gender = x.gender,
				club_id = x.club, clubname = c?.name, club_photo = c?.photo, cash_exp = x.cashExp, game_exp = x.exp };
		}

		R.FRIEND_OBJECT Friend(User x) {
			var c = ClubOf(x.club);
			return new R.FRIEND_OBJECT { user_uid = x.uid, nickname = x.nick, photo = x.photo, birth = x.birth, gender = x.gender,
				areano = x.areano, blood_type = x.blood, constellation = x.cons, latitude = x.lat, longitude = x.lon, club_id = x.club,
				game_exp = x.exp, clubname = c?.name, club_photo = c?.photo, cash_exp = x.cashExp };
		}

		void Routes() {
			// --- account ---
			On<CtoS_AuthInfo>("auth_info", q => new StoC_AuthInfo { aes_key = AesKey, xor_key = XorKey, json_key = JsonKey, seq = 1 });
			On<CtoS_GetGuestAccount>("auth_get_guest_account", q => {
				string id = "guest" + Guid.NewGuid().ToString("N").Substring(0, 16);
				NewUser(id);
				return new StoC_GetGuestAccount { guest_sns_id = id };
			});
			On<CtoS_AuthLogin>("auth_login", q => {
				Need(Accounts.TryGetValue(q.sns_id ?? "", out var u) && u.nick != null, 2313);
				Need(!u.gone, 2314);
				u.session = Guid.NewGuid().ToString("N");
				if (!string.IsNullOrEmpty(q.latitude)) { u.lat = q.latitude; u.lon = q.longitude; }
				Refill(u);
				int check = 0;
				if (u.lastDay != Day()) { u.lastDay = Day(); check = 1; Attend(u, (int)((Day() + 3) % 7)); }
				var r = Lobby<StoC_AuthLogin>(u);
				r.dbno = 1;
				r.blockdate = DateTime.UtcNow;
				r.first_payment_check = u.cashExp == 0 ? 1 : 0;
				r.daily_loginreward_check = check;
				r.CardData = Main(u) == null ? new string[0] : new[] { J(Main(u)) };
				r.CardDataExp = Main(u)?.exp ?? 0;
				r.friends_slot_count = u.friendSlots;
				r.user_uid = u.uid;
				r.session_id = u.session;
				r.seq = ++u.seq;
				return r;
			});
			On<CtoS_NicknameCheck>("profile_nickname_check", q => {
				CheckName(q.nickname, 2319, 2321, 2320, Players.Select(x => x.nick));
				return new StoC_NicknameCheck();
			});
			On<CtoS_ProfileCreate>("profile_create", q => {
				if (!Accounts.TryGetValue(q.sns_id ?? "", out var u)) u = NewUser(q.sns_id);
				Need(u.nick == null, 2320);
				CheckName(q.nickname, 2319, 2321, 2320, Players.Select(x => x.nick));
				u.nick = q.nickname; u.birth = q.birth; u.gender = q.gender; u.areano = q.areano; u.blood = q.blood_type ?? "";
				u.photo = q.photo ?? ""; u.cons = q.constellation; u.lat = q.latitude ?? "0"; u.lon = q.longitude ?? "0";
				NewCard(u, 1).main_card = 1;
				return new StoC_ProfileCreate { user_uid = u.uid, dbno = 1 };
			});
			My<CtoS_Base>("lobby_info", (q, u) => Lobby<StoC_LobbyInfo>(u));
			My<CtoS_Base>("auth_withdrawal", (q, u) => { u.gone = true; u.session = ""; return new StoC_Base(); });
			On<CtoS_AuthWithdrawalCancel>("auth_withdrawal_cancel", q => {
				Need(Accounts.TryGetValue(q.sns_id ?? "", out var u) && u.gone, 1001);
				u.gone = false;
				return new StoC_Base();
			});
			On<CtoS_AuthConvertGuest>("auth_convert_guestid", q => {
				Need(Accounts.TryGetValue(q.guest_sns_id ?? "", out var u) && q.sns_id != null, 1001);
				Need(!Accounts.TryGetValue(q.sns_id, out var other) || other.nick == null, 2320);
				Accounts.Remove(u.sns);
				u.sns = q.sns_id;
				Accounts[u.sns] = u;
				return new StoC_AuthConvertGuestID();
			});
			On<CtoS_SdkChannelInfo>("sdk_channel_info", q => {
				Need(!string.IsNullOrEmpty(q.token) && !string.IsNullOrEmpty(q.userid), 9200);
				return new StoC_SdkChannelInfo { accountId = q.channelid + "_" + q.userid };
			});
			On<CtoS_ChannelInfo360>("channel_info_360", q => throw new Refusal(4201));

			// --- profile ---
			My<CtoS_ProfileInfo>("profile_info", (q, u) => {
				var x = Find(q.player_uid);
				Need(x != null && x.nick != null, 1001);
				var c = ClubOf(x.club);
				return new StoC_ProfileInfo { player_uid = x.uid, nickname = x.nick, photo = x.photo, birth = x.birth, gender = x.gender,
					areano = x.areano, blood_type = x.blood, constellation = x.cons, popularity = Pop(x), exp = x.exp, club_id = x.club,
					clubname = c?.name, club_rank = c == null ? 0 : ClubRank(c), medal = x.clubMedal,
					myclub_rank = c == null ? 0 : InRank(c, x),
					photo_slot_count = x.photoSlots, photo2 = x.photo2, photo3 = x.photo3, photo4 = x.photo4, introduction = x.intro,
					gamerank = Players.Count(o => o.Score > x.Score) + 1, popularityrank = Players.Count(o => o.allPop > x.allPop) + 1, cash_exp = x.cashExp };
			});
			My<CtoS_ProfilePhotoEdit>("profile_photo_edit", (q, u) => {
				u.photo = q.photo ?? ""; u.photo2 = q.photo2 ?? ""; u.photo3 = q.photo3 ?? ""; u.photo4 = q.photo4 ?? "";
				return new StoC_ProfilePhotoEdit();
			});
			My<CtoS_ProfileNicknameEdit>("profile_nickname_edit", (q, u) => {
				CheckName(q.nickname, 2319, 2321, 2320, Players.Select(x => x.nick));
				Use(u, 701001);
				u.nick = q.nickname;
				return new StoC_ProfileNicknameEdit();
			});
			My<CtoS_ProfileBirthEdit>("profile_birth_edit", (q, u) => {
				Use(u, 702001);
				u.birth = q.birth; u.blood = q.blood_type ?? ""; u.cons = q.constellation;
				return new StoC_ProfileBirthEdit();
			});
			My<CtoS_ProfileIntroductionEdit>("profile_introduction_edit", (q, u) => {
				Use(u, 703001);
				u.intro = q.introduction ?? "";
				return new StoC_ProfileIntroductionEdit();
			});
			My<CtoS_ProfilePhotoSlotBuy>("profile_photo_slot_buy", (q, u) => {
				Need(u.photoSlots < 4, 7005);
				Pay(u, Money.DIAMOND, 10);
				u.photoSlots++;
				return new StoC_ProfilePhotoSlotBuy { diamond = u.diamond, photo_slot_count = u.photoSlots };
			});
			My<CtoS_ProfileHeartSend>("profile_heart_send", (q, u) => {
				var x = Find(q.recv_user_uid);
				Need(x != null && x != u, 7001);
				Need(u.dailyHeart > 0 || u.heart > 0, 6002);
				if (u.dailyHeart > 0) u.dailyHeart--; else u.heart--;
				if (x.popWeek != Week()) { x.popWeek = Week(); x.pop = 0; }
				x.pop++; x.allPop++;
				Post(x, u, R.POST_TYPE.NOTESYMBOLS_5, 1);
				return new StoC_ProfileHeartSend { heart = u.heart, dailyheart = u.dailyHeart, dailyheart_recharge_utc = u.heartAt, utc_date = Now() };
			});

			// --- shop, cards and inventory ---
			My<CtoS_StoreItemList>("store_item_list", (q, u) => {
				Need(q.item_cate >= 1 && q.item_cate <= Shop.Length, 4007);
				return new StoC_StoreItemList { item_cate = q.item_cate, ItemListData = Js(Shop[q.item_cate - 1]) };
			});
			My<CtoS_InventoryList>("inventory_list", (q, u) => new StoC_InventoryList {
				ItemListData = Js(u.inv.Where(i => i.Value > 0).Select(i => new R.VOUCHER_OBJECT { item_code = i.Key, item_count = i.Value })) });
			My<CtoS_StorePointBuy>("store_point_buy", (q, u) => {
				var i = Item(Category.SHOP_POINT, q.item_code);
				Pay(u, (Money)i.money_type, i.item_price);
				u.point += i.item_count;
				return new StoC_StorePointBuy { item_code = i.item_code, point = u.point, diamond = u.diamond };
			});
			My<CtoS_StoreNotesymbolsBuy>("store_notesymbols_buy", (q, u) => {
				var i = Item(Category.SHOP_NOTE, q.item_code);
				Pay(u, (Money)i.money_type, i.item_price);
				u.notes += i.item_count;
				if (u.notes >= 5) u.notesAt = 0;
				return new StoC_StoreNotesymbolsBuy { item_code = i.item_code, point = u.point, diamond = u.diamond,
					notesymbols = u.notes, notesymbols_utc = u.notesAt, utc_date = Now() };
			});
			My<CtoS_StoreCardBuy>("store_card_buy", (q, u) => {
				var i = Item(Category.SHOP_CARD, q.item_code);
				Need(u.cards.Count < 30, 4109);
				// A card voucher (704001 low, 705001 mid, 706001 high) pays instead of the price.
				int tier = i.item_code / 1000 - 301, voucher = 704001 + tier * 1000;
				if (u.inv.GetValueOrDefault(voucher) > 0) Inv(u, voucher, -1); else Pay(u, (Money)i.money_type, i.item_price);
				var c = NewCard(u, new[] { 1, 2, 4 }[Math.Clamp(tier, 0, 2)] + rnd.Next(2));
				return new StoC_StoreCardBuy { item_code = i.item_code, point = u.point, diamond = u.diamond, card_id = c.card_id, grade = c.grade,
					star = c.star, exp = c.exp, skill1 = c.skill1, skill1_point = c.skill1_point, skill2 = c.skill2,
					skill2_point = c.skill2_point, skill3 = c.skill3, skill3_point = c.skill3_point };
			});
			My<CtoS_StoreVoucherBuy>("store_voucher_buy", (q, u) => {
				var i = Item(Category.SHOP_VOUCHER, q.item_code);
				Pay(u, (Money)i.money_type, i.item_price);
				// 707001 is the song voucher (item_count days of every song); the others go to the inventory.
				Grant(u, i.item_code == 707001 ? "voucher" : i.item_code.ToString(), i.item_count);
				return new StoC_StoreVoucherBuy { item_code = i.item_code, point = u.point, diamond = u.diamond, song_voucher_utc = u.voucherAt };
			});
			My<CtoS_CardList>("card_list", (q, u) => new StoC_CardList { CardListData = Js(u.cards) });
			My<CtoS_CardMain>("card_main", (q, u) => {
				var c = u.cards.FirstOrDefault(x => x.card_idx == q.card_idx);
				Need(c != null, 4110);
				foreach (var x in u.cards) x.main_card = x == c ? 1 : 0;
				return new StoC_CardMain { CardData = new[] { J(c) }, CardDataExp = c.exp };
			});
			My<CtoS_CardDelete>("card_delete", (q, u) => {
				var c = u.cards.FirstOrDefault(x => x.card_idx == q.card_idx && x.main_card == 0);
				Need(c != null, 4110);
				u.cards.Remove(c);
				u.point += resell.ElementAtOrDefault(c.grade - 1)?.point ?? 0; // as the client reads it
				return new StoC_CardDelete { card_idx = c.card_idx, point = u.point };
			});

			// --- diamonds: orders go to the billing stand-in, which never reports a payment ---
			My<CtoS_StoreDiamondBuy>("store_diamond_buy", (q, u) => {
				var i = Item(Category.SHOP_DIAMOND, q.item_code);
				long id = nextId++;
				Orders.Add(id);
				return new StoC_StoreDiamondBuy { item_code = i.item_code, order_id = id };
			});
			My<CtoS_StoreDiamondBuyFail>("store_diamond_buy_fail", (q, u) => { Orders.Remove(q.order_id); return new StoC_StoreDiamondBuyFail { item_code = q.item_code }; });
			My<CtoS_StoreDiamondBuyCheck>("store_diamond_buy_check", (q, u) => {
				Need(Orders.Contains(q.order_id), 4201);
				return new StoC_StoreDiamondBuyCheck { item_code = q.item_code, status = 0, point = u.point, diamond = u.diamond, cash_exp = u.cashExp };
			});
			My<CtoS_StoreDiamondBuyCheckFail>("store_diamond_buy_check_fail", (q, u) => { Orders.Remove(q.order_id); return new StoC_StoreDiamondBuyCheckFail { item_code = q.item_code }; });
			// A receipt is checked with the billing stand-in, which never confirms a payment.
			My<CtoS_StoreDiamondSupply>("store_diamond_supply", (q, u) => throw new Refusal(4201));

			// --- songs and play ---
			On<CtoS_FreeSongList>("free_song_list", q => new StoC_FreeSongList { FreeSongListData = Js(Free().Select(i => new R.FREE_SONG { song_idx = i })) });
			My<CtoS_Base>("buy_song_list", (q, u) => new StoC_BuySongList { BuySongListData = Js(u.songs.Select(s => new R.BUY_SONG { song_buyid = s.Value, song_idx = s.Key })) });
			My<CtoS_SongBuy>("song_buy", (q, u) => {
				var s = Songs.FirstOrDefault(x => x.Index == q.song_idx);
				Need(s != null, 4007);
				Need(!u.songs.ContainsKey(s.Index), 4008);
				Pay(u, Money.DIAMOND, s.Cost);
				u.songs[s.Index] = nextId++;
				return new StoC_SongBuy { diamond = u.diamond };
			});
			My<CtoS_MyPlayRank>("my_play_rank", (q, u) => new StoC_MyPlayRank { RankListData = Js(u.best.Values) });
			My<CtoS_MusicTopRanker>("music_top_ranker", (q, u) => {
				var l = Players.Where(x => x.best.ContainsKey(q.song_idx)).OrderByDescending(x => x.best[q.song_idx].song_score).Take(10).ToList();
				return new StoC_MusicTopRanker { song_idx = q.song_idx, result_cnt = l.Count, UserListData = l.Select((x, n) => J(Prof(x, u, n + 1, q.song_idx))).ToArray() };
			});
			My<CtoS_MusicTop1>("music_top1", (q, u) => {
				var x = Players.Where(o => o.best.ContainsKey(q.song_idx)).OrderByDescending(o => o.best[q.song_idx].song_score).FirstOrDefault();
				return new StoC_MusicTop1 { song_idx = q.song_idx, result_cnt = x == null ? 0 : 1, UserListData = x == null ? new string[0] : new[] { J(Prof(x, u, 1, q.song_idx)) } };
			});
			My<CtoS_GameStart>("game_start", (q, u) => {
				var s = Songs.FirstOrDefault(x => x.Index == q.song_idx);
				Need(s != null && Level(s, q.song_difficulty) > 0, 4007);
				Need(Playable(u, s), 4006);
				Need(u.notes > 0, 4003);
				var used = (q.use_item_info ?? new string[0]).Select(n => items.FirstOrDefault(i => i.Index.ToString() == n)).Where(i => i != null).ToList();
				Pay(u, Money.POINT, used.Sum(i => i.Cost));
				if (--u.notes < 5 && u.notesAt == 0) u.notesAt = Now() + 600;
				u.key = Guid.NewGuid().ToString("N");
				u.playSong = s.Index;
				int E(int t) => used.Where(i => i.Type == t).Sum(i => i.Value) + Skill(u, t);
				var c = Main(u);
				return new StoC_GameStart { enter_key = u.key, notesymbols = u.notes, notesymbols_utc = u.notesAt, point = u.point, diamond = u.diamond,
					medal = u.medal, exp = u.exp, utc_date = Now(), CardData = c == null ? null : J(c), CardDataExp = c?.exp ?? 0,
					HpKeeper = E(3), GuardGage = E(4), ComboGuard = E(5), FeverGage = E(7) };
			});
			My<CtoS_GameResult>("game_result", (q, u) => {
				Need(u.key != null && q.enter_key == u.key && q.song_idx == u.playSong, 5001);
				u.key = null;
				bool clear = q.clear_flag == 1;
				int score = Math.Max(q.score, 0), exp = (clear ? 10 * q.song_difficulty + 5 * q.clear_rank : 5) + Skill(u, 1);
				int point = score / 1000 + Skill(u, 2), medal = (clear && q.clear_rank >= 6 ? 1 : 0) + Skill(u, 9), heart = Skill(u, 8), bonus = Skill(u, 6);
				u.exp += exp; u.point += point; u.medal += medal; u.heart += heart; u.lastExp = exp;
				if (Main(u) != null) Main(u).exp += exp / 3;
				// Medals won also count for the player's club (its ranking) and as the player's medals in it.
				var cl = ClubOf(u.club);
				if (cl != null) { cl.medal += medal; u.clubMedal += medal; }
				var b = u.best.GetValueOrDefault(q.song_idx) ?? (u.best[q.song_idx] = new R.PLAYRANK_DATA { song_idx = q.song_idx });
				b.song_score = Math.Max(b.song_score, score + bonus);
				if (clear) b.song_rank = Math.Max(b.song_rank, q.clear_rank);
				if (u.scoreWeek != Week()) { u.scoreWeek = Week(); u.topScore = 0; }
				u.topScore = Math.Max(u.topScore, score + bonus);
				return new StoC_GameResult { get_point = point, get_exp = exp, get_medal = medal, get_heart = heart, get_score = bonus,
					point = u.point, diamond = u.diamond, medal = u.medal, exp = u.exp, heart = u.heart };
			});
			My<CtoS_GameExp50ProItemBuy>("game_exp50_pro_item_buy", (q, u) => {
				Need(u.lastExp > 0, 5001);
				Pay(u, Money.DIAMOND, 20);
				int more = u.lastExp / 2, total = u.lastExp + more;
				u.exp += more; u.lastExp = 0;
				return new StoC_GameExp50ProItemBuy { get_exp = total, result_exp = u.exp, diamond = u.diamond };
			});

			// --- clubs ---
			On<CtoS_ClubNameCheck>("club_name_check", q => { CheckName(q.clubname, 2500, 2501, 2504, W.clubs.Select(c => c.name)); return new StoC_ClubNameCheck(); });
			My<CtoS_ClubCreate>("club_create", (q, u) => {
				Need(u.club == 0, 2506);
				CheckName(q.clubname, 2500, 2501, 2504, W.clubs.Select(c => c.name));
				Pay(u, Money.DIAMOND, 100);
				var c = new Club { id = nextId++, name = q.clubname, photo = q.club_photo ?? "", intro = q.introduction ?? "", join_type = 1 };
				W.clubs.Add(c);
				Enter(c, u);
				return new StoC_ClubCreate { club_id = c.id };
			});
			My<CtoS_ClubInfo>("club_info", (q, u) => {
				var c = MyClub(u);
				return new StoC_ClubInfo { clubname = c.name, club_photo = c.photo, introduction = c.intro, member_count = c.members.Count,
					master_user_uid = c.members[0], club_join_type = c.join_type, new_member = string.Join(",", c.fresh), new_notice = "", new_board = "",
					medal = c.medal, club_rank = ClubRank(c), myclub_rank = InRank(c, u) };
			});
			My<CtoS_ClubHome>("club_home", (q, u) => {
				var c = ClubOf(q.club_id);
				Need(c != null, 2502);
				var m = c.members.Select(Find).ToList();
				User top(Func<User, long> k, int n = 0) => m.OrderByDescending(k).Skip(n).FirstOrDefault();
				var shown = new[] { m[0], top(x => x.Score), top(x => x.clubMedal), top(x => Pop(x)), top(x => Pop(x), 1) }.Concat(c.fresh.Select(Find)).Where(x => x != null).Distinct();
				return new StoC_ClubHome { user_club_id = u.club, club_id = c.id, clubname = c.name, club_photo = c.photo, introduction = c.intro,
					member_count = m.Count, master_user_uid = m[0].uid, club_join_type = c.join_type, new_member = string.Join(",", c.fresh),
					new_notice = "", new_board = "", medal = c.medal, club_rank = ClubRank(c),
					myclub_rank = InRank(c, u),
					game_1st = top(x => x.Score).uid, medal_1st = top(x => x.clubMedal).uid, popularity_1st = top(x => Pop(x)).uid,
					popularity_2nd = top(x => Pop(x), 1)?.uid ?? 0, UserListData = Js(shown.Select(x => Prof(x, u))), gm_club_type = c.gm };
			});
			My<CtoS_ClubGmClubList>("club_gm_club_list", (q, u) => new StoC_ClubGmClubList { user_club_id = u.club, ClubListData = Clubs(1).ToArray() });
			My<CtoS_ClubList>("club_list", (q, u) => new StoC_ClubList { user_club_id = u.club, waiting_club_id = u.wait,
				totalcount = Clubs(0).Count(), ClubListData = Page(Clubs(0), q.page).ToArray() });
			My<CtoS_ClubSearch>("club_search", (q, u) => {
				var c = W.clubs.FirstOrDefault(x => string.Equals(x.name, q.clubname, StringComparison.OrdinalIgnoreCase))
					?? W.clubs.FirstOrDefault(x => x.name.Contains(q.clubname ?? "", StringComparison.OrdinalIgnoreCase));
				Need(c != null, 2503);
				return new StoC_ClubSearch { club_id = c.id, user_club_id = u.club, waiting_club_id = u.wait, clubname = c.name, club_photo = c.photo,
					medal = c.medal, club_join_type = c.join_type, member_count = c.members.Count };
			});
			My<CtoS_ClubJoin>("club_join", (q, u) => {
				var c = ClubOf(q.club_id);
				Need(c != null, 2502);
				Need(u.club == 0, 2506);
				Need(u.rejoinAt == 0, 2507);
				// Join type 1 lets anyone in; 0 waits for the master's approval.
				if (c.join_type == 1) Enter(c, u);
				else { ClubOf(u.wait)?.waiting.Remove(u.uid); c.waiting.Add(u.uid); u.wait = c.id; }
				return new StoC_ClubJoin();
			});
			My<CtoS_ClubJoinCancel>("club_join_cancel", (q, u) => {
				Need(ClubOf(u.wait) != null, 2502);
				ClubOf(u.wait).waiting.Remove(u.uid);
				u.wait = 0;
				return new StoC_ClubJoinCancel();
			});
			My<CtoS_ClubWaitingList>("club_waiting_list", (q, u) => {
				var c = Mastered(u);
				return new StoC_ClubWaitingList { totalcount = c.waiting.Count, UserListData = Js(Page(c.waiting, q.page).Select(x => Prof(Find(x), u))) };
			});
			My<CtoS_ClubMemberApprove>("club_member_approve", (q, u) => {
				var c = Mastered(u);
				var x = Find(q.club_user_uid);
				Need(x != null && c.waiting.Contains(x.uid), 1001);
				Need(x.club == 0, 2506);
				Enter(c, x);
				return new StoC_ClubMemberApprove();
			});
			My<CtoS_ClubMemberDelete>("club_member_delete", (q, u) => {
				var c = Mastered(u);
				var x = Find(q.club_user_uid);
				Need(x != null && x != u && c.members.Contains(x.uid), 1001);
				Leave(c, x);
				return new StoC_ClubMemberDelete();
			});
			My<CtoS_ClubMemberList>("club_member_list", (q, u) => new StoC_ClubMemberList { UserListData = Members(u, q.page, out var n), totalcount = n });
			My<CtoS_ClubGmClubMemberList>("club_gm_club_member_list", (q, u) => new StoC_ClubGmClubMemberList { UserListData = Members(u, q.page, out var n), totalcount = n });
			My<CtoS_ClubMemberSearch>("club_member_search", (q, u) => new StoC_ClubMemberSearch {
				UserListData = Js(MyClub(u).members.Select(Find).Where(x => x.nick == q.nickname).Select(x => Prof(x, u))) });
			My<CtoS_ClubMedalSend>("club_medal_send", (q, u) => {
				var c = MyClub(u);
				Need(q.medal > 0 && u.medal >= q.medal, 4004);
				u.medal -= q.medal; u.clubMedal += q.medal; c.medal += q.medal;
				return new StoC_ClubMedalSend { medal = u.medal };
			});
			My<CtoS_ClubJoinTypeEdit>("club_join_type_edit", (q, u) => { Mastered(u).join_type = q.club_join_type; return new StoC_ClubJoinTypeEdit(); });
			My<CtoS_ClubPhotoEdit>("club_photo_edit", (q, u) => { Mastered(u).photo = q.club_photo ?? ""; return new StoC_ClubPhotoEdit(); });
			My<CtoS_ClubIntroductionEdit>("club_introduction_edit", (q, u) => { Mastered(u).intro = q.introduction ?? ""; return new StoC_ClubIntroductionEdit(); });
			My<CtoS_ClubWithdrawal>("club_withdrawal", (q, u) => {
				Leave(MyClub(u), u);
				u.rejoinAt = Now() + 86400;
				return new StoC_ClubWithdrawal { utc_date = Now(), club_rejoin_utc = u.rejoinAt };
			});
			My<CtoS_ClubRejoinItemBuy>("club_rejoin_item_buy", (q, u) => {
				Need(u.rejoinAt > 0, 1001);
				Pay(u, Money.DIAMOND, 10);
				u.rejoinAt = 0;
				return new StoC_ClubRejoinItemBuy { point = u.point, diamond = u.diamond };
			});

			// --- rankings ---
			My<CtoS_FriendRanking>("friend_ranking", (q, u) => new StoC_FriendRanking { this_weekno = Week(),
				UserListData = Rank(u.friends.Select(Find).Where(x => x != null).Append(u), Top, u, out _) });
			My<CtoS_AllGameScoreRanking>("all_game_score_ranking", (q, u) => new StoC_AllGameScoreRanking { UserListData = Rank(Players, x => x.Score, u, out var me), myRankDataInfo = me });
			My<CtoS_AllPopularityRanking>("all_popularity_ranking", (q, u) => new StoC_AllPopularityRanking { UserListData = Rank(Players, x => x.allPop, u, out var me), myRankDataInfo = me });
			My<CtoS_CashRanking>("cash_ranking", (q, u) => new StoC_CashRanking { UserListData = Rank(Players, x => x.cashExp, u, out _) });
			My<CtoS_InClubGameRanking>("in_club_game_ranking", (q, u) => new StoC_InClubGameRanking { UserListData = Rank(MyClub(u).members.Select(Find), x => x.Score, u, out var me), myRankDataInfo = me });
			My<CtoS_InClubPopularityRanking>("in_club_popularity_ranking", (q, u) => new StoC_InClubPopularityRanking { UserListData = Rank(MyClub(u).members.Select(Find), x => x.allPop, u, out var me), myRankDataInfo = me });
			My<CtoS_InClubMedalRanking>("in_club_medal_ranking", (q, u) => new StoC_InClubMedalRanking { UserListData = Rank(MyClub(u).members.Select(Find), x => x.clubMedal, u, out var me), myRankDataInfo = me });
			My<CtoS_ClubRanking>("club_ranking", (q, u) => new StoC_ClubRanking { ClubListData = Clubs(0).ToArray() });
			My<CtoS_GmClubRanking>("gm_club_ranking", (q, u) => new StoC_GmClubRanking { ClubListData = Clubs(1).ToArray() });

			// --- friends ---
			My<CtoS_FriendRecommendation>("friend_recommendation", (q, u) => new StoC_FriendRecommendation {
				UserListData = Js(Near(u, q.latitude, q.longitude, x => !u.friends.Contains(x.uid)).Take(5).Select(x => Prof(x, u))) });
			My<CtoS_FriendNearbyOtherGender>("friend_nearby_other_gender", (q, u) => new StoC_FriendNearbyOtherGender {
				UserListData = Js(Near(u, q.latitude, q.longitude, x => x.gender != u.gender).Select(x => Prof(x, u))) });
			My<CtoS_FriendNearbyEqualGender>("friend_nearby_equal_gender", (q, u) => new StoC_FriendNearbyEqualGender {
				UserListData = Js(Near(u, q.latitude, q.longitude, x => x.gender == u.gender).Select(x => Prof(x, u))) });
			My<CtoS_FriendList>("friend_list", (q, u) => new StoC_FriendList { friends_slot_count = u.friendSlots, UserListData = Js(u.friends.Select(Find).Select(Friend)) });
			My<CtoS_FriendAdd>("friend_add", (q, u) => {
				Need(q.friend_user_uid != u.uid, 7001);
				Need(Find(q.friend_user_uid)?.nick != null, 1001);
				Need(!u.friends.Contains(q.friend_user_uid), 7003);
				Need(u.friends.Count < u.friendSlots, 7002);
				u.friends.Add(q.friend_user_uid);
				return new StoC_FriendAdd { friend_list = string.Join(",", u.friends) };
			});
			My<CtoS_FriendDelete>("friend_delete", (q, u) => {
				Need(u.friends.Remove(q.friend_user_uid), 7004);
				return new StoC_FriendDelete { friend_list = string.Join(",", u.friends) };
			});
			My<CtoS_FriendSlotBuy>("friend_slot_buy", (q, u) => {
				Need(q.slot_count > 0 && u.friendSlots + q.slot_count <= 50, 7005);
				Pay(u, Money.DIAMOND, 5 * q.slot_count);
				u.friendSlots += q.slot_count;
				return new StoC_FriendSlotBuy { diamond = u.diamond, friends_slot_count = u.friendSlots };
			});

			// --- postbox and chat ---
			My<CtoS_PostboxList>("postbox_list", (q, u) => {
				u.posts.RemoveAll(p => p.date_expire_utc <= Now());
				return new StoC_PostboxList { PostBoxListData = Js(u.posts) };
			});
			My<CtoS_PostboxNewCheck>("postbox_new_check", (q, u) => new StoC_PostboxNewCheck { PostBoxNewCheck = u.posts.Any(p => p.date_expire_utc > Now()) ? 1 : 0 });
			My<CtoS_PostboxUse>("postbox_use", (q, u) => {
				var p = u.posts.FirstOrDefault(x => x.post_id == q.post_id && x.date_expire_utc > Now());
				Need(p != null, 6001);
				u.posts.Remove(p);
				Grant(u, Bundle[p.bundle].what, Bundle[p.bundle].n * p.post_cnt);
				return new StoC_PostboxUse { post_kind = p.post_kind, post_type = p.bundle, post_cnt = p.post_cnt, diamond = u.diamond,
					point = u.point, notesymbols = u.notes, song_voucher_utc = u.voucherAt };
			});
			My<CtoS_CouponInsert>("coupon_insert", (q, u) => {
				var c = W.coupons.FirstOrDefault(x => string.Equals(x.code, q.coupon_no?.Trim(), StringComparison.OrdinalIgnoreCase));
				Need(c != null, 8402);
				Need(c.expire > Now(), 8404);
				Need(u.coupons.Add(c.code), 8403);
				Post(u, null, c.bundle, c.cnt);
				return new StoC_CouponInsert();
			});
			My<CtoS_ChatSend>("chat_send", (q, u) => {
				Need(Find(q.receiver_user_uid)?.nick != null && q.receiver_user_uid != u.uid, 1001);
				Need(!string.IsNullOrEmpty(q.chatmessage), 1001);
				var m = new Msg { id = nextId++, from = u.uid, to = q.receiver_user_uid, at = Now(), text = q.chatmessage };
				Chats.Add(m);
				return new StoC_ChatSend { chat_id = m.id };
			});
			// The client keeps the conversation itself; the server hands out each message once, as new.
			My<CtoS_ChatList>("chat_list", (q, u) => new StoC_ChatList { ChatBoxListData = Js(Chats.Where(m => m.to == u.uid).Select(m => m.from).Distinct().Select(Find).Select(ChatProf)) });
			My<CtoS_ChatContentsList>("chat_contents_list", (q, u) => {
				var x = Find(q.sender_user_uid);
				Need(x != null, 1001);
				var l = Chats.Where(m => m.to == u.uid && m.from == x.uid).ToList();
				Chats.RemoveAll(l.Contains);
				return new StoC_ChatContentsList { ChatBoxUserInfo = new[] { J(Prof(x, u)) },
					ChatBoxContentsListData = Js(l.Select(m => new R.CHAT_CONTENTS_OBJECT { chat_id = m.id, sender_user_uid = (int)m.from, chatmessage = m.text, date_send_utc = m.at })) };
			});
			My<CtoS_ChatNewCheck>("chat_new_check", (q, u) => new StoC_ChatNewCheck { ChatBoxNewCheck = Chats.Any(m => m.to == u.uid) ? 1 : 0 });
			My<CtoS_ChatMainNewCheck>("chat_main_new_check", (q, u) => new StoC_ChatMainNewCheck { newChatMessage = Chats.Any(m => m.to == u.uid) ? 1 : 0 });
			My<CtoS_ChatBoxDelete>("chat_box_delete", (q, u) => { Chats.RemoveAll(m => m.to == u.uid && m.from == q.sender_user_uid); return new StoC_Base(); });

			// --- vote, notices, events, daily reward ---
			int period() => Now() < W.vote_until ? 1 : 0;
			My<CtoS_VoteSingerList>("vote_singer_list", (q, u) => new StoC_VoteSingerList { VotePeriod = period(), singerInfoData = Js(W.singers) });
			My<CtoS_VoteList>("vote_list", (q, u) => new StoC_VoteList { VotePeriod = period(),
				arrSingerVoteData = Js(W.singers.Select(s => new R.VOTE_OBJECT { singer_idx = s.singer_idx, vote_cnt = Votes.GetValueOrDefault(s.singer_idx) })) });
			My<CtoS_VoteAlreadyCheck>("vote_already_check", (q, u) => new StoC_VoteAlreadyCheck { getVoteChkCnt = u.votes, VotePeriod = period() });
			My<CtoS_VoteInsert>("vote_insert", (q, u) => {
				Need(period() == 1 && u.votes < W.vote_max && W.singers.Any(s => s.singer_idx == q.singer_idx), 9100);
				// The first vote of the week is free; each further one costs 20 diamonds.
				if (u.votes >= W.vote_free) Pay(u, Money.DIAMOND, 20);
				u.votes++;
				Votes[q.singer_idx] = Votes.GetValueOrDefault(q.singer_idx) + 1;
				return new StoC_VoteInsert { getVoteChkCnt = u.votes, diamond = u.diamond };
			});
			On<CtoS_PopupNotice>("popup_notice", q => new StoC_PopupNotice { NoticeListData = Js(W.notices) });
			On<CtoS_PopupEvent>("popup_event", q => new StoC_PopupEvent { EventListData = Js(W.events) });
			My<CtoS_DailyRewardList>("daily_reward_list", (q, u) => new StoC_DailyRewardList { weekno = Week(), ItemData = new[] { J(W.daily) },
				UserData = new[] { J(u.daily) }, point = u.point, diamond = u.diamond, medal = u.medal, heart = u.heart, dailyheart = u.dailyHeart, notesymbols = u.notes });
			My<CtoS_DailyRewardBuy>("daily_reward_buy", (q, u) => {
				// A missed day of this week, before today, bought back for 20 diamonds.
				Need(q.weekno == Week() && q.day_no >= 1 && q.day_no <= (Day() + 3) % 7 && (string)F(u.daily, "day" + q.day_no) == "0", 1001);
				Pay(u, Money.DIAMOND, 20);
				Attend(u, q.day_no - 1);
				return new StoC_DailyRewardBuy { UserData = new[] { J(u.daily) }, point = u.point, diamond = u.diamond, medal = u.medal,
					heart = u.heart, dailyheart = u.dailyHeart, notesymbols = u.notes };
			});

			// --- log records: the request line printed is the record ---
			foreach (var cmd in new[] { "game_join", "game_login", "game_logout", "game_play_start", "game_play_end", "iap", "item_point_buy",
				"item_notesymbols_buy", "item_etc_buy", "character_buy", "song_buy", "game_item_buy", "photo_slot_buy", "friend_slot_buy", "heart_send", "post_receive" })
				On<CtoS_Log>("log_" + cmd, q => new StoC_Base());
		}

		R.SHOP_ITEM Item(Category cate, int code) {
			var i = Shop[(int)cate].FirstOrDefault(x => x.item_code == code);
			Need(i != null, 4007);
			return i;
		}
	}
}
