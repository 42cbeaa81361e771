/// <summary>
/// Holds the Russian interface text as a static class, so it is never instantiated and nothing in
/// it runs logic. It is a plain lookup table of compile-time constants, static readonly arrays and
/// a few static fields that can be reassigned. Single strings cover errors, buttons, dialogue
/// titles, shop, energy and social prompts. Arrays carry ordered sets such as power-up texts, pack
/// names, skin names and descriptions, store errors and credits. Each array keeps its entries in
/// the same order as the same-named array in locale_zh, and that shared order keeps the two locales
/// aligned.
/// </summary>
public static class locale_ru
{
	// error messages used in the game
	public const string NETWORK_ERROR_MESSAGE									= "Соединение с сетью в данный момент недоступно.\nПопытайся еще раз позже.\nПродолжаем локальную игру.";
	/// <summary>
	/// Like the network error above, this splits lines with \n escapes. The network text is
	/// repeated word for word as the second FACEBOOK_MESSAGE entry, so a change of wording has to
	/// be made in both places.
	/// </summary>
	public const string DOUBLE_ACCOUNT_LOGIN									= "Выполнено подключение на другом устройстве.\nВыход на данном устройстве.";

	/// <summary>
	/// Being const, this and every other const here is copied into the calling code at compile
	/// time, so a change only shows once callers are rebuilt. The static fields further down are
	/// read at run time instead.
	/// </summary>
	public const string FACEBOOK_APPREQUEST_TITLE         						= "VELVEVIO приглашает!";
	public const string FACEBOOK_APPREQUEST_MESSAGE       						= "Сыграй в Super Kid Cannon вместе со мной!";
	
	//Buttons
	public const string BUTTON_TEXT_OK											= "ОК";
	public const string BUTTON_TEXT_NEXT										= "ДАЛЕЕ";
	public const string BUTTON_TEXT_BACK										= "НАЗАД";
	public const string BUTTON_TEXT_PLAY										= "ИГРАТЬ";
	
	//Menus Text	
	public const string TAP_TO_START												= "Нажми";

	//Dialogue Titles
	public const string DIALOGUE_TITLE_DAILY_GIFT								= "Ежедневный подарок!";
	public const string DIALOGUE_TITLE_BUY_LIVES								= "Дополнительная жизнь";
	public const string DIALOGUE_TITLE_REFILL_LIVES								= "Пополни жизни!";
	public const string DIALOGUE_TITLE_PURCHASE									= "Магазин";
	public const string DIALOGUE_TITLE_PAUSE									= "Пауза";
	public const string DIALOGUE_TITLE_LEVEL									= "Уровень";
	public const string DIALOGUE_TITLE_SETTINGS									= "Настройки";

	//Buy Power-Ups
	public const string BUY_MORE_LIVES											= "У Парняги Кэннона закончились жизни! Купи больше продолжений и спаси Джустину либо начни сначала!";
	/// <summary>
	/// Despite its name, this holds a single word for leaving or logging out, not a question.
	/// </summary>
	public const string ARE_YOU_SURE_FACEBOOK									= "Выход";

	public const string FREE_USES												= "Бесплатные использования";
	public const string FREE_USE												= "Бесплатное использование";
	public const string FREE_LIVES												= "Пригласи за бесплатные жизни!";
	public const string FREE													= "Бесплатно";
	
	public const string SCORE_LOCALIZED											= "Счет";

	//Facebook
	public const string INVITE_BUTTON_ASK_TEXT									= "Пригласить";
	public const string REFILL_LIVES_TEXT										= "Пополнить жизни";
	public const string INVITE_HAS_REPLENISHED_HEARTS							= "Количество твоих сердец пополнено";
	/// <summary>
	/// Ends with a plus sign and no trailing space, so anything joined after it follows the sign
	/// directly.
	/// </summary>
	public const string BONUS_SCORE_STRING										= "Бонусный счет +";
	/// <summary>
	/// This constant and the six after it, in this order, make up MESSAGE_BOARD_STRINGS further
	/// down.
	/// </summary>
	public const string FIRST_PLACE												= "Первое место";
	public const string VS														= "Против";
	public const string LEVEL_COMPLETE											= "Уровень завершен";
	public const string WORLD_COMPLETE											= "Мир завершен";
	public const string BEAT_OLD_SCORE											= "Превзойди старый счет";
	public const string JUST_PLAYED												= "Только что сыграно";
	public const string CURRENTLY_PLAYED										= "Идет игра";
	/// <summary>
	/// The leading space is part of the value, so the text can follow a number or other text
	/// without a separator being added.
	/// </summary>
	public const string POWERUPS_OWNED											= " в наличии";

	public const string SKIN_UNEQUIP											= "Снять";
	public const string SKIN_EQUIP												= "Взять";

	public const string NO_DEALS												= "Ознакомиться со специальными предложениями можно здесь!";
	public const string SALE													= "Распродажа!";
	public const string DIALOGUE_TITLE_FREE_GIFT								= "Бесплатный подарок!";
	public const string BUY														= "Купи";
	
	//Descriptions
	public const string PURCHASE_ERROR											= "Ошибка соединения с магазином, попробуй еще раз позже.";
	
	/// <summary>
	/// The first word is abbreviated, unlike the matching entry in locale_zh.
	/// </summary>
	public const string RESTORE_TRANSACTIONS									= "Восст. покупки";
	
	public const string SEEDS_PURCHASE_TEXT										= "Часть прибыли идет на поддержку Seeds.";
	public const string SEEDS_SPLASH_TEXT										= "Часть прибыли от встроенных покупок в игре идет на поддержку микрокредитов Seeds.";
	
	public const string ENERGY_TUTORIAL_TITLE									= "Устал";
	public const string ENERGY_TUTORIAL_BODY									= "Когда ты теряешь все свои сердца, индикатор энергии Парняги Кэннона опускается до тех пор, пока он не будет слишком усталым, чтобы продолжать дальше.";
	/// <summary>
	/// The twenty-minute figure is plain text, and nothing in this class ties it to a timer value.
	/// If the wait used elsewhere changes, this string and its locale_zh counterpart have to be
	/// edited by hand.
	/// </summary>
	public const string ENERGY_TUTORIAL_BODY_2									= "Чтобы восстановить энергию для еще одной попытки необходимо 20 минут.";

	public const string ENERGY_TITLE											= "Как я устал...";
	public const string ENERGY_BODY												= "Парняга Кэннон чувствует себя уставшим и ему необходимо малость отдохнуть. Оживить его преждевременно?";

	// PowerUp Descriptions
	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[]
	{
		"Пропускай сложные выстрелы! Стреляй изо всех пушек 4 секунды!",
		"Получай дополнительные жизни! Продолжай играть!",
		"Доведи счет до максимума! Притягивай все поблизости 10 секунд!",
		"Доведи счет до максимума! Разноси врагов и блоки в клочья!",
		"Устрой жаркую дискотеку для всех врагов на 15 секунд!"
	};

	// PowerUp Names
	public static readonly string[] POWERUP_NAMES = new string[]
	{
		"В яблочко",
		"Дополнительная жизнь",
		"Магнит",
		"Бомбочка"
	};
	
	// PowerUp Short Descriptions
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[]
	{
		"Переходи прямо от пушки к пушке.",
		"Играй дольше, покупай больше жизней.",
		"Притягивай монеты и коллекционные предметы.",
		"Убей всех врагов в поле зрения.",
		"Все враги танцуют!"
	};

	//Lightning Sale
	public static readonly string ALL_SKINS = "Все костюмы";
	
	//In App Purchase Names
	public static readonly string[] PACK_NAMES = new string[]
	{
		"Стартовый","новичка","Продвинутый","Экстремальный","Усиливающий"
	};
	
	//In App Purchase Description
	public static readonly string[] PACK_DESCRIPTIONS = new string[]
	{
		"Кролик и компания","Святой Патрик и компания","Зомби и компания","Как много добра!","Куча усилений"
	};
	
	//Titles
	public static string[] WORLD_NAMES_ENGLISH	= new string[]
	{
		"Мир 1","Мир 2","Мир 3","Мир 4","Мир 5"
	};

	/// <summary>
	/// Unlike the constants above, this and the other non-readonly static fields can be reassigned
	/// while the game runs. The _ENGLISH suffix is kept even though the text is Russian.
	/// </summary>
	public static string IAP_CANCELED_ENGLISH	= "Покупка отменена! Тебе не был выставлен счет.";
	/// <summary>
	/// Nineteen entries: positions 1 and 6 say in-app purchases are disabled, and position 18 says
	/// the item is already owned. Every other position repeats the connection error that
	/// PURCHASE_ERROR also holds.
	/// </summary>
	public static string[] IAP_ERRORS_ENGLISH	= new string[]
	{
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Встроенные покупки отключены. Включи их и попробуй снова.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Встроенные покупки отключены. Включи их и попробуй снова.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Ошибка соединения с магазином, попробуй еще раз позже.",
		"Это у тебя уже есть! Тебе не будет выставлен счет."
	};
	
	/// <summary>
	/// Four settings labels, in the same order as SETTINGS_TITLES in locale_zh.
	/// </summary>
	public static readonly string[] SETTINGS_TITLES = new string[]
	{
		"Ошибки!","Читать блог","Конфиденциальность","Создатели"
	};
	
	/// <summary>
	/// Four pause-menu labels: bug report, sound, back to map and resume, in the same order as in
	/// locale_zh.
	/// </summary>
	public static readonly string[] PAUSE_TITLES = new string[]
	{
		"Сообщить об ошибке","Звук","Вернуться к карте","Возобновить"
	};
	
	/// <summary>
	/// Sixteen entries, each a heading followed by \n-separated lines beneath it, in the same order
	/// as CREDITS in locale_zh.
	/// </summary>
	public static string[] CREDITS	= new string[]
	{
		"\"Super Kid Cannon\"\n, Melnetro Interactive\n",
		"Исполнительные продюсеры\nСамир \"Сами\" Халден\nЛукас Ферран\nМатео Ферран",
		"Продюсер\nКлара Уинслоу",
		"Ведущий инженер\nНатан Брук",
		"Инженеры\nОливер \"OB\" Баррос\nДаниэль Корте\nПитер Холлис\nМин Чжоу\nГенри Эшфорд\nПол Р. Лемер",
		"Инженеры поддержки\nРиан Сантосо\nУго Серра\nАрман Тулегенов\nДев Кей\nСамуэль Маршан\n",
		"Ведущий художник\nЛео Кастелл",
		"Художники окружающей среды\nРэй Далтон\nАдам Флетчер",
		"Ведущий дизайнер\nДиего Ланса",
		"Дизайнер уровней\nНоэль Кастелл",
		"Маркетинг\nВиктор Хейл",
		"Офис-менеджер\nСофия Наварро",
		"Звуковой дизайн\nDalveRo",
		"Создано с использованием Unity 3D",
		"Особая благодарность\nИрэн Вальдес\nМартин Фогель\nАна Мораис\nТомас Эррера",
		"Светлой памяти\nЮсуф М. Халден"
	};

	/// <summary>
	/// Each of the three restore outcomes gets its own message: success, nothing to restore, and
	/// failure.
	/// </summary>
	public static string RESTORE_TRANSACTIONS_SUCCESSFUL							= "Все приобретенные текстуры восстановлены!";
	public static string RESTORE_TRANSACTIONS_NONE									= "Нет приобретенных текстур, которые можно восстановить.";
	public static string RESTORE_TRANSACTIONS_FAILED								= "Не удалось восстановить транзакции.";
	
	/// <summary>
	/// The title is the service name, identical in locale_zh.
	/// </summary>
	public static string FACEBOOK_TITLE												= "Facebook";
	/// <summary>
	/// Nine prompts in an order shared with locale_zh. They run from connecting, through network
	/// and invite errors, to the log-out and log-in questions and the invite offers.
	/// </summary>
	public static string[] FACEBOOK_MESSAGE											= {
		"Подключение к Facebook",
		"Соединение с сетью в данный момент недоступно.\nПопытайся еще раз позже.\nПродолжаем локальную игру.",
		"У тебя нет друзей, которых можно пригласить. Нельзя пригласить одного и того же друга более одного раза.",
		"Facebook не подключен.",
		"Приглашай друзей играть в Super Kid Cannon и пополняй жизни!",
		"Выполнен выход из Facebook. Хочешь войти повторно?",
		"Выйти из Facebook?",
		"Войти в Facebook?",
		"Приглашай друзей и получай усиления!"
	};
	
	/// <summary>
	/// Built from the seven constants declared earlier, so changing one of them changes the
	/// matching entry here. The array is filled once, by the static initializer, before the class
	/// is first used.
	/// </summary>
	public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]
	{
		FIRST_PLACE,
		VS,
		LEVEL_COMPLETE,
		WORLD_COMPLETE,
		BEAT_OLD_SCORE,
		JUST_PLAYED,
		CURRENTLY_PLAYED
	};
	
	public static readonly string BONUS_SHOP										= "Магазин бонусов";

	/// <summary>
	/// Ten skin names. SKIN_DESCRIPTIONS below has one entry per name in the same order, and both
	/// follow the order used in locale_zh.
	/// </summary>
	public static readonly string[] SKIN_NAMES = new string[]
	{
		"Нормально",
		"Зомби",
		"Кролик",
		"Золото",
		"Святой Патрик",
		"Жюстина",
		"Пират",
		"Астронавт",
		"Ковбой",
		"Супершейх Кэннон"
	};

	/// <summary>
	/// One description per SKIN_NAMES entry, paired by index; the sixth entry describes the
	/// heroine.
	/// </summary>
	public static readonly string[] SKIN_DESCRIPTIONS = new string[]
	{
		"Это нормальный вид Парняги Кэннона.",
		"Полная трансформация и максимум мозгов.",
		"Кроличьи ушки — больше пушистости.",
		"Панда из чистого золота — больше блеска.",
		"Зеленая шляпа — максимум удачи.",
		"Героиня игры",
		"Пиратский прикид — максимум трофеев.",
		"Cкафандр для максимальных высот.",
		"Шпоры и огроменная шляпа — йи-хо!",
		"Шикарнейший вид!"
	};
															
	/// <summary>
	/// Three praise levels, from high to low. These and the fields down to BEAT_ME are assignable
	/// statics here but const in locale_zh.
	/// </summary>
	public static string PRAISE_HIGH												= "ОТЛИЧНО!";
	public static string PRAISE_MEDIUM												= "Чудесно!";
	public static string PRAISE_LOW													= "ХОРОШО";
	
	/// <summary>
	/// This win label, FB_CHALLENGE_SCORE and OR are English text in this table.
	/// </summary>
	public static string FB_CHALLENGE_WIN											= "BEATEN";
	public static string FB_CHALLENGE_LOSE											= "ЕЩЕ РАЗ!";
	public static string FB_CHALLENGE_SCORE											= "Score";
	
	public static string EXIT														= "ВЫХОД";
	public static string OR															= "Or";
	public static string BEAT_ME													= "ПОБЕДИ!";

	/// <summary>
	/// The \n puts the instruction on its own line under the title.
	/// </summary>
	public static string GATE_TITLE													= "ЗВЕЗДНЫЕ ВРАТА!\nСобирай звезды, чтобы продолжить.";
	public static string GATE_CHOICE												= "Зарабатывай звезды, чтобы продолжить бесплатного!";
}
