using System;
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
		public int			sender_user_uid; 			//보낸사람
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
}
