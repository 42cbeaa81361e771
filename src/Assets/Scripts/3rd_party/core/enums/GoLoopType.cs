/// <summary>
/// Looping type
/// </summary>
public enum GoLoopType
{
	/// <summary>When one cycle is finished starts again from the beginning (chronological)</summary>
	RestartFromBeginning,
	/// <summary>Inverts continuously the play direction (yoyo effect)</summary>
	PingPong
}
