// Plays the battle from the terminal: each line of standard input is one frame of 1/60 s and lists
// the keys held in it (z, x, n, escape, up, down, left, right); a line that is only a number N is
// N frames with no key held. It ends at the end of input or when the game quits.
using System;

public static class Program
{
	public static void Main()
	{
		Game game = new Game(Console.Out);
		string line;
		while (!game.Quit && (line = Console.ReadLine()) != null)
		{
			if (int.TryParse(line.Trim(), out int frames))
			{
				for (int i = 0; i < frames && !game.Quit; i++)
				{
					game.Frame();
				}
			}
			else
			{
				game.Frame(line.Split(new char[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			}
		}
	}
}
