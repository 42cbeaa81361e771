/*
 * Holds the game's display text as public static fields whose initializers give English values,
 * and replaces them with another language when initialize is called. initialize switches on
 * Unity's Application.systemLanguage. English, and any language the switch does not name, keep the
 * defaults. Each of ten named languages overwrites the fields, either with inline literals or with
 * the like-named fields of a per-language table such as locale_es or locale_zh. Readers use the
 * fields directly, so the class's statics are its only state, and a value read and stored before
 * initialize runs stays English.
 */
using UnityEngine;

/// <summary>
/// A static class has no instances, and C# runs the field initializers below before any member is
/// first used, so every field reads as English until initialize assigns over it. None of the fields
/// is readonly. That is what lets initialize replace them, and it also means any code can reassign
/// one later.
/// </summary>
public static class locale
{
	//Global
    public static string[] COLLECTIBLE_DESCRIPTIONS = new string[] {"Skip difficult shots! Safely shoot from cannon to cannon for 4 seconds!",
         	"Get extra lives! Keep on playing!",
         	"Maximize your score! Attract all nearby coins and collectibles for 10 seconds!",
         	"Maximize your score! Blast all enemies and breakable blocks on the screen to bits!",
         	"Give all enemies disco fever for 15 seconds!"};
    /// <summary>
    /// Four names, valid indices 0 to 3, while COLLECTIBLE_DESCRIPTIONS above and
    /// POWERUP_SHORT_DESCRIPTIONS below hold five each, so only the two description arrays have a
    /// position 4. An index of 4 here throws IndexOutOfRangeException. initialize replaces the
    /// whole array with a translated one, so a translated array needs the same order for an index
    /// to keep naming the same power-up.
    /// </summary>
    public static string[] POWERUP_NAMES = new string[] {"Bullseye", "Extra Life", "Magnetize", "Bombee"};
    /// <summary>
    /// Five one-line summaries in the same order as the longer COLLECTIBLE_DESCRIPTIONS texts, so
    /// entry 1 of each speaks of extra lives and entry 3 of each speaks of clearing enemies.
    /// Reordering one array without the other pairs a summary with the wrong description.
    /// </summary>
    public static string[] POWERUP_SHORT_DESCRIPTIONS = new string[] {"Skip directly from cannon to cannon.",
    																   "Play longer, buy more lives.",
    																   "Attract coins and collectibles.",
    																   "Kill all enemies in sight.",
    																   "All enemies break out into dance!"};
    /// <summary>
    /// A single label rather than an array. For each of the ten named languages, initialize
    /// replaces it with the value from that language's table, never with an inline literal.
    /// </summary>
    public static string ALL_SKINS = "All Costumes";
    /// <summary>
    /// Five pack names paired by index with PACK_DESCRIPTIONS on the next line, which also has
    /// five, so entry 0 "Starter Pack" goes with "Bunny + More" and entry 4 "Powerup Pack" goes
    /// with "Lots of Powerups". Adding a pack means adding to both arrays at the same position,
    /// here and in each language table, or the pairs drift apart.
    /// </summary>
    public static string[] PACK_NAMES = new string[] { "Starter Pack", "Novice Pack", "Advance Pack", "Extreme Pack", "Powerup Pack" };
    /// <summary>
    /// The blurbs name skins such as Bunny, St. Patty and Zombie that also appear in SKIN_NAMES,
    /// but nothing links the two arrays, so renaming a skin leaves these texts unchanged.
    /// </summary>
    public static string[] PACK_DESCRIPTIONS = new string[] { "Bunny + More", "St. Patty + More", "Zombie + More", "So much stuff!", "Lots of Powerups"};

    //Region: Locale CSV capture

    //Strings not in Translation
    #region
    public static string[] WORLD_NAMES_ENGLISH = new string[] {
        "World 1",
        "World 2",
        "World 3",
        "World 4",
        "World 5"
    };
    //IAP
    public static string IAP_CANCELED_ENGLISH = "Purchase cancelled! You were not charged.";
    /// <summary>
    /// Nineteen messages, indices 0 to 18, chosen by position: entries 1 and 6 say purchasing is
    /// disabled, entry 18 says the item is already owned, and every other entry gives the generic
    /// store-contact error. Despite the ENGLISH suffix, initialize overwrites this array,
    /// IAP_CANCELED_ENGLISH and WORLD_NAMES_ENGLISH in each of the ten named languages, so at run
    /// time they hold the chosen language. An index below 0 or above 18 throws.
    /// </summary>
    public static string[] IAP_ERRORS_ENGLISH = new string[] {
        "Error contacting store, please try again later.",
        "In-App Purchasing is disabled, please enable and try again.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "In-App Purchasing is disabled, please enable and try again.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "Error contacting store, please try again later.",
        "You already own this! You will not be charged."
        };
    #endregion

    //Settings Panel
    public static string[] SETTINGS_TITLES = new string[] {"Report a bug",
                                                            "Check out blog",
                                                            "Privacy Settings",
                                                            "Credits"};
    
    //Pause Panel
    public static string[] PAUSE_TITLES = new string[] {"Report a bug",
                                                        "Sound",
                                                        "Return to Map",
                                                        "Resume"};


    /// <summary>
    /// Sixteen credit blocks, each holding a heading and the lines under it joined by \n, so one
    /// entry renders as several lines. Entries 0 and 5 also end in \n, which adds a trailing empty
    /// line. One source line holds two entries, so counting source lines undercounts entries. The
    /// declaration of RESTORE_TRANSACTIONS_SUCCESSFUL shares the line that closes this array.
    /// </summary>
    public static string[] CREDITS = new string[] {    "\"Super Kid Cannon\"\nby Melnetro Interactive\n",
                                                        "Executive Producers\nAlex \"Ace\" Morgan\nJordan Blake\nCasey Blake",
                                                        "Producer\nTaylor Reed",                                                        "Lead Engineer\nSam Carter",
                                                        "Engineers\nChris \"CJ\" Hayes\nRiley Brooks\nDrew Palmer\nLee Chen\nMorgan Ellis\nJamie R. Fox",
                                                        "Support Engineers\nAvery Lane\nQuinn Harper\nRowan Price\nDev K\nParker Stone\n",
                                                        "Lead Artist\nBlake Torres",
                                                        "Environment Artists\nCameron Wells\nDakota Hill",
                                                        "Lead Designer\nEmery Cruz",
                                                        "Level Designer\nFinley Torres",
                                                        "Marketing\nHayden Cole",
                                                        "Office Manager\nJesse Ward",
                                                        "Sound Design\nTonewave Audio",
                                                        "Built with Unity 3D",
                                                        "Special Thanks\nKendall Shaw\nLogan Pierce\nMarley Dean\nNoel Grant",
                                                        "In Loving Memory of\nPeyton A. Morgan"};    public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "All purchased skins restored!";
    /// <summary>
    /// The three restore outcomes (success, nothing to restore, failure) sit together, but the
    /// success message is declared at the end of the CREDITS line above, where a search by line can
    /// miss it. All three are replaced from the language tables in each named language, never by
    /// inline text.
    /// </summary>
    public static string RESTORE_TRANSACTIONS_NONE = "No purchased skins to restore.";
    /// <summary>
    /// Like the other two restore messages, it is plain text with no placeholders, so no count or
    /// item name is filled in.
    /// </summary>
    public static string RESTORE_TRANSACTIONS_FAILED = "Failed to restore transactions.";

    ////ApplicationStore
    public static string NETWORK_ERROR_MESSAGE = "Network Connection Currently Unavailable.\nTry Again Later.\nContinuing Offline Play.";
    /// <summary>
    /// NETWORK_ERROR_MESSAGE above holds three lines and this message two, split by \n, so whatever
    /// displays them must allow more than one line. Both are set inline for Spanish, French,
    /// Italian, German and Portuguese, but are read from the tables for Chinese, Japanese, Korean,
    /// Arabic and Russian.
    /// </summary>
    public static string DOUBLE_ACCOUNT_LOGIN = "Connected on another device.\nLogging out of this device.";

    ////Facebook
    public static string FACEBOOK_APPREQUEST_TITLE = "VELVEVIO Invites!";
    /// <summary>
    /// Pairs with FACEBOOK_APPREQUEST_TITLE above, and neither has placeholders. Both are replaced
    /// by inline literals in the five European cases of initialize and from the tables in the other
    /// five, so a wording change must be made in all of those places.
    /// </summary>
    public static string FACEBOOK_APPREQUEST_MESSAGE = "Come Play Super Kid Cannon With Me!";
    /// <summary>
    /// Although it is the service's own name, initialize still swaps it for each named language's
    /// table value, so a table can supply another script or spelling.
    /// </summary>
    public static string FACEBOOK_TITLE = "Facebook";
    /// <summary>
    /// Nine messages picked by index 0 to 8. Entry 1 repeats NETWORK_ERROR_MESSAGE's text as a
    /// separate literal, so editing one leaves the other unchanged. Entries 4 and 8 are two
    /// different invite prompts, one offering lives and one offering power-ups. Each named language
    /// replaces the whole array from its table, so a table needs the same nine positions in the
    /// same order.
    /// </summary>
    public static string[] FACEBOOK_MESSAGE = new string[] {    "Connecting to Facebook",
                                                                "Network Connection Currently Unavailable.\nTry Again Later.\nContinuing Offline Play.",
                                                                "You have no friends eligible for invite. You can't invite the same friend more than once.",
                                                                "Facebook not initialized.",
                                                                "Invite friends to play Super Kid Cannon and and Refill Lives!",
                                                                "Logged out of Facebook would you like to re-login?",
                                                                "Log out of Facebook?",
                                                                "Log into Facebook?",
                                                                "Invite friends to play Super Kid Cannon and get Free Powerups!" };

    ////ButtonStrings
    public static string BUTTON_TEXT_OK = "OK";
    /// <summary>
    /// The button captions are upper case except BUTTON_TEXT_OK. The inline translations keep upper
    /// case for NEXT, BACK and PLAY (Spanish "SEGUIR", German "WEITER"), while the OK caption
    /// varies, with Spanish using "Vale".
    /// </summary>
    public static string BUTTON_TEXT_NEXT = "NEXT";
    public static string BUTTON_TEXT_BACK = "BACK";
    public static string BUTTON_TEXT_PLAY = "PLAY";

    ////Dialogue Titles
    public static string TAP_TO_START = "Tap to Start";
    public static string DIALOGUE_TITLE_DAILY_GIFT = "Daily Gift!";
    /// <summary>
    /// "Extra Life" for buying and "Refill Lives!" for refilling are distinct titles.
    /// REFILL_LIVES_TEXT further down holds the refill words again, without the "!", as a separate
    /// field.
    /// </summary>
    public static string DIALOGUE_TITLE_BUY_LIVES = "Extra Life";
    public static string DIALOGUE_TITLE_REFILL_LIVES = "Refill Lives!";
    public static string DIALOGUE_TITLE_PURCHASE = "Shop";
    /// <summary>
    /// Only the dialogue's heading. PAUSE_TITLES earlier holds the four pause entries, indexed 0 to
    /// 3: bug report, sound, return to map and resume.
    /// </summary>
    public static string DIALOGUE_TITLE_PAUSE = "Pause";
    public static string DIALOGUE_TITLE_LEVEL = "Level";
    /// <summary>
    /// Only the dialogue's heading. SETTINGS_TITLES earlier holds the four settings entries,
    /// indexed 0 to 3: bug report, blog, privacy settings and credits.
    /// </summary>
    public static string DIALOGUE_TITLE_SETTINGS = "Settings";

    ////Dialogue General
    public static string BUY_MORE_LIVES = "Kid Cannon is out of lives! Buy more to continue and save Justine, or start over!";
    /// <summary>
    /// Despite the name, the value is the label "Log Out", not a question. The question "Log out of
    /// Facebook?" is entry 6 of FACEBOOK_MESSAGE.
    /// </summary>
    public static string ARE_YOU_SURE_FACEBOOK = "Log Out";
    /// <summary>
    /// Plural label, with the singular on the next line. Some translations differ by more than an
    /// ending, for example Italian "Gratis più volte" against "Gratis 1 volta", so neither form can
    /// be built from the other.
    /// </summary>
    public static string FREE_USES = "Free Uses";
    public static string FREE_USE = "Free Use";
    /// <summary>
    /// Separate from FACEBOOK_MESSAGE entry 4, which also ties invites to lives, so the two can be
    /// worded and translated independently.
    /// </summary>
    public static string FREE_LIVES = "Invite for Free Lives!";
    public static string FREE = "Free";
    /// <summary>
    /// General score label. FB_CHALLENGE_SCORE further down holds the same English word in a
    /// separate field; German sets both to "Punkte" and Spanish sets both to "Puntuación", but each
    /// must be changed on its own.
    /// </summary>
    public static string SCORE_LOCALIZED = "Score";
    public static string INVITE_BUTTON_ASK_TEXT = "Invite";
    public static string REFILL_LIVES_TEXT = "Refill Lives";
    /// <summary>
    /// A full sentence with no trailing period in English, while the Spanish and French versions in
    /// initialize end with one.
    /// </summary>
    public static string INVITE_HAS_REPLENISHED_HEARTS = "All your hearts have been replenished";

    ////MessageBoard
    public static string BONUS_SCORE_STRING = "Bonus Score +";
    /// <summary>
    /// These single message-board labels sit beside BONUS_SCORE_STRING, which ends in "+" so that
    /// appending a number such as 250 gives "Bonus Score +250". Every inline translation keeps that
    /// trailing "+".
    /// </summary>
    public static string FIRST_PLACE = "First Place";
    public static string VS = "VS";
    public static string LEVEL_COMPLETE = "Level Complete";
    public static string WORLD_COMPLETE = "World Complete";
    public static string BEAT_OLD_SCORE = "Beat Old Score";
    public static string JUST_PLAYED = "Just Played";
    public static string CURRENTLY_PLAYED = "Currently Playing";
    /// <summary>
    /// Seven entries that follow, in order, the seven single fields FIRST_PLACE to
    /// CURRENTLY_PLAYED, yet the two are separate values: entry 2 reads "Completed Level" while
    /// LEVEL_COMPLETE reads "Level Complete". The five European cases set the single fields by
    /// literal but take this array from their table, so the two sets can differ in wording.
    /// </summary>
    public static string[] MESSAGE_BOARD_STRINGS = new string[] {   "First Place",
                                                                    "VS",
                                                                    "Completed Level",
                                                                    "World Complete",
                                                                    "Beat Old Score",
                                                                    "Just Played",
                                                                    "Currently Playing"};

    ////PowerUp
    public static string POWERUPS_OWNED = " owned";

    ////PurchaseManager
    public static string SKIN_UNEQUIP = "Unequip";
    /// <summary>
    /// Toggle pair with SKIN_UNEQUIP just above. The inline translations use short forms here, such
    /// as German "Ableg"/"Anleg" and Portuguese "Desequip.".
    /// </summary>
    public static string SKIN_EQUIP = "Equip";
    /// <summary>
    /// One sentence with nothing to fill in; each named language replaces it, inline in the five
    /// European cases and from a table in the rest.
    /// </summary>
    public static string NO_DEALS = "Watch this space for special deals!";
    public static string SALE = "Sale!";
    public static string DIALOGUE_TITLE_FREE_GIFT = "Free Gift!";
    public static string BUY = "Buy";
    public static string BONUS_SHOP = "Bonus Shop";
    /// <summary>
    /// Same English text as most IAP_ERRORS_ENGLISH entries, but a separate field. The European
    /// cases give it their own inline wording, for example French "Impossible de contacter la
    /// boutique…", while the array comes from the tables, so the two need not match after
    /// translation.
    /// </summary>
    public static string PURCHASE_ERROR = "Error contacting store, please try again later.";
    
    ////SKIN
    public static string[] SKIN_NAMES = new string[] {  "Normal",
                                                        "Zombie",
                                                        "Bunny",
                                                        "Gold",
                                                        "St. Patty",
                                                        "Justine",
                                                        "Pirate",
                                                        "Astronaut",
                                                        "Cowboy",
                                                        "Super Sheikh Cannon"
                                                    };

    /// <summary>
    /// Ten descriptions matched by index to the ten SKIN_NAMES above, for example entry 3 "Gold"
    /// with the gold panda line and entry 9 with "Looking Chic!". The trailing comma after the last
    /// entry adds no eleventh item. Both arrays are replaced from the same table in each named
    /// language.
    /// </summary>
    public static string[] SKIN_DESCRIPTIONS = new string[] {   "This is Kid Cannon's normal look",
                                                                "Total transformation for maximum brains",
                                                                "Fluffy bunny ears for maximum fluffiness",
                                                                "Solid gold panda for maximum shininess",
                                                                "A lucky green top hat for maximum luckiness",
                                                                "The heroine of the game",
                                                                "Eyepatch and pegleg for maximum booty",
                                                                "A spacesuit for maximum height",
                                                                "Spurs and ten-gallon hat for maximum yeehaw!",
                                                                "Looking Chic!",
                                                            };

    /// <summary>
    /// Label for the restore action, distinct from the three RESTORE_TRANSACTIONS_* result
    /// messages. The European cases set it inline, while the other five read it from their tables.
    /// </summary>
    public static string RESTORE_TRANSACTIONS = "Restore purchases";

    ////SKY_GATE
    public static string GATE_TITLE = "STAR GATE!\nCollect stars to continue.";
    /// <summary>
    /// GATE_TITLE above has two lines split by \n, a heading and an instruction. Both gate strings
    /// are taken from the tables in every named language and are never set inline.
    /// </summary>
    public static string GATE_CHOICE = "Earn stars to continue for free!";

    ////SKY_PowerUpMapConfirmationDialog
    public static string ENERGY_TUTORIAL_TITLE = "Getting tired";
    /// <summary>
    /// The energy explanation is split across two fields, with the sentence about the waiting time
    /// in ENERGY_TUTORIAL_BODY_2 on the next line.
    /// </summary>
    public static string ENERGY_TUTORIAL_BODY = "When you lose all your hearts, Kid Cannon's energy meter goes down, until he is too tired to continue.";
    /// <summary>
    /// The 20-minute figure is only text, and nothing in this class links it to a timer. A
    /// different recovery time means editing this string, the five inline translations in
    /// initialize and each language table.
    /// </summary>
    public static string ENERGY_TUTORIAL_BODY_2 = "It takes 20 minutes to regain enough energy for one more go.";

    ////SKY_ResumeDialog
    public static string ENERGY_TITLE = "So tired...";
    /// <summary>
    /// A body ending in a question, paired by name with ENERGY_TITLE above. Both are set inline for
    /// the five European languages and from the tables for the other five.
    /// </summary>
    public static string ENERGY_BODY = "Kid Cannon is feeling tired, and needs to rest for a while. Revive him early?";

    ////SKY_TITLE
    public static string PRAISE_HIGH = "EXCELLENT!";
    /// <summary>
    /// Three praise levels from high to low. The English high and medium carry "!" and the low does
    /// not, and the translations do not all keep upper case, for example German "Großartig!".
    /// </summary>
    public static string PRAISE_MEDIUM = "GREAT!";
    public static string PRAISE_LOW = "GOOD";
    /// <summary>
    /// The beaten and try-again labels for a challenge result. FB_CHALLENGE_SCORE below holds its
    /// own score word, kept apart from SCORE_LOCALIZED.
    /// </summary>
    public static string FB_CHALLENGE_WIN = "BEATEN";
    public static string FB_CHALLENGE_LOSE = "TRY AGAIN";
    public static string FB_CHALLENGE_SCORE = "Score";

    ////SKY_UI
    public static string EXIT = "Exit";
    /// <summary>
    /// A single connective word between two choices. It is replaced per language, with Spanish and
    /// Italian giving "O" and French "OU".
    /// </summary>
    public static string OR = "Or";

    ////SKY_WorldMapUI
    public static string BEAT_ME = "BEAT ME";

    ////SKY_invitePanel
    public static string RESULTS_FB_INVITE_TXT = "INVITE";

    #region LocaleAssignment
    /// <summary>
    /// Assigns each field the value for the language read from Application.systemLanguage. It
    /// returns nothing and sets no flag, so a second call repeats the same assignments for the same
    /// system language. The English case assigns nothing, so once a run replaces the defaults, they
    /// are not restored. Call it before any code reads and keeps a copy of a string, because an
    /// earlier copy stays English. RESULTS_FB_INVITE_TXT is assigned in no case, so it stays
    /// "INVITE" in every language.
    /// </summary>
    public static void initialize()
    {
        //Localization
        switch (Application.systemLanguage)
        {
            // The field initializers already hold English text, so this case only breaks.
            case SystemLanguage.English:
                break;

            //Spanish Begin
            case SystemLanguage.Spanish:
                // Spanish reads the arrays and the first group of strings from locale_es and sets
                // most of the later single strings inline. It goes back to the table for
                // FACEBOOK_TITLE, FACEBOOK_MESSAGE, MESSAGE_BOARD_STRINGS, BONUS_SHOP, SKIN_NAMES,
                // SKIN_DESCRIPTIONS and the two gate strings. Editing a Spanish text means first
                // checking which of the two places supplies that field.
                COLLECTIBLE_DESCRIPTIONS = locale_es.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_es.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_es.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_es.ALL_SKINS;
                PACK_NAMES = locale_es.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_es.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_es.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_es.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_es.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_es.SETTINGS_TITLES;
                PAUSE_TITLES = locale_es.PAUSE_TITLES;
                // Assigns the array reference, so locale.CREDITS and locale_es.CREDITS become the
                // same array object, and writing to an element through either name changes what
                // both show.
                CREDITS = locale_es.CREDITS;  
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_es.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_es.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED  = locale_es.RESTORE_TRANSACTIONS_FAILED;

                ////ApplicationStore
                NETWORK_ERROR_MESSAGE = "La conexión a la red no está disponible.\nVuelve a intentarlo más tarde.\nContinuando la partida sin conexión...";
                // The inline Spanish keeps the \n breaks of the English text, so the message still
                // shows as two lines.
                DOUBLE_ACCOUNT_LOGIN = "Se ha establecido conexión en otro dispositivo.\nCerrando sesión en este dispositivo...";

                ////Facebook
                FACEBOOK_APPREQUEST_TITLE = "¡Invitaciones a VELVEVIO!";
                // The Spanish invite texts are inline literals, unlike FACEBOOK_TITLE and
                // FACEBOOK_MESSAGE on the next lines, which come from locale_es.
                FACEBOOK_APPREQUEST_MESSAGE = "¡Ven a jugar a Super Kid Cannon conmigo!";
                FACEBOOK_TITLE = locale_es.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_es.FACEBOOK_MESSAGE;

                ////ButtonStrings
                BUTTON_TEXT_OK = "Vale";
                BUTTON_TEXT_NEXT = "SEGUIR";
                BUTTON_TEXT_BACK = "ATRÁS";
                BUTTON_TEXT_PLAY = "JUGAR";

                ////Dialogue Titles
                TAP_TO_START = "Toca para jugar";
                DIALOGUE_TITLE_DAILY_GIFT = "¡Regalo diario!";
                DIALOGUE_TITLE_BUY_LIVES = "Vida extra";
                DIALOGUE_TITLE_REFILL_LIVES = "Rellenar vidas";
                DIALOGUE_TITLE_PURCHASE = "Tienda";
                DIALOGUE_TITLE_PAUSE = "Pausa";
                DIALOGUE_TITLE_LEVEL = "Nivel";
                DIALOGUE_TITLE_SETTINGS = "Ajustes";

                ////Dialogue General
                BUY_MORE_LIVES = "¡Kid Cannon se ha quedado sin vidas! Compra más para continuar y salvar a Justine, ¡o vuelve a empezar!";
                ARE_YOU_SURE_FACEBOOK = "Cerrar sesión";
                FREE_USES = "Usos gratis";
                FREE_USE = "Uso gratis";
                FREE_LIVES = "¡Invita para ganar vidas gratis!";
                FREE = "Gratis";
                SCORE_LOCALIZED = "Puntuación";
                INVITE_BUTTON_ASK_TEXT = "Invitar";
                REFILL_LIVES_TEXT = "Rellenar vidas";
                INVITE_HAS_REPLENISHED_HEARTS = "Todos tus corazones se han rellenado.";

                ////MessageBoard
                BONUS_SCORE_STRING = "Puntuación de bonificación +";
                FIRST_PLACE = "Primer lugar";
                VS = "VS";
                LEVEL_COMPLETE = "Nivel completado";
                WORLD_COMPLETE = "Mundo completado";
                BEAT_OLD_SCORE = "Superar puntuación antigua";
                JUST_PLAYED = "Recién jugado";
                CURRENTLY_PLAYED = "Jugando actualmente";
                // The single message-board fields above are Spanish literals, but the parallel
                // array comes from locale_es, so the two sets are edited separately and can differ
                // in wording.
                MESSAGE_BOARD_STRINGS = locale_es.MESSAGE_BOARD_STRINGS;

                ////PowerUp
                POWERUPS_OWNED = " en posesión";

                ////PurchaseManager
                SKIN_UNEQUIP = "Quitar";
                SKIN_EQUIP = "Equipar";
                NO_DEALS = "¡Visita este espacio para ver ofertas especiales!";
                SALE = "¡Oferta!";
                DIALOGUE_TITLE_FREE_GIFT = "¡Regalo gratis!";
                BUY = "Compra";
                // BONUS_SHOP is the only string of the PurchaseManager group that comes from the
                // table; the rest of that group is set inline. The French, Italian, German and
                // Portuguese cases follow the same split.
                BONUS_SHOP = locale_es.BONUS_SHOP;
                PURCHASE_ERROR = "Error al conectar con la tienda, inténtalo más tarde.";

                ////SKIN
                SKIN_NAMES = locale_es.SKIN_NAMES;
                // Names and descriptions both come from locale_es, so that table sets their
                // lengths, and the two must match position for position for a skin's name and text
                // to agree.
                SKIN_DESCRIPTIONS = locale_es.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = "Restaurar compras";

                ////SKY_GATE
                GATE_TITLE = locale_es.GATE_TITLE;
                GATE_CHOICE = locale_es.GATE_CHOICE;

                ////SKY_PowerUpMapConfirmationDialog
                ENERGY_TUTORIAL_TITLE = "Empiezo a cansarme";
                ENERGY_TUTORIAL_BODY = "Cuando pierdes todos tus corazones, la barra de energía de Kid Cannon disminuye hasta que esté muy cansado para continuar.";
                ENERGY_TUTORIAL_BODY_2 = "La energía tardará 20 minutos en recargarse lo suficiente para otro intento.";

                ////SKY_ResumeDialog
                ENERGY_TITLE = "Muy cansado...";
                ENERGY_BODY = "Kid Cannon está muy cansado, y necesita descansar un poco. ¿Quieres reanimarlo?";

                ////SKY_TITLE
                PRAISE_HIGH = "EXCELENTE!";
                PRAISE_MEDIUM = "¡MUY BIEN!";
                PRAISE_LOW = "BIEN";
                FB_CHALLENGE_WIN = "VENCIDO";
                FB_CHALLENGE_LOSE = "OTRA VEZ";
                FB_CHALLENGE_SCORE = "Puntuación";

                ////SKY_UI
                EXIT = "SALIR";
                OR = "O";

                ////SKY_WorldMapUI
                BEAT_ME = "VÉNCEME";

                // Ends the Spanish case. C# does not let a case section with statements fall
                // through, so each language case ends in break.
                break;
            //Spanish End

            //French Begin
            case SystemLanguage.French:
                COLLECTIBLE_DESCRIPTIONS = locale_fr.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_fr.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_fr.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_fr.ALL_SKINS;
                PACK_NAMES = locale_fr.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_fr.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_fr.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_fr.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_fr.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_fr.SETTINGS_TITLES;
                PAUSE_TITLES = locale_fr.PAUSE_TITLES;
                CREDITS = locale_fr.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_fr.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_fr.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED = locale_fr.RESTORE_TRANSACTIONS_FAILED;

                ////ApplicationStore
                NETWORK_ERROR_MESSAGE = "Connexion au réseau actuellement indisponible. \nRéessayez plus tard. Continuez à jouer hors ligne.";
                DOUBLE_ACCOUNT_LOGIN = "Connexion depuis un autre appareil.\nDéconnexion de cet appareil.";

                ////Facebook
                FACEBOOK_APPREQUEST_TITLE = "Invitations à VELVEVIO\u00A0!";
                FACEBOOK_APPREQUEST_MESSAGE = "Viens jouer à Super Kid Cannon avec moi\u00A0!";
                FACEBOOK_TITLE = locale_fr.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_fr.FACEBOOK_MESSAGE;

                ////ButtonStrings
                BUTTON_TEXT_OK = "OK";
                BUTTON_TEXT_NEXT = "SUITE";
                BUTTON_TEXT_BACK = "RETOUR";
                BUTTON_TEXT_PLAY = "JOUER";

                ////Dialogue Titles
                TAP_TO_START = "Touchez l'écran pour commencer";
                DIALOGUE_TITLE_DAILY_GIFT = "Cadeau du jour\u00A0!";
                DIALOGUE_TITLE_BUY_LIVES = "Vie supplémentaire";
                DIALOGUE_TITLE_REFILL_LIVES = "Récupérez des vies\u00A0!";
                DIALOGUE_TITLE_PURCHASE = "Boutique";
                DIALOGUE_TITLE_PAUSE = "Pause";
                DIALOGUE_TITLE_LEVEL = "Niveau";
                DIALOGUE_TITLE_SETTINGS = "Paramètres";

                ////Dialogue General
                BUY_MORE_LIVES = "Kid Cannon n'a plus de vie\u00A0! Achetez-en pour continuer et sauver Justine, ou recommencez depuis le début\u00A0!";
                ARE_YOU_SURE_FACEBOOK = "Se déconnecter";
                FREE_USES = "Utilisations gratuites";
                FREE_USE = "Utilisation gratuite";
                FREE_LIVES = "Invitez des amis pour bénéficier de vies gratuites\u00A0!";
                FREE = "Gratuit";
                SCORE_LOCALIZED = "Score";
                INVITE_BUTTON_ASK_TEXT = "Inviter";
                REFILL_LIVES_TEXT = "Récupérer des vies";
                INVITE_HAS_REPLENISHED_HEARTS = "Tous vos cœurs ont été restaurés.";

                ////MessageBoard
                BONUS_SCORE_STRING = "Score bonus +";
                FIRST_PLACE = "Première place";
                VS = "VS";
                LEVEL_COMPLETE = "Niveau terminé";
                WORLD_COMPLETE = "Monde terminé";
                BEAT_OLD_SCORE = "A battu le record";
                JUST_PLAYED = "Vient de jouer";
                CURRENTLY_PLAYED = "Est en train de jouer";
                MESSAGE_BOARD_STRINGS = locale_fr.MESSAGE_BOARD_STRINGS;

                ////PowerUp
                POWERUPS_OWNED = " détenu(es)";

                ////PurchaseManager
                SKIN_UNEQUIP = "Retirer";
                SKIN_EQUIP = "Équiper";
                NO_DEALS = "Retrouvez ici des offres spéciales\u00A0!";
                SALE = "Promo\u00A0!";
                DIALOGUE_TITLE_FREE_GIFT = "Cadeau gratuit\u00A0!";
                BUY = "Acheter";
                BONUS_SHOP = locale_fr.BONUS_SHOP;
                // The French purchase error is an inline literal and is independent of
                // IAP_ERRORS_ENGLISH, which French takes whole from locale_fr.
                PURCHASE_ERROR = "Impossible de contacter la boutique, veuillez réessayer ultérieurement.";

                ////SKIN
                SKIN_NAMES = locale_fr.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_fr.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = "Restaurer achats";

                ////SKY_GATE
                GATE_TITLE = locale_fr.GATE_TITLE;
                GATE_CHOICE = locale_fr.GATE_CHOICE;

                ////SKY_PowerUpMapConfirmationDialog
                ENERGY_TUTORIAL_TITLE = "La fatigue s'installe";
                ENERGY_TUTORIAL_BODY = "Une fois tous vos cœurs perdus, la jauge d'énergie de Kid Cannon se vide, jusqu'à ce qu'il soit trop fatigué pour continuer.";
                ENERGY_TUTORIAL_BODY_2 = "Il faut 20 minutes pour récupérer assez d'énergie pour un autre essai.";

                ////SKY_ResumeDialog
                ENERGY_TITLE = "Quel coup de barre...";
                ENERGY_BODY = "Kid Cannon est épuisé, et doit se reposer un peu. Voulez-vous lui conférer une vigueur nouvelle ?";

                ////SKY_TITLE
                PRAISE_HIGH = "EXCELLENT !";
                PRAISE_MEDIUM = "Super !";
                PRAISE_LOW = "Bien";
                FB_CHALLENGE_WIN = "BATTU";
                FB_CHALLENGE_LOSE = "RETENTE";
                FB_CHALLENGE_SCORE = "Score";

                ////SKY_UI
                EXIT = "QUITTER";
                OR = "OU";

                ////SKY_WorldMapUI
                BEAT_ME = "FAIS MIEUX";

                break;
            //French End

            //Italian Begin
            case SystemLanguage.Italian:
                // Italian reads the same fields from locale_it that Spanish and French read from
                // their tables, and sets the rest with inline literals.
                COLLECTIBLE_DESCRIPTIONS = locale_it.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_it.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_it.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_it.ALL_SKINS;
                PACK_NAMES = locale_it.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_it.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_it.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_it.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_it.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_it.SETTINGS_TITLES;
                PAUSE_TITLES = locale_it.PAUSE_TITLES;
                CREDITS = locale_it.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_it.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_it.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED  = locale_it.RESTORE_TRANSACTIONS_FAILED;

                ////ApplicationStore
                NETWORK_ERROR_MESSAGE = "La connessione alla rete non è al momento disponibile.\nRiprova più tardi.\nLa partita proseguirà offline.";
                DOUBLE_ACCOUNT_LOGIN = "Hai eseguito l'accesso da un altro dispositivo.\nStai per uscire da questo.";

                ////Facebook
                FACEBOOK_APPREQUEST_TITLE = "Inviti VELVEVIO!";
                FACEBOOK_APPREQUEST_MESSAGE = "Vieni a giocare con me a Super Kid Cannon!";
                FACEBOOK_TITLE = locale_it.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_it.FACEBOOK_MESSAGE;

                ////ButtonStrings
                BUTTON_TEXT_OK = "OK";
                BUTTON_TEXT_NEXT = "VIA";
                BUTTON_TEXT_BACK = "INDIETRO";
                BUTTON_TEXT_PLAY = "GIOCA";

                ////Dialogue Titles
                TAP_TO_START = "Tocca per iniziare";
                DIALOGUE_TITLE_DAILY_GIFT = "Regalo del giorno!";
                DIALOGUE_TITLE_BUY_LIVES = "Vita extra";
                DIALOGUE_TITLE_REFILL_LIVES = "Ripristina vite!";
                DIALOGUE_TITLE_PURCHASE = "Negozio";
                DIALOGUE_TITLE_PAUSE = "Pausa";
                DIALOGUE_TITLE_LEVEL = "Livello";
                DIALOGUE_TITLE_SETTINGS = "Impostazioni";

                ////Dialogue General
                BUY_MORE_LIVES = "Kid Cannon ha finito le vite! Comprane altre, se vuoi continuare e salvare Justine, oppure ricomincia!";
                ARE_YOU_SURE_FACEBOOK = "Esci";
                FREE_USES = "Gratis più volte";
                FREE_USE = "Gratis 1 volta";
                FREE_LIVES = "Invita e ottieni vite extra!";
                FREE = "Gratis";
                SCORE_LOCALIZED = "Punteggio";
                INVITE_BUTTON_ASK_TEXT = "Invito";
                REFILL_LIVES_TEXT = "Ripristina vite";
                INVITE_HAS_REPLENISHED_HEARTS = "Tutti i tuoi cuori sono stati ripristinati";

                ////MessageBoard
                BONUS_SCORE_STRING = "Punteggio bonus +";
                FIRST_PLACE = "Primo posto";
                VS = "VS";
                LEVEL_COMPLETE = "Livello completo";
                WORLD_COMPLETE = "Mondo completo";
                BEAT_OLD_SCORE = "Hai battuto il record";
                JUST_PLAYED = "Appena giocato";
                CURRENTLY_PLAYED = "In corso";
                MESSAGE_BOARD_STRINGS = locale_it.MESSAGE_BOARD_STRINGS;

                ////PowerUp
                POWERUPS_OWNED = " che possiedi";

                ////PurchaseManager
                SKIN_UNEQUIP = "Togli";
                SKIN_EQUIP = "Indossa";
                NO_DEALS = "Guarda qui per le ultime offerte speciali!";
                SALE = "Offertona!";
                DIALOGUE_TITLE_FREE_GIFT = "Regalo!";
                BUY = "Compra";
                BONUS_SHOP = locale_it.BONUS_SHOP;
                PURCHASE_ERROR = "Errore nel contattare lo Store, riprova più tardi.";

                ////SKIN
                SKIN_NAMES = locale_it.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_it.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = "Ripristina acquisti";

                ////SKY_GATE
                GATE_TITLE = locale_it.GATE_TITLE;
                GATE_CHOICE = locale_it.GATE_CHOICE;

                ////SKY_PowerUpMapConfirmationDialog
                ENERGY_TUTORIAL_TITLE = "Ti stai stancando";
                ENERGY_TUTORIAL_BODY = "Quando perdi tutti i tuoi cuori, la barra energia di Kid Cannon decresce fino a rendergli impossibile continuare.";
                ENERGY_TUTORIAL_BODY_2 = "Occorrono 20 minuti affinché recuperi abbastanza energia da rimettersi in piedi.";

                ////SKY_ResumeDialog
                ENERGY_TITLE = "Che stanchezza...";
                ENERGY_BODY = "Kid Cannon è stanco e ha bisogno di riposarsi per un po'. Vuoi rimetterlo in forma più in fretta?";

                ////SKY_TITLE
                PRAISE_HIGH = "ECCELLENTE!";
                PRAISE_MEDIUM = "GRANDE!";
                PRAISE_LOW = "BENE";
                FB_CHALLENGE_WIN = "Battuto";
                FB_CHALLENGE_LOSE = "Riprovare";
                FB_CHALLENGE_SCORE = "Punteggio";

                ////SKY_UI
                EXIT = "USCIRE";
                OR = "O";

                ////SKY_WorldMapUI
                BEAT_ME = "BEAT ME";

                break;
            //Italian End

            //German Begin
            case SystemLanguage.German:
                // German begins like the others by reading arrays from locale_de. The fields after
                // the "No Capture" comment come from the same table too, so that comment does not
                // change where the values are read from.
                COLLECTIBLE_DESCRIPTIONS = locale_de.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_de.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_de.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_de.ALL_SKINS;
                PACK_NAMES = locale_de.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_de.PACK_DESCRIPTIONS;

                //No Capture
                WORLD_NAMES_ENGLISH = locale_de.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_de.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_de.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_de.SETTINGS_TITLES;
                PAUSE_TITLES = locale_de.PAUSE_TITLES;
                CREDITS = locale_de.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_de.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_de.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED  = locale_de.RESTORE_TRANSACTIONS_FAILED;

                ////ApplicationStore
                NETWORK_ERROR_MESSAGE = "Netzwerkverbindung zurzeit nicht verfügbar.\nVersuche es später erneut.\nOffline-Spiel wird fortgesetzt.";
                DOUBLE_ACCOUNT_LOGIN = "Verbindung auf anderem Gerät hergestellt.\nDieses Gerät wird abgemeldet.";

                ////Facebook
                FACEBOOK_APPREQUEST_TITLE = "VELVEVIO-Einladungen!";
                FACEBOOK_APPREQUEST_MESSAGE = "Komm, spiel Super Kid Cannon mit mir!";
                FACEBOOK_TITLE = locale_de.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_de.FACEBOOK_MESSAGE;

                ////ButtonStrings
                BUTTON_TEXT_OK = "OK";
                BUTTON_TEXT_NEXT = "WEITER";
                BUTTON_TEXT_BACK = "ZURÜCK";
                BUTTON_TEXT_PLAY = "SPIELEN";

                ////Dialogue Titles
                TAP_TO_START = "Zum Starten tippen";
                DIALOGUE_TITLE_DAILY_GIFT = "Tagesgeschenk!";
                DIALOGUE_TITLE_BUY_LIVES = "Extra-Leben";
                DIALOGUE_TITLE_REFILL_LIVES = "Leben auffüllen!";
                DIALOGUE_TITLE_PURCHASE = "Shop";
                DIALOGUE_TITLE_PAUSE = "Pause";
                DIALOGUE_TITLE_LEVEL = "Level";
                DIALOGUE_TITLE_SETTINGS = "Einstellungen";

                ////Dialogue General
                BUY_MORE_LIVES = "Kid Cannon hat keine Leben mehr! Kaufe mehr, um fortzufahren und Justine zu retten, oder fang von vorn an!";
                ARE_YOU_SURE_FACEBOOK = "Abmelden";
                FREE_USES = "Gratis-Nutzungen";
                FREE_USE = "Gratis-Nutzung";
                FREE_LIVES = "Sende Einladungen für Extra-Leben!";
                FREE = "Gratis";
                SCORE_LOCALIZED = "Punkte";
                INVITE_BUTTON_ASK_TEXT = "Einladen";
                REFILL_LIVES_TEXT = "Leben auffüllen";
                INVITE_HAS_REPLENISHED_HEARTS = "All deine Herzen wurden aufgefüllt";

                ////MessageBoard
                BONUS_SCORE_STRING = "Bonuspunkte +";
                FIRST_PLACE = "Erster Platz";
                VS = "VS";
                LEVEL_COMPLETE = "Level abgeschlossen";
                WORLD_COMPLETE = "Welt abgeschlossen";
                BEAT_OLD_SCORE = "Alte Punktzahl schlagen";
                JUST_PLAYED = "Gerade gespielt";
                CURRENTLY_PLAYED = "Laufendes Spiel";
                MESSAGE_BOARD_STRINGS = locale_de.MESSAGE_BOARD_STRINGS;

                ////PowerUp
                POWERUPS_OWNED = " im Besitz";

                ////PurchaseManager
                SKIN_UNEQUIP = "Ableg";
                // German short forms for the equip toggle. Like the other strings of that group
                // except BONUS_SHOP, they are inline literals.
                SKIN_EQUIP = "Anleg";
                NO_DEALS = "Hier findest du Sonderangebote!";
                SALE = "Sonderangebot!";
                DIALOGUE_TITLE_FREE_GIFT = "Kostenloses Geschenk!";
                BUY = "Kaufen";
                BONUS_SHOP = locale_de.BONUS_SHOP;
                PURCHASE_ERROR = "Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.";

                ////SKIN
                SKIN_NAMES = locale_de.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_de.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = "Käufe wiederherst";

                ////SKY_GATE
                GATE_TITLE = locale_de.GATE_TITLE;
                GATE_CHOICE = locale_de.GATE_CHOICE;

                ////SKY_PowerUpMapConfirmationDialog
                ENERGY_TUTORIAL_TITLE = "Müdigkeit";
                ENERGY_TUTORIAL_BODY = "Sobald du alle Herzen verlierst, sinkt Kid Cannons Energieanzeige - bis er zu müde ist, um weiterzumachen.";
                ENERGY_TUTORIAL_BODY_2 = "Es dauert 20 Minuten, wieder genug Energie für einen weiteren Durchgang herzustellen.";

                ////SKY_ResumeDialog
                ENERGY_TITLE = "So müde ...";
                ENERGY_BODY = "Kid Cannon ist müde und will sich ein wenig ausruhen. Vorab wiederherstellen?";

                ////SKY_TITLE
                PRAISE_HIGH = "Exzellent!";
                PRAISE_MEDIUM = "Großartig!";
                PRAISE_LOW = "Gut";
                FB_CHALLENGE_WIN = "BESIEGT";
                FB_CHALLENGE_LOSE = "NOCHMAL";
                FB_CHALLENGE_SCORE = "Punkte";

                ////SKY_UI
                EXIT = "Zurück";
                OR = "Or";

                ////SKY_WorldMapUI
                BEAT_ME = "BESIEGE MICH";
                break;
            //German End

            //Portugese Begin
            case SystemLanguage.Portuguese:
                // Portuguese reads from locale_ptbr. Unity's SystemLanguage has one Portuguese
                // value, so every Portuguese system locale reaches this case and gets the same
                // texts.
                COLLECTIBLE_DESCRIPTIONS = locale_ptbr.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_ptbr.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_ptbr.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_ptbr.ALL_SKINS;
                PACK_NAMES = locale_ptbr.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_ptbr.PACK_DESCRIPTIONS;

                //No Capture
                WORLD_NAMES_ENGLISH = locale_ptbr.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_ptbr.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_ptbr.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_ptbr.SETTINGS_TITLES;
                PAUSE_TITLES = locale_ptbr.PAUSE_TITLES;
                CREDITS = locale_ptbr.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_ptbr.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_ptbr.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED  = locale_ptbr.RESTORE_TRANSACTIONS_FAILED;

                ////ApplicationStore
                NETWORK_ERROR_MESSAGE = "Conexão de rede indisponível no momento.\nTente de novo mais tarde.\nContinuando o jogo off-line.";
                DOUBLE_ACCOUNT_LOGIN = "Conectado em outro dispositivo.\nFazendo o logout do dispositivo.";

                ////Facebook
                FACEBOOK_APPREQUEST_TITLE = "Convites do VELVEVIO!";
                FACEBOOK_APPREQUEST_MESSAGE = "Venha jogar Super Kid Cannon comigo!";
                FACEBOOK_TITLE = locale_ptbr.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_ptbr.FACEBOOK_MESSAGE;

                ////ButtonStrings
                BUTTON_TEXT_OK = "OK";
                // The Portuguese captions stay upper case like the English ones, with NEXT
                // shortened to "PRÓX.".
                BUTTON_TEXT_NEXT = "PRÓX.";
                BUTTON_TEXT_BACK = "VOLTAR";
                BUTTON_TEXT_PLAY = "JOGAR";

                ////Dialogue Titles
                TAP_TO_START = "Comece aqui";
                DIALOGUE_TITLE_DAILY_GIFT = "Presente Diário!";
                DIALOGUE_TITLE_BUY_LIVES = "Vida Extra";
                DIALOGUE_TITLE_REFILL_LIVES = "Reabastecer vidas!";
                DIALOGUE_TITLE_PURCHASE = "Loja";
                DIALOGUE_TITLE_PAUSE = "Pausa";
                DIALOGUE_TITLE_LEVEL = "Nível";
                DIALOGUE_TITLE_SETTINGS = "Configurações";

                ////Dialogue General
                BUY_MORE_LIVES = "Kid Cannon está sem vidas! Compre mais para continuar e salvar Justine, ou comece de novo!";
                ARE_YOU_SURE_FACEBOOK = "Logout";
                FREE_USES = "Usos grátis";
                FREE_USE = "Uso grátis";
                FREE_LIVES = "Convide e ganhe vidas grátis!";
                FREE = "Grátis";
                SCORE_LOCALIZED = "Pontuação";
                INVITE_BUTTON_ASK_TEXT = "Convite";
                REFILL_LIVES_TEXT = "Reabastecer vidas";
                INVITE_HAS_REPLENISHED_HEARTS = "Todos os seus corações foram reabastecidos";

                ////MessageBoard
                BONUS_SCORE_STRING = "Bônus Pontuação +";
                FIRST_PLACE = "Primeiro lugar";
                VS = "VS";
                LEVEL_COMPLETE = "Concluir nível";
                WORLD_COMPLETE = "Concluir mundo";
                BEAT_OLD_SCORE = "Vencer pontuação antiga";
                JUST_PLAYED = "Acabou de jogar";
                CURRENTLY_PLAYED = "Jogando agora";
                MESSAGE_BOARD_STRINGS = locale_ptbr.MESSAGE_BOARD_STRINGS;

                ////PowerUp
                POWERUPS_OWNED = " possuídos";

                ////PurchaseManager
                SKIN_UNEQUIP = "Desequip.";
                SKIN_EQUIP = "Equipar";
                NO_DEALS = "Veja promoções especiais nessa área!";
                SALE = "Oferta!";
                DIALOGUE_TITLE_FREE_GIFT = "Presente grátis!";
                BUY = "Comprar";
                BONUS_SHOP = locale_ptbr.BONUS_SHOP;
                PURCHASE_ERROR = "Erro ao se conectar à loja, tente novamente mais tarde.";

                ////SKIN
                SKIN_NAMES = locale_ptbr.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_ptbr.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = "Restaurar compras";

                ////SKY_GATE
                GATE_TITLE = locale_ptbr.GATE_TITLE;
                GATE_CHOICE = locale_ptbr.GATE_CHOICE;

                ////SKY_PowerUpMapConfirmationDialog
                ENERGY_TUTORIAL_TITLE = "Cansando";
                ENERGY_TUTORIAL_BODY = "Quando você perde todos os corações, o medidor de energia do Kid Cannon cai até que ele fique cansado demais para continuar.";
                ENERGY_TUTORIAL_BODY_2 = "Leva 20 minutos para recuperar a energia suficiente para prosseguir.";

                ////SKY_ResumeDialog
                ENERGY_TITLE = "Muito cansado...";
                ENERGY_BODY = "Kid Cannon está cansado e precisa descansar um pouco. Reviver mais cedo?";

                ////SKY_TITLE
                PRAISE_HIGH = "EXCELENTE!";
                PRAISE_MEDIUM = "ÓTIMO";
                PRAISE_LOW = "BOM";
                FB_CHALLENGE_WIN = "VENCIDO";
                FB_CHALLENGE_LOSE = "DE NOVO";
                FB_CHALLENGE_SCORE = "Pontuação";

                ////SKY_UI
                EXIT = "SAIR";
                OR = "Or";

                ////SKY_WorldMapUI
                BEAT_ME = "VENÇA";
                break;
            //Portugese End
            
            case SystemLanguage.Chinese:
                // Chinese, like Japanese, Korean, Arabic and Russian after it, sets every field it
                // assigns from its table, here locale_zh, one line per field and with no inline
                // text. Only SystemLanguage.Chinese matches this label; any enum value with no
                // case leaves every English default.
                COLLECTIBLE_DESCRIPTIONS = locale_zh.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_zh.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_zh.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_zh.ALL_SKINS;
                PACK_NAMES = locale_zh.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_zh.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_zh.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_zh.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_zh.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_zh.SETTINGS_TITLES;
                PAUSE_TITLES = locale_zh.PAUSE_TITLES;
                CREDITS = locale_zh.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_zh.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_zh.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED = locale_zh.RESTORE_TRANSACTIONS_FAILED;
                // Unlike the European cases, the network and account messages come from the table
                // here, so their line breaks are whatever locale_zh holds.
                NETWORK_ERROR_MESSAGE = locale_zh.NETWORK_ERROR_MESSAGE;
                DOUBLE_ACCOUNT_LOGIN = locale_zh.DOUBLE_ACCOUNT_LOGIN;
                FACEBOOK_APPREQUEST_TITLE = locale_zh.FACEBOOK_APPREQUEST_TITLE;
                FACEBOOK_APPREQUEST_MESSAGE = locale_zh.FACEBOOK_APPREQUEST_MESSAGE;
                FACEBOOK_TITLE = locale_zh.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_zh.FACEBOOK_MESSAGE;
                BUTTON_TEXT_OK = locale_zh.BUTTON_TEXT_OK;
                BUTTON_TEXT_NEXT = locale_zh.BUTTON_TEXT_NEXT;
                BUTTON_TEXT_BACK = locale_zh.BUTTON_TEXT_BACK;
                BUTTON_TEXT_PLAY = locale_zh.BUTTON_TEXT_PLAY;
                TAP_TO_START = locale_zh.TAP_TO_START;
                DIALOGUE_TITLE_DAILY_GIFT = locale_zh.DIALOGUE_TITLE_DAILY_GIFT;
                DIALOGUE_TITLE_BUY_LIVES = locale_zh.DIALOGUE_TITLE_BUY_LIVES;
                DIALOGUE_TITLE_REFILL_LIVES = locale_zh.DIALOGUE_TITLE_REFILL_LIVES;
                DIALOGUE_TITLE_PURCHASE = locale_zh.DIALOGUE_TITLE_PURCHASE;
                DIALOGUE_TITLE_PAUSE = locale_zh.DIALOGUE_TITLE_PAUSE;
                DIALOGUE_TITLE_LEVEL = locale_zh.DIALOGUE_TITLE_LEVEL;
                DIALOGUE_TITLE_SETTINGS = locale_zh.DIALOGUE_TITLE_SETTINGS;
                BUY_MORE_LIVES = locale_zh.BUY_MORE_LIVES;
                ARE_YOU_SURE_FACEBOOK = locale_zh.ARE_YOU_SURE_FACEBOOK;
                FREE_USES = locale_zh.FREE_USES;
                FREE_USE = locale_zh.FREE_USE;
                FREE_LIVES = locale_zh.FREE_LIVES;
                FREE = locale_zh.FREE;
                SCORE_LOCALIZED = locale_zh.SCORE_LOCALIZED;
                INVITE_BUTTON_ASK_TEXT = locale_zh.INVITE_BUTTON_ASK_TEXT;
                REFILL_LIVES_TEXT = locale_zh.REFILL_LIVES_TEXT;
                INVITE_HAS_REPLENISHED_HEARTS = locale_zh.INVITE_HAS_REPLENISHED_HEARTS;
                BONUS_SCORE_STRING = locale_zh.BONUS_SCORE_STRING;
                FIRST_PLACE = locale_zh.FIRST_PLACE;
                VS = locale_zh.VS;
                LEVEL_COMPLETE = locale_zh.LEVEL_COMPLETE;
                WORLD_COMPLETE = locale_zh.WORLD_COMPLETE;
                BEAT_OLD_SCORE = locale_zh.BEAT_OLD_SCORE;
                JUST_PLAYED = locale_zh.JUST_PLAYED;
                CURRENTLY_PLAYED = locale_zh.CURRENTLY_PLAYED;
                MESSAGE_BOARD_STRINGS = locale_zh.MESSAGE_BOARD_STRINGS;
                // The English POWERUPS_OWNED starts with a space, " owned", so appending it to a
                // count gives "3 owned". The European inline values keep that leading space
                // (Spanish " en posesión"), while here the table's value sets the spacing.
                POWERUPS_OWNED = locale_zh.POWERUPS_OWNED;
                SKIN_UNEQUIP = locale_zh.SKIN_UNEQUIP;
                SKIN_EQUIP = locale_zh.SKIN_EQUIP;
                NO_DEALS = locale_zh.NO_DEALS;
                SALE = locale_zh.SALE;
                DIALOGUE_TITLE_FREE_GIFT = locale_zh.DIALOGUE_TITLE_FREE_GIFT;
                BUY = locale_zh.BUY;
                BONUS_SHOP = locale_zh.BONUS_SHOP;
                PURCHASE_ERROR = locale_zh.PURCHASE_ERROR;
                SKIN_NAMES = locale_zh.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_zh.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = locale_zh.RESTORE_TRANSACTIONS;
                GATE_TITLE = locale_zh.GATE_TITLE;
                GATE_CHOICE = locale_zh.GATE_CHOICE;
                ENERGY_TUTORIAL_TITLE = locale_zh.ENERGY_TUTORIAL_TITLE;
                ENERGY_TUTORIAL_BODY = locale_zh.ENERGY_TUTORIAL_BODY;
                ENERGY_TUTORIAL_BODY_2 = locale_zh.ENERGY_TUTORIAL_BODY_2;
                ENERGY_TITLE = locale_zh.ENERGY_TITLE;
                ENERGY_BODY = locale_zh.ENERGY_BODY;
                PRAISE_HIGH = locale_zh.PRAISE_HIGH;
                PRAISE_MEDIUM = locale_zh.PRAISE_MEDIUM;
                PRAISE_LOW = locale_zh.PRAISE_LOW;
                FB_CHALLENGE_WIN = locale_zh.FB_CHALLENGE_WIN;
                FB_CHALLENGE_LOSE = locale_zh.FB_CHALLENGE_LOSE;
                FB_CHALLENGE_SCORE = locale_zh.FB_CHALLENGE_SCORE;
                EXIT = locale_zh.EXIT;
                OR = locale_zh.OR;
                BEAT_ME = locale_zh.BEAT_ME;
                break;
            // Japanese reads each assigned field from locale_jp in the same order as the Chinese
            // case. A field added to the class needs a line in each table-driven case, and in each
            // European case, to be translated there.
            case SystemLanguage.Japanese:
                COLLECTIBLE_DESCRIPTIONS = locale_jp.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_jp.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_jp.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_jp.ALL_SKINS;
                PACK_NAMES = locale_jp.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_jp.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_jp.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_jp.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_jp.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_jp.SETTINGS_TITLES;
                PAUSE_TITLES = locale_jp.PAUSE_TITLES;
                CREDITS = locale_jp.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_jp.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_jp.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED = locale_jp.RESTORE_TRANSACTIONS_FAILED;
                NETWORK_ERROR_MESSAGE = locale_jp.NETWORK_ERROR_MESSAGE;
                DOUBLE_ACCOUNT_LOGIN = locale_jp.DOUBLE_ACCOUNT_LOGIN;
                FACEBOOK_APPREQUEST_TITLE = locale_jp.FACEBOOK_APPREQUEST_TITLE;
                FACEBOOK_APPREQUEST_MESSAGE = locale_jp.FACEBOOK_APPREQUEST_MESSAGE;
                FACEBOOK_TITLE = locale_jp.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_jp.FACEBOOK_MESSAGE;
                BUTTON_TEXT_OK = locale_jp.BUTTON_TEXT_OK;
                BUTTON_TEXT_NEXT = locale_jp.BUTTON_TEXT_NEXT;
                BUTTON_TEXT_BACK = locale_jp.BUTTON_TEXT_BACK;
                BUTTON_TEXT_PLAY = locale_jp.BUTTON_TEXT_PLAY;
                TAP_TO_START = locale_jp.TAP_TO_START;
                DIALOGUE_TITLE_DAILY_GIFT = locale_jp.DIALOGUE_TITLE_DAILY_GIFT;
                DIALOGUE_TITLE_BUY_LIVES = locale_jp.DIALOGUE_TITLE_BUY_LIVES;
                DIALOGUE_TITLE_REFILL_LIVES = locale_jp.DIALOGUE_TITLE_REFILL_LIVES;
                DIALOGUE_TITLE_PURCHASE = locale_jp.DIALOGUE_TITLE_PURCHASE;
                DIALOGUE_TITLE_PAUSE = locale_jp.DIALOGUE_TITLE_PAUSE;
                DIALOGUE_TITLE_LEVEL = locale_jp.DIALOGUE_TITLE_LEVEL;
                DIALOGUE_TITLE_SETTINGS = locale_jp.DIALOGUE_TITLE_SETTINGS;
                BUY_MORE_LIVES = locale_jp.BUY_MORE_LIVES;
                ARE_YOU_SURE_FACEBOOK = locale_jp.ARE_YOU_SURE_FACEBOOK;
                FREE_USES = locale_jp.FREE_USES;
                FREE_USE = locale_jp.FREE_USE;
                FREE_LIVES = locale_jp.FREE_LIVES;
                FREE = locale_jp.FREE;
                SCORE_LOCALIZED = locale_jp.SCORE_LOCALIZED;
                INVITE_BUTTON_ASK_TEXT = locale_jp.INVITE_BUTTON_ASK_TEXT;
                REFILL_LIVES_TEXT = locale_jp.REFILL_LIVES_TEXT;
                INVITE_HAS_REPLENISHED_HEARTS = locale_jp.INVITE_HAS_REPLENISHED_HEARTS;
                BONUS_SCORE_STRING = locale_jp.BONUS_SCORE_STRING;
                FIRST_PLACE = locale_jp.FIRST_PLACE;
                VS = locale_jp.VS;
                LEVEL_COMPLETE = locale_jp.LEVEL_COMPLETE;
                WORLD_COMPLETE = locale_jp.WORLD_COMPLETE;
                BEAT_OLD_SCORE = locale_jp.BEAT_OLD_SCORE;
                JUST_PLAYED = locale_jp.JUST_PLAYED;
                CURRENTLY_PLAYED = locale_jp.CURRENTLY_PLAYED;
                MESSAGE_BOARD_STRINGS = locale_jp.MESSAGE_BOARD_STRINGS;
                POWERUPS_OWNED = locale_jp.POWERUPS_OWNED;
                SKIN_UNEQUIP = locale_jp.SKIN_UNEQUIP;
                SKIN_EQUIP = locale_jp.SKIN_EQUIP;
                NO_DEALS = locale_jp.NO_DEALS;
                SALE = locale_jp.SALE;
                DIALOGUE_TITLE_FREE_GIFT = locale_jp.DIALOGUE_TITLE_FREE_GIFT;
                BUY = locale_jp.BUY;
                BONUS_SHOP = locale_jp.BONUS_SHOP;
                PURCHASE_ERROR = locale_jp.PURCHASE_ERROR;
                SKIN_NAMES = locale_jp.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_jp.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = locale_jp.RESTORE_TRANSACTIONS;
                GATE_TITLE = locale_jp.GATE_TITLE;
                GATE_CHOICE = locale_jp.GATE_CHOICE;
                ENERGY_TUTORIAL_TITLE = locale_jp.ENERGY_TUTORIAL_TITLE;
                ENERGY_TUTORIAL_BODY = locale_jp.ENERGY_TUTORIAL_BODY;
                ENERGY_TUTORIAL_BODY_2 = locale_jp.ENERGY_TUTORIAL_BODY_2;
                ENERGY_TITLE = locale_jp.ENERGY_TITLE;
                ENERGY_BODY = locale_jp.ENERGY_BODY;
                PRAISE_HIGH = locale_jp.PRAISE_HIGH;
                PRAISE_MEDIUM = locale_jp.PRAISE_MEDIUM;
                PRAISE_LOW = locale_jp.PRAISE_LOW;
                FB_CHALLENGE_WIN = locale_jp.FB_CHALLENGE_WIN;
                FB_CHALLENGE_LOSE = locale_jp.FB_CHALLENGE_LOSE;
                FB_CHALLENGE_SCORE = locale_jp.FB_CHALLENGE_SCORE;
                EXIT = locale_jp.EXIT;
                OR = locale_jp.OR;
                BEAT_ME = locale_jp.BEAT_ME;
                break;
            // Same pattern with locale_ko. A field left out of this list keeps its English value
            // for Korean users rather than causing an error.
            case SystemLanguage.Korean:
                COLLECTIBLE_DESCRIPTIONS = locale_ko.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_ko.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_ko.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_ko.ALL_SKINS;
                PACK_NAMES = locale_ko.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_ko.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_ko.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_ko.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_ko.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_ko.SETTINGS_TITLES;
                PAUSE_TITLES = locale_ko.PAUSE_TITLES;
                CREDITS = locale_ko.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_ko.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_ko.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED = locale_ko.RESTORE_TRANSACTIONS_FAILED;
                NETWORK_ERROR_MESSAGE = locale_ko.NETWORK_ERROR_MESSAGE;
                DOUBLE_ACCOUNT_LOGIN = locale_ko.DOUBLE_ACCOUNT_LOGIN;
                FACEBOOK_APPREQUEST_TITLE = locale_ko.FACEBOOK_APPREQUEST_TITLE;
                FACEBOOK_APPREQUEST_MESSAGE = locale_ko.FACEBOOK_APPREQUEST_MESSAGE;
                FACEBOOK_TITLE = locale_ko.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_ko.FACEBOOK_MESSAGE;
                BUTTON_TEXT_OK = locale_ko.BUTTON_TEXT_OK;
                BUTTON_TEXT_NEXT = locale_ko.BUTTON_TEXT_NEXT;
                BUTTON_TEXT_BACK = locale_ko.BUTTON_TEXT_BACK;
                BUTTON_TEXT_PLAY = locale_ko.BUTTON_TEXT_PLAY;
                TAP_TO_START = locale_ko.TAP_TO_START;
                DIALOGUE_TITLE_DAILY_GIFT = locale_ko.DIALOGUE_TITLE_DAILY_GIFT;
                DIALOGUE_TITLE_BUY_LIVES = locale_ko.DIALOGUE_TITLE_BUY_LIVES;
                DIALOGUE_TITLE_REFILL_LIVES = locale_ko.DIALOGUE_TITLE_REFILL_LIVES;
                DIALOGUE_TITLE_PURCHASE = locale_ko.DIALOGUE_TITLE_PURCHASE;
                DIALOGUE_TITLE_PAUSE = locale_ko.DIALOGUE_TITLE_PAUSE;
                DIALOGUE_TITLE_LEVEL = locale_ko.DIALOGUE_TITLE_LEVEL;
                DIALOGUE_TITLE_SETTINGS = locale_ko.DIALOGUE_TITLE_SETTINGS;
                BUY_MORE_LIVES = locale_ko.BUY_MORE_LIVES;
                ARE_YOU_SURE_FACEBOOK = locale_ko.ARE_YOU_SURE_FACEBOOK;
                FREE_USES = locale_ko.FREE_USES;
                FREE_USE = locale_ko.FREE_USE;
                FREE_LIVES = locale_ko.FREE_LIVES;
                FREE = locale_ko.FREE;
                SCORE_LOCALIZED = locale_ko.SCORE_LOCALIZED;
                INVITE_BUTTON_ASK_TEXT = locale_ko.INVITE_BUTTON_ASK_TEXT;
                REFILL_LIVES_TEXT = locale_ko.REFILL_LIVES_TEXT;
                INVITE_HAS_REPLENISHED_HEARTS = locale_ko.INVITE_HAS_REPLENISHED_HEARTS;
                BONUS_SCORE_STRING = locale_ko.BONUS_SCORE_STRING;
                FIRST_PLACE = locale_ko.FIRST_PLACE;
                VS = locale_ko.VS;
                LEVEL_COMPLETE = locale_ko.LEVEL_COMPLETE;
                WORLD_COMPLETE = locale_ko.WORLD_COMPLETE;
                BEAT_OLD_SCORE = locale_ko.BEAT_OLD_SCORE;
                JUST_PLAYED = locale_ko.JUST_PLAYED;
                CURRENTLY_PLAYED = locale_ko.CURRENTLY_PLAYED;
                MESSAGE_BOARD_STRINGS = locale_ko.MESSAGE_BOARD_STRINGS;
                POWERUPS_OWNED = locale_ko.POWERUPS_OWNED;
                SKIN_UNEQUIP = locale_ko.SKIN_UNEQUIP;
                SKIN_EQUIP = locale_ko.SKIN_EQUIP;
                NO_DEALS = locale_ko.NO_DEALS;
                SALE = locale_ko.SALE;
                DIALOGUE_TITLE_FREE_GIFT = locale_ko.DIALOGUE_TITLE_FREE_GIFT;
                BUY = locale_ko.BUY;
                BONUS_SHOP = locale_ko.BONUS_SHOP;
                PURCHASE_ERROR = locale_ko.PURCHASE_ERROR;
                SKIN_NAMES = locale_ko.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_ko.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = locale_ko.RESTORE_TRANSACTIONS;
                GATE_TITLE = locale_ko.GATE_TITLE;
                GATE_CHOICE = locale_ko.GATE_CHOICE;
                ENERGY_TUTORIAL_TITLE = locale_ko.ENERGY_TUTORIAL_TITLE;
                ENERGY_TUTORIAL_BODY = locale_ko.ENERGY_TUTORIAL_BODY;
                ENERGY_TUTORIAL_BODY_2 = locale_ko.ENERGY_TUTORIAL_BODY_2;
                ENERGY_TITLE = locale_ko.ENERGY_TITLE;
                ENERGY_BODY = locale_ko.ENERGY_BODY;
                PRAISE_HIGH = locale_ko.PRAISE_HIGH;
                PRAISE_MEDIUM = locale_ko.PRAISE_MEDIUM;
                PRAISE_LOW = locale_ko.PRAISE_LOW;
                FB_CHALLENGE_WIN = locale_ko.FB_CHALLENGE_WIN;
                FB_CHALLENGE_LOSE = locale_ko.FB_CHALLENGE_LOSE;
                FB_CHALLENGE_SCORE = locale_ko.FB_CHALLENGE_SCORE;
                EXIT = locale_ko.EXIT;
                OR = locale_ko.OR;
                BEAT_ME = locale_ko.BEAT_ME;
                break;
            // Arabic uses locale_ar the same way. The strings are only assigned here, and this
            // class does nothing about right-to-left layout or letter shaping.
            case SystemLanguage.Arabic:
                COLLECTIBLE_DESCRIPTIONS = locale_ar.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_ar.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_ar.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_ar.ALL_SKINS;
                PACK_NAMES = locale_ar.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_ar.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_ar.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_ar.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_ar.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_ar.SETTINGS_TITLES;
                PAUSE_TITLES = locale_ar.PAUSE_TITLES;
                CREDITS = locale_ar.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_ar.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_ar.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED = locale_ar.RESTORE_TRANSACTIONS_FAILED;
                NETWORK_ERROR_MESSAGE = locale_ar.NETWORK_ERROR_MESSAGE;
                DOUBLE_ACCOUNT_LOGIN = locale_ar.DOUBLE_ACCOUNT_LOGIN;
                FACEBOOK_APPREQUEST_TITLE = locale_ar.FACEBOOK_APPREQUEST_TITLE;
                FACEBOOK_APPREQUEST_MESSAGE = locale_ar.FACEBOOK_APPREQUEST_MESSAGE;
                FACEBOOK_TITLE = locale_ar.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_ar.FACEBOOK_MESSAGE;
                BUTTON_TEXT_OK = locale_ar.BUTTON_TEXT_OK;
                BUTTON_TEXT_NEXT = locale_ar.BUTTON_TEXT_NEXT;
                BUTTON_TEXT_BACK = locale_ar.BUTTON_TEXT_BACK;
                BUTTON_TEXT_PLAY = locale_ar.BUTTON_TEXT_PLAY;
                TAP_TO_START = locale_ar.TAP_TO_START;
                DIALOGUE_TITLE_DAILY_GIFT = locale_ar.DIALOGUE_TITLE_DAILY_GIFT;
                DIALOGUE_TITLE_BUY_LIVES = locale_ar.DIALOGUE_TITLE_BUY_LIVES;
                DIALOGUE_TITLE_REFILL_LIVES = locale_ar.DIALOGUE_TITLE_REFILL_LIVES;
                DIALOGUE_TITLE_PURCHASE = locale_ar.DIALOGUE_TITLE_PURCHASE;
                DIALOGUE_TITLE_PAUSE = locale_ar.DIALOGUE_TITLE_PAUSE;
                DIALOGUE_TITLE_LEVEL = locale_ar.DIALOGUE_TITLE_LEVEL;
                DIALOGUE_TITLE_SETTINGS = locale_ar.DIALOGUE_TITLE_SETTINGS;
                BUY_MORE_LIVES = locale_ar.BUY_MORE_LIVES;
                ARE_YOU_SURE_FACEBOOK = locale_ar.ARE_YOU_SURE_FACEBOOK;
                FREE_USES = locale_ar.FREE_USES;
                FREE_USE = locale_ar.FREE_USE;
                FREE_LIVES = locale_ar.FREE_LIVES;
                FREE = locale_ar.FREE;
                SCORE_LOCALIZED = locale_ar.SCORE_LOCALIZED;
                INVITE_BUTTON_ASK_TEXT = locale_ar.INVITE_BUTTON_ASK_TEXT;
                REFILL_LIVES_TEXT = locale_ar.REFILL_LIVES_TEXT;
                INVITE_HAS_REPLENISHED_HEARTS = locale_ar.INVITE_HAS_REPLENISHED_HEARTS;
                BONUS_SCORE_STRING = locale_ar.BONUS_SCORE_STRING;
                FIRST_PLACE = locale_ar.FIRST_PLACE;
                VS = locale_ar.VS;
                LEVEL_COMPLETE = locale_ar.LEVEL_COMPLETE;
                WORLD_COMPLETE = locale_ar.WORLD_COMPLETE;
                BEAT_OLD_SCORE = locale_ar.BEAT_OLD_SCORE;
                JUST_PLAYED = locale_ar.JUST_PLAYED;
                CURRENTLY_PLAYED = locale_ar.CURRENTLY_PLAYED;
                MESSAGE_BOARD_STRINGS = locale_ar.MESSAGE_BOARD_STRINGS;
                POWERUPS_OWNED = locale_ar.POWERUPS_OWNED;
                SKIN_UNEQUIP = locale_ar.SKIN_UNEQUIP;
                SKIN_EQUIP = locale_ar.SKIN_EQUIP;
                NO_DEALS = locale_ar.NO_DEALS;
                SALE = locale_ar.SALE;
                DIALOGUE_TITLE_FREE_GIFT = locale_ar.DIALOGUE_TITLE_FREE_GIFT;
                BUY = locale_ar.BUY;
                BONUS_SHOP = locale_ar.BONUS_SHOP;
                PURCHASE_ERROR = locale_ar.PURCHASE_ERROR;
                SKIN_NAMES = locale_ar.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_ar.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = locale_ar.RESTORE_TRANSACTIONS;
                GATE_TITLE = locale_ar.GATE_TITLE;
                GATE_CHOICE = locale_ar.GATE_CHOICE;
                ENERGY_TUTORIAL_TITLE = locale_ar.ENERGY_TUTORIAL_TITLE;
                ENERGY_TUTORIAL_BODY = locale_ar.ENERGY_TUTORIAL_BODY;
                ENERGY_TUTORIAL_BODY_2 = locale_ar.ENERGY_TUTORIAL_BODY_2;
                ENERGY_TITLE = locale_ar.ENERGY_TITLE;
                ENERGY_BODY = locale_ar.ENERGY_BODY;
                PRAISE_HIGH = locale_ar.PRAISE_HIGH;
                PRAISE_MEDIUM = locale_ar.PRAISE_MEDIUM;
                PRAISE_LOW = locale_ar.PRAISE_LOW;
                FB_CHALLENGE_WIN = locale_ar.FB_CHALLENGE_WIN;
                FB_CHALLENGE_LOSE = locale_ar.FB_CHALLENGE_LOSE;
                FB_CHALLENGE_SCORE = locale_ar.FB_CHALLENGE_SCORE;
                EXIT = locale_ar.EXIT;
                OR = locale_ar.OR;
                BEAT_ME = locale_ar.BEAT_ME;
                break;
            // Russian reads from locale_ru and is the last named language.
            case SystemLanguage.Russian:
                COLLECTIBLE_DESCRIPTIONS = locale_ru.COLLECTIBLE_DESCRIPTIONS;
                POWERUP_NAMES = locale_ru.POWERUP_NAMES;
                POWERUP_SHORT_DESCRIPTIONS = locale_ru.POWERUP_SHORT_DESCRIPTIONS;
                ALL_SKINS = locale_ru.ALL_SKINS;
                PACK_NAMES = locale_ru.PACK_NAMES;
                PACK_DESCRIPTIONS = locale_ru.PACK_DESCRIPTIONS;
                WORLD_NAMES_ENGLISH = locale_ru.WORLD_NAMES_ENGLISH;
                IAP_CANCELED_ENGLISH = locale_ru.IAP_CANCELED_ENGLISH;
                IAP_ERRORS_ENGLISH = locale_ru.IAP_ERRORS_ENGLISH;
                SETTINGS_TITLES = locale_ru.SETTINGS_TITLES;
                PAUSE_TITLES = locale_ru.PAUSE_TITLES;
                CREDITS = locale_ru.CREDITS;
                RESTORE_TRANSACTIONS_SUCCESSFUL = locale_ru.RESTORE_TRANSACTIONS_SUCCESSFUL;
                RESTORE_TRANSACTIONS_NONE = locale_ru.RESTORE_TRANSACTIONS_NONE;
                RESTORE_TRANSACTIONS_FAILED = locale_ru.RESTORE_TRANSACTIONS_FAILED;
                NETWORK_ERROR_MESSAGE = locale_ru.NETWORK_ERROR_MESSAGE;
                DOUBLE_ACCOUNT_LOGIN = locale_ru.DOUBLE_ACCOUNT_LOGIN;
                FACEBOOK_APPREQUEST_TITLE = locale_ru.FACEBOOK_APPREQUEST_TITLE;
                FACEBOOK_APPREQUEST_MESSAGE = locale_ru.FACEBOOK_APPREQUEST_MESSAGE;
                FACEBOOK_TITLE = locale_ru.FACEBOOK_TITLE;
                FACEBOOK_MESSAGE = locale_ru.FACEBOOK_MESSAGE;
                BUTTON_TEXT_OK = locale_ru.BUTTON_TEXT_OK;
                BUTTON_TEXT_NEXT = locale_ru.BUTTON_TEXT_NEXT;
                BUTTON_TEXT_BACK = locale_ru.BUTTON_TEXT_BACK;
                BUTTON_TEXT_PLAY = locale_ru.BUTTON_TEXT_PLAY;
                TAP_TO_START = locale_ru.TAP_TO_START;
                DIALOGUE_TITLE_DAILY_GIFT = locale_ru.DIALOGUE_TITLE_DAILY_GIFT;
                DIALOGUE_TITLE_BUY_LIVES = locale_ru.DIALOGUE_TITLE_BUY_LIVES;
                DIALOGUE_TITLE_REFILL_LIVES = locale_ru.DIALOGUE_TITLE_REFILL_LIVES;
                DIALOGUE_TITLE_PURCHASE = locale_ru.DIALOGUE_TITLE_PURCHASE;
                DIALOGUE_TITLE_PAUSE = locale_ru.DIALOGUE_TITLE_PAUSE;
                DIALOGUE_TITLE_LEVEL = locale_ru.DIALOGUE_TITLE_LEVEL;
                DIALOGUE_TITLE_SETTINGS = locale_ru.DIALOGUE_TITLE_SETTINGS;
                BUY_MORE_LIVES = locale_ru.BUY_MORE_LIVES;
                ARE_YOU_SURE_FACEBOOK = locale_ru.ARE_YOU_SURE_FACEBOOK;
                FREE_USES = locale_ru.FREE_USES;
                FREE_USE = locale_ru.FREE_USE;
                FREE_LIVES = locale_ru.FREE_LIVES;
                FREE = locale_ru.FREE;
                SCORE_LOCALIZED = locale_ru.SCORE_LOCALIZED;
                INVITE_BUTTON_ASK_TEXT = locale_ru.INVITE_BUTTON_ASK_TEXT;
                REFILL_LIVES_TEXT = locale_ru.REFILL_LIVES_TEXT;
                INVITE_HAS_REPLENISHED_HEARTS = locale_ru.INVITE_HAS_REPLENISHED_HEARTS;
                BONUS_SCORE_STRING = locale_ru.BONUS_SCORE_STRING;
                FIRST_PLACE = locale_ru.FIRST_PLACE;
                VS = locale_ru.VS;
                LEVEL_COMPLETE = locale_ru.LEVEL_COMPLETE;
                WORLD_COMPLETE = locale_ru.WORLD_COMPLETE;
                BEAT_OLD_SCORE = locale_ru.BEAT_OLD_SCORE;
                JUST_PLAYED = locale_ru.JUST_PLAYED;
                CURRENTLY_PLAYED = locale_ru.CURRENTLY_PLAYED;
                MESSAGE_BOARD_STRINGS = locale_ru.MESSAGE_BOARD_STRINGS;
                POWERUPS_OWNED = locale_ru.POWERUPS_OWNED;
                SKIN_UNEQUIP = locale_ru.SKIN_UNEQUIP;
                SKIN_EQUIP = locale_ru.SKIN_EQUIP;
                NO_DEALS = locale_ru.NO_DEALS;
                SALE = locale_ru.SALE;
                DIALOGUE_TITLE_FREE_GIFT = locale_ru.DIALOGUE_TITLE_FREE_GIFT;
                BUY = locale_ru.BUY;
                BONUS_SHOP = locale_ru.BONUS_SHOP;
                PURCHASE_ERROR = locale_ru.PURCHASE_ERROR;
                SKIN_NAMES = locale_ru.SKIN_NAMES;
                SKIN_DESCRIPTIONS = locale_ru.SKIN_DESCRIPTIONS;
                RESTORE_TRANSACTIONS = locale_ru.RESTORE_TRANSACTIONS;
                GATE_TITLE = locale_ru.GATE_TITLE;
                GATE_CHOICE = locale_ru.GATE_CHOICE;
                ENERGY_TUTORIAL_TITLE = locale_ru.ENERGY_TUTORIAL_TITLE;
                ENERGY_TUTORIAL_BODY = locale_ru.ENERGY_TUTORIAL_BODY;
                ENERGY_TUTORIAL_BODY_2 = locale_ru.ENERGY_TUTORIAL_BODY_2;
                ENERGY_TITLE = locale_ru.ENERGY_TITLE;
                ENERGY_BODY = locale_ru.ENERGY_BODY;
                PRAISE_HIGH = locale_ru.PRAISE_HIGH;
                PRAISE_MEDIUM = locale_ru.PRAISE_MEDIUM;
                PRAISE_LOW = locale_ru.PRAISE_LOW;
                FB_CHALLENGE_WIN = locale_ru.FB_CHALLENGE_WIN;
                FB_CHALLENGE_LOSE = locale_ru.FB_CHALLENGE_LOSE;
                FB_CHALLENGE_SCORE = locale_ru.FB_CHALLENGE_SCORE;
                EXIT = locale_ru.EXIT;
                OR = locale_ru.OR;
                // Last assignment of the last case, after which the method returns. No fallback
                // step follows, so if a table field is null, the assignment stores null and
                // English is not used in its place.
                BEAT_ME = locale_ru.BEAT_ME;
                break;
        }  
    }
    #endregion
};
