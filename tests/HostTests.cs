// The start: the host example as a player runs it, one command a line on standard input.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void CommandsWithoutTheirWordAreAnsweredAndTheSessionGoesOn()
	{
		Play.Start();		// the default settings; the host then starts the game itself
		// Main starts the game itself, so the reports of the session above are dropped.
		StandIn.Reset();
		StringWriter output = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetIn(new StringReader("wait\nclick\nwait 1\nquit\n"));
		Console.SetOut(output);
		try { Assert.Equal(0, Program.Main(new string[0])); }
		finally { Console.SetOut(stdout); StandIn.Reported -= Console.WriteLine; }
		// A command missing its word gets the command list or the lookup failure, and the next
		// line is still read.
		Assert.Contains("> wait\ncommands: ", output.ToString());
		Assert.Contains("> click\nno active object \n> wait 1\n", output.ToString());
	}
}
