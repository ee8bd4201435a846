// The host example's entry: starts the game on the Menu scene, then runs the commands typed on
// standard input, one a line, until the input ends.
using System;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null) Host.Execute(line);
	}
}
