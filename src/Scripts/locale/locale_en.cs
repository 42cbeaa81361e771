/// <summary>
/// Holds the game's English interface text as named strings and string arrays: dialog titles,
/// button labels, shop and purchase messages, power-up and skin text, credits and Facebook prompts.
/// Single strings are looked up by name. Arrays are looked up by position, so the order of entries
/// is part of their meaning, and paired arrays such as SKIN_NAMES and SKIN_DESCRIPTIONS stay usable
/// only while they keep the same order and length. Most array entries carry a trailing comment that
/// repeats the English text.
/// </summary>
public static class locale_en {
	
	/// <summary>
	/// Same text as FACEBOOK_MESSAGE[1], so a wording change here should be made there too to keep
	/// the two network messages matching.
	/// </summary>
	public const string NETWORK_ERROR_MESSAGE = "Network Connection Currently Unavailable.\nTry Again Later.\nContinuing Offline Play.";
	
	public const string DOUBLE_ACCOUNT_LOGIN = "Connected on another device.\nLogging out of this device.";
	
	public const string FACEBOOK_APPREQUEST_TITLE = "VELVEVIO Invites!";
	public const string FACEBOOK_APPREQUEST_MESSAGE = "Come Play Super Kid Cannon With Me!";
	
	/// <summary>
	/// These are const, so C# copies their values into any assembly that uses them when it is
	/// compiled; changing one means recompiling those users, unlike the static readonly members
	/// further down.
	/// </summary>
	public const string BUTTON_TEXT_OK = "OK";
	public const string BUTTON_TEXT_NEXT = "NEXT";
	public const string BUTTON_TEXT_BACK = "BACK";
	public const string BUTTON_TEXT_PLAY = "PLAY";
	
	public const string TAP_TO_START = "Tap to Start";
	
	public const string DIALOGUE_TITLE_DAILY_GIFT = "Daily Gift!";
	public const string DIALOGUE_TITLE_BUY_LIVES = "Extra Life";
	public const string DIALOGUE_TITLE_REFILL_LIVES = "Refill Lives!";
	public const string DIALOGUE_TITLE_PURCHASE = "Shop";
	public const string DIALOGUE_TITLE_PAUSE = "Pause";
	public const string DIALOGUE_TITLE_LEVEL = "Level";
	public const string DIALOGUE_TITLE_SETTINGS = "Settings";
	public const string BUY_MORE_LIVES = "Kid Cannon is out of lives! Buy more to continue and save Justine, or start over!";
	public const string ARE_YOU_SURE_FACEBOOK = "Log Out";
	/// <summary>
	/// FREE_USES is the plural and FREE_USE the singular wording of the same label.
	/// </summary>
	public const string FREE_USES = "Free Uses";
	public const string FREE_USE = "Free Use";
	public const string FREE_LIVES = "Invite for Free Lives!";
	
	public const string FREE = "Free";
	/// <summary>
	/// The colon is part of the string itself.
	/// </summary>
	public const string SCORE_LOCALIZED = "Score:";
	public const string INVITE_BUTTON_ASK_TEXT = "Invite";
	public const string REFILL_LIVES_TEXT = "Refill Lives";
	public const string INVITE_HAS_REPLENISHED_HEARTS = "All your hearts have been replenished";

	/// <summary>
	/// Ends with "+" and no trailing space, so a number appended straight after it reads "Bonus
	/// Score +250".
	/// </summary>
	public const string BONUS_SCORE_STRING = "Bonus Score +";
	public const string FIRST_PLACE = "First Place";
	public const string VS = "VS";
	public const string LEVEL_COMPLETE = "Level Complete";
	public const string WORLD_COMPLETE = "World Complete";
	public const string BEAT_OLD_SCORE = "Beat Old Score";

	public const string JUST_PLAYED = "Just Played";
	public const string CURRENTLY_PLAYED = "Currently Playing";
	/// <summary>
	/// The leading space lets it follow a count directly: "3" + POWERUPS_OWNED gives "3 owned".
	/// </summary>
	public const string POWERUPS_OWNED = " owned";
	public const string SKIN_UNEQUIP = "Unequip";
	public const string SKIN_EQUIP = "Equip";
	public const string NO_DEALS = "Watch this space for special deals!";
	public const string SALE = "Sale!";
	public const string DIALOGUE_TITLE_FREE_GIFT = "Free Gift!";
	
	public const string BUY = "Buy";
	/// <summary>
	/// Same wording as the generic entries in IAP_ERRORS_ENGLISH.
	/// </summary>
	public const string PURCHASE_ERROR = "Error contacting store, please try again later.";
	
	public const string RESTORE_TRANSACTIONS = "Restore purchases";
	public const string SEEDS_PURCHASE_TEXT = "Partial profits from these purchases support Seeds microloans";
	public const string SEEDS_SPLASH_TEXT = "A portion of the profits from the game's in-app purchases go toward supporting Seeds microloans";

	/// <summary>
	/// The explicit size 5 must match the initializer exactly or the code does not compile. Entries
	/// 0–3 line up with POWERUP_NAMES by index (0 Bullseye, 1 Extra Life, 2 Magnetize, 3 Bombee).
	/// Entry 4, disco fever, has no name in that array.
	/// </summary>
	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[5]
	{
		"Skip difficult shots! Safely shoot from cannon to cannon for 3 seconds!",
		"Get extra lives! Keep on playing!",
		"Maximize your score! Attract all nearby coins and collectibles for 10 seconds!",
		"Maximize your score! Blast all enemies and breakable blocks on the screen to bits!",
		"Give all enemies disco fever for 15 seconds!"
	};

	/// <summary>
	/// Index i names the power-up described at COLLECTIBLE_DESCRIPTIONS[i] and
	/// POWERUP_SHORT_DESCRIPTIONS[i].
	/// </summary>
	public static readonly string[] POWERUP_NAMES = new string[4]
	{
		"Bullseye",
		"Extra Life",
		"Magnetize",
		"Bombee"
	};

	// POWERUP SHORT DESCRIPTIONS
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[5]
	{
		"Skip directly from cannon to cannon.",
		"Play longer, buy more lives.",
		"Attract coins and collectibles.",
		"Kill all enemies in sight.",
		"All enemies break out into dance!"
	};

	/// <summary>
	/// Declared static readonly rather than const, so its value is read at run time instead of
	/// being copied into the code that uses it.
	/// </summary>
	public static readonly string ALL_SKINS = "All Costumes";
	
	/// <summary>
	/// Paired with PACK_DESCRIPTIONS: entry i in each array refers to the same pack. Both arrays
	/// hold five entries.
	/// </summary>
	public static readonly string[] PACK_NAMES = new string[] {
		"Starter Pack", 
		"Novice Pack", 
		"Advance Pack", 
		"Extreme Pack", 
		"Powerup Pack" 
	};
	
	/// <summary>
	/// Each description shares its index with the pack name it belongs to, for example 0 is
	/// "Starter Pack" and "Bunny + More".
	/// </summary>
	public static readonly string[] PACK_DESCRIPTIONS = new string[] {
		"Bunny + More", 	
		"St. Patty + More", 	
		"Zombie + More", 		
		"So much stuff!", 		
		"Lots of Powerups" 	
	};

	/// <summary>
	/// Neither static nor readonly limits changes here, so any code can replace the array or
	/// overwrite single entries at run time.
	/// </summary>
	public static string[] WORLD_NAMES_ENGLISH = new string[] {
		"World 1", 
		"World 2", 
		"World 3", 
		"World 4", 
		"World 5" 
	};

	/// <summary>
	/// A plain static field, which code can reassign at run time.
	/// </summary>
	public static string IAP_CANCELED_ENGLISH = "Purchase cancelled! You were not charged.";

	/// <summary>
	/// Nineteen entries whose meaning is their position. Indexes 1 and 6 report that purchasing is
	/// disabled, index 18 reports an item that is already owned, and every other index gives the
	/// generic store error. Inserting or removing an entry shifts all the indexes after it.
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

	/// <summary>
	/// The fixed size 4 requires exactly four titles. Index 0, "Report a bug", is the same as
	/// PAUSE_TITLES[0].
	/// </summary>
	public static readonly string[] SETTINGS_TITLES = new string[4]
	{
		"Report a bug",	
		"Check out blog", 	
		"Privacy Settings", 
		"Credits" 	
	}; 
	
	/// <summary>
	/// Four fixed positions: index 0 reports a bug, 1 is sound, 2 returns to the map and 3 resumes.
	/// </summary>
	public static readonly string[] PAUSE_TITLES = new string[4]
	{
		"Report a bug",	
		"Sound", 			
		"Return to Map", 
		"Resume" 		
	};

	/// <summary>
	/// Sixteen credit blocks. Within a block, "\n" splits the heading from the lines under it. The
	/// first and sixth blocks also end with a newline.
	/// </summary>
	public static string[] CREDITS = new string[16]
	{
		"\"Super Kid Cannon\"\nby Melnetro Interactive\n", 
		
		"Executive Producers\nAlex \"Ace\" Morgan\nSam Rivera\nChris Rivera", 
		
		"Producer\nJordan Blake", 
		
		"Lead Engineer\nTaylor Brooks", 
		
		"Engineers\nCasey \"CJ\" Hunt\nRobin Hale\nDrew Carter\nLee Chen\nPat Owens\nMax R. Dupont", 
		
		"Support Engineers\nNoor Rahman\nLuis Ortega\nIvan Petrov\nDev Z\nOmar Laurent\n", 
		
		"Lead Artist\nBen Castillo", 
		
		"Environment Artists\nTom Vega\nMark Ellis", 
		
		"Lead Designer\nDiego Marin", 
		
		"Level Designer\nEli Castillo", 
		
		"Marketing\nHenry Wells", 
		
		"Office Manager\nNina Soto", 
		
		"Sound Design\nNoiseCraft", 
		
		"Built with Unity 3D", 
		
		"Special Thanks\nAna Torres\nPaul Becker\nRosa Lima\nDani Cruz", 
		
		"In Loving Memory of\nFrank A. Morgan" 
	};
	
	/// <summary>
	/// Three messages for the three results of restoring purchases: restored, nothing to restore,
	/// and failed.
	/// </summary>
	public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "All purchased skins restored!";
	public static string RESTORE_TRANSACTIONS_NONE = "No purchased skins to restore.";
	public static string RESTORE_TRANSACTIONS_FAILED = "Failed to restore transactions.";
	
	public static string FACEBOOK_TITLE = "Facebook";
	
	/// <summary>
	/// Nine fixed positions. Index 1 repeats NETWORK_ERROR_MESSAGE word for word, and indexes 6 and
	/// 7 are the log-out and log-in confirmation prompts.
	/// </summary>
	public static string[] FACEBOOK_MESSAGE = new string[9] {
			"Connecting to Facebook",																// "Connecting to Facebook"
			"Network Connection Currently Unavailable.\nTry Again Later.\nContinuing Offline Play.", 	// "Network Connection Currently Unavailable.\nTry Again Later.\nContinuing Offline Play.", 
			"You have no friends eligible for invite. You can't invite the same friend more than once.",						// "You have no friends eligible for invite. You can't invite the same friend more than once.", 
			"Facebook not initialized.", // "Facebook not initialized.", 
			"Invite friends to play Super Kid Cannon and and Refill Lives!",	// "Invite friends to play Super Kid Cannon and and Refill Lives!", 
			"Logged out of Facebook would you like to re-login?",						// "Logged out of Facebook would you like to re-login?", 
			"Log out of Facebook?",											// "Log out of Facebook?", 
			"Log into Facebook?",											// "Log into Facebook?", 
			"Invite friends to play Super Kid Cannon and get Free Powerups!"		// "Invite friends to play Super Kid Cannon and get Free Powerups!" 
	};
	
	/// <summary>
	/// Most entries repeat the single constants above (FIRST_PLACE, VS, WORLD_COMPLETE,
	/// BEAT_OLD_SCORE, JUST_PLAYED, CURRENTLY_PLAYED). Index 2 reads "Completed Level", while
	/// LEVEL_COMPLETE reads "Level Complete".
	/// </summary>
	public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]
	{
		"First Place", 			// "First Place", 			
		"VS", 				// "VS", 				
		"Completed Level", 	// "Completed Level", 		
		"World Complete", 		// "World Complete", 		
		"Beat Old Score", 	// "Beat Old Score", 		
		"Just Played", 		// "Just Played", 			
		"Currently Playing" 		// "Currently Playing" 		
	};

	public static readonly string BONUS_SHOP = "Bonus Shop";		// "Bonus Shop";	

	/// <summary>
	/// Nine entries that line up with SKIN_DESCRIPTIONS by index, for example 2 is "Bunny" with the
	/// fluffy-ears text.
	/// </summary>
	public static readonly string[] SKIN_NAMES = new string[]
	{
		"Normal", 		// "Normal", 		
		"Zombie", 		// "Zombie", 		
		"Bunny", 	// "Bunny", 		
		"Gold", 		// "Gold", 			
		"St. Patty", 	// "St. Patty", 	
		"Justine", 		// "Justine", 		
		"Pirate", 		// "Pirate", 		
		"Astronaut", 	// "Astronaut", 	
		"Cowboy"		// "Cowboy", 
	};

	/// <summary>
	/// Entry i describes SKIN_NAMES[i], so the two arrays are reordered or extended together.
	/// </summary>
	public static readonly string[] SKIN_DESCRIPTIONS = new string[]
	{
		"This is Kid Cannon's normal look.", 							// "This is Kid Cannon's normal look.", 
		"Total transformation for maximum brains", 					// "Total transformation for maximum brains", 
		"Fluffy bunny ears for maximum fluffiness", 					// "Fluffy bunny ears for maximum fluffiness", 
		"Solid gold panda for maximum shininess", 							// "Solid gold panda for maximum shininess", 
		"A lucky green top hat for maximum luckiness", 					// "A lucky green top hat for maximum luckiness", 
		"The heroine of the game", 										// "The heroine of the game", 
		"Eyepatch and pegleg for maximum booty", 	// "Eyepatch and pegleg for maximum booty", 
		"A spacesuit for maximum height", 								// "A spacesuit for maximum height", 
		"Spurs and ten-gallon hat for maximum yeehaw!"				// "Spurs and ten-gallon hat for maximum yeehaw!", 
	};
	
}
