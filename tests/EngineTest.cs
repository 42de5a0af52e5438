using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty level and reads what the scripts print.
/// </summary>
public abstract class EngineTest : IDisposable {

	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected EngineTest(){
		Host.Reset();
		Console.SetOut(output);
	}

	public void Dispose(){
		Console.SetOut(console);
	}

	/// <summary>Runs the example's commands, one a line.</summary>
	protected static void Play(params string[] commands){
		Level.Run(new StringReader(string.Join("\n", commands)));
	}

	/// <summary>How many printed lines are exactly this one.</summary>
	protected int Printed(string line){
		return output.ToString().Split('\n').Count(l => l.Trim() == line);
	}
}
