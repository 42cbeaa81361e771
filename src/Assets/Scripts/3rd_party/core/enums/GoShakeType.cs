using System;

/// <summary>
/// Affected property of a shake.
/// </summary>
[Flags]
public enum GoShakeType
{
	Position = 1 << 0,
	Scale =    1 << 1,
	Eulers =   1 << 2,
}
