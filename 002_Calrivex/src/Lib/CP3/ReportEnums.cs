/*
 * Enums for report border direction and style, buffered change kinds and color matching modes.
 * Every member has an explicit value, so stored numbers do not depend on declaration order.
 */
using System;

namespace Calrivex.Lib.CP3
{
	[Serializable]
	public enum BorderDirection
	{
		Both = 0,
		Horizontal = 1,
		Vertical = 2
	}

	[Serializable]
	public enum BorderStyle
	{
		Dashed = 0,
		Dotted = 1,
		Double = 2,
		Groove = 3,
		Inset = 4,
		None = 5,
		NotSet = 6,
		Outset = 7,
		Ridge = 8,
		Solid = 9
	}

	public enum BufferedChangeEnum
	{
		Undefined = 0,
		Mode = 1,
		SimpleMdx = 2,
		GeneratedMdx = 3,
		ReportForceRefresh = 4
	}

	public enum ColorMatchFunction
	{
		None = 0,
		StartsWith = 1,
		EndsWith = 2,
		Contains = 3,
		LevelUniqueName = 4
	}
}
