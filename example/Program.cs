using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the host's part of the engine. Builds the scene, then reads lines of
/// "FRAMES held..." from standard input, runs that many frames with those keys, mouse or touches
/// held, and prints a status line after each.
/// Arguments: "female" picks the femaleWarrior; "--os NAME" sets what SystemInfo.operatingSystem reports.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		for(int i = 0; i < args.Length; i++) {
			if(args[i] == "female") GameInfo.char_sel = 1;
			else if(args[i] == "--os" && i + 1 < args.Length) SystemInfo.operatingSystem = args[++i];
		}
		Console.WriteLine("hero " + HeroName() + ", os " + SystemInfo.operatingSystem);
		Engine.levelLoader = Load;
		Scene.Build();

		string line;
		while((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if(line.Length == 0 || line.StartsWith("#")) continue;
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames;
			if(!int.TryParse(words[0], out frames) || !Hold(words.Skip(1))) {
				Console.WriteLine("cannot read: " + line);
				continue;
			}
			for(int f = 0; f < frames && !Over(); f++) Engine.Frame();
			Console.WriteLine(Status());
			if(Engine.quit) Console.WriteLine("Quit");
			if(Over()) return 0;
		}
		Console.WriteLine("end of input");
		return 0;
	}

	// key:NAME (Unity's key names, "_" for a space), mouse:X,Y or touch:X,Y, in pixels from the
	// bottom left.
	static bool Hold(IEnumerable<string> words) {
		Input.heldKeys.Clear();
		Input.touchPoints.Clear();
		Input.mouseHeld = false;
		foreach(string word in words) {
			string[] part = word.Split(':', 2);
			string[] xy = part.Length == 2 ? part[1].Split(',') : new string[0];
			float x = 0, y = 0;
			if(part[0] == "key" && part.Length == 2) Input.heldKeys.Add(part[1].Replace('_', ' '));
			else if(xy.Length != 2 || !float.TryParse(xy[0], out x) || !float.TryParse(xy[1], out y)) return false;
			else if(part[0] == "mouse") {
				Input.mouseHeld = true;
				Input.mousePosition = new Vector3(x, y, 0);
			}
			else if(part[0] == "touch") Input.touchPoints.Add(new Vector2(x, y));
			else return false;
		}
		return true;
	}

	static void Load(string level) {
		Console.WriteLine("level " + level + " loaded");
		Scene.Load(level);
	}

	// Quit, or a level that is not in this code (TitleScene, EndingScene), ends the run.
	static bool Over() {
		string level = Application.loadedLevelName;
		return Engine.quit || level != null && level != "Field" && level != "Dungeon";
	}

	public static string HeroName() {
		return GameInfo.char_sel == 0 ? "adventurer" : "femaleWarrior";
	}

	// The chosen hero's power and health.
	public static int Power { get { return GameInfo.char_sel == 0 ? PlayerMoveScript.power : PlayerMoveScript_female.power; } }
	public static int Health { get { return GameInfo.char_sel == 0 ? PlayerMoveScript.health : PlayerMoveScript_female.health; } }

	// One line: frame, level, stage, score, the hero, what was drawn and the sounds started since
	// the last line.
	static string Status() {
		GameObject hero = GameObject.Find(HeroName());
		string heroText = "no hero";
		if(hero != null) {
			IEnumerable<string> playing = hero.GetComponent<Animation>().Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name);
			heroText = HeroName() + " power " + Power + " health " + Health + " at " + hero.transform.position
				+ " anim " + (playing.Any() ? string.Join("+", playing) : "-");
		}
		string text = "frame " + Time.frameCount + " | " + (Application.loadedLevelName ?? "Field") + " stage " + GameInfo.stage + " | score " + GameInfo.score
			+ " hi " + GameInfo.hi_score + " | " + heroText + " | scroll " + (GameInfo.has_scroll ? "yes" : "no")
			+ " | drawn: " + Counted(Engine.drawn) + " | sounds: " + Counted(Engine.sounds);
		Engine.drawn.Clear();
		Engine.sounds.Clear();
		return text;
	}

	static string Counted(List<string> names) {
		if(names.Count == 0) return "-";
		return string.Join(", ", names.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
	}
}
