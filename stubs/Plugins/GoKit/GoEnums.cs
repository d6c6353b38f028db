// Stand-in for the GoKit tweening plug-in: the enums its tween configuration takes.
using System;

/// <summary>
/// Easing curve applied to a tween's normalized time.
/// </summary>
public enum GoEaseType
{
	Linear,
	QuadIn,
	QuadInOut
}

/// <summary>
/// How an iteration after the first one runs: again from the start, or backwards every other time.
/// </summary>
public enum GoLoopType
{
	RestartFromBeginning,
	PingPong
}

/// <summary>
/// Which clock advances a tween: scaled frame time or unscaled frame time.
/// </summary>
public enum GoUpdateType
{
	Update,
	TimeScaleIndependentUpdate
}

/// <summary>
/// The transform values a shake tween moves.
/// </summary>
[Flags]
public enum GoShakeType
{
	Position = 1,
	Scale = 2,
	Eulers = 4
}
