using UnityEngine;

// The level's sky, on the scene object "background": a quad that travels with the camera and scrolls its texture by a
// fraction of the camera's movement, so it seems far away.
public class worlds_common_background : MonoBehaviour
{
	// Texture offset per world unit the camera moves.
	private const float PARALLAX_RATE = 0.00003f;

	// amount: how far the camera moved down since the last frame (negative when it rose).
	public void parallax_by_offset(float amount)
	{
		Vector2 offset = get_material_offset();
		offset.y = Mathf.Repeat(offset.y - amount * PARALLAX_RATE, 1.0f);
		renderer.material.mainTextureOffset = offset;
	}

	public Vector2 get_material_offset()
	{
		return renderer.material.mainTextureOffset;
	}

	// The results scene carries on the sky where the won level left it (game_manager.background_offset).
	public void setup_for_level_results()
	{
		Vector2 offset = get_material_offset();
		offset.y = game_manager.background_offset;
		renderer.material.mainTextureOffset = offset;
	}
}
