// The start reaches the Registration form; F9 (the ScreenShot component) writes the next free screenshot name.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Click(string text) => World.Click(text);
	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text == text);

	[Fact]
	public void TheStartShowsTheRegistrationFormWhichRefusesEmptyFieldsAndCancelsToLogin() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		Assert.True(Shows("Register a new player"));
		// The ten fields are full name, five serial parts, username, email, password and game tag.
		Assert.Equal(10, HostInput.Drawn.Count(d => d.Kind.EndsWith("Field")));
		// With every field empty, detailsValid is false, so the alert appears and no request is
		// sent.
		Click("Register");
		Assert.True(Shows("Some fields were not correctly filled!"));
		Click("Accept"); Click("Cancel");
		Assert.True(Shows("Account Information"));
	}

	[Fact]
	public void F9WritesTheNextFreeScreenshotName() {
		string home = Environment.CurrentDirectory, dir = Directory.CreateTempSubdirectory("shots").FullName;
		try {
			Environment.CurrentDirectory = dir;
			// Because screenshot1.png already exists, the two presses must produce screenshot2.png
			// and screenshot3.png.
			File.WriteAllBytes("screenshot1.png", new byte[0]);
			World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
			HostInput.PressKey(KeyCode.F9); World.Run(0.1f);
			HostInput.PressKey(KeyCode.F9); World.Run(0.1f);
			Assert.Equal(new[] { "screenshot1.png", "screenshot2.png", "screenshot3.png" }, Directory.GetFiles(dir, "*.png").Select(Path.GetFileName).Order());
			var png = File.ReadAllBytes("screenshot2.png");
			// In a PNG, the 8-byte signature and the IHDR length and type come first. The
			// big-endian width sits at byte 16 and the height at byte 20.
			Assert.Equal((Screen.width, Screen.height), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));   // the IHDR size
		} finally { Environment.CurrentDirectory = home; Directory.Delete(dir, true); }
	}
}
