using System;
using System.IO;
using Xunit;

// The stand-ins share static state (the scene, time, the ad singletons), so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Output
{
	// What the action writes to the console: the stand-ins' log lines (sounds, ads, shake).
	public static string Of (Action action)
	{
		var console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
