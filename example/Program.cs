using System;

// The start of the game: the host plays the engine's part and reads commands from standard input.
public static class Program
{
	public static void Main()
	{
		Console.WriteLine("Magic Strange Hero. " + Host.Usage);
		new Host().Run(Console.In);
	}
}
