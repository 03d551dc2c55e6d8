using System;
using System.IO;
using UnityEngine;
using Xunit;

public class IOTests {
	static string File0() {
		Game.Fresh("IO");
		return Path.Combine(Engine.dataFolder, "Documents", "myFile.xml");
	}

	// Create File makes it empty, Write Data fills it, Read Data prints its lines.
	[Fact]
	public void CreateWriteAndReadTheFile() {
		string file = File0();
		Game.Do("tap 150 150");
		Assert.Equal("", File.ReadAllText(file));
		Game.Do("tap 150 400");
		Assert.StartsWith("This is the header for the file.", File.ReadAllText(file));
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			Game.Do("tap 400 400");
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("This is the header for the file.", log.ToString());
		Assert.Contains("The date is: ", log.ToString());
	}

	// Write Data writes nothing until the file is created.
	[Fact]
	public void WriteBeforeCreateWritesNothing() {
		string file = File0();
		Game.Do("tap 150 400");
		Assert.False(File.Exists(file));
	}

	// A native status message shows on GCTestObject's text.
	[Fact]
	public void StatusTextShowsTheNativeMessage() {
		Game.Fresh("IO");
		Assert.Contains("GCTestObject \"12:00\"", Game.Do("send GCTestObject receiveTime 12:00", "look"));
	}
}
