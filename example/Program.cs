using System;
using UnityEngine;

/// <summary>
/// Starts a level, as the engine would load its scene, and runs it on commands from standard input.
/// </summary>
public static class Program {

	public static int Main(string[] args){
		int level;
		if(args.Length == 2 && args[0] == "train" && int.TryParse(args[1], out level)){
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.Save();
			new TrainLevel();
		}
		else if(args.Length == 1 && args[0] == "goat"){
			new GoatLevel();
		}
		else{
			Console.Error.WriteLine("usage: dotnet run --project example -- train LEVEL | goat");
			return 2;
		}
		Level.Run(Console.In);
		return 0;
	}
}
