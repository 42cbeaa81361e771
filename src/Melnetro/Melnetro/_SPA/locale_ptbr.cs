/*
 * Holds the Brazilian Portuguese interface text as constants and static arrays on one static
 * class, with no methods or logic. Single messages are const and are compiled into any code that
 * reads them. Arrays and the other strings are static fields, set when the class is first used,
 * and some of them are not readonly. Members appear in a different order than in locale_ko, but
 * the names, array lengths and index meanings match, so entries line up by name and index rather
 * than by position in the file.
 */
using UnityEngine;

public static class locale_ptbr
{
	/// <summary>
	/// Three display lines separated by \n. FACEBOOK_MESSAGE index 1 repeats this text as an
	/// independent copy.
	/// </summary>
	public const string NETWORK_ERROR_MESSAGE = "Conexão de rede indisponível no momento.\nTente de novo mais tarde.\nContinuando o jogo off-line.";
	public const string DOUBLE_ACCOUNT_LOGIN = "Conectado em outro dispositivo.\nFazendo o logout do dispositivo.";
	public const string FACEBOOK_APPREQUEST_TITLE = "Convites do VELVEVIO!";
	/// <summary>
	/// Both app-request strings are const, so changing them only affects code compiled after the
	/// change.
	/// </summary>
	public const string FACEBOOK_APPREQUEST_MESSAGE = "Venha jogar Super Kid Cannon comigo!";
	
	// Global Game Text
	public const string BUTTON_TEXT_OK   	= "OK";
	public const string BUTTON_TEXT_NEXT		= "PRÓX.";
	public const string BUTTON_TEXT_BACK		= "VOLTAR";
	public const string BUTTON_TEXT_PLAY 	= "JOGAR";
	public const string TAP_TO_START 		= "Comece aqui";
	public const string DIALOGUE_TITLE_DAILY_GIFT	= "Presente Diário!";
	public const string DIALOGUE_TITLE_BUY_LIVES	= "Vida Extra";
	public const string DIALOGUE_TITLE_REFILL_LIVES	= "Reabastecer vidas!";
	public const string DIALOGUE_TITLE_PURCHASE = "Loja";
	public const string DIALOGUE_TITLE_PAUSE 		= "Pausa";
	public const string DIALOGUE_TITLE_LEVEL = "Nível";
	public const string DIALOGUE_TITLE_SETTINGS = "Configurações";
	public const string BUY_MORE_LIVES	= "Kid Cannon está sem vidas! Compre mais para continuar e salvar Justine, ou comece de novo!";
	public const string ARE_YOU_SURE_FACEBOOK = "Logout";
	/// <summary>
	/// Plural and singular forms are kept apart here, while locale_ko uses one wording for both.
	/// </summary>
	public const string FREE_USES = "Usos grátis";
	public const string FREE_USE = "Uso grátis";
	public const string FREE_LIVES = "Convide e ganhe vidas grátis!";
	public const string FREE = "Grátis";
	/// <summary>
	/// SCORE_LOCALIZED and FB_CHALLENGE_SCORE hold different text ("Pontuação" and "Score"), so
	/// each shows only the value of the field that is read.
	/// </summary>
	public const string SCORE_LOCALIZED = "Pontuação";
	public const string INVITE_BUTTON_ASK_TEXT	= "Convite";
	public const string REFILL_LIVES_TEXT = "Reabastecer vidas";
	public const string INVITE_HAS_REPLENISHED_HEARTS	= "Todos os seus corações foram reabastecidos";
	
	// Facebook Challenge
	public const string PRAISE_HIGH 	= "EXCELENTE!";
	public const string PRAISE_MEDIUM	= "ÓTIMO";
	public const string PRAISE_LOW		= "BOM";
	
	public const string FB_CHALLENGE_WIN 	= "VENCIDO";
	public const string FB_CHALLENGE_LOSE 	= "DE NOVO";
	public const string FB_CHALLENGE_SCORE 	= "Score";
	
	/// <summary>
	/// Ends with "+" and no space, so appending a number gives, for example, "Bônus Pontuação
	/// +500".
	/// </summary>
	public const string BONUS_SCORE_STRING = "Bônus Pontuação +";
	public const string FIRST_PLACE = "Primeiro lugar";
	public const string VS = "VS";
	public const string LEVEL_COMPLETE = "Concluir nível";
	public const string WORLD_COMPLETE = "Concluir mundo";
	public const string BEAT_OLD_SCORE = "Vencer pontuação antiga";
	public const string JUST_PLAYED = "Acabou de jogar";
	public const string CURRENTLY_PLAYED = "Jogando agora";
	/// <summary>
	/// The leading space lets the word follow a count directly, as in "3 possuídos".
	/// </summary>
	public const string POWERUPS_OWNED = " possuídos";
	public const string SKIN_UNEQUIP = "Desequip.";
	public const string SKIN_EQUIP = "Equipar";

	// Deals
	public const string NO_DEALS = "Veja promoções especiais nessa área!";
	public const string SALE = "Oferta!";
	public const string DIALOGUE_TITLE_FREE_GIFT = "Presente grátis!";
	public const string BUY    = "Comprar";
	
	/// <summary>
	/// The same wording appears in most entries of IAP_ERRORS_ENGLISH, as separate copies that must
	/// be edited one by one.
	/// </summary>
	public const string PURCHASE_ERROR = "Erro ao se conectar à loja, tente novamente mais tarde.";
	public const string EXIT = "SAIR";
	public const string OR = "Or";
	public const string BEAT_ME = "VENÇA";
	
	public const string RESTORE_TRANSACTIONS = "Restaurar compras";
	public const string SEEDS_PURCHASE_TEXT = "Os lucros parciais dessas compras suportam microcréditos Seeds";
	public const string SEEDS_SPLASH_TEXT = "Uma porção dos lucros das compras no aplicativo do jogo vão para os microcréditos Seeds";
	
	public const string ENERGY_TUTORIAL_TITLE = "Cansando";
	public const string ENERGY_TUTORIAL_BODY = "Quando você perde todos os corações, o medidor de energia do Kid Cannon cai até que ele fique cansado demais para continuar.";
	/// <summary>
	/// The 20 minutes is literal wording, not derived from any value in this class.
	/// </summary>
	public const string ENERGY_TUTORIAL_BODY_2 = "Leva 20 minutos para recuperar a energia suficiente para prosseguir.";
	
	public const string ENERGY_TITLE = "Muito cansado...";
	public const string ENERGY_BODY = "Kid Cannon está cansado e precisa descansar um pouco. Reviver mais cedo?";
	  
	/// <summary>
	/// Five descriptions with their durations (4, 10 and 15 seconds) written into the text.
	/// POWERUP_SHORT_DESCRIPTIONS has five entries in the same order, while POWERUP_NAMES has four.
	/// </summary>
	public static readonly string[] COLLECTIBLE_DESCRIPTIONS = new string[] { "Passe os tiros difíceis! Atire-se com segurança de canhão para canhão por 4 segundos!", "Consiga vidas extras! Continue jogando!", "Maximize sua pontuação! Atraia todas as moedas e colecionáveis próximos por 10 segundos!", "Maximize sua pontuação! Arrebente em pedacinhos todos os inimigos e blocos quebráveis na tela!", "Dê uma febre dançante em todos os inimigos por 15 segundos!" };
	public static readonly string[] POWERUP_NAMES = new string[] { "Mira", "Vida Extra", "Magnetizar", "Bombelha" };
	public static readonly string[] POWERUP_SHORT_DESCRIPTIONS = new string[] { "Passe direto de canhão para canhão", "Jogue mais, compre mais vidas", "Atraia moedas e colecionáveis", "Mate todos os inimigos visíveis", "Todos os inimigos começam a dançar!" };
	
	public static readonly string ALL_SKINS = "Todas as fantasias";
	/// <summary>
	/// Five pack names paired by index with PACK_DESCRIPTIONS. For example, index 2 is "Pacote
	/// Avançado" with "Zumbi e Mais".
	/// </summary>
	public static readonly string[] PACK_NAMES = new string[]{"Pacote Iniciante", "Pacote Novato", "Pacote Avançado", "Pacote Extremo", "Pacote Poder"};
	public static readonly string[] PACK_DESCRIPTIONS = new string[]{"Coelho e Mais", "St. Patty e Mais", "Zumbi e Mais", "Quanta coisa!", "Muitos poderes"};
	
	/// <summary>
	/// Not readonly, so the whole array can be replaced at run time. Despite the _ENGLISH suffix,
	/// the values are Portuguese.
	/// </summary>
	public static string[] WORLD_NAMES_ENGLISH = new string[] {"Mundo 1", "Mundo 2", "Mundo 3", "Mundo 4", "Mundo 5"};
	
	/// <summary>
	/// A plain static string, reassignable like the other non-const, non-readonly fields here.
	/// </summary>
	public static string IAP_CANCELED_ENGLISH = "Compra cancelada! Você não foi cobrado.";
	/// <summary>
	/// 21 entries in the same layout as locale_ko: 2 client entries, 9 store-state entries, 9
	/// product entries and a final duplicate-purchase entry at index 20. Indexes 1 and 6 carry the
	/// purchases-disabled message, and the rest repeat PURCHASE_ERROR.
	/// </summary>
	public static string[] IAP_ERRORS_ENGLISH = new string[]{// client
																"Erro ao se conectar à loja, tente novamente mais tarde.", 
																"A compra no dispositivo está desabilitada, habilite e tente de novo.",
															// unknown, intializing, illegal product, connecting, connbroken, subscribefail, subbroken, fetchpurch, restorepurchase
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"A compra no dispositivo está desabilitada, habilite e tente de novo.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
															// product
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
																"Erro ao se conectar à loja, tente novamente mais tarde.",
															// dup
																"Você já tem isso! Você não será cobrado."};
																
	/// <summary>
	/// Four titles in each array, with the same bug-report label at index 0 of both.
	/// </summary>
	public static readonly string[] SETTINGS_TITLES = new string[]{"Relate um erro", "Verifique o blog", "Privacidade", "Créditos"};
	public static readonly string[] PAUSE_TITLES = new string[]{"Relate um erro", "Som", "Retornar ao mapa", "Retomar"};
	
	/// <summary>
	/// 16 credits blocks, each a heading line followed by entries separated by \n. The block order
	/// matches locale_ko.
	/// </summary>
	public static string[] CREDITS = new string[] {"\"Super Kid Cannon\"\nda Melnetro Interactive\n", "Produtores Executivos\nNadim \"Nemo\" Lindqvist\nRafael Harrow\nTomas Harrow", "Produtora\nCarla Whitby", "Engenheiro Líder\nOwen Radley", "Engenheiros\nHenry \"HB\" Castell\nPaul Linden\nDean Marsh\nWei Lun Tang\nPeter Holloway\nRon K. Galloway", "Engenheiros de Apoio\nBayu Santoso\nDiego Ferran\nArman Sultanov\nDesenvolvedor Q\nSamir Dufour\n", "Artista Líder\nLuis Brandt", "Artistas de Ambiente\nRay Colton\nNeil Barrow", "Designer Líder\nAndres Vela", "Designer de Nível\nElias Brandt", "Marketing\nMartin Hale", "Gerente de Escritório\nRosa Ibarra", "Design de Som\nToneForge Audio", "Construído com Unity 3D", "Agradecimentos especiais\nInes Carvalho\nStefan Vogel\nBianca Moreira\nJulian Navarro", "Em memória de\nFaris N. Lindqvist"};
	
	/// <summary>
	/// Messages for the three restore outcomes: all restored, none found and failure.
	/// </summary>
	public static string RESTORE_TRANSACTIONS_SUCCESSFUL = "Todas as peles compradas restauradas!";
	public static string RESTORE_TRANSACTIONS_NONE = "Sem peles compradas para restaurar.";
	public static string RESTORE_TRANSACTIONS_FAILED = "Falha ao restaurar as transações.";
	
	public static string FACEBOOK_TITLE = "Facebook";
	/// <summary>
	/// Nine messages indexed as in locale_ko. Index 1 duplicates NETWORK_ERROR_MESSAGE, and indexes
	/// 5 to 7 are the log-back-in, log-out and log-in questions.
	/// </summary>
	public static string[] FACEBOOK_MESSAGE = new string[]{"Conectando-se ao Facebook", 
														   "Conexão de rede indisponível no momento.\nTente de novo mais tarde.\nContinuando o jogo off-line.",
														   "Você não tem amigos em potencial para convidar. Você não pode convidar o mesmo amigo mais de uma vez.",
														   "Facebook não inicializado.",
														   "Convide os amigos para jogar Super Kid Cannon e recarregue vidas!",
														   "Logout do Facebook, gostaria de refazer o login?",
														   "Fazer logout do Facebook?",
														   "Logar no Facebook?",
														   "Convide os amigos para jogar Super Kid Cannon e ganhe poderes grátis!"};
	
	/// <summary>
	/// Seven entries mirroring FIRST_PLACE through CURRENTLY_PLAYED, but as separate copies. Index
	/// 2 reads "Nível concluído" while LEVEL_COMPLETE reads "Concluir nível".
	/// </summary>
	public static readonly string[] MESSAGE_BOARD_STRINGS = new string[]{"Primeiro lugar", "VS", "Nível concluído", "Concluir mundo", "Vencer pontuação antiga", "Acabou de jogar", "Jogando agora"};
	public static readonly string BONUS_SHOP = "Compra bônus";
	/// <summary>
	/// Ten names, each matching the SKIN_DESCRIPTIONS entry at the same index.
	/// </summary>
	public static readonly string[] SKIN_NAMES = new string[] {"Normal", "Zumbi", "Coelho", "Ouro", "St. Patty", "Justine", "Pirata", "Astronauta", "Vaqueiro", "Super Sheikh Cannon"};
	public static readonly string[] SKIN_DESCRIPTIONS = new string[] {"Esse é o visual normal do Kid Cannon.", "Transformação total para inteligência máxima", "Orelhas de coelho fofinhas para fofura máxima", "Panda de ouro maciço para brilho máximo", "Uma cartola verde da sorte para sorte máxima", "A heroína do jogo", "Tapa-olho e perna de pau para saque máximo", "Um traje espacial para altura máxima", "Esporas e chapéu de vaqueiro para 'iiiihaa' máximo!", "Muito chique!"};
	
	/// <summary>
	/// The \n places the instruction below the title on its own line.
	/// </summary>
	public static string GATE_TITLE = "PORTAL ESTELAR!\nColete estrelas para continuar.";
	public static string GATE_CHOICE = "Ganhe estrelas para continuar de graça!";
}
