public static class locale_de {

	public const string NETWORK_ERROR_MESSAGE = "Netzwerkverbindung zurzeit nicht verfügbar.\nVersuche es später erneut.\nOffline-Spiel wird fortgesetzt.";

	public const string DOUBLE_ACCOUNT_LOGIN = "Verbindung auf anderem Gerät hergestellt.\nDieses Gerät wird abgemeldet.";

	public const string FACEBOOK_APPREQUEST_TITLE = "VELVEVIO-Einladungen!";
	public const string FACEBOOK_APPREQUEST_MESSAGE = "Komm, spiel Super Kid Cannon mit mir!";

	public const string BUTTON_TEXT_OK = "OK";//buttonTextOKGerman
	public const string BUTTON_TEXT_NEXT = "WEITER";//buttonTextNextGerman
	public const string BUTTON_TEXT_BACK = "ZURÜCK";//buttonTextBackGerman
	public const string BUTTON_TEXT_PLAY = "SPIELEN";

	public const string TAP_TO_START = "Zum Starten tippen";

	public const string DIALOGUE_TITLE_DAILY_GIFT = "Tagesgeschenk!";//dialogueTitleGermanDaiyGift
	public const string DIALOGUE_TITLE_BUY_LIVES = "Extra-Leben";//dialogueTitleGermanBuyLives
	public const string DIALOGUE_TITLE_REFILL_LIVES = "Leben auffüllen!";//dialogueTitleGermanRefillLives
	public const string DIALOGUE_TITLE_PURCHASE = "Shop";//dialogueTitleGermanPurchase
	public const string DIALOGUE_TITLE_PAUSE = "Pause";//dialogueTitleGermanPause
	public const string DIALOGUE_TITLE_LEVEL = "Level";//dialogueTitleGermanLevel
	public const string DIALOGUE_TITLE_SETTINGS = "Einstellungen";//dialogueTitleGermanSettings
	public const string BUY_MORE_LIVES = "Kid Cannon hat keine Leben mehr! Kaufe mehr, um fortzufahren und Justine zu retten, oder fang von vorn an!";//buyMoreLivesTextGerman
	public const string ARE_YOU_SURE_FACEBOOK = "Abmelden";//areYouSureFacebookGerman
	public const string FREE_USES = "Gratis-Nutzung";//freeUsesGerman
	public const string FREE_USE = "Gratis-Nutzungen";//freeUseGerman
	public const string FREE_LIVES = "Sende Einladungen für Extra-Leben!";//freeLivesTextGerman

	public const string FREE = "Gratis";//freeTextGerman
	public const string SCORE_LOCALIZED = "Punkte";//scoreGerman
	public const string INVITE_BUTTON_ASK_TEXT = "Einladen";//inviteButtonAskTextGerman
	public const string REFILL_LIVES_TEXT = "Leben auffüllen";//refillLivesTextGerman
	public const string INVITE_HAS_REPLENISHED_HEARTS = "All deine Herzen wurden aufgefüllt";//inviteHasReplenishedHeartsGerman

	public const string PRAISE_HIGH = "Exzellent!"; //praiseHighGerman
	public const string PRAISE_MEDIUM = "Großartig!"; //praiseMediumGerman
	public const string PRAISE_LOW = "Gut"; //praiseLowGerman

	public const string FB_CHALLENGE_WIN = "BESIEGT"; //winGerman
	public const string FB_CHALLENGE_LOSE = "NOCHMAL"; //loseGerman
	public const string FB_CHALLENGE_SCORE = "Punkte"; //scoreGerman


	public const string BONUS_SCORE_STRING = "Bonuspunkte +";//bonusScoreGerman
	public const string FIRST_PLACE = "Erster Platz"; //firstPlaceGerman
	public const string VS = "VS"; 
	public const string LEVEL_COMPLETE = "Level abgeschlossen";//levelCompleteGerman
	public const string WORLD_COMPLETE = "Welt abgeschlossen";//worldCompleteGerman
	public const string BEAT_OLD_SCORE = "Alte Punktzahl schlagen";//beatOldScoreGerman
	
	public const string JUST_PLAYED = "Gerade gespielt";//justPlayedGerman
	public const string CURRENTLY_PLAYED = "Laufendes Spiel";//currentlyPlayedGerman
	public const string POWERUPS_OWNED = " im Besitz";//powerupsOwnedGerman
	public const string SKIN_UNEQUIP = "Ableg";//unequipBeginningStatementGermanInverse
	public const string SKIN_EQUIP = "Anleg"; //equipBeginningStatementGermanInverse
	public const string NO_DEALS = "Hier findest du Sonderangebote!"; //noDealsGerman
	public const string SALE = "Sonderangebot!";//sale
	public const string DIALOGUE_TITLE_FREE_GIFT = "Kostenloses Geschenk!";//freeGiftGerman
	
	public const string BUY = "Kaufen";//buyString
	public const string PURCHASE_ERROR = "Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.";
	
	public const string EXIT = "Zurück";

	public const string OR = "Or"; //orString
	public const string BEAT_ME = "BESIEGE MICH";//iPhoneBeatMeGerman
	
	public const string RESTORE_TRANSACTIONS = "Käufe wiederherst";//restoreTransactionsStringGerman
	public const string SEEDS_PURCHASE_TEXT = "Ein Teil des Erlöses dieser Käufe geht zugunsten von Seeds Microloans";//seedsPurchaseTextGerman
	public const string SEEDS_SPLASH_TEXT = "Ein Teil der Erlöse aus den In-App-Käufen dieses Spiels fließt in die Unterstützung vno Seeds Microloans";//seedsSplashTextGerman

	public const string ENERGY_TUTORIAL_TITLE = "Müdigkeit";
	
	public const string ENERGY_TUTORIAL_BODY = "Sobald du alle Herzen verlierst, sinkt Kid Cannons Energieanzeige - bis er zu müde ist, um weiterzumachen.";
	public const string ENERGY_TUTORIAL_BODY_2 = "Es dauert 20 Minuten, wieder genug Energie für einen weiteren Durchgang herzustellen.";

	public const string ENERGY_TITLE = "So müde ...";
	public const string ENERGY_BODY = "Kid Cannon ist müde und will sich ein wenig ausruhen. Vorab wiederherstellen?";

	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[5]
	{
		"Überspringe schwierige Schüsse! Schieße 4 Sekunden lang sicher von Kanone zu Kanone!", 
		"Hol dir Extra-Leben! Spiel weiter!",
		"Maximiere deine Punkte! Ziehe 10 Sekunden lang nahe Münzen und Sammelgegenstände an!",
		"Maximiere deine Punkte! Schmettere alle Feinde und Blöcke auf dem Display kurz und klein!",
		"Verpasse allen Feinden 15 Sekunden lang Diskofieber!"
	};

	public static readonly string[] POWERUP_NAMES = new string[4]
	{
		"Volltreffer",
		"Extra-Leben",
		"Magnetiseur",
		"Bombig"
	};

	// POWERUP SHORT DESCRIPTIONS
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[5]
	{
		"Spring direkt von Kanone zu Kanone.",
		"Spiele länger, kaufe mehr Leben.",
		"Zieh Münzen und Sammelgegenstände an.",
		"Töte alle Feinde in Sicht.",
		"Alle Feinde fangen an zu tanzen!"
	};

	public static readonly string ALL_SKINS = "Alle Kostüme";
	
	public static readonly string[] PACK_NAMES = new string[] {
		"Startpaket",	// "Starter Pack", 
		"Anfängerpaket",	// "Novice Pack", 
		"Aufbaupaket",	// "Advance Pack", 
		"Extrempaket",	// "Extreme Pack", 
		"Power-Up-Paket"	// "Powerup Pack" 
	};
	
	public static readonly string[] PACK_DESCRIPTIONS = new string[] {
		"Häschen + Mehr",	// "Bunny + More",		
		"St. Patty + Mehr",	// "St. Patty + More", 	
		"Zombie + Mehr",	// "Zombie + More", 		
		"So viel Zeug!",	// "So much stuff!", 		
		"Ein Haufen Power-Ups" // "Lots of Powerups" 	
	};

	public static string[] WORLD_NAMES_ENGLISH = new string[] {
		"Welt 1",	// "World 1", 
		"Welt 2",	// "World 2", 
		"Welt 3",	// "World 3", 
		"Welt 4",	// "World 4", 
		"Welt 5"	// "World 5" 
	};

	public static string IAP_CANCELED_ENGLISH = "Kauf abgebrochen! Keine Zahlung erfolgt.";//"Purchase cancelled! You were not charged."

	public static string[] IAP_ERRORS_ENGLISH = new string[] {
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"In-App-Käufe sind deaktiviert. Bitte aktiviere sie und versuche es erneut.", // "In-App Purchasing is disabled, please enable and try again." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"In-App-Käufe sind deaktiviert. Bitte aktiviere sie und versuche es erneut.", // "In-App Purchasing is disabled, please enable and try again." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Fehler bei der Kontaktaufnahme mit dem Store, bitte versuche es später erneut.", // "Error contacting store, please try again later." 
		"Das hast du schon! Es erfolgt keine Zahlung." // "You already own this! You will not be charged." 
	};

	public static readonly string[] SETTINGS_TITLES = new string[4]
	{
		"Fehler melden",	// "Report a bug", 
		"Blog ansehen",		// "Check out blog", 
		"Privatsphäre",		// "Privacy Settings", 
		"Mitwirkende"			// "Credits" 
	}; 
	
	public static readonly string[] PAUSE_TITLES = new string[4]
	{
		"Fehler melden",	// "Report a bug", 
		"Ton",				// "Sound", 
		"Zurück zur Karte",	// "Return to Map", 
		"Fortsetzen"			// "Resume" 
	};

	public static string[] CREDITS = new string[16]
	{
		"\"Super Kid Cannon\"\nvon Melnetro Interactive\n",
		
		"Produktionsleiter\nAlex \"Ace\" Morgan\nSam Rivera\nChris Rivera",
		
		"Produzentin\nJordan Blake",
		
		"Cheftechniker\nTaylor Brooks",
		
		"Techniker\nCasey \"CJ\" Hunt\nRobin Hale\nDrew Carter\nLee Chen\nPat Owens\nMax R. Dupont",
		
		"Unterstützende Techniker\nNoor Rahman\nLuis Ortega\nIvan Petrov\nDev Z\nOmar Laurent\n",
		
		"Künstlerische Leitung\nBen Castillo",
		
		"Umgebungskünstler\nTom Vega\nMark Ellis",
		
		"Chefdesigner\nDiego Marin",
		
		"Level-Designer\nEli Castillo",
		
		"Marketing\nHenry Wells",
		
		"Büroleiterin\nNina Soto",
		
		"Sounddesign\nNoiseCraft",
		
		"Entwickelt mit Unity 3D", // "Built with Unity 3D", 
		
		"Unser besonderer Dank gilt\nAna Torres\nPaul Becker\nRosa Lima\nDani Cruz",
		
		"In liebevoller Erinnerung an\nFrank A. Morgan"
	};

	public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "Alle gekauften Kostüme wiederhergestellt!";
	public static string RESTORE_TRANSACTIONS_NONE = "Keine gekauften Kostüme wiederherzustellen.";
	public static string RESTORE_TRANSACTIONS_FAILED = "Käufe konnten nicht wiederhergestellt werden.";

	public static string FACEBOOK_TITLE = "Facebook"; // fbLocalTitleGerman
	
	public static string[] FACEBOOK_MESSAGE = new string[9] {
			"Facebook-Verbindung wird hergestellt",																// "Connecting to Facebook"
			"Netzwerkverbindung zurzeit nicht verfügbar.\nVersuche es später erneut.\nOffline-Spiel wird fortgesetzt.", 	// "Network Connection Currently Unavailable.\nTry Again Later.\nContinuing Offline Play.", 
			"Keine Freunde zum Einladen vorhanden. Du kannst denselben Freund nicht mehrmals einladen.",						// "You have no friends eligible for invite. You can't invite the same friend more than once.", 
			"Facebook nicht initialisiert.", // "Facebook not initialized.", 
			"Lade Freunde zu Super Kid Cannon ein und fülle deine Leben auf!",	// "Invite friends to play Super Kid Cannon and and Refill Lives!", 
			"\n\nVon Facebook abgemeldet. Wieder anmelden?",						// "Logged out of Facebook would you like to re-login?", 
			"Von Facebook abmelden?",											// "Log out of Facebook?", 
			"Bei Facebook anmelden?",											// "Log into Facebook?", 
			"Lade Freunde zu Super Kid Cannon ein und erhalte Gratis-Power-Ups!"		// "Invite friends to play Super Kid Cannon and get Free Powerups!" 
	};
	
	public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]
	{
		"Erster Platz", 			// "First Place", 			
		"VS", 				// "VS", 				
		"Abgeschlossenes Level", 	// "Completed Level", 		
		"Welt abgeschlossen", 		// "World Complete", 		
		"Alte Punktzahl schlagen", 	// "Beat Old Score", 		
		"Gerade gespielt", 		// "Just Played", 			
		"Laufendes Spiel" 		// "Currently Playing" 		
	};

	public static readonly string BONUS_SHOP = "Boni-Shop";		// "Bonus Shop";	

	public static readonly string[] SKIN_NAMES = new string[]
	{
		"Normal", 		// "Normal", 		
		"Zombie", 		// "Zombie", 		
		"Häschen", 	// "Bunny", 		
		"Gold", 		// "Gold", 			
		"St. Paddy", 	// "St. Patty", 	
		"Justine", 		// "Justine", 		
		"Pirat", 		// "Pirate", 		
		"Astronaut", 	// "Astronaut", 	
		"Cowboy",		// "Cowboy", 
		"Superscheich-Kanone" // "Skid Cannon" 
	};

	public static readonly string[] SKIN_DESCRIPTIONS = new string[]
	{
		"So sieht Kid Cannon normalerweise aus.", 							// "This is Kid Cannon's normal look.", 
		"Totalverwandlung mit einer Schwäche für Gehirne", 					// "Total transformation for maximum brains", 
		"Plüschige Häschenohren für maximalen Plüsch", 					// "Fluffy bunny ears for maximum fluffiness", 
		"Massiver Goldpanda für maximalen Glanz", 							// "Solid gold panda for maximum shininess", 
		"Grüner Glücksbringerhut für maximales Glück", 					// "A lucky green top hat for maximum luckiness", 
		"Die Heldin des Spiels", 										// "The heroine of the game", 
		"Augenklappe und Holzbein für maximale Beute", 	// "Eyepatch and pegleg for maximum booty", 
		"Ein Raumanzug für maximale Höhe", 								// "A spacesuit for maximum height", 
		"Sporen und Riesenhut für ein Maximum an Yeeehaw!",				// "Spurs and ten-gallon hat for maximum yeehaw!", 
		"Sieht super aus!"
	};
	
	public static string GATE_TITLE  = "STERNENTOR!\nSammle Sterne, um weiterzuspielen.";//"STARGATE!\nCollect Stars To Continue."
	public static string GATE_CHOICE = "Verdiene Sterne, um kostenlos weiterzuspielen!";//"Earn Stars to Play for Free!"
}
