/*
 * Holds the Italian text of the game's interface, grouped by screen: buttons, dialogue titles,
 * Facebook prompts, store and purchase messages, tutorial text, credits, and item names. It has no
 * methods and no state beyond these initial values, so other code reads each field directly.
 * Fields come in three kinds: compile-time constants, read-only static fields, and plain static
 * fields that can be reassigned. Most arrays are lists whose meaning rests on position, and
 * several pair up entry by entry, such as names with descriptions. The field names match the
 * Japanese class, so the two can be kept in step.
 */
using UnityEngine;

/// <summary>
/// This class contains all hard-coded italian strings
/// </summary>
public static class locale_it
{
    /// <summary>
    /// As const values, these strings are copied into each caller when it compiles, so a caller in
    /// another assembly keeps the old text until it is rebuilt too. The two "\n" escapes split this
    /// message into three lines.
    /// </summary>
    public const string NETWORK_ERROR_MESSAGE = "La connessione alla rete non è al momento disponibile.\nRiprova più tardi.\nLa partita proseguirà offline.";
    public const string DOUBLE_ACCOUNT_LOGIN = "Hai eseguito l'accesso da un altro dispositivo.\nStai per uscire da questo.";
    public const string FACEBOOK_APPREQUEST_TITLE = "Inviti VELVEVIO!";
    public const string FACEBOOK_APPREQUEST_MESSAGE = "Vieni a giocare con me a Super Kid Cannon!";
    public const string BUTTON_TEXT_OK = "OK";
    public const string BUTTON_TEXT_NEXT = "VIA";
    public const string BUTTON_TEXT_BACK = "INDIETRO";
    public const string BUTTON_TEXT_PLAY = "GIOCA";
    public const string TAP_TO_START    = "Tocca per iniziare";

    public const string DIALOGUE_TITLE_DAILY_GIFT = "Regalo del giorno!";
    public const string DIALOGUE_TITLE_BUY_LIVES = "Vita extra";
    public const string DIALOGUE_TITLE_REFILL_LIVES = "Ripristina vite!";
    public const string DIALOGUE_TITLE_PURCHASE = "Negozio";
    public const string DIALOGUE_TITLE_PAUSE = "Pausa";
    public const string DIALOGUE_TITLE_LEVEL = "Livello";
    public const string DIALOGUE_TITLE_SETTINGS = "Impostazioni";

    public const string BUY_MORE_LIVES = "Kid Cannon ha finito le vite! Comprane altre, se vuoi continuare e salvare Justine, oppure ricomincia!";
    public const string ARE_YOU_SURE_FACEBOOK = "Esci";
    public const string FREE_USES = "Gratis più volte";
    public const string FREE_USE = "Gratis 1 volta";
    public const string FREE_LIVES = "Invita e ottieni vite extra!";
    public const string FREE = "Gratis";
    public const string SCORE_LOCALIZED = "Punteggio";

    //FB strings
    public const string INVITE_BUTTON_ASK_TEXT = "Invito";
    public const string REFILL_LIVES_TEXT = "Ripristina vite";

    public const string INVITE_HAS_REPLENISHED_HEARTS = "Tutti i tuoi cuori sono stati ripristinati";
    public const string PRAISE_HIGH = "ECCELLENTE!";
    public const string PRAISE_MEDIUM = "GRANDE!";
    public const string PRAISE_LOW = "BENE";
    
    public const string FB_CHALLENGE_WIN = "Battuto";
    public const string FB_CHALLENGE_LOSE = "Riprovare";
    public const string FB_CHALLENGE_SCORE = "Punteggio";

    //message board strings
    public const string BONUS_SCORE_STRING = "Punteggio bonus +";
    /// <summary>
    /// FIRST_PLACE through CURRENTLY_PLAYED hold the same seven labels, in the same order, as
    /// MESSAGE_BOARD_STRINGS, mostly with the same wording. They are separate literals, so editing
    /// one set leaves the other as it was.
    /// </summary>
    public const string FIRST_PLACE = "Primo posto";
    public const string VS = "VS";
    public const string LEVEL_COMPLETE = "Livello completo";
    public const string WORLD_COMPLETE = "Mondo completo";
    public const string BEAT_OLD_SCORE = "Hai battuto il record";
    public const string JUST_PLAYED = "Appena giocato";
    public const string CURRENTLY_PLAYED = "In corso";

    /// <summary>
    /// The leading space leaves a gap when this text is appended directly after another value.
    /// </summary>
    public const string POWERUPS_OWNED = " che possiedi";

    public const string SKIN_UNEQUIP = "Togli";
    public const string SKIN_EQUIP = "Indossa";

    public const string NO_DEALS = "Guarda qui per le ultime offerte speciali!";
    public const string SALE = "Offertona!";
    public const string DIALOGUE_TITLE_FREE_GIFT = "Regalo!";

    public const string BUY = "Compra";
    /// <summary>
    /// The same sentence is the most common entry in IAP_ERRORS_ENGLISH, but as a separate literal,
    /// so the two must be edited together to stay alike.
    /// </summary>
    public const string PURCHASE_ERROR = "Errore nel contattare lo Store, riprova più tardi.";
        
    public const string EXIT = "USCIRE";
    public const string OR = "O";
    public const string BEAT_ME = "BEAT ME";
    
    public const string RESTORE_TRANSACTIONS = "Ripristina acquisti";
    public const string SEEDS_PURCHASE_TEXT = "Parte del ricavato di questi acquisti andrà a Seeds microcrediti.";
    public const string SEEDS_SPLASH_TEXT = "Una porzione dei profitti ricavati dagli acquisti in-app sarà devoluta a Seeds microcrediti.";
    
    //strings for blocking tutorial
    public const string ENERGY_TUTORIAL_TITLE = "Ti stai stancando";
    public const string ENERGY_TUTORIAL_BODY = "Quando perdi tutti i tuoi cuori, la barra energia di Kid Cannon decresce fino a rendergli impossibile continuare.";
    /// <summary>
    /// The 20 minutes here is only wording; nothing in this class ties it to a timer.
    /// </summary>
    public const string ENERGY_TUTORIAL_BODY_2 = "Occorrono 20 minuti affinché recuperi abbastanza energia da rimettersi in piedi.";
    public const string ENERGY_TITLE = "Che stanchezza...";
    public const string ENERGY_BODY = "Kid Cannon è stanco e ha bisogno di riposarsi per un po'. Vuoi rimetterlo in forma più in fretta?";

    /// <summary>
    /// Five entries at indexes 0 to 4, and any other index throws IndexOutOfRangeException. The 4,
    /// 10 and 15 seconds in the text are wording only. Readonly stops the field from pointing at
    /// another array, but code can still replace single entries.
    /// </summary>
    public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[]
    {
        "Salta i tiri più difficili! Spara da un cannone all'altro in completa sicurezza per 4 secondi!",
        "Ottieni vite extra! Continua a giocare!",
        "Guadagna più punti! Attrai tutte le monete vicine e i collezionabili per 10 secondi!",
        "Guadagna più punti! Manda in mille pezzi tutti i nemici e i blocchi distruttibili!",
        "Fai impazzire per la disco tutti i nemici per 15 secondi!"
    };

    //power up strings
    public static readonly string[] POWERUP_NAMES = new string[]
    {
        "Centro pieno!",
        "Vita extra",
        "Calamita",
        "Bombaa"
    };

    /// <summary>
    /// Five entries, read by index like the other arrays in this class.
    /// </summary>
    public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[]
    {
        "Salta direttamente da un cannone all'altro.",
        "Compra più vite e gioca più a lungo.",
        "Attrai le monete e i collezionabili.",
        "Uccidi tutti i nemici a schermo.",
        "Tutti i nemici si mettono a ballare la disco!"
    };

    /// <summary>
    /// A static readonly string is read at run time rather than copied into callers, so unlike the
    /// const fields, a new value needs no rebuild of the code that reads it.
    /// </summary>
    public static readonly string ALL_SKINS = "Tutti i costumi";
    //pack strings
    public static readonly string[] PACK_NAMES = new string[]
    {
        "Pacchetto d'Ingresso",
        "Pacchetto Principiante",
        "Pacchetto Esperto", 
        "Pacchetto Estremo",
        "Pacchetto Power-up"
    };

    /// <summary>
    /// Pairs with PACK_NAMES by index, five entries each. For example, PACK_NAMES[1] and
    /// PACK_DESCRIPTIONS[1] both refer to the pack listed second.
    /// </summary>
    public static readonly string[] PACK_DESCRIPTIONS = new string[]
    {
        "Coniglio + altro",
        "S. Patry + altro",
        "Zombi + altro",
        "Un sacco di roba!",
        "Tantissimi Power-up!"
    };

    /// <summary>
    /// Not readonly, so any code can swap the whole array or change single entries at run time. The
    /// five entries, at indexes 0 to 4, number the worlds 1 to 5.
    /// </summary>
    public static string[] WORLD_NAMES_ENGLISH = new string[]
    {
        "Mondo 1",
        "Mondo 2",
        "Mondo 3",
        "Mondo 4",
        "Mondo 5"
    };

    public static string IAP_CANCELED_ENGLISH = "Acquisto annullato! Non ti è stato addebitato nulla.";

    /// <summary>
    /// Nineteen entries at indexes 0 to 18. Indexes 1 and 6 hold the purchases-disabled message,
    /// and index 18 holds the already-owned message. Every other index holds the store-contact
    /// error. An index above 18 throws.
    /// </summary>
    public static string[] IAP_ERRORS_ENGLISH = new string[]
	{
		"Errore nel contattare lo Store, riprova più tardi.",
		"Gli acquisti In-App sono disabilitati: abilitali e riprova.",
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",
        "Errore nel contattare lo Store, riprova più tardi.",
		"Gli acquisti In-App sono disabilitati: abilitali e riprova.",
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",
        "Errore nel contattare lo Store, riprova più tardi.",
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Errore nel contattare lo Store, riprova più tardi.",
        "Errore nel contattare lo Store, riprova più tardi.",
		"Errore nel contattare lo Store, riprova più tardi.",
        "Errore nel contattare lo Store, riprova più tardi.",	
        "Ce l'hai già! Non ti verrà addebitato nulla."
	};
	
    /// <summary>
    /// Four labels. The first one repeats the text of the first PAUSE_TITLES entry.
    /// </summary>
    public static readonly string[] SETTINGS_TITLES = new string[]
    {
        "Segnalaci un bug",
        "Visita il blog",
        "Imposta privacy",
        "Riconoscimenti"
    };

    /// <summary>
    /// Four labels at indexes 0 to 3, in the order the strings are listed.
    /// </summary>
    public static readonly string[] PAUSE_TITLES = new string[]
    {
        "Segnalaci un bug",
        "Sonoro",
        "Torna alla mappa",
        "Riprendi"
    };

    /// <summary>
    /// Sixteen blocks, each a heading followed by its lines, separated by "\n"; the first block is
    /// the title line. Blocks that end in "\n" carry a trailing blank line. The comma after the
    /// last block is allowed by C# and adds no element.
    /// </summary>
    public static string[] CREDITS = new string[]
    {
        "\"Super Kid Cannon\"\ndi Melnetro Interactive\n",

        "Produttori esecutivi\nSamuel \"Sam\" Holt\nPeter Lang\nVictor Lang",

        "Produttore\nLaura Bennett",

        "Ingegnere capo\nDaniel Cross",

        "Ingegneri\nHenry \"HB\" Brooks\nMartin Gray\nOliver Hart\nNina Chen\nPaul Fisher\nTom R. Wells",

        "Ingegneri di supporto\nRavi Suryo\nCarlos Ruiz\nIvan Petrov\nCoder Q\nOmar Dubois\n",

        "Artista capo\nMark Vance",

        "Artisti delle ambientazioni\nJack Ramos\nSimon Dale",

        "Designer capo\nDiego Marin",

        "Designer dei livelli\nIsaac Vance",

        "Marketing\nGordon Blake",

        "Responsabile dell'ufficio\nMaria Soto",

        "Design del sonoro\nDalveRo",

        "Programmato con Unity 3D",

        "Ringraziamenti speciali\nElena Ortiz\nLukas Wagner\nHelen Moreau\nAdrian Castro",

        "In memoria di\nKarl B. Holt",
    };

    /// <summary>
    /// These three messages cover the outcomes of restoring purchases: items found, nothing to
    /// restore, and failure. Being plain static fields, they can be reassigned at run time.
    /// </summary>
    public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "Skin acquistate recuperate!";
    public static string RESTORE_TRANSACTIONS_NONE = "Nessuna skin da recuperare.";
    public static string RESTORE_TRANSACTIONS_FAILED = "Impossibile recuperare le transazioni.";

    //FB text
    public static string FACEBOOK_TITLE = "Facebook";

    /// <summary>
    /// Nine entries at indexes 0 to 8. Entry 1 repeats the text of NETWORK_ERROR_MESSAGE as its own
    /// literal, so changing the constant does not change this entry.
    /// </summary>
    public static string[] FACEBOOK_MESSAGE = new string[]{
        "Accesso a Facebook.",
        "La connessione alla rete non è al momento disponibile.\nRiprova più tardi.\nLa partita proseguirà offline.",
        "Nessuno dei tuoi amici è idoneo a ricevere inviti. Non puoi invitare lo stesso amico più di una volta.",
        "Facebook non è stato avviato.",
        "Invita gli amici a giocare a Super Kid Cannon e ripristina le vite!",
        "Sei uscito da Facebook: vuoi eseguire nuovamente l'accesso?",
        "Uscire da Facebook?",
        "Accedere a Facebook?",
        "Invita gli amici a giocare a Super Kid Cannon e ottieni power-up gratis!"
    };
    
    //localized strings
    public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]{
        "Primo posto",
        "VS",
        "Livello completato",
        "Mondo completo",
        "Hai battuto il record",
        "Appena giocato",
        "In corso"
    };

    public static readonly string BONUS_SHOP = "Bonus Negozio";

    /// <summary>
    /// Ten entries that pair with SKIN_DESCRIPTIONS by index. For example, index 0, "Normale",
    /// matches the description of the default look at SKIN_DESCRIPTIONS[0].
    /// </summary>
    public static readonly string[] SKIN_NAMES = new string[]{
        "Normale",
        "Zombi",
        "Coniglio",
        "Oro",
        "S. Patry",
        "Justine",
        "Pirata",
        "Astronauta",
        "Cowboy",
        "Super Sheikh Cannon"
    };

    /// <summary>
    /// Ten entries, one for each SKIN_NAMES entry at the same index. An index above 9 throws.
    /// </summary>
    public static readonly string[] SKIN_DESCRIPTIONS = new string[]{
        "Questo è il normale aspetto di Kid Cannon",
        "Un rifacimento di look totale che trasuda intelligenza",
        "Un paio d'orecchie da coniglio morbidose che ispirano tenerezza",
        "Un panda in oro massiccio che sprigiona lucentezza",
        "Un cilindro verde che porta sempre fortuna",
        "L'eroina del gioco",
        "Benda e gamba di legno per il massimo bottino",        
        "Una tuta spaziale per la massima altezza",
        "Speroni e cappello da 10 galloni per il massimo slancio",
        "Che chic!"        
    };
    //star gate
    public static string GATE_TITLE = "STAR GATE!\nCollect stars to continue.";
    /// <summary>
    /// A plain static field, so unlike the const button labels, its value can be replaced while the
    /// game runs.
    /// </summary>
    public static string GATE_CHOICE = "Guadagna stelle per continuare gratis!";
}
