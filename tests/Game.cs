using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, and plays it.
static class Game {
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "unity-standin-test-prefs.txt");

	// The scripts' statics as they are when the program loads, read before any test plays.
	static readonly Dictionary<FieldInfo, object> initial = typeof(GameInfo).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	// A fresh start of the program: the scripts' statics as at load, an empty engine, then the
	// example's scene. Dice are seeded so that a run repeats.
	public static void Start(bool desktop = true, int hero = 0, bool keepPrefs = false) {
		foreach(var field in initial) field.Key.SetValue(null, field.Value);
		Engine.Reset();
		if(!keepPrefs) File.Delete(prefs);
		PlayerPrefs.path = prefs;
		UnityEngine.Random.seed = 1;
		SystemInfo.operatingSystem = desktop ? "Windows 10" : "Android OS";
		GameInfo.char_sel = hero;
		Engine.levelLoader = Scene.Load;
		Scene.Build();
	}

	// Runs frames with these keys held (Unity's names), and nothing else.
	public static void Run(int frames, params string[] keys) {
		Input.heldKeys.Clear();
		Input.heldKeys.UnionWith(keys);
		for(int i = 0; i < frames; i++) Engine.Frame();
	}

	// The chosen hero, as the example names it.
	public static GameObject Hero { get { return GameObject.Find(Program.HeroName()); } }

	public static Transform At(string name) {
		return GameObject.Find(name).transform;
	}

	// Sends the monsters but these far below, where they do not meddle.
	public static void Only(params string[] names) {
		string[] monsters = { "Werewolf_H_anims_split", "Barbarian", "UndeadKnight", "Lizardman", "Zombie", "Muktar", "Ghoul", "Soldier", "Eye", "heal_golem", "heal_golem2", "heal_golem3", "heal_golem4", "Dasher" };
		foreach(string m in monsters)
			if(Array.IndexOf(names, m) < 0) At(m).position += new Vector3(0, -1000, 0);
	}
}
