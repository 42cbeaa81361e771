// Stand-in for the tk2d (2D Toolkit) sprite: keeps its collection, sprite name and colour; the colour also goes to the
// object's renderer material, if it has one.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	private string m_sprite_name = "";
	private Color m_color = Color.white;

	public tk2dSpriteCollectionData Collection { get; set; }

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition { name = m_sprite_name }; }
	}

	public Color color
	{
		get { return m_color; }
		set
		{
			m_color = value;
			Renderer r = renderer;
			if (r != null && r.material != null)
				r.material.color = value;
		}
	}

	public void SetSprite(string name)
	{
		m_sprite_name = name;
	}

	public void SetSprite(tk2dSpriteCollectionData collection, string name)
	{
		Collection = collection;
		m_sprite_name = name;
	}
}

// The definition of a sprite in a collection; only its name is kept.
public class tk2dSpriteDefinition
{
	public string name;
}

// A sprite collection asset (Resources.Load of a missing file gives a blank one, named after its path).
public class tk2dSpriteCollectionData : UnityEngine.Object
{
}
