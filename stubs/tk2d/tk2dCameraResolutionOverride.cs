// Stand-in for the tk2d camera resolution override: a plain holder of the values the game sets.
public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { FitWidth }
	public enum FitMode { Constant }

	public string name;
	public int width;
	public int height;
	public AutoScaleMode autoScaleMode;
	public FitMode fitMode;
}
