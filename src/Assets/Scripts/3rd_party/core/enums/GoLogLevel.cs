/// <summary>
/// Log level.
/// </summary>
public enum GoLogLevel
{
	None,
	Info,
	Warn,
	Error,
}
