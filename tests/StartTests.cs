/*
 * Checks that every MonoBehaviour type in the game's assembly has an instance in Engine.objects
 * for both heroes and that 300 frames leave Time.frameCount at 300; then feeds Program.Main a
 * script on standard input and checks each line it prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void TheSceneHoldsEveryScriptAndItsFramesRun() {
		foreach(int hero in new[] { 0, 1 }) {
			Game.Start(desktop: hero == 0, hero: hero);
			// The types are found through reflection on the assembly that holds GameInfo.
			var scripts = typeof(GameInfo).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)));
			foreach(var script in scripts)
				Assert.Contains(Engine.objects, o => o.GetComponent(script) != null);
			Game.Run(300);
			Assert.Equal(300, Time.frameCount);
		}
	}

	[Fact]
	public void TheStartPlaysTypedLinesAndEndsOnALevelNotInThisCode() {
		Game.Start();
		Engine.Reset();
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		// Five lines are expected back: the header, the error for oops, a status at frame 30, the
		// level load and a status at frame 31; the comment and blank lines print nothing.
		System.Console.SetIn(new System.IO.StringReader("oops\n# a comment\n\n30 key:up\n1 mouse:30,600\n5\n"));
		try {
			Program.Main(new[] { "--os", "Windows" });
		}
		finally {
			// The finally restores real standard output with AutoFlush even if Main throws, so
			// later output is not caught in the StringWriter.
			System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		}
		// RemoveEmptyEntries drops the empty piece after the last newline, so the line count is
		// exact.
		string[] lines = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal("hero adventurer, os Windows", lines[0]);
		Assert.Equal("cannot read: oops", lines[1]);
		Assert.StartsWith("frame 30 | Field stage 1 | score 0 hi 0 | adventurer power ", lines[2]);
		Assert.Contains(" anim run | scroll no |", lines[2]);
		Assert.Equal("level TitleScene loaded", lines[3]);
		Assert.StartsWith("frame 31 | TitleScene", lines[4]);
		Assert.Equal(5, lines.Length);
	}
}
