/*
 * Switches the shared locale tables by UI culture. Each test sets a culture and calls
 * locale.initialize() through start_under, then compares locale's fields with a per-language
 * class. Dispose re-initialises under en-US before putting back the culture captured at
 * construction, so later tests see English tables.
 */
using System;
using System.Globalization;
using Xunit;

// locale.initialize() picks the tables of the system language.
public class localisation_tests : IDisposable
{
	readonly CultureInfo m_culture = CultureInfo.CurrentUICulture;

	public void Dispose()
	{
		start_under("en-US");
		CultureInfo.CurrentUICulture = m_culture;
	}

	static void start_under(string culture)
	{
		game_host.english();
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		locale.initialize();
	}

	[Fact]
	public void french_ui_gives_the_french_tables()
	{
		start_under("fr-FR");
		Assert.Same(locale_fr.PACK_NAMES, locale.PACK_NAMES);
		Assert.Equal(locale_fr.GATE_TITLE, locale.GATE_TITLE);
	}

	[Theory]
	[InlineData("ja-JP")]
	[InlineData("ko-KR")]
	[InlineData("ru-RU")]
	[InlineData("zh-CN")]
	[InlineData("ar-SA")]
	public void the_tables_that_were_left_out_are_handed_on(string culture)
	{
		start_under(culture);
		string[] english = { "Normal", "Zombie" };
		Assert.NotEqual(english[1], locale.SKIN_NAMES[1]);
		// The class name comes from the culture's two-letter prefix, with "ja" renamed: "ja-JP"
		// gives locale_jp and "ko-KR" gives locale_ko.
		Assert.Equal(typeof(locale).Assembly.GetType("locale_" + culture.Substring(0, 2).Replace("ja", "jp")).GetField("SKIN_NAMES").GetValue(null), locale.SKIN_NAMES);
	}

	[Fact]
	public void a_language_with_no_table_keeps_english()
	{
		start_under("nl-NL");
		Assert.Equal("Normal", locale.SKIN_NAMES[0]);
		Assert.Equal("Zombie", locale.SKIN_NAMES[1]);
	}
}
