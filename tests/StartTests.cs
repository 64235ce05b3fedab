using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void TheSceneHoldsEveryScriptAndItsFramesRun() {
		foreach(int hero in new[] { 0, 1 }) {
			Game.Start(desktop: hero == 0, hero: hero);
			var scripts = typeof(GameInfo).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)));
			foreach(var script in scripts)
				Assert.Contains(Engine.objects, o => o.GetComponent(script) != null);
			Game.Run(300);
			Assert.Equal(300, Time.frameCount);
		}
	}
}
