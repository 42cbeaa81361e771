public static class locale_fr {

    /// <summary>
    /// Network error with a \n after the first sentence; the same wording is repeated as its own
    /// literal at index 1 of FACEBOOK_MESSAGE, so both must be edited together.
    /// </summary>
    public const string NETWORK_ERROR_MESSAGE = "Connexion au réseau actuellement indisponible. \nRéessayez plus tard. Continuez à jouer hors ligne.";
    /// <summary>
    /// Two-line notice, split by \n, for a sign-in detected on another device.
    /// </summary>
    public const string DOUBLE_ACCOUNT_LOGIN = "Connexion depuis un autre appareil.\nDéconnexion de cet appareil.";

    public const string FACEBOOK_APPREQUEST_TITLE = "Invitations à VELVEVIO\u00A0!";
    public const string FACEBOOK_APPREQUEST_MESSAGE = "Viens jouer à Super Kid Cannon avec moi\u00A0!";

    /// <summary>
    /// Button labels. As const fields, their values are copied into every use site at compile time,
    /// so a change needs the reading code recompiled.
    /// </summary>
    public const string BUTTON_TEXT_OK = "OK";
    public const string BUTTON_TEXT_NEXT = "SUITE";
    public const string BUTTON_TEXT_BACK = "RETOUR";
    public const string BUTTON_TEXT_PLAY = "JOUER";

    public const string TAP_TO_START = "Touchez l'écran pour commencer";

    public const string DIALOGUE_TITLE_DAILY_GIFT = "Cadeau du jour\u00A0!";
    public const string DIALOGUE_TITLE_BUY_LIVES = "Vie supplémentaire";
    public const string DIALOGUE_TITLE_REFILL_LIVES = "Récupérez des vies\u00A0!";
    public const string DIALOGUE_TITLE_PURCHASE = "Boutique";
    public const string DIALOGUE_TITLE_PAUSE = "Pause";
    public const string DIALOGUE_TITLE_LEVEL = "Niveau";
    public const string DIALOGUE_TITLE_SETTINGS = "Paramètres";

    public const string BUY_MORE_LIVES = "Kid Cannon n'a plus de vie\u00A0! Achetez-en pour continuer et sauver Justine, ou recommencez depuis le début\u00A0!";
    /// <summary>
    /// Holds only the log-out label; the confirmation question is index 6 of FACEBOOK_MESSAGE.
    /// </summary>
    public const string ARE_YOU_SURE_FACEBOOK = "Se déconnecter";

    /// <summary>
    /// Singular and plural are separate fields, so the count decides which to show, e.g. 1 takes
    /// FREE_USE and 3 takes FREE_USES.
    /// </summary>
    public const string FREE_USES = "Utilisations gratuites";
    public const string FREE_USE = "Utilisation gratuite";
    public const string FREE_LIVES = "Invitez des amis pour bénéficier de vies gratuites\u00A0!";
    public const string FREE = "Gratuit";

    /// <summary>
    /// SCORE_LOCALIZED and FB_CHALLENGE_SCORE below hold the same word as separate constants, so
    /// one can change without the other.
    /// </summary>
    public const string SCORE_LOCALIZED = "Score";
    public const string INVITE_BUTTON_ASK_TEXT = "Inviter";
    public const string REFILL_LIVES_TEXT = "Récupérer des vies";
    public const string INVITE_HAS_REPLENISHED_HEARTS = "Tous vos cœurs ont été restaurés.";
    /// <summary>
    /// Three praise tiers ordered from highest to lowest.
    /// </summary>
    public const string PRAISE_HIGH = "EXCELLENT !";
    public const string PRAISE_MEDIUM = "Super !";
    public const string PRAISE_LOW = "Bien";

    /// <summary>
    /// Result labels for a friend challenge (beaten, try again) plus its score caption.
    /// </summary>
    public const string FB_CHALLENGE_WIN = "BATTU";
    public const string FB_CHALLENGE_LOSE = "RETENTE";
    public const string FB_CHALLENGE_SCORE = "Score";

    /// <summary>
    /// Ends with "+" so a number appended directly reads as a bonus: appending 50 gives "Score
    /// bonus +50".
    /// </summary>
    public const string BONUS_SCORE_STRING = "Score bonus +";

    /// <summary>
    /// Same seven texts, in the same order, as MESSAGE_BOARD_STRINGS, but held as separate
    /// literals, so edits must be mirrored.
    /// </summary>
    public const string FIRST_PLACE = "Première place";
    public const string VS = "VS";
    public const string LEVEL_COMPLETE = "Niveau terminé";
    public const string WORLD_COMPLETE = "Monde terminé";
    public const string BEAT_OLD_SCORE = "A battu le record";
    public const string JUST_PLAYED = "Vient de jouer";
    public const string CURRENTLY_PLAYED = "Est en train de jouer";

    /// <summary>
    /// The leading space lets it follow a count, e.g. "3" + this field gives "3 détenu(es)"; the
    /// "(es)" suffix covers feminine as well as masculine plural.
    /// </summary>
    public const string POWERUPS_OWNED = " détenu(es)";

    /// <summary>
    /// Labels for removing or putting on a costume.
    /// </summary>
    public const string SKIN_UNEQUIP = "Retirer";
    public const string SKIN_EQUIP = "Équiper";

    /// <summary>
    /// NO_DEALS fills an offers area that is empty; SALE is the badge for a discounted item.
    /// </summary>
    public const string NO_DEALS = "Retrouvez ici des offres spéciales\u00A0!";
    public const string SALE = "Promo\u00A0!";

    public const string DIALOGUE_TITLE_FREE_GIFT = "Cadeau gratuit\u00A0!";

    /// <summary>
    /// PURCHASE_ERROR matches the generic entry of IAP_ERRORS_ENGLISH word for word but is its own
    /// literal.
    /// </summary>
    public const string BUY = "Acheter";
    public const string PURCHASE_ERROR = "Impossible de contacter la boutique, veuillez réessayer ultérieurement.";
    public const string EXIT = "QUITTER";
    public const string OR = "OU";
    public const string BEAT_ME = "FAIS MIEUX";
    public const string RESTORE_TRANSACTIONS = "Restaurer achats";
    /// <summary>
    /// Charity notices: a shorter one for purchase screens and a longer one for a splash screen.
    /// </summary>
    public const string SEEDS_PURCHASE_TEXT = "Une partie des profits réalisés sur ces achats est redistribuée à l'organisation de microcrédit Seeds";
    public const string SEEDS_SPLASH_TEXT = "Une partie des profits réalisés grâce aux achats intégrés du jeu est donnée à l'organisation de microcrédit Seeds";

    /// <summary>
    /// The 20 minutes in ENERGY_TUTORIAL_BODY_2 is fixed text, not read from any value, so it must
    /// be updated by hand if the real recharge time changes.
    /// </summary>
    public const string ENERGY_TUTORIAL_TITLE = "La fatigue s'installe";
    public const string ENERGY_TUTORIAL_BODY = "Une fois tous vos cœurs perdus, la jauge d'énergie de Kid Cannon se vide, jusqu'à ce qu'il soit trop fatigué pour continuer.";
    public const string ENERGY_TUTORIAL_BODY_2 = "Il faut 20 minutes pour récupérer assez d'énergie pour un autre essai.";
    public const string ENERGY_TITLE = "Quel coup de barre...";
    public const string ENERGY_BODY = "Kid Cannon est épuisé, et doit se reposer un peu. Voulez-vous lui conférer une vigueur nouvelle ?";

    public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[] {
        "Évitez les tirs difficiles\u00A0! Tirez de canon en canon sans commettre d'erreur pendant 4\u00A0secondes\u00A0!",
        "Récupérez des vies supplémentaires\u00A0! Continuez de jouer\u00A0!",
        "Améliorez votre score\u00A0! Attirez toutes les pièces et les objets des environs pendant 10\u00A0secondes\u00A0!",
        "Améliorez votre score\u00A0! Éliminez tous vos ennemis et réduisez en morceaux tous les obstacles à l'écran\u00A0!",
        "Transmettez la fièvre du samedi soir à tous vos ennemis pendant 15\u00A0secondes\u00A0!"
    };

    /// <summary>
    /// Four names, in the same order as the first four entries of COLLECTIBLE_DESCRIPTIONS and
    /// POWERUP_SHORT_DESCRIPTIONS.
    /// </summary>
    public static readonly string[] POWERUP_NAMES = new string[] {
        "Tireur d'élite",
        "Vie supplémentaire",
        "Aimant",
        "Bombe"
    };

    /// <summary>
    /// Short forms of COLLECTIBLE_DESCRIPTIONS, entry for entry in the same order.
    /// </summary>
    public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[] {
        "Passez directement d'un canon à un autre",
        "Jouez plus longtemps, achetez plus de vies",
        "Attirez les pièces et les objets",
        "Tuez tous les ennemis à portée",
        "Tous vos ennemis ont une soudaine envie de danser!"
    };

    public static readonly string ALL_SKINS = "Tous les costumes";

    /// <summary>
    /// Parallel to PACK_DESCRIPTIONS, index for index; e.g. index 2, "Pack Expert", pairs with
    /// "Zombie + Autre". Both arrays must change length together.
    /// </summary>
    public static readonly string[] PACK_NAMES = new string[] {
        "Pack Débutant",
        "Pack Amateur",
        "Pack Expert",
        "Pack Extrême",
        "Pack Bonus"
    };

    public static readonly string[] PACK_DESCRIPTIONS = new string[] {
        "Lapin + Autre",
        "St-Patrick + Autre",
        "Zombie + Autre",
        "Un véritable trésor\u00A0!",
        "De nombreux bonus"
    };

    /// <summary>
    /// A plain static field, so the array itself can be replaced at run time; index 0 is world 1
    /// through index 4 for world 5.
    /// </summary>
    public static string[] WORLD_NAMES_ENGLISH = new string[] {
        "Monde 1",
        "Monde 2",
        "Monde 3",
        "Monde 4",
        "Monde 5"
    };

    public static string IAP_CANCELED_ENGLISH = "Achat annulé\u00A0! Votre compte n'a pas été débité.";

    /// <summary>
    /// Nineteen store messages, the same count and layout as the Spanish array. Indexes 1 and 6
    /// report disabled in-app purchases, index 18 reports an item already owned, and all others
    /// give the generic connection error. Meaning rests on position alone, so reordering breaks
    /// every later index.
    /// </summary>
    public static string[] IAP_ERRORS_ENGLISH = new string[] {
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Les achats intégrés sont désactivés. Veuillez les activer et réessayer.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Les achats intégrés sont désactivés. Veuillez les activer et réessayer.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Impossible de contacter la boutique, veuillez réessayer ultérieurement.",
      "Déjà en votre possession\u00A0! Votre compte ne sera pas débité."
    };

    /// <summary>
    /// Four settings rows in display order: bug report, blog, privacy, credits.
    /// </summary>
    public static readonly string[] SETTINGS_TITLES = new string[] {
        "Signaler un bug",
        "Lire le blog",
        "Confidentialité",
        "Crédits"
    };
    /// <summary>
    /// Pause rows in display order: bug report, sound, back to the map, resume.
    /// </summary>
    public static readonly string[] PAUSE_TITLES = new string[] {
        "Signaler un bug",
        "Son",
        "Aller à la carte",
        "Reprendre"
    };

    public static string[] CREDITS = new string[] {
        "\"Super Kid Cannon\"\nde Melnetro Interactive\n",
        "Producteurs exécutifs\nJordan \"Jojo\" Hale\nChris Vance\nRobin Vance",
        "Producteur\nCasey Lund",
        "Programmeur en chef\nTaylor Brooks",
        "Programmeurs\nMorgan \"MB\" Blake\nRiley Stone\nJamie Ford\nLin Zhou\nDrew Carter\nPat R. Quinn",
        "Programmeurs secondaires\nDana Sutton\nEvan Pike\nSasha Petrov\nDev K\nOmar Lowell\n",
        "Infographiste en chef\nKyle Marsh",
        "Infographistes de l'environnement\nBen Harper\nLeo Grant",
        "Concepteur en chef\nNico Ferris",
        "Concepteur des niveaux\nEli Marsh",
        "Marketing\nOwen Price",
        "Responsable administratif\nNora Bell",
        "Concepteur du son\nEcho Forge",
        "Conçu avec Unity\u00A03D",
        "Remerciements\nIvy Lane\nMark Dalton\nRose Ward\nSean Kelly",
        "En mémoire de\nVictor J. Hale"
    };
    /// <summary>
    /// Three outcomes of restoring purchases: costumes restored, nothing to restore, and failure.
    /// </summary>
    public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "Toutes les skins achetées ont été restaurées\u00A0!";
    public static string RESTORE_TRANSACTIONS_NONE = "Aucune skin achetée à restaurer.";
    public static string RESTORE_TRANSACTIONS_FAILED = "Échec lors de la restauration des achats.";
    public static string FACEBOOK_TITLE = "Facebook";
    /// <summary>
    /// Nine prompts by position: 0 connecting, 1 network down, 2 no friend left to invite, 3 not
    /// initialised, 4 invite for lives, 5 session closed with a reconnect question, 6 log-out
    /// question, 7 log-in question, 8 invite for free bonuses.
    /// </summary>
    public static string[] FACEBOOK_MESSAGE = new string[] {
        "Connexion à Facebook",
        "Connexion au réseau actuellement indisponible. \nRéessayez plus tard. Continuez à jouer hors ligne.",
        "Aucun de vos amis ne peut être invité. Vous ne pouvez pas inviter la même personne plusieurs fois.",
        "Facebook non initialisé.",
        "Invitez des amis à jouer à Super Kid Cannon et récupérez des vies\u00A0!",
        "Votre session Facebook a été fermée. Voulez-vous vous reconnecter\u00A0?",
        "Se déconnecter de Facebook\u00A0?",
        "Se connecter à Facebook\u00A0?",
        "Invitez des amis à jouer à Super Kid Cannon et recevez des bonus gratuits\u00A0!"
    };

    /// <summary>
    /// Indexable copy of the seven message-board constants, same order, so an integer status maps
    /// to its text, e.g. 4 gives the record-beaten line.
    /// </summary>
    public static readonly string[] MESSAGE_BOARD_STRINGS = new string[] {
        "Première place",
        "VS",
        "Niveau terminé",
        "Monde terminé",
        "A battu le record",
        "Vient de jouer",
        "Est en train de jouer"
    };

    public static readonly string BONUS_SHOP = "Boutique bonus";

    /// <summary>
    /// Ten costume names with index 0 the default look; SKIN_DESCRIPTIONS is parallel and must stay
    /// the same length and order.
    /// </summary>
    public static readonly string[] SKIN_NAMES = new string[] {
        "Normal",
        "Zombie",
        "Lapin",
        "Doré",
        "St-Patrick",
        "Justine",
        "Pirate",
        "Astronaute",
        "Cow-boy",
        "Super Cheikh Cannon"
    };
    /// <summary>
    /// Entry i describes SKIN_NAMES[i]; index 5 is the heroine costume.
    /// </summary>
    public static readonly string[] SKIN_DESCRIPTIONS = new string[] {
        "Voici l'apparence normale de Kid Cannon",
        "Une transformation totale pour une espérance de vie maximale",
        "Des oreilles de lapin toutes douces pour une douceur maximale",
        "Un panda en or massif pour une brillance maximale",
        "Une tenue de lutin verte pour une chance maximale",
        "L'héroïne du jeu",
        "Un cache-œil et une jambe de bois pour un butin maximum",
        "Une combinaison spatiale pour une hauteur maximum",
        "Des éperons et un chapeau typiques pour un yi-ha maximum",
        "Chic et choc !"
    };

    /// <summary>
    /// GATE_TITLE puts the heading and the instruction on separate lines via \n; GATE_CHOICE is the
    /// free-continue option.
    /// </summary>
    public static string GATE_TITLE = "PORTE DES  ÉTOILES !\nRamassez les étoiles pour continuer.";
    public static string GATE_CHOICE = "Gagnez des étoiles pour continuer gratuitement !";
}
