using System;
using System.Globalization;
using UnityEngine;

// The start: does the engine's part. It loads level 0, then reads the player's input from standard input,
// a line at a time, running frames between, and stops at the end of the input.
public static class Program {

	public static void Main(){
		Levels.Start();
		string line;
		while((line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || words[0].StartsWith("#")){
				continue;
			}
			switch(words[0]){
			case "mouse":
				Input.Move(Number(words[1]), Number(words[2]));
				Frames(1);
				break;
			case "tap":
				Hold(0);
				break;
			case "hold":
				Hold(Number(words[1]));
				break;
			case "back":
				Press(KeyCode.Escape);
				break;
			case "up":
				Press(KeyCode.UpArrow);
				break;
			case "down":
				Press(KeyCode.DownArrow);
				break;
			case "wait":
				Frames((int)(Number(words[1]) / Engine.frameTime));
				break;
			default:
				Console.Error.WriteLine("unknown input: " + line);
				break;
			}
		}
	}

	// button 0 down, held that long, up
	static void Hold(float seconds){
		Input.Hold(true);
		Frames(1 + (int)(seconds / Engine.frameTime));
		Input.Hold(false);
		Frames(1);
	}

	static void Press(KeyCode key){
		Input.Press(key);
		Frames(1);
	}

	static void Frames(int count){
		for(int i = 0; i < count; i++){
			Engine.Frame();
		}
	}

	static float Number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
