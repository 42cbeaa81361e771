// Values shared by the gameplay scripts.
public static class global_vars
{
	// Unity layer numbers (user layers, after those of constants.layers).
	public enum GAME_LAYERS
	{
		cannon = 15,
		default_interactable = 16,
		features = 17,
		pedals = 18,
		platform_wall = 19,
		bg_platform_wall = 20,
		@object = 21,
		water = 22,
		pallete = 23
	}
}
