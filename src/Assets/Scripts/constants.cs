/// <summary>
/// Holds the game's fixed tables: enums whose numeric values index parallel arrays of names, sprite
/// and prefab names, store product ids, analytics strings and per-level counts. Most arrays carry
/// one entry per member of an enum (skins, PACKS, SCORE_TYPE, the analytics enums) or one per
/// level, so the order of entries and each member's number must stay in step. Adding a costume or a
/// pack means adding an entry at the same position in every parallel array. The only computed
/// value, SCORE_LEVEL_MAX, is built during type initialization from the count tables and
/// SCORE_VALUES, so those tables must stay above it.
/// </summary>
public static class constants
{
    // Costumes, in the order of locale.SKIN_NAMES. The names are part of the saved PlayerPrefs keys.
    public enum skins
    {
        /// <summary>
        /// Each value indexes SKIN_COLLECTIONS, SKIN_ANIMATIONS, the store, hand and tail sprite
        /// names, SKIN_BONUSES and IAP_SKINS, all ten entries long; SKIN_SERVER_CODES skips NORMAL,
        /// so costume i reads entry i - 1, e.g. ARABIC (9) gives "costume_arabic" at 8.
        /// </summary>
        NORMAL = 0,
        ZOMBIEFULL,
        BUNNYFULL,
        GOLDFULL,
        ST_PATTYFULL,
        JUSTINEFULL,
        PIRATEFULL,
        ASTRONAUTFULL,
        COWBOYFULL,
        ARABIC,
        
        /// <summary>
        /// The count of costumes (10), not a costume; PACK_CONTENT_CLASS.m_skin also uses it to
        /// mean every costume.
        /// </summary>
        NUM
    }
    
    // Store packs, in the order of locale.PACK_NAMES
    public enum PACKS
    {
        /// <summary>
        /// Each value indexes IAP_PACKS, PACK_OFFLINE_PRICES, PACKS_SPRITE and PACK_CONTENTS, five
        /// entries each; EXTREME (3) gives the extreme_pack product, "$9.99" and 20 of each
        /// power-up with every costume.
        /// </summary>
        STARTER = 0,
        NOVICE,
        ADVANCE,
        EXTREME,
        POWERUP,
        
        NUM
    }
    
    /// <summary>
    /// Indexes SCORE_VALUES: COINS 10, BREAKABLES 25, COLLECTIBLES 50, ENEMIES 100 points.
    /// </summary>
    public enum SCORE_TYPE
    {
        COINS = 0,
        BREAKABLES,
        COLLECTIBLES,
        ENEMIES
    }
    
    public enum STATE
    {
        SUCCESS,
        FAIL,
        PROCESSING
    }
    
    public enum DIRECTION
    {
        LEFT,
        RIGHT
    }
    
    // Unity user layers (8 and up) of the project's tag manager
    public enum layers
    {
        /// <summary>
        /// Unity layer numbers, so a LayerMask for one is 1 &lt;&lt; value (E_ENEMY, 11, gives
        /// 2048); global_vars.GAME_LAYERS goes on from 15, and every layer must stay below 32.
        /// </summary>
        E_PLAYER = 8,
        E_STOP_PLATFORM = 9,
        E_MOVING_PLATFORM = 10,
        E_ENEMY = 11,
        E_POWERUP = 12,
        E_COIN = 13,
        E_SCORE_BONUS = 14
    }
    
    //
    //  analytics (Flurry / Apsalar)
    //
    
    // FLURRY_PARAM and FLURRY_PARAMS both index FLURRY_PARAM_VALUES
    public enum FLURRY_PARAM
    {
        /// <summary>
        /// Values are positions in FLURRY_PARAM_VALUES, with gaps where no member is named: ITEM =
        /// 7 selects "item", PURCHASE_COMPLETED = 10 selects "purchase_state"; renumbering a member
        /// changes the string it selects.
        /// </summary>
        WORLD = 0,
        LEVEL = 1,
        CANNON = 2,
        ITEM = 7,
        PURCHASE_SCREEN = 8,
        PURCHASE_COMPLETED = 10
    }
    
    public enum FLURRY_PARAMS
    {
        /// <summary>
        /// Same index space as FLURRY_PARAM: E_CURRENT_LEVEL and LEVEL both pick "level", E_TIME
        /// picks "time".
        /// </summary>
        E_CURRENT_WORLD = 0,
        E_CURRENT_LEVEL = 1,
        E_LAST_ATTACHED_CANNON = 2,
        E_TIME = 5,
        E_LEVEL_COMPLETED = 6
    }
    
    public static string[] FLURRY_PARAM_VALUES = new string[]
    {
        "world",                // 0
        "level",                // 1
        "cannon",               // 2
        "cause_of_death",       // 3
        "power_up",             // 4
        "time",                 // 5
        "level_completed",      // 6
        "item",                 // 7
        "purchase_screen",      // 8
        "gameplay_effect",      // 9
        "purchase_state"        // 10
    };
    
    // FLURRY_EVENT and FLURRY_EVENTS both index FLURRY_EVENT_VALUES
    public enum FLURRY_EVENT
    {
        /// <summary>
        /// ECONOMY picks "purchase" from FLURRY_EVENT_VALUES and IAP_GRABBED picks "iap_grabbed";
        /// FLURRY_EVENTS.E_LEVEL_ENDED picks "level_ended".
        /// </summary>
        ECONOMY = 2,
        IAP_GRABBED = 5
    }
    
    public enum FLURRY_EVENTS
    {
        E_LEVEL_ENDED = 1
    }
    
    public static string[] FLURRY_EVENT_VALUES = new string[]
    {
        "player_death",         // 0
        "level_ended",          // 1
        "purchase",             // 2
        "power_up_used",        // 3
        "gameplay_effect",      // 4
        "iap_grabbed"           // 5
    };
    
    /// <summary>
    /// Indexed by a plain number rather than an enum, so the order of these five strings is their
    /// only key.
    /// </summary>
    public static string[] FLURRY_EFFECT_FROM_GAMEPLAY_VALUES = new string[]
    {
        "sophia_tongue",
        "bobby_net",
        "ice_block",
        "djin_wind",            // no caller sends 3
        "juan_cannon_flip"
    };
    
    // The four cause-of-death enums share one index space: FLURRY_CAUSE_OF_DEATH_VALUES
    public enum CAUSE_OF_DEATH_FLURRY_INDEX
    {
        /// <summary>
        /// Each member's value indexes FLURRY_CAUSE_OF_DEATH_VALUES, so the four enums must not
        /// give one number to two causes: ICICLE 10 gives "icicle", WORLD2_PEIPEI 12
        /// "pei_pei_projectile", LIGHTNING 20 "lightning".
        /// </summary>
        ICICLE = 10,
        SPIKE = 11
    }
    
    public enum CAUSE_OF_DEATH_LEVEL_VALUES
    {
        WORLD2_PEIPEI = 12,
        WORLD2_SCORPIONJACK = 13,
        WORLD2_BOULDER = 17
    }
    
    public enum FLURRY_CAUSE_OF_DEATH
    {
        /// <summary>
        /// worlds_common_ai_enemy_projectile.handle_player_kill casts this enum to int to read
        /// FLURRY_CAUSE_OF_DEATH_VALUES, so 18 reports "pinguinito_boomerang" and 19
        /// "yeti_snowball".
        /// </summary>
        PINGUINITO_WEAPON = 18,
        SNOWBALL = 19
    }
    
    public enum FlURRY_CAUSE_OF_DEATH_KEYS
    {
        LIGHTNING = 20
    }
    
    /// <summary>
    /// Twenty-two entries, 0 to 21; an enum value of 22 or more throws IndexOutOfRangeException
    /// when read.
    /// </summary>
    public static string[] FLURRY_CAUSE_OF_DEATH_VALUES = new string[]
    {
        "sophia",               // 0
        "bobby",                // 1
        "scorpion_jack",        // 2
        "pei_pei",              // 3
        "yeti",                 // 4
        "pinguinito",           // 5
        "baron",                // 6
        "jin",                  // 7
        "coo",                  // 8
        "juan",                 // 9
        "icicle",               // 10
        "spike",                // 11
        "pei_pei_projectile",   // 12
        "scorpion_jack_bomb",   // 13
        "fall",                 // 14
        "squished",             // 15
        "stuck",                // 16
        "boulder",              // 17
        "pinguinito_boomerang", // 18
        "yeti_snowball",        // 19
        "lightning",            // 20
        "ice_block"             // 21
    };
    
    // Sent by name; FLURRY_PURCHASE_COMPLETION_STATEVALUES follows this order
    public enum FLURRY_PURCHASE_COMPLETION_STATE
    {
        /// <summary>
        /// Values 0 to 4 follow the order of FLURRY_PURCHASE_COMPLETION_STATEVALUES, so COMPLETED
        /// (4) pairs with "completed"; a new state needs a string at the same position.
        /// </summary>
        FAILED = 0,
        CANCLED_IN_STORE,
        CANCLED_IN_APP,
        INFLIGHT,
        COMPLETED
    }
    
    public static string[] FLURRY_PURCHASE_COMPLETION_STATEVALUES = new string[]
    {
        "failed",
        "cancelled_in_store",
        "cancelled_in_app",
        "inflight",
        "completed"
    };
    
    //
    //  score and stars
    //
    
    // points per SCORE_TYPE
    public static int[] SCORE_VALUES = new int[] { 10, 25, 50, 100 };
    
    // per level (5 worlds x 6 levels)
    public static int[] COIN_COUNT_LEVEL_MAX = new int[]
    {
        30, 33, 36, 39, 42, 45,
        48, 51, 54, 57, 60, 63,
        66, 69, 72, 75, 78, 81,
        84, 87, 90, 93, 96, 99,
        102, 105, 108, 111, 114, 117
    };
    
    /// <summary>
    /// Thirty entries like COIN_COUNT_LEVEL_MAX, rising every second level: entry i holds 2 + i / 2
    /// enemies, so the last holds 16.
    /// </summary>
    public static int[] ENEMY_COUNT_LEVEL_MAX = new int[]
    {
        2, 2, 3, 3, 4, 4,
        5, 5, 6, 6, 7, 7,
        8, 8, 9, 9, 10, 10,
        11, 11, 12, 12, 13, 13,
        14, 14, 15, 15, 16, 16
    };
    
    /// <summary>
    /// Six equal entries per row, 3 in the first row and one more per row up to 7.
    /// </summary>
    public static int[] COLLECTIBLE_COUNT_LEVEL_MAX = new int[]
    {
        3, 3, 3, 3, 3, 3,
        4, 4, 4, 4, 4, 4,
        5, 5, 5, 5, 5, 5,
        6, 6, 6, 6, 6, 6,
        7, 7, 7, 7, 7, 7
    };
    
    // the points of every coin, enemy and collectible of each level; breakables come on top
    public static int[] SCORE_LEVEL_MAX = level_score_maxima();
    
    /// <summary>
    /// Runs during the static initialization of constants, when SCORE_LEVEL_MAX is assigned; C#
    /// runs static field initializers in text order, so moving any array it reads below
    /// SCORE_LEVEL_MAX would leave that array null here and fail the type's initialization.
    /// </summary>
    private static int[] level_score_maxima()
    {
        // Sized by the coin table, so the enemy and collectible tables need at least as many
        // entries or the loop throws IndexOutOfRangeException during type initialization.
        int[] maxima = new int[COIN_COUNT_LEVEL_MAX.Length];
        for (int i = 0; i < maxima.Length; i++)
        {
            // Coins grow by 3 per level (30 + 3i). First level: 30 x 10 + 2 x 100 + 3 x 50 = 650;
            // last level: 117 x 10 + 16 x 100 + 7 x 50 = 3120.
            maxima[i] = COIN_COUNT_LEVEL_MAX[i] * SCORE_VALUES[(int)SCORE_TYPE.COINS]
                + ENEMY_COUNT_LEVEL_MAX[i] * SCORE_VALUES[(int)SCORE_TYPE.ENEMIES]
                + COLLECTIBLE_COUNT_LEVEL_MAX[i] * SCORE_VALUES[(int)SCORE_TYPE.COLLECTIBLES];
        }
        return maxima;
    }
    
    // score ratios of the three stars, as in game_manager.get_num_stars_score
    public const float MINIMUM_STAR_STEP = 1e-09f;
    public const float STAR_2_THRESH = 0.55f;
    public const float STAR_3_THRESH = 0.96f;
    
    // stars needed to open each world
    public static int[] STAR_GATE_COST = new int[] { 0, 10, 25, 40, 60 };
    
    //
    //  costumes
    //
    
    public static string[] SKIN_COLLECTIONS = new string[]
    {
        "skins/normal_collection",
        "skins/zombie_collection",
        "skins/bunny_collection",
        "skins/gold_collection",
        "skins/st_patty_collection",
        "skins/justine_collection",
        "skins/pirate_collection",
        "skins/astronaut_collection",
        "skins/cowboy_collection",
        "skins/arabic_collection"
    };
    
    /// <summary>
    /// Same ten-entry order as skins and SKIN_COLLECTIONS; the large and purchasable store sprites,
    /// hands and tails below follow that order too.
    /// </summary>
    public static string[] SKIN_ANIMATIONS = new string[]
    {
        "skins/normal_animation",
        "skins/zombie_animation",
        "skins/bunny_animation",
        "skins/gold_animation",
        "skins/st_patty_animation",
        "skins/justine_animation",
        "skins/pirate_animation",
        "skins/astronaut_animation",
        "skins/cowboy_animation",
        "skins/arabic_animation"
    };
    
    // in menus_map_store_sprite_collection
    public static string[] SKIN_LARGE_SPRITES = new string[]
    {
        "store_skin_normal_large",
        "store_skin_zombie_large",
        "store_skin_bunny_large",
        "store_skin_gold_large",
        "store_skin_st_patty_large",
        "store_skin_justine_large",
        "store_skin_pirate_large",
        "store_skin_astronaut_large",
        "store_skin_cowboy_large",
        "store_skin_arabic_large"
    };
    
    public static string[] SKIN_PURCHASABLE_SPRITES = new string[]
    {
        "store_skin_normal",
        "store_skin_zombie",
        "store_skin_bunny",
        "store_skin_gold",
        "store_skin_st_patty",
        "store_skin_justine",
        "store_skin_pirate",
        "store_skin_astronaut",
        "store_skin_cowboy",
        "store_skin_arabic"
    };
    
    // in the costume's own collection
    public static string[] SKIN_LEFTHAND = new string[]
    {
        "normal_left_hand",
        "zombie_left_hand",
        "bunny_left_hand",
        "gold_left_hand",
        "st_patty_left_hand",
        "justine_left_hand",
        "pirate_left_hand",
        "astronaut_left_hand",
        "cowboy_left_hand",
        "arabic_left_hand"
    };
    
    public static string[] SKIN_RIGHTHAND = new string[]
    {
        "normal_right_hand",
        "zombie_right_hand",
        "bunny_right_hand",
        "gold_right_hand",
        "st_patty_right_hand",
        "justine_right_hand",
        "pirate_right_hand",
        "astronaut_right_hand",
        "cowboy_right_hand",
        "arabic_right_hand"
    };
    
    public static string[] SKIN_TAIL = new string[]
    {
        "normal_tail",
        "zombie_tail",
        "bunny_tail",
        "gold_tail",
        "st_patty_tail",
        "justine_tail",
        "pirate_tail",
        "astronaut_tail",
        "cowboy_tail",
        "arabic_tail"
    };
    
    // score bonus in percent for the equipped costume
    public static int[] SKIN_BONUSES = new int[] { 0, 10, 10, 10, 10, 10, 10, 10, 10, 20 };
    
    //
    //  power-ups (indexed by game_data_manager.power_ups)
    //
    
    // prefabs under Resources
    public static string[] POWERUP_LARGE_SPRITES = new string[]
    {
        "menus_common_prefab_powerup_large_auto_pilot",
        "menus_common_prefab_powerup_large_life",
        "menus_common_prefab_powerup_large_magnet",
        "menus_common_prefab_powerup_large_bomb"
    };
    
    /// <summary>
    /// Same four power-ups in the same order as POWERUP_LARGE_SPRITES, IAP_POWERUPS and
    /// POWERUP_SERVER_CODES; POWERUP_BUTTON_FUNCTIONS is ordered by scrollbar slot instead, lives
    /// first, so the same number cannot index both.
    /// </summary>
    public static string[] POWERUP_MAP_PURCHASABLE_SPRITES = new string[]
    {
        "store_powerup_auto_pilot",
        "store_powerup_life",
        "store_powerup_magnet",
        "store_powerup_bomb"
    };
    
    // the HUD scrollbar's button methods, per scrollbar slot
    public static string[] POWERUP_BUTTON_FUNCTIONS = new string[]
    {
        "button_lives",
        "button_auto_pilot",
        "button_magnet",
        "button_bomb"
    };
    
    //
    //  store
    //
    
    // product ids; the normal costume is free
    public static string[] IAP_SKINS = new string[]
    {
        "",
        "com.melnetro.superkidcannon.zombie",
        "com.melnetro.superkidcannon.bunny",
        "com.melnetro.superkidcannon.gold",
        "com.melnetro.superkidcannon.st_patty",
        "com.melnetro.superkidcannon.justine",
        "com.melnetro.superkidcannon.pirate",
        "com.melnetro.superkidcannon.astronaut",
        "com.melnetro.superkidcannon.cowboy",
        "com.melnetro.superkidcannon.arabic"
    };
    
    /// <summary>
    /// Entry 0, bullseye, sits in the auto-pilot position of the other power-up tables.
    /// </summary>
    public static string[] IAP_POWERUPS = new string[]
    {
        "com.melnetro.superkidcannon.bullseye",
        "com.melnetro.superkidcannon.lives",
        "com.melnetro.superkidcannon.magnet",
        "com.melnetro.superkidcannon.bomb"
    };
    
    public static string[] IAP_PACKS = new string[]
    {
        "com.melnetro.superkidcannon.starter_pack",
        "com.melnetro.superkidcannon.novice_pack",
        "com.melnetro.superkidcannon.advance_pack",
        "com.melnetro.superkidcannon.extreme_pack",
        "com.melnetro.superkidcannon.powerup_pack"
    };
    
    /// <summary>
    /// Display strings with the currency sign included, in PACKS order.
    /// </summary>
    public static string[] PACK_OFFLINE_PRICES = new string[] { "$1.99", "$2.99", "$3.99", "$9.99", "$1.99" };
    
    public static string[] PACKS_SPRITE = new string[]
    {
        "store_pack_starter",
        "store_pack_novice",
        "store_pack_advance",
        "store_pack_extreme",
        "store_pack_powerup"
    };
    
    /// <summary>
    /// Its fields are public and mutable, and PACK_CONTENTS holds shared instances, so a caller
    /// that changes a field changes that pack for every reader.
    /// </summary>
    public class PACK_CONTENT_CLASS
    {
        public int m_bullseyes;
        public int m_magnets;
        public int m_bombs;
        public skins m_skin;    // NUM: every costume of the extreme pack; NORMAL: none
        
        public PACK_CONTENT_CLASS(int bullseyes, int magnets, int bombs, skins skin)
        {
            m_bullseyes = bullseyes;
            m_magnets = magnets;
            m_bombs = bombs;
            m_skin = skin;
        }
    }
    
    // per PACKS, as locale.PACK_DESCRIPTIONS
    public static PACK_CONTENT_CLASS[] PACK_CONTENTS = new PACK_CONTENT_CLASS[]
    {
        new PACK_CONTENT_CLASS(3, 3, 3, skins.BUNNYFULL),
        new PACK_CONTENT_CLASS(5, 5, 5, skins.ST_PATTYFULL),
        new PACK_CONTENT_CLASS(10, 10, 10, skins.ZOMBIEFULL),
        new PACK_CONTENT_CLASS(20, 20, 20, skins.NUM),
        new PACK_CONTENT_CLASS(15, 15, 15, skins.NORMAL)
    };
    
    // units granted per purchase
    public const int LIFE_PURCHASE_AMOUNT = 5;
    public const int INGAME_PURCHASE_AMOUNT = 3;
    public const int MAP_PURCHASE_AMOUNT = 3;
    
    //
    //  game server
    //
    
    // field names for costumes 1..9 (code[i] is costume i + 1)
    public static string[] SKIN_SERVER_CODES = new string[]
    {
        "costume_zombie",
        "costume_bunny",
        "costume_gold",
        "costume_st_patty",
        "costume_justine",
        "costume_pirate",
        "costume_astronaut",
        "costume_cowboy",
        "costume_arabic"
    };
    
    // field names per power-up, AUTO_PILOT to BOMB
    public static string[] POWERUP_SERVER_CODES = new string[]
    {
        "powerup_auto_pilot",
        "powerup_life",
        "powerup_magnet",
        "powerup_bomb"
    };
    
    // seconds
    public const float SERVER_TIME_OUT_DURATION = 10.0f;
}
