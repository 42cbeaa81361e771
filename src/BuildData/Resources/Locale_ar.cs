/// <summary>
/// Holds the Arabic text for the game's interface as static fields. Each literal is passed through
/// ArabicSupport.ArabicFixer.Fix, and the result is stored once, when the type's static
/// initializers first run. Single strings cover buttons, dialog titles and messages. Arrays group
/// related entries that are told apart only by position, such as skins, packs, store errors and
/// credits. Some arrays run parallel to others, names beside descriptions, so their order and
/// length must change together. Initializers run top to bottom, which matters where a later field
/// reuses an earlier one.
/// </summary>
public static class locale_ar
{
	/// <summary>
	/// Five descriptions, each with its own \n breaks. The breaks go through Fix together with the
	/// text, so line layout is fixed here rather than left to wrapping.
	/// </summary>
	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("تخطي الطلقات الصعبة!\n إطلاق النار من مدفع\n لآخر بسلامة خلال 4 ثوانٍ!"),
		ArabicSupport.ArabicFixer.Fix ("محاولات إضافية! مواصلة اللعب!"),
		ArabicSupport.ArabicFixer.Fix ("جمع أكبر رصيد!\n جذب جميع العملات\n والمقتنيات القريبة خلال \n10 ثوانٍ!"),
		ArabicSupport.ArabicFixer.Fix ("جمع أكبر رصيد!\n تفجير كل الأعداء والكتل\n القابلة للكسر الموجودة\n على الشاشة لفترة قصيرة!"),
		ArabicSupport.ArabicFixer.Fix ("إصابة كل الأعداء بحمى الرقص لمدة 15 ثانية!"),
	};
	
	/// <summary>
	/// Four names. Position is the only link between a name and its description in the neighbouring
	/// arrays, so reordering one array alone pairs a name with the wrong text.
	/// </summary>
	public static readonly string[] POWERUP_NAMES = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("دائرة الهدف"),
		ArabicSupport.ArabicFixer.Fix ("محاولة إضافية"),
		ArabicSupport.ArabicFixer.Fix ("مغنطة"),
		ArabicSupport.ArabicFixer.Fix ("قنبلة"),
	};
	
	/// <summary>
	/// Short counterparts of COLLECTIBLE_DESCRIPTIONS in the same order: entry 0 is the
	/// cannon-to-cannon skip and entry 4 is the dancing effect, matching entries 0 and 4 there.
	/// </summary>
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("التخطي مباشرة من مدفع\n إلى آخر"),
		ArabicSupport.ArabicFixer.Fix ("العب فترة أطول، اشتري محاولات أكثر."),
		ArabicSupport.ArabicFixer.Fix ("يجذب العملات والمقتنيات."),
		ArabicSupport.ArabicFixer.Fix ("يقتل كل الأعداء على الشاشة."),
		ArabicSupport.ArabicFixer.Fix ("جميع الأعداء يبدؤون في الرقص!"),
	};

	/// <summary>
	/// Single label covering every skin; readonly, so the field itself cannot be reassigned after
	/// initialization.
	/// </summary>
	public static readonly string ALL_SKINS = ArabicSupport.ArabicFixer.Fix ("جميع الأزياء");

	/// <summary>
	/// Five pack names, matched by index with PACK_DESCRIPTIONS, so an added pack needs an entry in
	/// both arrays at the same position.
	/// </summary>
	public static readonly string[] PACK_NAMES = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("باقة البداية"),
		ArabicSupport.ArabicFixer.Fix ("باقة المبتدئ"),
		ArabicSupport.ArabicFixer.Fix ("باقة المتقدم"),
		ArabicSupport.ArabicFixer.Fix ("باقة المحترف"),
		ArabicSupport.ArabicFixer.Fix ("باقة الإضافة"),
	};
	
	/// <summary>
	/// Entries 0 to 2 name a skin from SKIN_NAMES plus more. They are separate literals, so
	/// renaming a skin in SKIN_NAMES leaves these descriptions unchanged.
	/// </summary>
	public static readonly string[] PACK_DESCRIPTIONS = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("أرنب + المزيد"),
		ArabicSupport.ArabicFixer.Fix ("سانت باتي + المزيد"),
		ArabicSupport.ArabicFixer.Fix ("زومبي + المزيد"),
		ArabicSupport.ArabicFixer.Fix ("كثير من الأشياء!"),
		ArabicSupport.ArabicFixer.Fix ("كثير من الإضافات"),
	};
	
	/// <summary>
	/// Five Arabic world labels numbered 1 to 5. The field is not readonly, so both the array
	/// reference and its elements can be replaced at run time.
	/// </summary>
	public static string[] WORLD_NAMES_ENGLISH = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("عالم 1"),
		ArabicSupport.ArabicFixer.Fix ("عالم 2"),
		ArabicSupport.ArabicFixer.Fix ("عالم 3"),
		ArabicSupport.ArabicFixer.Fix ("عالم 4"),
		ArabicSupport.ArabicFixer.Fix ("عالم 5"),
	};

	/// <summary>
	/// Message for a cancelled purchase, stating that no charge was made; not readonly, like most
	/// single strings below.
	/// </summary>
	public static string IAP_CANCELED_ENGLISH = ArabicSupport.ArabicFixer.Fix ("تم إلغاء الشراء! لم يتم خصم الرسوم.");
	
	/// <summary>
	/// Eighteen entries told apart only by index. Positions 1 and 6 hold the
	/// in-app-purchases-disabled message, position 17 holds the already-owned message, and every
	/// other position repeats the store connection error. Inserting or removing an entry shifts the
	/// meaning of all later positions.
	/// </summary>
	public static string[] IAP_ERRORS_ENGLISH = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("تم تعطيل مشتريات التطبيقات الداخلية، يرجى التمكين والمحاولة مرة أخرى."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("تم تعطيل مشتريات التطبيقات الداخلية، يرجى التمكين والمحاولة مرة أخرى."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى المحاولة مرة أخرى لاحقًا."),
		ArabicSupport.ArabicFixer.Fix ("أنت تملك هذا البند بالفعل! لن يتم خصم أي رسوم."),
	};

	/// <summary>
	/// Four settings menu titles. The array is readonly, but its elements can still be assigned.
	/// </summary>
	public static readonly string[] SETTINGS_TITLES = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("الإبلاغ عن عيب"),		           
		ArabicSupport.ArabicFixer.Fix ("مراجعة المدونة"),
		ArabicSupport.ArabicFixer.Fix ("إعدادات الخصوصية"),
		ArabicSupport.ArabicFixer.Fix ("طاقم العمل"),
	};
	
	/// <summary>
	/// Four pause menu titles, kept separate from SETTINGS_TITLES even though the first entries are
	/// similar.
	/// </summary>
	public static readonly string[] PAUSE_TITLES = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("الإبلاغ عن عيب في اللعبة"),		   
		ArabicSupport.ArabicFixer.Fix ("الصوت"),
		ArabicSupport.ArabicFixer.Fix ("عودة إلى الخريطة"),
		ArabicSupport.ArabicFixer.Fix ("استئناف"),
	};

	/// <summary>
	/// Each entry is one block: a heading line and then names separated by \n, shaped as a whole by
	/// a single Fix call, so Latin names pass through Fix with the Arabic heading. The Unity entry
	/// differs: only its heading goes through Fix, and the engine name is concatenated afterwards,
	/// so that part skips shaping.
	/// </summary>
	public static string[] CREDITS = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("لعبة سوبر كيد كانون\"\n" +
			"من إنتاج شركة Melnetro Interactive\n"),
		ArabicSupport.ArabicFixer.Fix ("المنتج المنفذ\n" +
			"سامر حداد\n" +
			"Daniel Avery\n" + 
			"Marcus Avery"),
		ArabicSupport.ArabicFixer.Fix ("إنتاج\n" +
			"Laura Fenwick"),
		ArabicSupport.ArabicFixer.Fix ("كبير المهندسين\n" +
			"Peter Holm"),
		ArabicSupport.ArabicFixer.Fix ("هندسة\n" +
			"Robert \"RJ\" Calder\n" + 
			"Victor Hale\n" +
			"Owen Marsh\n" +
			"Yuming Zhou\n" +
			"Henry Caldwell\n" +
			"Sam R. Whitford"),
		ArabicSupport.ArabicFixer.Fix ("هندسة الدعم\n" +
			"Rafi Santoso\n" +
			"Luis Ferrer\n" +
			"Arman Bekov\n" +
			"Byte Fox\n" +
			"Nadim Rousseau\n"),
		ArabicSupport.ArabicFixer.Fix("كبير الفنانين\n" +
			"Carl Benton"),
		ArabicSupport.ArabicFixer.Fix("فنون البيئة\n" +
			"Frank Dorsey\n" +
			"Neil Carver"),
		ArabicSupport.ArabicFixer.Fix ("كبير المصممين\n" +
		  	"Tomas Ruiz"),
		ArabicSupport.ArabicFixer.Fix ("مصمم المستويات\n" +
			"Elias Benton"),
		ArabicSupport.ArabicFixer.Fix ("تسويق\n" +
			"Alan Pryce"),
		ArabicSupport.ArabicFixer.Fix ("مدير المكتب\n" +
			"Sandra Moreno"),
		ArabicSupport.ArabicFixer.Fix ("تصميم الصوت\n" +
			"Nimbus Audio"),
		ArabicSupport.ArabicFixer.Fix("تصميم البنية لشركة\n") + 
			"Unity 3D",
		ArabicSupport.ArabicFixer.Fix("شكر خاص\n" +
			"Clara Benedetti\n" +
			"Jonas Weber\n" +
			"Beatriz Souza\n" +
			"Mateo Navarro"),
		ArabicSupport.ArabicFixer.Fix("في ذكرى الحبيب\n" +
		  	"Omar B. Haddad"),
	};
	
	/// <summary>
	/// The three restore outcomes are all purchases restored, nothing to restore, and failure; each
	/// is a separate string.
	/// </summary>
	public static string RESTORE_TRANSACTIONS_SUCCESSFUL = ArabicSupport.ArabicFixer.Fix ("تم استعادة جميع مشتريات الجلود!");

	public static string RESTORE_TRANSACTIONS_NONE = ArabicSupport.ArabicFixer.Fix ("لا توجد أي مشتريات جلود لاستعادتها.");
	
	public static string RESTORE_TRANSACTIONS_FAILED = ArabicSupport.ArabicFixer.Fix ("فشل استعادة الصفقات.");

	/// <summary>
	/// Same wording as FACEBOOK_MESSAGE entry 1, but a separate literal, so editing one leaves the
	/// other unchanged.
	/// </summary>
	public static string NETWORK_ERROR_MESSAGE = ArabicSupport.ArabicFixer.Fix ("الاتصال بالشبكة\n غير متاح حاليًا.\nيرجى المحاولة\n مرة أخرى لاحقًا.\nاستمرار اللعب دون اتصال.");
	
	/// <summary>
	/// Shown when the account is connected from another device, asking the player to sign out on
	/// this one.
	/// </summary>
	public static string DOUBLE_ACCOUNT_LOGIN = ArabicSupport.ArabicFixer.Fix ("تم الاتصال من جهاز آخر.\nيرجى تسجيل الخروج من هذا الجهاز.");

	public static string FACEBOOK_APPREQUEST_TITLE = ArabicSupport.ArabicFixer.Fix ("دعوة من VELVEVIO!");

	public static string FACEBOOK_APPREQUEST_MESSAGE = ArabicSupport.ArabicFixer.Fix ("تعال والعب سوبر كيد كانون معي!");
	
	public static string FACEBOOK_TITLE = ArabicSupport.ArabicFixer.Fix ("Facebook");

	/// <summary>
	/// Nine entries. Trailing comments tag the first eight by role and the ninth is untagged.
	/// Lookup is by position, so the tags are the only record of which index holds which message.
	/// </summary>
	public static string[] FACEBOOK_MESSAGE = new string[]
	{ 
		ArabicSupport.ArabicFixer.Fix ("الاتصال بموقع\n Facebook"), //CONNECTING_TO_FACEBOOK_MESSAGE
		ArabicSupport.ArabicFixer.Fix ("الاتصال بالشبكة\n غير متاح حاليًا.\nيرجى المحاولة\n مرة أخرى لاحقًا.\nاستمرار اللعب دون اتصال."), //FACEBOOK_CONNECTION_ERROR_MESSAGE
		ArabicSupport.ArabicFixer.Fix ("لا يوجد\n لديك أي\n أصدقاء مؤهلين\n لدعوتهم. لا يمكنك\n دعوة الصديق ذاته\n أكثر من مرة واحدة."), //FACEBOOK_NO_ELIGIBLE_FRIENDS_MESSAGE
		ArabicSupport.ArabicFixer.Fix ("لم تتم تهيئة موقع Facebook."), //FACEBOOK_NOT_INITIALIZED_MESSAGE
		ArabicSupport.ArabicFixer.Fix ("قم بدعوة الأصدقاء\n للعب سوبر كيد\n كانون وأعد \nملء المحاولات!"), //INVITE_FRIENDS_TO_REFILL_MESSAGE
		ArabicSupport.ArabicFixer.Fix ("تم تسجيل الخروج من موقع Facebook، هل ترغب في إعادة تسجيل الدخول؟"), //FACEBOOK_ALREADY_LOGGED_OUT
		ArabicSupport.ArabicFixer.Fix ("تسجيل الخروج\n من موقع Facebook?"), //FB_ARE_YOU_SURE_LOGOUT
		ArabicSupport.ArabicFixer.Fix ("تسجيل الدخول\n إلى موقع Facebook?"), //FB_ARE_YOU_SURE_LOGIN
		ArabicSupport.ArabicFixer.Fix ("قم بدعوة الأصدقاء\n للعب سوبر كيد\n كانون واحصل على\n إضافات مجانية!"),
	};

	/// <summary>
	/// Button captions are single-line strings with no \n, unlike the dialog bodies.
	/// </summary>
	public static string BUTTON_TEXT_OK = ArabicSupport.ArabicFixer.Fix ("موافق");

	public static string BUTTON_TEXT_NEXT = ArabicSupport.ArabicFixer.Fix ("التالي");

	public static string BUTTON_TEXT_BACK = ArabicSupport.ArabicFixer.Fix ("السابق");

	public static string BUTTON_TEXT_PLAY = ArabicSupport.ArabicFixer.Fix ("تشغيل");

	public static string TAP_TO_START = ArabicSupport.ArabicFixer.Fix ("اضغط للبدء");

	/// <summary>
	/// Dialog titles follow, one field each, from the daily gift to settings.
	/// </summary>
	public static string DIALOGUE_TITLE_DAILY_GIFT = ArabicSupport.ArabicFixer.Fix ("هدية يومية!");

	public static string DIALOGUE_TITLE_BUY_LIVES = ArabicSupport.ArabicFixer.Fix ("محاولة إضافية");

	public static string DIALOGUE_TITLE_REFILL_LIVES = ArabicSupport.ArabicFixer.Fix ("إعادة ملء المحاولات!");

	public static string DIALOGUE_TITLE_PURCHASE = ArabicSupport.ArabicFixer.Fix ("المتجر");

	public static string DIALOGUE_TITLE_PAUSE = ArabicSupport.ArabicFixer.Fix ("إيقاف مؤقت");

	public static string DIALOGUE_TITLE_LEVEL = ArabicSupport.ArabicFixer.Fix ("مستوى");

	public static string DIALOGUE_TITLE_SETTINGS = ArabicSupport.ArabicFixer.Fix ("إعدادات");

	/// <summary>
	/// Body shown when tries run out, broken over three lines by hand.
	/// </summary>
	public static string BUY_MORE_LIVES = ArabicSupport.ArabicFixer.Fix ("نفدت محاولات كيد كانون!\n اشتر المزيد للمتابعة وانقاذ\n جوستين أو ارجع للبداية!");
	
	public static string ARE_YOU_SURE_FACEBOOK = ArabicSupport.ArabicFixer.Fix ("تسجيل الخروج");

	/// <summary>
	/// Plural form of the free-use label; FREE_USE below is the singular form.
	/// </summary>
	public static string FREE_USES = ArabicSupport.ArabicFixer.Fix ("استخدامات مجانية");
	
	public static string FREE_USE = ArabicSupport.ArabicFixer.Fix ("استخدام مجاني");

	public static string FREE_LIVES = ArabicSupport.ArabicFixer.Fix ("وجه دعوات للفوز بمحاولات مجانية!");

	public static string FREE = ArabicSupport.ArabicFixer.Fix ("مجانًا");

	public static string SCORE_LOCALIZED = ArabicSupport.ArabicFixer.Fix ("الرصيد");

	public static string INVITE_BUTTON_ASK_TEXT = ArabicSupport.ArabicFixer.Fix ("دعوة");

	public static string REFILL_LIVES_TEXT = ArabicSupport.ArabicFixer.Fix ("إعادة ملء المحاولات");

	public static string INVITE_HAS_REPLENISHED_HEARTS = ArabicSupport.ArabicFixer.Fix ("تم تجديد كل القلوب الخاصة بك");

	public static string BONUS_SCORE_STRING = ArabicSupport.ArabicFixer.Fix ("مكافأة رصيد +");
	
	/// <summary>
	/// The seven strings from here to CURRENTLY_PLAYED are also gathered, in this order, into
	/// MESSAGE_BOARD_STRINGS.
	/// </summary>
	public static string FIRST_PLACE = ArabicSupport.ArabicFixer.Fix ("المركز الأول");

	public static string VS = ArabicSupport.ArabicFixer.Fix ("مقابل");

	public static string LEVEL_COMPLETE = ArabicSupport.ArabicFixer.Fix ("اكتمل المستوى");

	public static string WORLD_COMPLETE = ArabicSupport.ArabicFixer.Fix ("اكتمل العالم");
	
	public static string BEAT_OLD_SCORE = ArabicSupport.ArabicFixer.Fix ("اهزم الرصيد القديم");
	
	public static string JUST_PLAYED = ArabicSupport.ArabicFixer.Fix ("تم اللعب");
	
	public static string CURRENTLY_PLAYED = ArabicSupport.ArabicFixer.Fix ("اللعب الآن");

	/// <summary>
	/// Static initializers run in textual order, so every field listed here must be declared above
	/// this line; a field moved below would still be null here. The array copies the references at
	/// initialization, so assigning a new string to FIRST_PLACE later leaves index 0 holding the
	/// old text.
	/// </summary>
	public static readonly string[] MESSAGE_BOARD_STRINGS = 
		new string[] { FIRST_PLACE, VS, LEVEL_COMPLETE, WORLD_COMPLETE, BEAT_OLD_SCORE, JUST_PLAYED, CURRENTLY_PLAYED
			};
	
	/// <summary>
	/// The leading space keeps this word apart from whatever text it is joined after.
	/// </summary>
	public static string POWERUPS_OWNED = ArabicSupport.ArabicFixer.Fix (" مملوك");

	/// <summary>
	/// Labels for the two skin states; SKIN_EQUIP follows.
	/// </summary>
	public static string SKIN_UNEQUIP = ArabicSupport.ArabicFixer.Fix ("خام");
	
	public static string SKIN_EQUIP = ArabicSupport.ArabicFixer.Fix ("مجهز");

	/// <summary>
	/// Text urging the player to watch for special offers, broken over three lines.
	/// </summary>
	public static string NO_DEALS = ArabicSupport.ArabicFixer.Fix ("راقب هذه المساحة\n للتعرف على\n العروض الخاصة!");

	public static string SALE = ArabicSupport.ArabicFixer.Fix ("تخفيضات!");

	public static string DIALOGUE_TITLE_FREE_GIFT = ArabicSupport.ArabicFixer.Fix ("هدية مجانية");

	public static string BUY = ArabicSupport.ArabicFixer.Fix ("شراء");

	public static readonly string BONUS_SHOP = ArabicSupport.ArabicFixer.Fix ("متجر الهدايا");
	
	/// <summary>
	/// Same wording as the connection error in IAP_ERRORS_ENGLISH, with an added line break, as its
	/// own literal.
	/// </summary>
	public static string PURCHASE_ERROR = ArabicSupport.ArabicFixer.Fix ("خطأ في الاتصال بالمتجر، يرجى\n المحاولة مرة أخرى لاحقًا.");

	/// <summary>
	/// Ten skin names, matched by index with SKIN_DESCRIPTIONS: index 1 is the zombie and index 2
	/// the rabbit, in both arrays.
	/// </summary>
	public static readonly string[] SKIN_NAMES = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("عادي"),
		ArabicSupport.ArabicFixer.Fix ("زومبي"),
		ArabicSupport.ArabicFixer.Fix ("أرنب"),
		ArabicSupport.ArabicFixer.Fix ("ذهب"),
		ArabicSupport.ArabicFixer.Fix ("سانت باتي"),
		ArabicSupport.ArabicFixer.Fix ("جوستين"),
        ArabicSupport.ArabicFixer.Fix ("قرصان"),
		ArabicSupport.ArabicFixer.Fix ("رائد فضاء"),
		ArabicSupport.ArabicFixer.Fix ("راعي بقر"),
		ArabicSupport.ArabicFixer.Fix ("سوبر شيخ كانون"),
	};
	
	/// <summary>
	/// Descriptions in SKIN_NAMES order. For example, index 1 describes a full zombie
	/// transformation and index 8 the cowboy's spurs and hat. The last entry repeats its name.
	/// </summary>
	public static readonly string[] SKIN_DESCRIPTIONS = new string[]
	{
		ArabicSupport.ArabicFixer.Fix ("هذا هو الشكل العادي لكيد\nكانون"),
		ArabicSupport.ArabicFixer.Fix ("تحول كامل لأكبر عدد\n من الأدمغة"),
		ArabicSupport.ArabicFixer.Fix ("أذن أرنب رقيقة لأكبر قدر\n من الرقة"),
		ArabicSupport.ArabicFixer.Fix ("باندا من الذهب النقي لأكبر\n قدر من اللمعان"),
		ArabicSupport.ArabicFixer.Fix ("قبعة الحظ الخضراء لأكبر\n قدر من الحظ"),
		ArabicSupport.ArabicFixer.Fix ("بطلة اللعبة"),
		ArabicSupport.ArabicFixer.Fix ("عصابة عين وساق خشبية\n لأكبر قدر من الغنائم"),
		ArabicSupport.ArabicFixer.Fix ("بدلة فضاء لأكبر قدر\n من الارتفاع"),
		ArabicSupport.ArabicFixer.Fix ("مهاميز وقبعة طويلة\n لأكبر قدر من السعادة!"),
		ArabicSupport.ArabicFixer.Fix ("سوبر شيخ كانون"),
	};

	/// <summary>
	/// Three praise tiers, from PRAISE_HIGH down to PRAISE_LOW.
	/// </summary>
	public static string PRAISE_HIGH = ArabicSupport.ArabicFixer.Fix ("ممتاز!");

	public static string PRAISE_MEDIUM = ArabicSupport.ArabicFixer.Fix ("رائع!");

	public static string PRAISE_LOW = ArabicSupport.ArabicFixer.Fix ("جيد");

	/// <summary>
	/// Result labels for a challenge: won or try again.
	/// </summary>
	public static string FB_CHALLENGE_WIN = ArabicSupport.ArabicFixer.Fix ("مهزوم");

	public static string FB_CHALLENGE_LOSE = ArabicSupport.ArabicFixer.Fix ("محاولة جديدة");

	/// <summary>
	/// Takes SCORE_LOCALIZED's reference at initialization, which relies on that field being
	/// declared above. Reassigning SCORE_LOCALIZED later does not change this field.
	/// </summary>
	public static string FB_CHALLENGE_SCORE = SCORE_LOCALIZED;

	public static string EXIT = ArabicSupport.ArabicFixer.Fix ("خروج");

	public static string OR = ArabicSupport.ArabicFixer.Fix ("أو");

	public static string BEAT_ME = ArabicSupport.ArabicFixer.Fix ("اهزمني");

	public static string RESTORE_TRANSACTIONS = ArabicSupport.ArabicFixer.Fix ("استعادة عمليات الشراء");

	public static string SEEDS_PURCHASE_TEXT = ArabicSupport.ArabicFixer.Fix ("لمزيد من المعلومات اضغط هنا");
	
	/// <summary>
	/// The three literals are joined with + before the call, so Fix shapes the whole paragraph at
	/// once. The leading spaces after each \n stay part of the text.
	/// </summary>
	public static string SEEDS_SPLASH_TEXT = ArabicSupport.ArabicFixer.Fix ("يذهب جزء من أرباح مشتريات التطبيقات\n" + 
		" الداخلية في اللعبة مباشرة\n" + 
		" إلى دعم القروض الصغيرة لمؤسسة Seeds");

	/// <summary>
	/// Gate title and its follow-up choice line; GATE_CHOICE is next.
	/// </summary>
	public static string GATE_TITLE = ArabicSupport.ArabicFixer.Fix ("بوابة النجوم!\nاجمع النجوم للمتابعة.");

	public static string GATE_CHOICE = ArabicSupport.ArabicFixer.Fix ("اربح نجومًا للمتابعة مجانًا!");

    public static string ENERGY_TUTORIAL_TITLE = ArabicSupport.ArabicFixer.Fix("هل تشعر بالملل");
    /// <summary>
    /// The two literals are joined before Fix, so the body is shaped as one text with its break
    /// kept.
    /// </summary>
    public static string ENERGY_TUTORIAL_BODY = ArabicSupport.ArabicFixer.Fix("عندما تفقد كل قلوب الطاقة، سوف ينخفض \n" + "مقياس الطاقة حتى يصبح متعبًا جدًا للاستمرار.");
    /// <summary>
    /// The twenty-minute wait appears only in this text. Nothing in this class links it to a timer
    /// value, so a changed wait needs this string edited by hand.
    /// </summary>
    public static string ENERGY_TUTORIAL_BODY_2 = ArabicSupport.ArabicFixer.Fix("سوف يستغرق 20 دقيقة حتى يستعيد الطاقة لانطلاقة جديدة.");

    public static string ENERGY_TITLE = ArabicSupport.ArabicFixer.Fix("متعب جدًا...");
    /// <summary>
    /// Three literals joined before a single Fix call, producing one body broken over three lines.
    /// </summary>
    public static string ENERGY_BODY = ArabicSupport.ArabicFixer.Fix("يشعر Kid Cannon بالتعب، وسوف يحتاج إلى الراحة\n" + " لبعض الوقت. هل ترغب في\n" + " استعادة نشاطه في وقت مبكر؟");
}
