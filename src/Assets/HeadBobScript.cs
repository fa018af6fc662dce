using System;

// Bobs its object up and down around where it started: a figure eight with no width.
[Serializable]
public class HeadBobScript : FigureEightScript
{
	public HeadBobScript()
	{
		// Zero width leaves only the vertical bob of the figure eight.
		Width = 0f;
	}
}
