/*
 * Holds the Korean interface text as constants and static arrays on one static class, with no
 * methods or logic. Single messages are const, so their values are copied into calling code when
 * that code is compiled. The arrays and the remaining strings are static fields, set once when the
 * class is first used. The class has the same member names and array lengths as locale_ptbr, so a
 * given index refers to the same slot in both.
 */
using UnityEngine;

public static class locale_ko
{
	/// <summary>
	/// The \n escapes split this message into three display lines. FACEBOOK_MESSAGE index 1 holds
	/// the same text as a separate copy, so editing one does not change the other.
	/// </summary>
	public const string NETWORK_ERROR_MESSAGE = "네트워크 연결을 현재 사용할 수 없습니다.\n나중에 다시 시도하십시오.\n오프라인 플레이로 계속됩니다.";
	public const string DOUBLE_ACCOUNT_LOGIN = "다른 장치에 연결되었습니다.\n이 장치에서 로그아웃합니다.";
	public const string FACEBOOK_APPREQUEST_TITLE = "수퍼 키드 캐논 초대!";
	public const string FACEBOOK_APPREQUEST_MESSAGE = "함께 '수퍼 키드 캐논'을 즐겨봅시다!";

	// Global Game Text
	public const string BUTTON_TEXT_OK   	= "확인";
	public const string BUTTON_TEXT_NEXT		= "다음";
	public const string BUTTON_TEXT_BACK		= "뒤로";
	public const string BUTTON_TEXT_PLAY 	= "플레이";
	public const string TAP_TO_START 		= "탭하여 시작";
	public const string DIALOGUE_TITLE_DAILY_GIFT	= "일일 선물!";
	public const string DIALOGUE_TITLE_BUY_LIVES	= "추가 생명";
	public const string DIALOGUE_TITLE_REFILL_LIVES	= "생명을 리필하세요!";
	public const string DIALOGUE_TITLE_PURCHASE = "상점";
	public const string DIALOGUE_TITLE_PAUSE 		= "일시 중지";
	public const string DIALOGUE_TITLE_LEVEL = "레벨";
	public const string DIALOGUE_TITLE_SETTINGS = "설정";
	public const string BUY_MORE_LIVES	= "키드 캐논의 생명이 소진되었습니다! 생명을 더 구매하여 계속해서 저스틴을 구출하거나 처음부터 다시 시작하십시오!";
	public const string ARE_YOU_SURE_FACEBOOK = "로그아웃";
	/// <summary>
	/// FREE_USES and FREE_USE hold identical text here, while locale_ptbr keeps a plural form and a
	/// singular form.
	/// </summary>
	public const string FREE_USES = "무료 사용";
	public const string FREE_USE = "무료 사용";
	public const string FREE_LIVES = "초대하고 무료 생명을 받으세요!";
	public const string FREE = "무료";
	public const string SCORE_LOCALIZED = "점수";
	public const string INVITE_BUTTON_ASK_TEXT	= "초대";
	public const string REFILL_LIVES_TEXT = "생명 리필";
	public const string INVITE_HAS_REPLENISHED_HEARTS	= "심장이 모두 재충전되었습니다";
	
	/// <summary>
	/// Ends with "+" and no space, so appending a number gives, for example, "보너스 점수 +500".
	/// </summary>
	public const string BONUS_SCORE_STRING = "보너스 점수 +";
	public const string FIRST_PLACE = "1등";
	public const string VS = "VS";
	public const string LEVEL_COMPLETE = "레벨 완료";
	public const string WORLD_COMPLETE = "월드 완료";
	public const string BEAT_OLD_SCORE = "이전 점수를 경신하세요";
	public const string JUST_PLAYED = "방금 플레이함";
	public const string CURRENTLY_PLAYED = "현재 플레이 중";
	/// <summary>
	/// Starts with a space so that text placed right after a count reads, for example, "3 보유 중".
	/// </summary>
	public const string POWERUPS_OWNED = " 보유 중";
	public const string SKIN_UNEQUIP = "해제";
	public const string SKIN_EQUIP = "장착";
	// Deals
	public const string NO_DEALS = "여기서 특별 할인 행사를 확인하세요!";
	public const string SALE = "할인!";
	public const string DIALOGUE_TITLE_FREE_GIFT		= "무료 선물!";
	public const string BUY 				= "구매";
	public const string PURCHASE_ERROR = "상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.";
	
	// Facebook Challenge
	public const string PRAISE_HIGH 	= "훌륭합니다!";
	public const string PRAISE_MEDIUM	= "대단해요!";
	public const string PRAISE_LOW		= "좋아요!";
	
	public const string FB_CHALLENGE_WIN 	= "이김";
	public const string FB_CHALLENGE_LOSE 	= "다시 해보세요";
	public const string FB_CHALLENGE_SCORE 	= "점수";
	
	public const string EXIT = "종료";
	public const string OR = "또는";

	public const string BEAT_ME = "BEAT ME";
	
	public const string RESTORE_TRANSACTIONS = "구매 내역 복원하기";
	public const string SEEDS_PURCHASE_TEXT = "본 구매에서 나온 이익의 일부는 Seeds 소액대출은행을 돕습니다";
	public const string SEEDS_SPLASH_TEXT = "본 게임의 응용프로그램 내 구매에서 나온 이익의 일부는 Seeds 소액대출은행을 돕는 데 사용됩니다";
	
	public const string ENERGY_TUTORIAL_TITLE = "피곤해짐";
	public const string ENERGY_TUTORIAL_BODY = "심장을 모두 잃게 되면, 키드 캐논의 에너지 미터가 내려가게 되고, 결국 너무 피곤해서 계속할 수 없게 됩니다.";
	/// <summary>
	/// The 20 minutes is fixed wording, not computed from any value in this class.
	/// </summary>
	public const string ENERGY_TUTORIAL_BODY_2 = "한번 더 시도할 정도의 에너지를 재충전하려면 20분이 걸립니다.";
	
	public const string ENERGY_TITLE = "정말 피곤해요...";
	public const string ENERGY_BODY = "키드 캐논은 피로를 느껴, 한동안 쉬어 주어야 합니다. 조기 회복을 하시겠어요?";
	
	/// <summary>
	/// Five descriptions, and the durations (4, 10 and 15 seconds) are literal text.
	/// POWERUP_SHORT_DESCRIPTIONS also has five entries, while POWERUP_NAMES has four.
	/// </summary>
	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[] { "어려운 샷을 건너뛰세요! 안전하게 캐논에서 캐논으로 4초 동안 발사하세요!", "추가 생명을 얻으세요! 계속 플레이하세요!", "점수를 최대로 올리세요! 10초 동안 주변의 코인과 수집품을 모두 흡수하세요!", "점수를 최대로 올리세요! 스크린에 있는 모든 적과 블록을 산산이 부숴버리세요!", "모든 적에게 15초 동안 디스코 열풍을 불어넣어 주세요!" };
	public static readonly string[] POWERUP_NAMES = new string[] { "명중", "추가 생명", "자석화", "폭탄벌" };
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[] { "캐논에서 캐논으로 바로 건너뛰세요.", "더 오래 플레이하고 더 많은 생명을 구매하세요.", "코인과 수집품을 흡수하세요.", "앞에 보이는 모든 적을 처치하세요.", "모든 적이 춤을 추기 시작합니다!" };
	
	public static readonly string ALL_SKINS = "모든 복장";
	/// <summary>
	/// A static readonly array stops the field from being pointed at a new array after type
	/// initialization, but its elements can still be overwritten. PACK_NAMES and PACK_DESCRIPTIONS
	/// each have five entries, paired by index.
	/// </summary>
	public static readonly string[] PACK_NAMES = new string[]{"시작 팩", "초보자 팩", "고급 팩", "익스트림 팩", "파워업 팩"};
	public static readonly string[] PACK_DESCRIPTIONS = new string[]{"토끼 외 다양", "세인트 패티 외 다양", "좀비 외 다양", "정말 많아요!", "수많은 파워업"};
	
	/// <summary>
	/// A plain static field, not readonly, so any code can replace the whole array. Despite the
	/// _ENGLISH suffix, it holds Korean text.
	/// </summary>
	public static string[] WORLD_NAMES_ENGLISH = new string[] {"월드 1", "월드 2", "월드 3", "월드 4", "월드 5"};
	
	public static string IAP_CANCELED_ENGLISH = "구매가 취소되었습니다! 대금이 청구되지 않았습니다.";
	/// <summary>
	/// 21 messages, grouped by the inline comments: 2 client entries, 9 entries for the listed
	/// store states, 9 product entries, and 1 duplicate-purchase entry at index 20. Indexes 1 and 6
	/// hold the purchases-disabled message. Every other entry before index 20 repeats the text of
	/// PURCHASE_ERROR.
	/// </summary>
	public static string[] IAP_ERRORS_ENGLISH = new string[]{// client
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.", 
																"앱에서 바로 구매가 금지되어 있습니다. 사용하도록 설정 후 다시 시도해 주세요.",
															// unknown, intializing, illegal product, connecting, connbroken, subscribefail, subbroken, fetchpurch, restorepurchase
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"앱에서 바로 구매가 금지되어 있습니다. 사용하도록 설정 후 다시 시도해 주세요.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
															// product
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
																"상점에 연결할 수 없었습니다. 잠시 후 다시 시도하십시오.",
															// dup
																"이미 보유 중입니다! 대금이 청구되지 않습니다."};
																
	/// <summary>
	/// Four titles in each array. Index 0 of both arrays holds the same bug-report label.
	/// </summary>
	public static readonly string[] SETTINGS_TITLES = new string[]{"버그 신고", "블로그 탐색", "개인 정보 설정", "제작진"};
	public static readonly string[] PAUSE_TITLES = new string[]{"버그 신고", "음향", "맵으로 돌아가기", "계속하기"};
	
	/// <summary>
	/// Each element is one credits block: a heading line, then entries separated by \n, and some
	/// blocks end with a trailing \n. There are 16 blocks, the same count as in locale_ptbr.
	/// </summary>
	public static string[] CREDITS = new string[] {"\"수퍼 키드 캐논\"\nMelnetro Interactive 제작\n", "책임 프로듀서\nNadim \"Nemo\" Lindqvist\nRafael Harrow\nTomas Harrow", "프로듀서\nCarla Whitby", "수석 엔지니어\nOwen Radley", "엔지니어\nHenry \"HB\" Castell\nPaul Linden\nDean Marsh\nWei Lun Tang\nPeter Holloway\nRon K. Galloway", "지원 엔지니어\nBayu Santoso\nDiego Ferran\nArman Sultanov\nDev Q\nSamir Dufour\n", "수석 아티스트\nLuis Brandt", "배경 아티스트\nRay Colton\nNeil Barrow", "수석 디자이너\nAndres Vela", "레벨 디자이너\nElias Brandt", "마케팅\nMartin Hale", "사무 책임\nRosa Ibarra", "음향 디자인\nToneForge Audio", "제작 툴: Unity 3D", "도움을 주신 분들\nInes Carvalho\nStefan Vogel\nBianca Moreira\nJulian Navarro", "Faris N. Lindqvist님을\n기리며..."};
	
	/// <summary>
	/// Three outcomes of restoring purchases: everything restored, nothing to restore, and failure.
	/// These are plain static fields, so they can be reassigned at run time.
	/// </summary>
	public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "구매한 모든 스킨이 복원되었습니다!";
    public static string RESTORE_TRANSACTIONS_NONE = "구매 내역에 복원할 스킨이 없습니다.";
    public static string RESTORE_TRANSACTIONS_FAILED = "거래를 복원할 수 없습니다.";
	
	public static string FACEBOOK_TITLE = "페이스북";
	/// <summary>
	/// Nine messages. Index 1 copies NETWORK_ERROR_MESSAGE, and indexes 5 to 7 are yes/no questions
	/// about logging back in, logging out and logging in.
	/// </summary>
	public static string[] FACEBOOK_MESSAGE = new string[]{"페이스북에 연결 중", 
														   "네트워크 연결을 현재 사용할 수 없습니다.\n나중에 다시 시도하십시오.\n오프라인 플레이로 계속됩니다.",
														   "초대할 수 있는 친구가 없습니다. 같은 친구를 여러 번 초대할 수 없습니다.",
														   "페이스북이 초기화되지 않았습니다.",
														   "친구를 '수퍼 키드 캐논'에 초대하고 생명을 충전 받으세요!",
														   "페이스북에서 로그아웃되었습니다. 다시 로그인하시겠습니까?",
														   "페이스북에서 로그아웃하시겠습니까?",
														   "페이스북에 로그인하시겠습니까?",
														   "친구를 '수퍼 키드 캐논'에 초대하고 무료 파워업을 받으세요!"};
	
	/// <summary>
	/// Seven entries that repeat FIRST_PLACE through CURRENTLY_PLAYED in the same order, but as
	/// separate copies. Index 2 reads "완료한 레벨" while LEVEL_COMPLETE reads "레벨 완료".
	/// </summary>
	public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]{"1등", "VS", "완료한 레벨", "월드 완료", "이전 점수를 경신하세요", "방금 플레이함", "현재 플레이 중"};
	public static readonly string BONUS_SHOP = "보너스 상점";
	/// <summary>
	/// Ten skin names, each matching the entry at the same index in SKIN_DESCRIPTIONS.
	/// </summary>
	public static readonly string[] SKIN_NAMES = new string[] {"일반", "좀비", "토끼", "황금", "세인트 패티", "저스틴", "해적", "우주비행사", "카우보이", "슈퍼 미남 캐논"};
	public static readonly string[] SKIN_DESCRIPTIONS = new string[] {"이것은 키드 캐논의 일반적인 모습입니다.", "최대 브레인을 위한 완전 변형", "최대 푹신함을 위한 푹신한 토끼 귀", "최대 광택을 위한 황금 판다", "최대 행운을 위한 행운의 녹색 모자", "게임의 여주인공", "최고 보상품을 위한 안대와 의족", "최대 높이를 위한 우주복", "최대 질주를 위한 박차와 10갤론 모자!", "시크한 느낌이군요!"};
	
	/// <summary>
	/// The \n puts the instruction to collect stars on a second line under the title.
	/// </summary>
	public static string GATE_TITLE = "스타 게이트!\n계속하려면 별을 모으세요.";
	public static string GATE_CHOICE = "무료로 계속하려면 별을 얻으세요!";
}
