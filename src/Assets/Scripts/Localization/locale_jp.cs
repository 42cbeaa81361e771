/*
 * Holds the Japanese text of the game's interface, using the same field names, field kinds and
 * array layouts as the Italian class. Callers can therefore use either class without changing
 * their indexes. It has no methods; each value is fixed at its declaration, and only the plain
 * static fields can be reassigned later. Arrays are read by position, and several pair up entry by
 * entry, such as pack and skin names with their descriptions.
 */
using UnityEngine;

/// <summary>
/// This class contains all hard-coded japanese strings
/// </summary>
public static class locale_jp
{
    /// <summary>
    /// Const strings are copied into callers when they compile, so a caller in another assembly
    /// shows new text only after it is rebuilt. The "\n" escapes split the message into three
    /// lines.
    /// </summary>
    public const string NETWORK_ERROR_MESSAGE = "ネットワーク接続が現在利用できません。\n後ほどお試しください。\nオフラインプレイを続行します。";
    public const string DOUBLE_ACCOUNT_LOGIN = "他の端末で接続しています。\nこの端末からログアウトします。";
    public const string FACEBOOK_APPREQUEST_TITLE = "SKCに招待！";
    public const string FACEBOOK_APPREQUEST_MESSAGE = "スーパーキッドキャノンを一緒に遊ぼう！";
    
    public const string BUTTON_TEXT_OK = "OK";
    public const string BUTTON_TEXT_NEXT = "次へ";
    public const string BUTTON_TEXT_BACK = "戻る";
    public const string BUTTON_TEXT_PLAY = "プレイ";
    public const string TAP_TO_START    = "タップしてスタート";

    public const string DIALOGUE_TITLE_DAILY_GIFT = "デイリーギフト！";
    public const string DIALOGUE_TITLE_BUY_LIVES = "ライフボーナス";
    public const string DIALOGUE_TITLE_REFILL_LIVES = "ライフを補充！";
    public const string DIALOGUE_TITLE_PURCHASE = "ショップ";
    public const string DIALOGUE_TITLE_PAUSE = "ポーズ";
    public const string DIALOGUE_TITLE_LEVEL = "レベル";
    public const string DIALOGUE_TITLE_SETTINGS = "設定";

    public const string BUY_MORE_LIVES = "キッドキャノンにはもうライフがない！ジャスティーンのためにライフを買って続けるか、初めからやり直そう！";
    public const string ARE_YOU_SURE_FACEBOOK = "ログアウト";
    public const string FREE_USES = "残り使用数";
    public const string FREE_USE = "残り使用数";
    public const string FREE_LIVES = "招待してライフボーナスをゲット！";
    public const string FREE = "無料";
    public const string SCORE_LOCALIZED = "スコア";

    //FB strings
    public const string INVITE_BUTTON_ASK_TEXT = "招待";
    public const string REFILL_LIVES_TEXT = "ライフを補充";
    public const string INVITE_HAS_REPLENISHED_HEARTS = "ライフが完全に補充された";

    //message board strings
    public const string BONUS_SCORE_STRING = "ボーナススコア +";
    /// <summary>
    /// These seven constants follow the order of MESSAGE_BOARD_STRINGS, but they are separate
    /// literals, and some of the wording differs between the two sets.
    /// </summary>
    public const string FIRST_PLACE = "1位";
    public const string VS = "VS";
    public const string LEVEL_COMPLETE = "レベルクリア";
    public const string WORLD_COMPLETE = "ワールドクリア";
    public const string BEAT_OLD_SCORE = "前のスコアを超えよう";
    public const string JUST_PLAYED = "プレイしたばかり";
    public const string CURRENTLY_PLAYED = "現在プレイ中";

    /// <summary>
    /// The leading space separates this text from whatever it is appended to.
    /// </summary>
    public const string POWERUPS_OWNED = " 所持済み";

    public const string SKIN_UNEQUIP = "外す";
    public const string SKIN_EQUIP = "装備する";

    public const string NO_DEALS = "特別セールはここでチェック！";
    public const string SALE = "セール！";
    public const string DIALOGUE_TITLE_FREE_GIFT = "無料プレゼント！";

    public const string BUY = "買う";
    /// <summary>
    /// The same text also fills most entries of IAP_ERRORS_ENGLISH, as separate literals.
    /// </summary>
    public const string PURCHASE_ERROR = "ストアに接続できません。後ほどまたお試しください。";
    public const string PRAISE_HIGH = "EXCELLENT!";
    public const string PRAISE_MEDIUM = "GREAT!";
    public const string PRAISE_LOW = "GOOD";
    
    public const string FB_CHALLENGE_WIN = "BEATEN";
    public const string FB_CHALLENGE_LOSE = "TRY AGAIN";
    public const string FB_CHALLENGE_SCORE = "Score";

    public const string EXIT = "終了";
    public const string OR = "Or";
    public const string BEAT_ME = "BEAT ME";
    
    public const string RESTORE_TRANSACTIONS = "購入を復元";
    public const string SEEDS_PURCHASE_TEXT = "購入による利益の一部はSeedsのマイクロローンの支援に使われています";
    public const string SEEDS_SPLASH_TEXT = "当ゲームのアプリ内課金による利益の一部はSeedsのマイクロローンの支援に使われています";
    
    //strings for blocking tutorial
    public const string ENERGY_TUTORIAL_TITLE = "疲れてきた";
    public const string ENERGY_TUTORIAL_BODY = "ライフが全部失われるとキッドキャノンのエネルギーメーターが疲れて動けなくなるまで下がってしまう。";
    /// <summary>
    /// The 20 minutes is only wording here; no value in this class holds the duration.
    /// </summary>
    public const string ENERGY_TUTORIAL_BODY_2 = "もう一度動けるようになるまで20分。";
    public const string ENERGY_TITLE = "疲れたよ...";
    public const string ENERGY_BODY = "キッドキャノンは疲れている...少し休まなければ。回復を早める？";

    /// <summary>
    /// Five entries at indexes 0 to 4, where other indexes throw. Readonly fixes the array
    /// reference, not the entries inside it.
    /// </summary>
    public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[]
    {
        "難しい砲撃をスキップ！4秒間、キャノンからキャノンへ安全に発射！",
        "ライフボーナスをゲット！プレイを続けよう！",
        "スコアを最大限までアップ！10秒間、近くにあるコインとすべての収集アイテムを引きつける！",
        "スコアを最大限までアップ！画面上のすべての敵と破壊可能のブロックを粉々にしてしまう！",
        "15秒間、すべての敵がディスコフィーバー状態に！"
    };

    //power up strings
    public static readonly string[] POWERUP_NAMES = new string[]
    {
        "ブルズ・アイ",
        "ライフボーナス",
        "マグネット",
        "ボム"
    };

    /// <summary>
    /// Five entries, read by position.
    /// </summary>
    public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[]
    {
        "キャノンからキャノンに直接飛ぶ。",
        "ライフを買って長時間プレイ。",
        "コインと収集アイテムを引きつける。",
        "画面上の敵をすべて撃破。",
        "すべての敵がダンスを始めちゃう！"
    };

    /// <summary>
    /// Read at run time, not copied into callers, so changing it needs no rebuild of the code that
    /// uses it.
    /// </summary>
    public static readonly string ALL_SKINS = "全コスチューム";
    //pack strings
    public static readonly string[] PACK_NAMES = new string[]
    {
        "スターターパック",
        "ルーキーパック",
        "ベテランパック", 
        "エクストリームパック",
        "パワーアップパック"
    };

    /// <summary>
    /// Pairs with PACK_NAMES by index, five entries each. For example, index 4 names the power-up
    /// pack in both arrays.
    /// </summary>
    public static readonly string[] PACK_DESCRIPTIONS = new string[]
    {
        "バニー+α",
        "聖パトリック+α",
        "ゾンビ+α",
        "大盛り！",
        "たくさんのパワーアップ"
    };

    /// <summary>
    /// Not readonly, so other code may replace the array or its entries. The five entries, at
    /// indexes 0 to 4, name worlds 1 to 5.
    /// </summary>
    public static string[] WORLD_NAMES_ENGLISH = new string[]
    {
        "ワールド 1",
        "ワールド 2",
        "ワールド 3",
        "ワールド 4",
        "ワールド 5"
    };

    public static string IAP_CANCELED_ENGLISH = "購入がキャンセルされました！支払いは発生していません。";

    /// <summary>
    /// Nineteen entries at indexes 0 to 18. Indexes 1 and 6 hold the purchases-disabled text, index
    /// 18 holds the already-owned text, and all the others hold the store-contact error.
    /// </summary>
    public static string[] IAP_ERRORS_ENGLISH = new string[]
	{
		"ストアに接続できません。後ほどまたお試しください。",
		"App内での購入が無効になっています。有効にしてもう一度お試しください。",
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",
        "ストアに接続できません。後ほどまたお試しください。",
		"App内での購入が無効になっています。有効にしてもう一度お試しください。",
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",
        "ストアに接続できません。後ほどまたお試しください。",
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",	
        "ストアに接続できません。後ほどまたお試しください。",
        "ストアに接続できません。後ほどまたお試しください。",
		"ストアに接続できません。後ほどまたお試しください。",
        "ストアに接続できません。後ほどまたお試しください。",	
        "もう持っています！支払いは発生しません。"
	};
	
    /// <summary>
    /// Four labels, each read by its index.
    /// </summary>
    public static readonly string[] SETTINGS_TITLES = new string[]
    {
        "バグを報告",
        "ブログを見てみる",
        "プライバシー設定",
        "Credits"
    };

    /// <summary>
    /// Four labels, with the bug report label first, as in SETTINGS_TITLES.
    /// </summary>
    public static readonly string[] PAUSE_TITLES = new string[]
    {
        "バグを報告",
        "サウンド",
        "マップに戻る",
        "再開"
    };

    /// <summary>
    /// Sixteen blocks, each a heading and names joined by "\n". The comma after the last block adds
    /// no element.
    /// </summary>
    public static string[] CREDITS = new string[]
    {
        "\"Super Kid Cannon\"\nby Melnetro Interactive\n",

        "Executive Producers\nSamuel \"Sam\" Holt\nPeter Lang\nVictor Lang",

        "Producer\nLaura Bennett",

        "Lead Engineer\nDaniel Cross",

        "Engineers\nHenry \"HB\" Brooks\nMartin Gray\nOliver Hart\nNina Chen\nPaul Fisher\nTom R. Wells",

        "Support Engineers\nRavi Suryo\nCarlos Ruiz\nIvan Petrov\nCoder Q\nOmar Dubois\n",

        "Lead Artist\nMark Vance",

        "Environment Artists\nJack Ramos\nSimon Dale",

        "Lead Designer\nDiego Marin",

        "Level Designer\nIsaac Vance",

        "Marketing\nGordon Blake",

        "Office Manager\nMaria Soto",

        "Sound Design\nDalveRo",

        "Built with Unity 3D",

        "Special Thanks\nElena Ortiz\nLukas Wagner\nHelen Moreau\nAdrian Castro",

        "In Loving Memory of\nKarl B. Holt",
    };

    /// <summary>
    /// The three outcomes of restoring purchases: restored, none to restore, and failed.
    /// </summary>
    public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "購入したすべてのコスチュームを復元しました！";
    public static string RESTORE_TRANSACTIONS_NONE = "復元できるコスチュームがありません。";
    public static string RESTORE_TRANSACTIONS_FAILED = "購入履歴の復元に失敗しました。";

    //FB text
    public static string FACEBOOK_TITLE = "Facebook";

    /// <summary>
    /// Nine entries at indexes 0 to 8. Entry 1 repeats NETWORK_ERROR_MESSAGE as its own literal,
    /// and entries 4 and 8 hold the same sentence.
    /// </summary>
    public static string[] FACEBOOK_MESSAGE = new string[]{
        "Facebookに接続中",
        "ネットワーク接続が現在利用できません。\n後ほどお試しください。\nオフラインプレイを続行します。",
        "招待できる友達がいません。同じ友達を招待できるのは一度だけです。",
        "Facebookが初期化されていません。",
        "友達をスーパーキッドキャノンに招待してライフボーナスをゲットしよう！",
        "Facebookからログアウトしました。再度ログインしますか？",
        "Facebookからログアウトしますか？",
        "Facebookにログインしますか？",
        "友達をスーパーキッドキャノンに招待してライフボーナスをゲットしよう！"
    };

    /// <summary>
    /// Seven entries at indexes 0 to 6, in the same order as the FIRST_PLACE to CURRENTLY_PLAYED
    /// constants.
    /// </summary>
    public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]{
        "1位",
        "VS",
        "クリアしたレベル",
        "ワールドクリア",
        "前のスコアを超えよう",
        "プレイしたばかり",
        "現在プレイ中"
    };

    public static readonly string BONUS_SHOP = "ボーナスショップ";

    /// <summary>
    /// Ten entries that pair with SKIN_DESCRIPTIONS by index. For example, index 5 names the
    /// heroine, and SKIN_DESCRIPTIONS[5] describes her.
    /// </summary>
    public static readonly string[] SKIN_NAMES = new string[]{
        "ノーマル",
        "ゾンビ",
        "バニー",
        "ゴールド",
        "聖パトリック",
        "ジャスティーン",
        "海賊",
        "宇宙飛行士",
        "カウボーイ",
        "スーパーシークキャノン"
    };

    public static readonly string[] SKIN_DESCRIPTIONS = new string[]{
        "キッドキャノンの通常ルックス",
        "完璧な変身で最高の脳みそをゲット",
        "フワフワのウサギの耳で最高のフワフワ度をゲット",
        "純金のパンダで最高の輝きをゲット",
        "幸運の緑色の山高帽で最高の運をゲット",
        "ゲームのヒロイン",
        "眼帯と義足で最高の略奪品をゲット",        
        "宇宙服で最高身長を目指せ",
        "拍車とテンガロンハットで最高のイヤッホー！",
        "かっこいいぜ！"        
    };
    //star gate
    public static string GATE_TITLE = "スターゲート！\nスターを集めて続けよう！";
    /// <summary>
    /// A plain static field, so code may replace this text at run time.
    /// </summary>
    public static string GATE_CHOICE = "スターを集めて無料で続けよう！";
    
}
