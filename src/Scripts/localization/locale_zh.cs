/*
 * Holds the Chinese interface text under the same member names as locale_ru, as a mix of
 * compile-time constants, static readonly arrays and reassignable static fields, with no logic.
 * Arrays follow locale_ru's order entry for entry, including the nineteen-entry store error list,
 * the sixteen credit entries, the nine social-service prompts and the ten skins. Some strings
 * here, such as the message-board and challenge labels, are English text. MESSAGE_BOARD_STRINGS is
 * only partly built from the constants in this class.
 */
using UnityEngine;

/// <summary>
/// Static, so it is never instantiated, and every member is read through the type name, as with
/// locale_ru.
/// </summary>
public static class locale_zh  
{
	
	// error messages used in the game
	public const string NETWORK_ERROR_MESSAGE									= "网络目前无法连接。\n请稍后再试。\n继续离线游戏。";
	/// <summary>
	/// Uses the same \n line splitting as the network error above; that network text is also
	/// repeated as the second FACEBOOK_MESSAGE entry.
	/// </summary>
	public const string DOUBLE_ACCOUNT_LOGIN									= "已用其他设备连接。\n正在退出本地设备。";

	public const string FACEBOOK_APPREQUEST_TITLE         						= "SKC的邀请！";
	public const string FACEBOOK_APPREQUEST_MESSAGE       						= "快来和我一起玩“超级加农炮小子”！";
	
	//Buttons
	public const string BUTTON_TEXT_OK											= "确定";
	public const string BUTTON_TEXT_NEXT										= "下一步";
	public const string BUTTON_TEXT_BACK										= "返回";
	public const string BUTTON_TEXT_PLAY										= "玩游戏";
	
	//Menus Text	
	public const string TAP_TO_START												= "触击以开始";

	//Dialogue Titles
	public const string DIALOGUE_TITLE_DAILY_GIFT								= "每日礼物！";
	public const string DIALOGUE_TITLE_BUY_LIVES								= "额外生命";
	public const string DIALOGUE_TITLE_REFILL_LIVES								= "补满生命！";
	public const string DIALOGUE_TITLE_PURCHASE									= "商店";
	public const string DIALOGUE_TITLE_PAUSE									= "暂停";
	public const string DIALOGUE_TITLE_LEVEL									= "关卡";
	public const string DIALOGUE_TITLE_SETTINGS									= "设置";

	//Buy Power-Ups
	public const string BUY_MORE_LIVES											= "加农炮小子没有生命了！购买生命可继续游戏并救回Justine， 或重新开始游戏！";
	public const string ARE_YOU_SURE_FACEBOOK									= "注销";

	public const string FREE_USES												= "免费道具数";
	public const string FREE_USE												= "免费道具";
	public const string FREE_LIVES												= "邀请以获得免费生命！";
	public const string FREE													= "免费";
	public const string SCORE_LOCALIZED											= "分数";

	//Facebook
	public const string INVITE_BUTTON_ASK_TEXT									= "邀请";
	public const string REFILL_LIVES_TEXT										= "补满生命";
	public const string INVITE_HAS_REPLENISHED_HEARTS							= "您的所有元气均已得到补充";
	public const string BONUS_SCORE_STRING										= "奖励分数+";
	/// <summary>
	/// This and the next six constants share their names with locale_ru, but MESSAGE_BOARD_STRINGS
	/// below draws only the first two of them from here.
	/// </summary>
	public const string FIRST_PLACE												= "第一名";
	public const string VS														= "对";
	/// <summary>
	/// This value and the three after it are English text in this table.
	/// </summary>
	public const string LEVEL_COMPLETE											= "Level Complete";
	public const string WORLD_COMPLETE											= "World Complete";
	public const string BEAT_OLD_SCORE											= "Beat Old Score";
	public const string JUST_PLAYED												= "Just Played";
	public const string CURRENTLY_PLAYED										= "当前正在玩";
	/// <summary>
	/// The leading space is part of the value, so the text joins directly after a number or other
	/// text.
	/// </summary>
	public const string POWERUPS_OWNED											= " 自置";

	public const string SKIN_UNEQUIP											= "卸下装备";
	public const string SKIN_EQUIP												= "装备";

	public const string NO_DEALS												= "留意此处显示的特价促销！";
	public const string SALE													= "销售！";
	public const string DIALOGUE_TITLE_FREE_GIFT								= "免费礼物！";
	public const string BUY														= "购买";
	
	//Descriptions
	public const string PURCHASE_ERROR											= "联系商店错误，请稍后再试。";
	/// <summary>
	/// The praise, challenge, EXIT, OR and BEAT_ME texts are const here, fixed at compile time.
	/// locale_ru declares the same names as assignable static fields.
	/// </summary>
	public const string PRAISE_HIGH												= "太棒了！";
	public const string PRAISE_MEDIUM											= "超级棒！";
	public const string PRAISE_LOW												= "很好";

	public const string FB_CHALLENGE_WIN										= "BEATEN";
	public const string FB_CHALLENGE_LOSE										= "再试一次";
	public const string FB_CHALLENGE_SCORE										= "分数";

	public const string EXIT													= "Exit";
	public const string OR														= "Or";
	public const string BEAT_ME													= "BEAT ME";

	public const string RESTORE_TRANSACTIONS									= "重置购买物品";

	public const string SEEDS_PURCHASE_TEXT										= "由以下购买产生的部分利润将支持 Seeds 微贷款";
	public const string SEEDS_SPLASH_TEXT										= "源自游戏中应用内购物的部分利润将用于支持 Seeds 微贷款";
	
	public const string ENERGY_TUTORIAL_TITLE									= "渐趋疲劳";
	public const string ENERGY_TUTORIAL_BODY									= "当你耗尽所有爱心时，Kid Cannon 的体能表将下降，直至他精疲力竭。";
	/// <summary>
	/// The 20-minute figure is plain text, with nothing in this class linking it to a timer value.
	/// </summary>
	public const string ENERGY_TUTORIAL_BODY_2									= "需要 20 分钟才能恢复足以再试一次的体能。";

	public const string ENERGY_TITLE											= "真累啊...";
	public const string ENERGY_BODY												= "Kid Cannon 感到越来越疲劳，需要休息一会儿。要提前恢复他的体能吗？";

	// PowerUp Descriptions
	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[]
	{
		"躲过高难度的瞄准射击！4秒钟内可安全地在大炮之间穿梭！",
		"获得额外生命！继续游戏！",
		"获得尽可能高的分数！在10秒内吸来附近的金币和收集物！",
		"获得尽可能高的分数！把屏幕内所有敌人和可破坏的障碍物炸碎！",
		"令所有敌人跳15秒的迪斯科"
	};

	// PowerUp Names
	public static readonly string[] POWERUP_NAMES = new string[]
	{
		"靶心",
		"额外生命",
		"磁化",
		"爆破"
	};
	
	// PowerUp Short Descriptions
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[]
	{
		"直接在大炮之间穿梭。",
		"想玩得更久就购买更多生命。",
		"吸引金币和收集物。",
		"消灭所有能够看到的敌人。",
		"所有的敌人都开始跳舞！"
	};
	
	//Lightning Sale
	public static readonly string ALL_SKINS = "所有服装";
	
	//In App Purchase Names
	public static readonly string[] PACK_NAMES = new string[]
	{
		"入门礼包","新手礼包","高级礼包","终极礼包","力量提升礼包"
	};
	
	//In App Purchase Description
	public static readonly string[] PACK_DESCRIPTIONS = new string[]
	{
		"兔子+其他","圣帕蒂+其他","僵尸+其他","如此多的物品！","大量的力量提升道具！"
	};
	
	//Titles
	public static string[] WORLD_NAMES_ENGLISH	= new string[]
	{
		"世界1","世界2","世界3","世界4","世界5"
	};

	public static string IAP_CANCELED_ENGLISH	= "购买已取消！未扣费。";
	/// <summary>
	/// Same nineteen-entry layout as locale_ru: positions 1 and 6 are the disabled-purchases
	/// message, position 18 is the already-owned message, and all others are the connection error.
	/// </summary>
	public static string[] IAP_ERRORS_ENGLISH	= new string[]
	{
		"联系商店错误，请稍后再试。",
		"应用程序内购买功能已被禁用，请启用，然后重试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"应用程序内购买功能已被禁用，请启用，然后重试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"联系商店错误，请稍后再试。",
		"您已拥有该物品！未扣费。"
	};
	
	/// <summary>
	/// Four settings labels, position for position with locale_ru's SETTINGS_TITLES.
	/// </summary>
	public static readonly string[] SETTINGS_TITLES = new string[]
	{
		"报告错误","检查漏洞","隐私设置","制作人员"
	};
	
	public static readonly string[] PAUSE_TITLES = new string[]
	{
		"报告错误","声音设置","返回地图","继续游戏"
	};

	/// <summary>
	/// Sixteen entries, each a heading and then \n-separated lines, in locale_ru's order.
	/// </summary>
	public static string[] CREDITS	= new string[]
	{
		"超级加农炮小子\n由Skyjoy Interactive开发\n",
		 "执行制作\nSamir \"Sami\" Halden\nLucas Ferrand\nMateo Ferrand",
		 "制作人\nClara Winslow",
		 "工程师主管\nNathan Brooke",
		 "工程师\nOliver \"OB\" Barros\nDaniel Corte\nPeter Hollis\nMing Zhou\nHenry Ashford\nPaul R. Lemaire",
		 "助理工程师\nRian Santoso\nHugo Serra\nArman Tulegenov\nDev K\nSamuel Marchand\n",
		 "美术主管\nLeo Castell",
		 "场景美术\nRay Dalton\nAdam Fletcher",
		 "设计主管\nDiego Lanza",
		 "关卡设计\nNoel Castell",
		 "市场推广\nVictor Hale",
		 "行政经理\nSofia Navarro",
		 "音效设计\nDalveRo",
		 "基于Unity 3D引擎",
		 "特别鸣谢\nIrene Valdez\nMartin Vogel\nAna Morais\nTomas Herrera",
		 "以此纪念亲爱的\nYusuf M. Halden"
	};
	
	public static string RESTORE_TRANSACTIONS_SUCCESSFUL							= "购买的皮肤已全部恢复！";
	public static string RESTORE_TRANSACTIONS_NONE									= "没有需要恢复的已购买皮肤。";
	public static string RESTORE_TRANSACTIONS_FAILED								= "未能恢复交易。";
	
	//Facebook
	public static string FACEBOOK_TITLE												= "Facebook";
	/// <summary>
	/// Nine prompts, position for position with locale_ru's FACEBOOK_MESSAGE.
	/// </summary>
	public static string[] FACEBOOK_MESSAGE											=
	{
		"连接Facebook",
		"网络目前无法连接。\n请稍后再试。\n继续离线游戏。",
		"没有可以邀请的好友。不可重复邀请同一位好友。",
		"Facebook未能初始化。",
		"邀请好友来玩 \"超级加农炮小子\"，重蓄生命！",
		"已注销Facebook，是否重新登录？",
		"注销Facebook？",
		"登录Facebook？",
		"邀请好友来玩 \"超级加农炮小子\"，免费获得强化物品！"
	};
	
	/// <summary>
	/// Only FIRST_PLACE and VS come from the constants above, and the other five are literals, so
	/// editing LEVEL_COMPLETE and the rest does not reach this array. The third entry already reads
	/// differently from LEVEL_COMPLETE.
	/// </summary>
	public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]{
		FIRST_PLACE,
		VS,
		"Completed Level",
		"World Complete",
		"Beat Old Score",
		"Just Played",
		"当前正在玩"
	};
	
	public static readonly string BONUS_SHOP										= "奖励商店";
	
	/// <summary>
	/// Ten names, paired by index with SKIN_DESCRIPTIONS and in locale_ru's order.
	/// </summary>
	public static readonly string[] SKIN_NAMES = new string[]
	{
		"正常",
		"僵尸",
		"兔子",
		"黄金",
		"圣帕蒂",
		"贾斯汀",
		"海盗",
		"宇航员",
		"牛仔",
		"超级酋长大炮"
	};
	
	public static readonly string[] SKIN_DESCRIPTIONS = new string[]
	{
		"这是“加农炮小子”的正常外观。",
		"彻底大变身，给您最大智力值。",
		"毛茸茸的兔耳朵，给您最大蓬松度。",
		"纯金熊猫铠甲，给您最大光亮度。",
		"幸运的绿色礼帽，给您最大幸运值。",
		"游戏海洛因",
		"获取最丰厚的战利品，眼罩和假腿",
		"实现最高飞行高度的太空服",
		"实现最强驾驭的刺鞭和十加仑帽！",
		"看起来很潮！"
	};

	/// <summary>
	/// The \n splits the title from the instruction, as in locale_ru.
	/// </summary>
	public static string GATE_TITLE													= "星门！\n收集星星继续前行吧。";
	public static string GATE_CHOICE												= "获得星星继续免费游戏！";

}
