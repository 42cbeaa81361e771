/// <summary>
/// Holds the Spanish interface text as compile-time constants and static string fields, with no
/// methods or logic of its own. Single messages such as button labels, dialogue titles and notices
/// are named fields. Families of related text are arrays read by position: power-ups, packs,
/// costumes, store errors, settings and pause rows, credits and social-login prompts. The French
/// class declares the same field names, with the same kinds and array lengths, so a lookup by name
/// and index behaves alike in either class. Embedded \n characters split a message into separate
/// displayed lines.
/// </summary>
public static class locale_es {

    /// <summary>
    /// Shown when the network is unreachable; \n splits it into three lines. The same wording is
    /// repeated as its own literal at index 1 of FACEBOOK_MESSAGE, so a change here has to be made
    /// there too.
    /// </summary>
    public const string NETWORK_ERROR_MESSAGE = "La conexión a la red no está disponible.\nVuelve a intentarlo más tarde.\nContinuando la partida sin conexión...";
    /// <summary>
    /// Two-line notice, split by \n, for a sign-in detected on another device.
    /// </summary>
    public const string DOUBLE_ACCOUNT_LOGIN = "Se ha establecido conexión en otro dispositivo.\nCerrando sesión en este dispositivo...";

    /// <summary>
    /// Title and body for a Facebook app request, the invitation a player sends to friends.
    /// </summary>
    public const string FACEBOOK_APPREQUEST_TITLE = "¡Invitaciones a VELVEVIO!";
    public const string FACEBOOK_APPREQUEST_MESSAGE = "¡Ven a jugar a Super Kid Cannon conmigo!";

    /// <summary>
    /// Button labels. As const fields, their values are copied into each use site at compile time,
    /// so a change takes effect only after the code that reads them is recompiled.
    /// </summary>
    public const string BUTTON_TEXT_OK = "Vale";
    public const string BUTTON_TEXT_NEXT = "SEGUIR";
    public const string BUTTON_TEXT_BACK = "ATRÁS";
    public const string BUTTON_TEXT_PLAY = "JUGAR";

    public const string TAP_TO_START = "Toca para jugar";

    /// <summary>
    /// Dialogue titles. DIALOGUE_TITLE_REFILL_LIVES and REFILL_LIVES_TEXT hold identical words but
    /// are separate constants, so either can change without the other.
    /// </summary>
    public const string DIALOGUE_TITLE_DAILY_GIFT = "¡Regalo diario!";
    public const string DIALOGUE_TITLE_BUY_LIVES = "Vida extra";
    public const string DIALOGUE_TITLE_REFILL_LIVES = "Rellenar vidas";
    public const string DIALOGUE_TITLE_PURCHASE = "Tienda";
    public const string DIALOGUE_TITLE_PAUSE = "Pausa";
    public const string DIALOGUE_TITLE_LEVEL = "Nivel";
    public const string DIALOGUE_TITLE_SETTINGS = "Ajustes";

    public const string BUY_MORE_LIVES = "¡Kid Cannon se ha quedado sin vidas! Compra más para continuar y salvar a Justine, ¡o vuelve a empezar!";
    /// <summary>
    /// Holds only the log-out label; the matching yes/no question is index 6 of FACEBOOK_MESSAGE.
    /// </summary>
    public const string ARE_YOU_SURE_FACEBOOK = "Cerrar sesión";

    /// <summary>
    /// Singular and plural are separate fields, so whatever shows them must pick by count, e.g. a
    /// count of 1 takes FREE_USE and 2 takes FREE_USES.
    /// </summary>
    public const string FREE_USES = "Usos gratis";
    public const string FREE_USE = "Uso gratis";
    public const string FREE_LIVES = "¡Invita para ganar vidas gratis!";
    public const string FREE = "Gratis";

    public const string SCORE_LOCALIZED = "Puntuación";
    public const string INVITE_BUTTON_ASK_TEXT = "Invitar";
    public const string REFILL_LIVES_TEXT = "Rellenar vidas";
    public const string INVITE_HAS_REPLENISHED_HEARTS = "Todos tus corazones se han rellenado.";
    /// <summary>
    /// Three praise tiers ordered from highest to lowest.
    /// </summary>
    public const string PRAISE_HIGH = "EXCELENTE!";
    public const string PRAISE_MEDIUM = "¡MUY BIEN!";
    public const string PRAISE_LOW = "BIEN";

    /// <summary>
    /// Result labels for a friend challenge (beaten, try again) plus its score caption.
    /// </summary>
    public const string FB_CHALLENGE_WIN = "VENCIDO";
    public const string FB_CHALLENGE_LOSE = "OTRA VEZ";
    public const string FB_CHALLENGE_SCORE = "Puntuación";

    /// <summary>
    /// Ends with "+" and no trailing space, so a number appended directly reads as a bonus, e.g.
    /// appending 50 gives "Puntuación de bonificación +50".
    /// </summary>
    public const string BONUS_SCORE_STRING = "Puntuación de bonificación +";

    /// <summary>
    /// These seven constants repeat, in the same order, the entries of MESSAGE_BOARD_STRINGS; they
    /// are separate literals, so editing one set leaves the other unchanged.
    /// </summary>
    public const string FIRST_PLACE = "Primer lugar";
    public const string VS = "VS";
    public const string LEVEL_COMPLETE = "Nivel completado";
    public const string WORLD_COMPLETE = "Mundo completado";
    public const string BEAT_OLD_SCORE = "Superar puntuación antigua";
    public const string JUST_PLAYED = "Recién jugado";
    public const string CURRENTLY_PLAYED = "Jugando actualmente";

    /// <summary>
    /// Begins with a space because it follows another value such as a count: "3" followed by this
    /// field reads "3 en posesión".
    /// </summary>
    public const string POWERUPS_OWNED = " en posesión";

    /// <summary>
    /// Labels for removing or putting on a costume.
    /// </summary>
    public const string SKIN_UNEQUIP = "Quitar";
    public const string SKIN_EQUIP = "Equipar";

    /// <summary>
    /// NO_DEALS fills an offers area that has nothing to show; SALE is the badge for a discounted
    /// item.
    /// </summary>
    public const string NO_DEALS = "¡Visita este espacio para ver ofertas especiales!";
    public const string SALE = "¡Oferta!";

    public const string DIALOGUE_TITLE_FREE_GIFT = "¡Regalo gratis!";

    /// <summary>
    /// PURCHASE_ERROR has exactly the text used by most entries of IAP_ERRORS_ENGLISH, but as a
    /// separate literal.
    /// </summary>
    public const string BUY = "Compra";
    public const string PURCHASE_ERROR = "Error al conectar con la tienda, inténtalo más tarde.";
    public const string EXIT = "SALIR";
    public const string OR = "O";
    public const string BEAT_ME = "VÉNCEME";
    public const string RESTORE_TRANSACTIONS = "Restaurar compras";
    /// <summary>
    /// Charity notices: a short one for purchase screens and a longer one for a splash screen.
    /// </summary>
    public const string SEEDS_PURCHASE_TEXT = "Parte de las compras se destinan a microcréditos Seeds";
    public const string SEEDS_SPLASH_TEXT = "Parte de los beneficios de las compras integradas se destinan a la organización de microcréditos Seeds";

    /// <summary>
    /// The 20-minute recharge time in ENERGY_TUTORIAL_BODY_2 is fixed text that reads no value, so
    /// it has to be edited by hand if the real recharge time changes.
    /// </summary>
    public const string ENERGY_TUTORIAL_TITLE = "Empiezo a cansarme";
    public const string ENERGY_TUTORIAL_BODY = "Cuando pierdes todos tus corazones, la barra de energía de Kid Cannon disminuye hasta que esté muy cansado para continuar.";
    public const string ENERGY_TUTORIAL_BODY_2 = "La energía tardará 20 minutos en recargarse lo suficiente para otro intento.";
    public const string ENERGY_TITLE = "Muy cansado...";
    public const string ENERGY_BODY = "Kid Cannon está muy cansado, y necesita descansar un poco. ¿Quieres reanimarlo?";

    /// <summary>
    /// Five effect descriptions with the durations (4, 10 and 15 seconds) written into the text.
    /// Being static readonly, the array reference cannot be reassigned, but its elements can still
    /// be overwritten at run time.
    /// </summary>
    public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[] {
        "¡Omite los disparos difíciles! ¡Dispara con seguridad de cañón a cañón durante 4 segundos!",
        "¡Consigue vidas extra! ¡Sigue jugando!",
        "¡Maximiza tu puntuación! ¡Atrae las monedas y los objetos coleccionables durante 10 segundos!",
        "¡Maximiza tu puntuación! ¡Destruye todos los enemigos y los bloques rompibles de la pantalla!",
        "¡Provoca una fiebre de discoteca a tus enemigos durante 15 segundos!"
    };

    /// <summary>
    /// Four names, in the same order as the first four entries of COLLECTIBLE_DESCRIPTIONS and
    /// POWERUP_SHORT_DESCRIPTIONS.
    /// </summary>
    public static readonly string[] POWERUP_NAMES = new string[] {
        "Diana",
        "Vida extra",
        "Magnetismo",
        "Bomba"
    };

    /// <summary>
    /// One-line versions of COLLECTIBLE_DESCRIPTIONS, entry for entry in the same order.
    /// </summary>
    public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[] {
        "Salta directamente de cañón a cañón",
        "Juega más rato, compra más vidas",
        "Atrae monedas y objetos coleccionables",
        "Mata a todos los enemigos a la vista",
        "¡Todos los enemigos se ponen a bailar!"
    };

    public static readonly string ALL_SKINS = "Todos los trajes";

    /// <summary>
    /// Parallel to PACK_DESCRIPTIONS: index i of one goes with index i of the other, e.g. index 2
    /// pairs the advanced pack with the zombie bundle. Both arrays must gain or lose entries
    /// together.
    /// </summary>
    public static readonly string[] PACK_NAMES = new string[] {
        "Paquete para principiantes",
        "Paquete para aficionados",
        "Paquete avanzado",
        "Paquete extremo",
        "Paquete de mejoras"
    };

    public static readonly string[] PACK_DESCRIPTIONS = new string[] {
        "Conejito y más",
        "St. Patty y más",
        "Zombi y más",
        "¡Cuántas cosas!",
        "Montones de mejoras"
    };

    /// <summary>
    /// A plain static field, not readonly, so the whole array can be replaced at run time as well
    /// as edited. Index 0 holds world 1, up to index 4 for world 5.
    /// </summary>
    public static string[] WORLD_NAMES_ENGLISH = new string[] {
        "Mundo 1",
        "Mundo 2",
        "Mundo 3",
        "Mundo 4",
        "Mundo 5"
    };

    /// <summary>
    /// Shown when a purchase is cancelled; plain static like the store error array below.
    /// </summary>
    public static string IAP_CANCELED_ENGLISH = "¡Compra cancelada! No se ha realizado el cargo.";

    /// <summary>
    /// Nineteen store messages told apart only by position. Indexes 1 and 6 say in-app purchases
    /// are disabled, the last (index 18) says the item is already owned, and every other index
    /// gives the generic connection error. Inserting or removing an entry shifts the meaning of
    /// every later index.
    /// </summary>
    public static string[] IAP_ERRORS_ENGLISH = new string[] {
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Las compras integradas están deshabilitadas. Habilítalas y vuelve a intentarlo.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Las compras integradas están deshabilitadas. Habilítalas y vuelve a intentarlo.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "Error al conectar con la tienda, inténtalo más tarde.",
      "¡Ya posees esto! No se realizará el cargo."
    };

    /// <summary>
    /// Four settings rows. PAUSE_TITLES also has four rows, and both start with a bug-report entry
    /// worded slightly differently.
    /// </summary>
    public static readonly string[] SETTINGS_TITLES = new string[] {
        "Notificar error",
        "Visitar el blog",
        "Privacidad",
        "Créditos"
    };
    /// <summary>
    /// Pause menu rows in display order: report a bug, sound, back to the map, resume.
    /// </summary>
    public static readonly string[] PAUSE_TITLES = new string[] {
        "Notificar un error",
        "Sonido",
        "Volver al mapa",
        "Reanudar"
    };

    /// <summary>
    /// Sixteen credit blocks. In each, the text before the first \n is a role heading and the lines
    /// after it are names. A block ending in \n leaves an empty trailing line, and index 13 names
    /// the engine with no people.
    /// </summary>
    public static string[] CREDITS = new string[] {
        "\"Super Kid Cannon\"\nde Melnetro Interactive\n",
        "Productores ejecutivos\nJordan \"Jojo\" Hale\nChris Vance\nRobin Vance",
        "Productora\nCasey Lund",
        "Ingeniero jefe\nTaylor Brooks",
        "Ingenieros\nMorgan \"MB\" Blake\nRiley Stone\nJamie Ford\nLin Zhou\nDrew Carter\nPat R. Quinn",
        "Ingenieros de apoyo\nDana Sutton\nEvan Pike\nSasha Petrov\nDev K\nOmar Lowell\n",
        "Artista jefe\nKyle Marsh",
        "Artistas de escenarios\nBen Harper\nLeo Grant",
        "Diseñador jefe\nNico Ferris",
        "Diseñador de niveles\nEli Marsh",
        "Marketing\nOwen Price",
        "Gerente de oficina\nNora Bell",
        "Diseño de sonido\nEcho Forge",
        "Creado con Unity 3D",
        "Agradecimientos especiales\nIvy Lane\nMark Dalton\nRose Ward\nSean Kelly",
        "En memoria a\nVictor J. Hale"
    };
    /// <summary>
    /// Three outcomes of restoring purchases: items restored, nothing to restore, and failure.
    /// </summary>
    public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "¡Los diseños comprados han sido restaurados!";
    public static string RESTORE_TRANSACTIONS_NONE = "No hay ningún diseño comprado por restaurar.";
    public static string RESTORE_TRANSACTIONS_FAILED = "Error al restaurar las transacciones.";
    public static string FACEBOOK_TITLE = "Facebook";
    /// <summary>
    /// Nine prompts read by position: 0 connecting, 1 network down, 2 no friend left to invite, 3
    /// not initialised, 4 invite for lives, 5 session closed with a re-login question, 6 log-out
    /// question, 7 log-in question split by \n, 8 invite for free power-ups.
    /// </summary>
    public static string[] FACEBOOK_MESSAGE = new string[] {
        "Conectando con Facebook...",
        "La conexión a la red no está disponible.\nVuelve a intentarlo más tarde.\nContinuando la partida sin conexión...",
        "No tienes amigos disponibles para invitar. No puedes invitar al mismo amigo más de una vez.",
        "Facebook no se ha inicializado.",
        "¡Invita a amigos a jugar a Super Kid Cannon y consigue vidas!",
        "Se ha cerrado la sesión de Facebook. ¿Quieres volver a iniciar sesión?",
        "¿Quieres cerrar la sesión de Facebook?",
        "¿Quieres iniciar\nsesión en Facebook?",
        "¡Invita a amigos a jugar a Super Kid Cannon y consigue potenciadores gratis!"
    };

    /// <summary>
    /// Indexable copy of the seven message-board constants above, in the same order, so a status
    /// held as an integer maps straight to its text, e.g. 2 gives the level-completed line.
    /// </summary>
    public static readonly string[] MESSAGE_BOARD_STRINGS = new string[] {
        "Primer lugar",
        "VS",
        "Nivel completado",
        "Mundo completado",
        "Superar puntuación antigua",
        "Recién jugado",
        "Jugando actualmente"
    };

    public static readonly string BONUS_SHOP = "Tienda de bonificaciones";

    /// <summary>
    /// Ten costume names, with index 0 the default look. SKIN_DESCRIPTIONS is parallel, so both
    /// arrays must stay the same length and order.
    /// </summary>
    public static readonly string[] SKIN_NAMES = new string[] {
        "Normal",
        "Zombi",
        "Conejito",
        "Dorado",
        "St. Patty",
        "Justina",
        "Pirata",
        "Astronauta",
        "Vaquero",
        "Super Sheikh Cannon"
    };
    /// <summary>
    /// Entry i describes SKIN_NAMES[i]; index 5 is the heroine costume.
    /// </summary>
    public static readonly string[] SKIN_DESCRIPTIONS = new string[] {
        "Este es el aspecto normal de Kid Cannon",
        "Transformación total para tener la máxima inteligencia",
        "Blanditas orejas de conejito para máxima suavidad",
        "Panda de oro macizo para tener el máximo brillo",
        "Sombrero verde de la suerte para tener la máxima suerte",
        "La heroína del juego",
        "Parche y pata de palo para obtener el mejor botín",
        "Traje espacial para tener una altura máxima",
        "Espuelas y sombrero vaquero para un yihaa máximo",
        "¡Qué elegante!"
    };

    /// <summary>
    /// GATE_TITLE uses \n to put the heading and the instruction on separate lines; GATE_CHOICE is
    /// the free-continue option.
    /// </summary>
    public static string GATE_TITLE = "¡PUERTA DE ESTRELLAS!\nConsigue estrellas para continuar.";
    public static string GATE_CHOICE = "¡Gana estrellas para continuar gratis!";
}
