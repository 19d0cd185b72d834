using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raldavik {
	//사용자 profile 정보
	public class USER_PROFILE {
		/// <summary>
		/// These records have no constructors or initializers, so strings and nested objects stay
		/// null and numbers stay 0 until filled.
		/// </summary>
		public long			user_uid;
		public string		nickname;
		public string		photo;
		
		public int			birth;
		public int			gender;
		public int			areano;
		public string		blood_type;
		public int			constellation;			
		
		/// <summary>
		/// Coordinates are held as strings and need parsing before any arithmetic, while distance
		/// is already a float.
		/// </summary>
		public string		latitude;
		public string		longitude;
		public float		distance;
		public long			club_id;
		public string		clubname;
		public string		club_photo;
		public long			game_exp;
		public int			cash_exp;
		public int			song_score;
		public int			popularity;
		public int			popularity_weekno;
		public long			top_game_score;
		public int			game_weekno;
		public int			allPopularity; //전체 랭킹
		public long			mygamescore; //전체 플레이 게임랭킹
		public long 		gamescore; // 올타임 게임스코어
		public int			myPopularity; //전체 플레이 인기랭킹
		public int			medal; //획득 클럽메달
		public int			rank; //클럽의 자신 순위
	};
	
	//사용자 상세 profile 정보
	public class USER_PROFILE_DETAIL {
		public long			user_uid; 			
		public string		nickname;
		public string		photo;
		
		public int			birth;
		public int			gender; 
		public int			areano; 			
		public string		blood_type; 		
		public int			constellation;		
		
		public int			popularity;
		public long			exp; 					
		public long			club_id; 			
		public string		clubname; 			
		public long			clubrank;
		public int			clubmedal;
		public int			photo_slot_count;
		public string		photo2;
		public string		photo3;
		public string		photo4;
		public string		introduction;
		public long			refresh_time;
		public int			gamerank;
		public int			popularityrank;
		public int			cash_exp;
		public int 			myclub_rank;
	};
	
	//샵 아이템 정보
	public class SHOP_ITEM {
		public int			item_code;			
		public string		item_id; //아이폰용 ID
		public string		item_name;
		public int			money_type; //원가 환급시 사용될 재화 구분
		public int			item_count; //원가
		/// <summary>
		/// This value is kept apart from item_count and item_price, so the shown figure can differ
		/// from both.
		/// </summary>
		public int			display_item_count; //UI에 보여줄 가격
		public int			item_price; //판매가격
		public string		image;
		public int			icon_type; //보급소에서 인기, 추천, 신상 표시에 쓰임
		public string		description; //아이템 상세정보
	};

	//곡구입(슬롯 구입)
	public	class BUY_SONG {
		public long			song_buyid; 			
		public int			song_idx; 			
	};

	//무료곡 정보
	public class FREE_SONG {
		public int			song_idx; 			
	}
	
	//게임곡 정보
	public class MUSIC_OBJECT {
		public int			Index;
		public string		MusicName;
		public int			PlayTime;
		public int			Type; //0: substory, 1: evergreen, 2: hotsong, 3: kidssong, 4: upper
		public int			Season;
		public int			Round;
		public int			Normal; // 9
		public int			Hard; // 12
		public int			Expert; // 15
		public string		Artist;
		public int			Date;
		public int			Cost;
		public string		Thumbnail;
		public string		Jacket;
		public int			Data;
		public int			Flag; //0: download, 1: ready, 2: locked
		public int			Normal_Max;
		public int			Hard_Max;
		public int			Expert_Max;
		/// <summary>
		/// The fields from here through isSelected hold the player's own state for the song rather
		/// than catalog data.
		/// </summary>
		public long			buyID;
		public bool			isDownloaded;
		public int			myPlayRank; //게임 플레이 순위
		public int			myScore; //곡스코어
		public bool			isSelected;
		public int			Today;
		public long			Clubid;
		
		public int 			Embed;
		
		public string		Funi;
		public string		JYJ;
	};
	
	//아이템 오브젝트
	public class ITEM_OBJECT {
		public int			Index;
		public string		Item;
		public string		Function;
		public int			Cost;
		public int			Value;
		public int			Type;
	};
	
	//정령 오브젝트
	public class SPIRIT_CARD {
		public long			card_idx; 			
		public int			card_id; 			
		public int			grade;
		public int			star; 				
		public int			exp; 				
		public int			skill1; 			
		public int			skill1_point; 		
		public int			skill2; 			
		public int			skill2_point; 		
		public int			skill3; 			
		public int			skill3_point; 		
		public int			main_card; 		
	};
	
	//정령 카드 정보 패킷전과 같은 모양으로 쓰기 위해 보관용으로 씀.
	public class SPIRIT_CARD_PACKET : SPIRIT_CARD {
		/// <summary>
		/// Adds four values to the base card fields, so an instance can be passed anywhere a
		/// SPIRIT_CARD is expected.
		/// </summary>
		public int			HpKeeper; 			
		public int			ComboGuard; 		
		public int			MissPass; 			
		public int			FeverGage; 			
	}
	
	public class SPIRIT_CARD_INFO {
		public int			C_index;
		public string name;
		public int			skill_index;
	};

	/// <summary>
	/// skill_1, skill_2 and skill_6 are int while the rest are float, so those three hold whole
	/// numbers only.
	/// </summary>
	public class SPIRIT_SKILL_INDEX {
		public int			LV;
		public int			skill_1;
		public int			skill_2;
		public float			skill_3;
		public float			skill_4;
		public float			skill_5;
		public int			skill_6;
		public float			skill_7;
		public float			skill_8;
		public float			skill_9;
	};
		
	/// <summary>
	/// Unlike SPIRIT_SKILL_INDEX, every skill value here is a float.
	/// </summary>
	public class SPIRIT_STAR_GRADE {
		public int			star_grade;
		public float			skill_1;
		public float			skill_2;
		public float			skill_3;
		public float			skill_4;
		public float			skill_5;
		public float			skill_6;
		public float			skill_7;
		public float			skill_8;
		public float			skill_9;
	};
	
	/// <summary>
	/// grade is a string here, while SPIRIT_CARD keeps grade as an int.
	/// </summary>
	public class SPIRIT_CARD_RESELLING {
		public int			index;
		public string		grade;
		public int			point;
	};
	
	public class ONE_LINE_TIP {
		public string		tip;
	};
	
	//사용자 정보
	public class FRIEND_OBJECT {
		public long			user_uid; 			
		public string		nickname; 			//닉네임
		public string		photo; 				//사진
		
		public int			birth; 				//생년월일 8자리 (예: 19801010)
		public int			gender; 			//성별 (1: 남자, 2: 여자)
		public int			areano; 			//지역코드
		public string		blood_type; 		//혈액형 (A, B, AB, O, etc)
		public int			constellation;		//별자리 (1: 양자리 ~12: 물고기자리)
		
		public string		latitude;
		public string		longitude;
		public long			club_id; 			//동호회 아이디 (0 동호회에 가입하지 않은 경우)
		public long			game_exp;
		public string		clubname; 			//동호회 이름
		public string		club_photo; 		//동호회 대표이미지
		public int			cash_exp;
	};

	//홍보계 보상 정보
	public class VOUCHER_OBJECT {
		public int			item_code; 			//아이템 코드
		public int			item_count; 		//아이템 개수
	};

	public class PLAYRANK_DATA {
		public int song_idx;
		public int song_score;
		public int song_rank;	
	};

	public class SAVE_ACCOUNTDATA {
		public string sns_id;
		public int sns_type; // 0 : 이메일만, 1: 페이스북, 2: 트위터
	};

	public class SAVE_PLAYDATA {
		public string play_item; // JSON 배열 스트링 포맷
		public int play_speed;
	};

	public class NET_MSG {
		public int error_code;
		public string message;
	}

	public class INGAME_MSG {
		public int msg_id;
		public string message;
	}
	
	public class CLUB_PROFILE {
		public long			club_id; 			//동호회 아이디
		public string		clubname; 			//동호회 이름
		public string		club_photo; 		//동호회 대표이미지		
		public int			club_join_type;		//가입타입
		public int			member_count;		//멤버수
		public int			medal;				//획득메달
		public int			rank;				//클럽의 자신 순위
		public int			type; //자신의 클럽타입
		
	} ;

	/// <summary>
	/// The nested USER_PROFILE references and the new_member array stay null unless assigned, so
	/// check them before reading their fields.
	/// </summary>
	public class CLUB_PROFILE_DETAIL {
		public long			club_id; 			//동호회 아이디
		public string		clubname; 			//동호회 이름
		public string		club_photo; 		//동호회 대표이미지
		public string		introduction;		//클럽소개
		public int			member_count;		//멤버수
		public USER_PROFILE	master_user;		//클럽마스터
		public int			club_join_type;		//가입타입
		public USER_PROFILE[]	new_member;		//새로들어온 멤버
		public string		new_notice;			//새 공지사항
		public string		new_board;			//새글
		public int			medal;				//획득메달
		public long			club_rank;	
		public long			myclub_rank;	
		public USER_PROFILE	game_1st_user;		//게임랭킹1등
		public USER_PROFILE	medal_1st_user;		//메달랭킹1등
		public USER_PROFILE	popularity_1st_user;//인기랭킹1등
		public USER_PROFILE	popularity_2nd_user;//인기랭킹2등		
		
	} ;

	public class POSTBOX_OBJECT {
		public long			post_id;			//postID
		public int			post_kind;			//종류(비밀열쇠,개션 등등)
		public int			post_type;			//보낸쪽(씨, 마스터, 운영자 등등)
		public int			post_cnt;			//갯수
		public long			date_expire_utc;	//만료시간utc
		public long			sender_user_uid;	//보낸사람uid(notice,operation 일때 0)
		public string		sender_nickname;	//보낸사람nick
		public int			sender_gender;		//보낸사람성별
		public string		sender_photo;		//보낸사람사진
	} ;

	public class CHAT_OBJECT {
		public long			user_uid; 			
		public string		nickname; 			//닉네임
		public string		photo; 			//사진
		
		public int			birth; 				//생년월일 8자리 (예: 19801010)
		public int			gender; 			//성별 (1: 남자, 2: 여자)
		
		public long			club_id; 			//동호회 아이디 (0 동호회에 가입하지 않은 경우)
		public string		clubname; 			//동호회 이름
		public int			cash_exp;
		public string		club_photo; 		//동호회 대표이미지
		public long			game_exp;
		public bool			isNew;
		public long			add_utc;			//친구추가날짜
	};

	/// <summary>
	/// Holds one stored message with a sender uid, whereas CHATTING_OBJECT marks the sender by
	/// sender_type.
	/// </summary>
	public class CHAT_CONTENTS_OBJECT {
		public long			chat_id; 			
		public long			sender_user_uid; 			//보낸사람
		public string		chatmessage; 			//메세지
		public long			date_send_utc; 				//시간
	};

	public class CHATTING_OBJECT {
		public int			sender_type; // 0 : 자신, 1 : 상대방, 2 : 감성코멘트
		public long			date_send_utc; 				//시간
		public string		chatmessage; 			//메세지
	};

	public class VOTE_OBJECT {
		public int			singer_idx; 			
		public int			vote_cnt; 		
	};

	public class VOTE_SINGER_INFO {
		public int			singer_idx; 			
		public string		singer_name; 		
		public string		song_title; 		
		public string		singer_picture; 		
	};

	public class POPUP_NOTICE {
		public int			idx; 			
		public string			content; 		
	};

	public class POPUP_EVENT {
		public int			idx; 			
		public string			title; 		
		public string			image; 		
		public string			url; 		
		public string			content; 		
	};

	/// <summary>
	/// All day and c2 to c7 values are strings, so any numeric use needs parsing first.
	/// </summary>
	public class DAILY_REWARD_ITEM {
		public string			day1;
		public string			day2;
		public string			day3;
		public string			day4;
		public string			day5;
		public string			day6;
		public string			day7;
		public string			c2_item1;
		public string			c3_item1;
		public string			c4_item1;
		public string			c5_item1;
		public string			c6_item1;
		public string			c7_item1;
		public string			c2_item2;
		public string			c3_item2;
		public string			c4_item2;
		public string			c5_item2;
		public string			c6_item2;
		public string			c7_item2;	
	} ;

	/// <summary>
	/// Same day1 to day7 layout as DAILY_REWARD_ITEM, but with one c2 to c7 field each instead of
	/// two.
	/// </summary>
	public class DAILY_REWARD_CHECK {
		public string			day1;
		public string			day2;
		public string			day3;
		public string			day4;
		public string			day5;
		public string			day6;
		public string			day7;
		public string			c2;
		public string			c3;
		public string			c4;
		public string			c5;
		public string			c6;
		public string			c7;	
	} ;
	
	//채널 정보
	public class CHANNEL_INFO {
		public string			type; 			//채널타입
		public string			name_en; 		//채널이름(영)
		public string			name_cn; 		//채널이름(한)
		public string			id; 			//아이디
	};

	/// <summary>
	/// The player's game state, filled from the server replies and the data tables. Lists and
	/// dictionaries start empty; the shop caches hold one slot per shop category (0 to 6), each
	/// null until its list arrives.
	/// </summary>
	public static class GAME_DATA {
		//계정 상태
		public static bool			isAuthProcess;		//타이틀에서 로그인 진행
		public static bool			isFirstStep;		//로그인 후 첫 로비
		public static string		version_display = "1.0.0";
		public static long			utc_date;			//서버 시간
		public static int			weekno;

		//재화
		public static int			point;
		public static int			diamond;
		public static int			medal;
		public static int			heart;
		public static int			dailyHeart;
		public static long			dailyheart_utc;
		public static int			notesymbols;
		public static long			notesymbols_utc;
		public static long			song_voucher_utc;
		public static int			first_payment_check;
		public static int			daily_loginreward_check;

		//프로필
		public static string		nickname;
		public static string		photo;
		public static string		photo2;
		public static string		photo3;
		public static string		photo4;
		public static int			photo_slot_count;
		public static int			birth;
		public static int			gender;
		public static int			areano;
		public static string		blood_type;
		public static int			constellation;
		public static float			latitude;
		public static float			longitude;
		public static long			exp;
		public static int			cash_exp;
		public static int			popularity;
		public static long			gamescore;
		public static int			gamerank;
		public static int			popularityrank;
		public static int			gamerank_friend;
		public static int			popularityrank_friend;
		public static int			gamerank_inclub;
		public static int			popularityrank_inclub;
		public static int			medalrank_inclub;
		public static int			medaldonation;		//클럽에 기부한 메달

		//바우처(변경권, 카드권)
		public static int			edit_nickname_voucher;
		public static int			edit_birthday_voucher;
		public static int			edit_introduce_voucher;
		public static int			card_voucher_low;
		public static int			card_voucher_mid;
		public static int			card_voucher_high;
		public static Dictionary<int, int>	dicVoucherList = new Dictionary<int, int>();	//item_code, item_count

		//친구
		public static int			friend_count;
		public static int			friends_slot_count;
		public static List<long>	friend_uid = new List<long>();

		//클럽
		public static long			club_id;
		public static long			joining_club_id;	//가입 대기중인 클럽
		public static string		clubname;
		public static string		club_photo;
		public static string		club_intro;
		public static int			club_member_count;
		public static long			club_master_uid;
		public static int			club_join_type;
		public static string		club_new_notice;
		public static string		club_new_board;
		public static int			club_medal;
		public static long			club_rank;
		public static long			club_myrank;
		public static long			club_rejoin_utc;
		public static List<long>	club_new_member_uid = new List<long>();

		//메시지, 응원
		public static bool			isNewMessage;
		public static long			message_target_uid;
		public static bool			isVotePeriod;
		public static int			vote_count;
		public static string		strDailyNotice = string.Empty;	//공지를 본 날(yyyyMMdd)
		public static string		strDailyEvent = string.Empty;	//이벤트를 본 날(yyyyMMdd)
		public static DAILY_REWARD_ITEM		daily_reward_item;
		public static DAILY_REWARD_CHECK	daily_reward_check;

		//곡, 아이템, 정령
		public static int			musicSortType;
		public static long			main_card_id;
		public static Dictionary<int, MUSIC_OBJECT>			dicMusicList = new Dictionary<int, MUSIC_OBJECT>();
		public static Dictionary<int, ITEM_OBJECT>			dicGameItemList = new Dictionary<int, ITEM_OBJECT>();
		public static Dictionary<int, string>				dicIngameMessage = new Dictionary<int, string>();
		public static Dictionary<int, USER_PROFILE>			dicMusicTop1List = new Dictionary<int, USER_PROFILE>();
		public static Dictionary<long, SPIRIT_CARD>			dicSpiritCardlist = new Dictionary<long, SPIRIT_CARD>();
		public static Dictionary<long, USER_PROFILE_DETAIL>	dicUserDetailList = new Dictionary<long, USER_PROFILE_DETAIL>();
		public static Dictionary<long, CLUB_PROFILE_DETAIL>	dicClubDetailList = new Dictionary<long, CLUB_PROFILE_DETAIL>();
		public static Dictionary<int, VOTE_SINGER_INFO>		dicVoteSingerList = new Dictionary<int, VOTE_SINGER_INFO>();
		public static Dictionary<int, SHOP_ITEM>[]			dicShopItemList = new Dictionary<int, SHOP_ITEM>[7];
		public static List<SHOP_ITEM>[]						listShopItemList = new List<SHOP_ITEM>[7];
		public static List<int>					listFreeSong = new List<int>();
		public static List<int>					listDownSongIdx = new List<int>();
		public static List<BUY_SONG>			listBuySong = new List<BUY_SONG>();
		public static List<long>				listMyCardIndex = new List<long>();
		public static List<SPIRIT_CARD_INFO>	listSpiritCardInfo = new List<SPIRIT_CARD_INFO>();
		public static List<SPIRIT_SKILL_INDEX>	listSpiritSkillIndex = new List<SPIRIT_SKILL_INDEX>();
		public static List<SPIRIT_STAR_GRADE>	listStarGrade = new List<SPIRIT_STAR_GRADE>();
		public static List<SPIRIT_CARD_RESELLING>	listCardReselling = new List<SPIRIT_CARD_RESELLING>();
		public static List<ONE_LINE_TIP>		listOneLineTip = new List<ONE_LINE_TIP>();

		//캐시 순서(오래된 것부터 지움)
		public static List<long>				listUserDetailRef = new List<long>();
		public static List<long>				listClubDetailRef = new List<long>();
		public static List<int>					listMusicTop1Ref = new List<int>();

		//목록
		public static List<USER_PROFILE>		listRecommendedUsers = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listMusicTopRanker = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listClubMemberList = new List<USER_PROFILE>();
		public static List<CLUB_PROFILE>		listClubList = new List<CLUB_PROFILE>();
		public static List<CLUB_PROFILE>		listGmClubList = new List<CLUB_PROFILE>();
		public static List<FRIEND_OBJECT>		listFriendList = new List<FRIEND_OBJECT>();
		public static List<POSTBOX_OBJECT>		listPostboxList = new List<POSTBOX_OBJECT>();
		public static List<CHAT_OBJECT>			listChatList = new List<CHAT_OBJECT>();
		public static List<long>				listNewChatUserList = new List<long>();
		public static List<CHATTING_OBJECT>		listChattingList = new List<CHATTING_OBJECT>();
		public static List<VOTE_OBJECT>			listVoteList = new List<VOTE_OBJECT>();
		public static List<POPUP_NOTICE>		listPopupNotice = new List<POPUP_NOTICE>();
		public static List<POPUP_EVENT>			listPopupEvent = new List<POPUP_EVENT>();

		//랭킹
		public static List<USER_PROFILE>		listFriendRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listFriendNearbyEqualGender = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listFriendNearbyOtherGender = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listInClubGameRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listInClubPopularityRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listInClubMedalRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listAllGameScoreRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listAllPopularityRanking = new List<USER_PROFILE>();
		public static List<USER_PROFILE>		listCashRanking = new List<USER_PROFILE>();
		public static List<CLUB_PROFILE>		listClubRanking = new List<CLUB_PROFILE>();
		public static List<CLUB_PROFILE>		listGmClubRanking = new List<CLUB_PROFILE>();

		//친구 게임 랭킹: 주간 최고 점수 순
		public static void SortListFriendGameRanking() {
			listFriendRanking.Sort((a, b) => b.top_game_score.CompareTo(a.top_game_score));
		}

		//친구 인기 랭킹: 인기도 순
		public static void SortListFriendPopularityRanking() {
			listFriendRanking.Sort((a, b) => b.popularity.CompareTo(a.popularity));
		}
	}

	/// <summary>
	/// The account the client signs in with. A guest (guest_type 1) is known by guest_sns_id; an
	/// SNS or channel account (guest_type 2) by sns_id.
	/// </summary>
	public static class ACCOUNT_DATA {
		public static long			user_uid;
		public static string		session_id;
		public static string		json_key;
		public static int			dbno;
		public static int			block_type;
		public static DateTime		block_date;
		public static string		sns_id;
		public static int			sns_type;		//2: 안드로이드, 30: 아이폰, 그 외 채널 번호
		public static string		guest_sns_id;
		public static int			guest_type;		//1: 게스트, 2: SNS 계정
		public static string		channel_name;

		//채널 SDK 로그인 정보
		public static string		ProductCode;
		public static string		ChannelId;
		public static string		ChannelUserId;
		public static string		Token;
		public static string		Channel_Param;

		public static string GetSnsId() {
			return (guest_type == 1) ? guest_sns_id : sns_id;
		}

		public static void SetSnsId(string id, int type) {
			guest_type = type;
			if (type == 1)
				guest_sns_id = id;
			else
				sns_id = id;
		}

		public static void SetSnsType(int type) {
			sns_type = type;
		}
	}

	//연주 정보
	public static class PLAY_DATA {
		public static int			song_idx;
		public static int			song_difficulty;	//1: normal, 2: hard, 3: expert
		public static int			music_speed;
		public static List<string>	use_item_info = new List<string>();	//사용 아이템 Index
		public static int			use_item_cost;
		public static string		enter_key;
		public static int			HpKeeper;
		public static int			ComboGuardGage;
		public static int			ComboGuardCount;
		public static int			FeverGage;

		//결과
		public static int			score;
		public static int			perfect;
		public static int			perfect2;
		public static int			good;
		public static int			bad;
		public static int			miss;
		public static int			maxcombo;
		public static int			clear_flag;			//1: 클리어
		public static int			clear_rank;
		public static int			get_point;
		public static int			get_exp;
		public static int			get_medal;
		public static int			get_heart;
		public static int			get_score;
	}

	//옵션 (UtilManager.SavePlayData 로 저장)
	public static class OPTION_DATA {
		public static float			Volume_BGM = 1f;
		public static float			Volume_FX = 1f;
		public static int			GraphicQuality = 3;	//1: low, 2: mid, 3: high
		public static int			SyncValue;			//ms, -100 ~ 300
		public static bool			TouchEffect = true;
		public static bool			MissEffect = true;
		public static bool			SpiritDisplay = true;
		public static bool			PushOn = true;
		public static bool			NetImageDown = true;	//모바일 데이터망에서 이미지 받기
		public static bool			TutorialCompleted;
	}

	//다이아 결제 정보
	public static class IAP_DATA {
		public static long			order_id;
		public static int			order_itemcode;
		public static string		callback_url;
		public static bool			is_cancel;
		public static string		access_token;
		public static int			expires_in;
		public static string		refresh_token;
		public static long			channel_id;
		public static string		channel_name;
		public static string		channel_avatar;
	}

	//화면 사이의 상태
	public static class FLAG {
		public static bool			NoticeFromOption;
		public static bool			EventFromOption;
		public static bool			DailyRewardReceived;
		public static bool			NowDownloadMusic;
		public static bool			NowIntroAnimation;
		public static bool			tutorial_mode;
		public static long			AddFriendUid;
		public static int			SpiritSceneBeforePage;
		public static int			club_home_flag;
		public static long			club_home_id;
		public static bool			club_now_view_official;
		public static int			rank_home_flag;
	}

	/// <summary>
	/// Build settings. guest_login 1 is the guest and Weibo login; CINativeScript takes the value
	/// the native side reports. No asset bundles are patched and analytics stay off.
	/// </summary>
	public static class SYSTEM_CONFIG {
		public static int			guest_login = 1;	//1: guest, 2: OneSDK, 3: kugou
		public static bool			patch_enable = false;
		public static bool			tdga_enable = false;
	}

	//SDK 앱 정보
	public static class SDK_APP_INFO {
		public static string		tdga_appid = string.Empty;
		public static string		umeng_appkey = string.Empty;
		public static string		wechat_appid = string.Empty;
	}

	/// <summary>
	/// Server addresses, read from Resources/settings.json: each field takes the value of the key
	/// with its name. patch, admin, the photo folders and daily_item take "/name" after them;
	/// music ends with '/'.
	/// </summary>
	public static class SERVER_URL {
		public static string		api;
		public static string		patch;
		public static string		music;
		public static string		admin;
		public static string		photo_up;
		public static string		photo_delete;
		public static string		profile_photo;
		public static string		club_photo;
		public static string		daily_item;
		public static string		order;
		public static string		order_uc;
		public static string		order_kugou;

		static SERVER_URL() {
			TextAsset settings = Resources.Load("settings") as TextAsset;
			Dictionary<string, string> dic = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string>>(settings.text);
			foreach (System.Reflection.FieldInfo field in typeof(SERVER_URL).GetFields())
				field.SetValue(null, dic[field.Name]);
		}
	}

	//우편 아이템 종류 (Texts/postitems 의 줄 번호)
	public static class POST_TYPE {
		public const int			POINT_100000 = 1;
		public const int			POINT_500000 = 2;
		public const int			DIAMOND_10 = 3;
		public const int			DIAMOND_100 = 4;
		public const int			DIAMOND_500 = 5;
		public const int			VOUCHER_NICKNAME_5 = 6;
		public const int			VOUCHER_NICKNAME_10 = 7;
		public const int			VOUCHER_NICKNAME_50 = 8;
		public const int			VOUCHER_BIRTHDAY_5 = 9;
		public const int			VOUCHER_BIRTHDAY_50 = 10;
		public const int			NOTESYMBOLS_5 = 11;
		public const int			SONG_VOUCHER_1 = 12;
	}

	//CHATTING_OBJECT.sender_type
	public static class CHATTING_TYPE {
		public const int			USER = 1;	//상대방
	}
}
