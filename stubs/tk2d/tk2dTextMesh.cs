// Stand-in for the tk2d text mesh: keeps its text and settings; Commit() builds nothing (nothing is drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public TextAnchor anchor;
	public int maxChars = 16;
	// In texels of the font; with the default font one character is one texel wide, so this counts characters.
	public int wordWrapWidth = 32;
	public bool formatting;
	public Vector3 scale = Vector3.one;
	public tk2dFontData font = tk2dFontData.default_font;

	public void Commit()
	{
	}
}

// Stand-in for the tk2d font data, read by the game to measure text. The default font is plain: texelSize (1, 1), and
// every character of the Basic Multilingual Plane is one glyph one texel wide (p1.x = advance = 1).
public class tk2dFontData
{
	public Vector2 texelSize = new Vector2(1f, 1f);
	public bool useDictionary;
	public System.Collections.Generic.Dictionary<int, tk2dFontChar> charDict = new System.Collections.Generic.Dictionary<int, tk2dFontChar>();
	public tk2dFontChar[] chars = new tk2dFontChar[0];

	private static tk2dFontData ms_default_font;

	public static tk2dFontData default_font
	{
		get
		{
			if (ms_default_font == null)
			{
				tk2dFontChar glyph = new tk2dFontChar { p1 = new Vector3(1f, 0f, 0f), advance = 1f };
				ms_default_font = new tk2dFontData { chars = new tk2dFontChar[0x10000] };
				System.Array.Fill(ms_default_font.chars, glyph);
			}
			return ms_default_font;
		}
	}
}

public class tk2dFontChar
{
	public Vector3 p1;
	public float advance;
}
