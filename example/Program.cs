using System;

// The start of the game: the host plays the engine's part and reads commands from standard input.
public static class Program
{
	public static void Main()
	{
		Console.WriteLine("Magic Strange Hero. Commands: show, call <Method> [arg], tap <object> [n], drag <object> [n] <x> <y>, key <KeyCode>, quit");
		new Host().Run(Console.In);
	}
}
