/*
 * Each test drives the example program end to end through Run, which captures its console output,
 * then checks that text. AcceptPicksTheLocation repeats the run to collect which job locations a
 * department and callsign allow.
 */
namespace RescueCallouts.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using CitizenFX.Core;
	using Xunit;

	/// <summary>Runs the callout as the example does and reads what the game would show.</summary>
	public class RescueCalloutsTests
	{
		/// <summary>
		/// A job's index here is also its index into the expected subtitles.
		/// </summary>
		private static readonly Vector3[] JobCoords = new RescueCallouts().jobCoords;

		/// <summary>The listing names the callout.</summary>
		[Fact]
		public void ListsTheCallout()
		{
			Assert.StartsWith("Stricken Watercraft by Kestrel Dawson, version 1.1, probability Low, response code 2\nA boat has come into some issues", Run("Los Santos Police Department", "LSPD 12"));
		}

		/// <summary>Accepting picks a location that the department and callsign allow, and spawns the boat and its owner there.</summary>
		[Theory]
		[InlineData("Los Santos Police Department", "LSPD 12", "01")]
		[InlineData("Blaine County Sheriffs Office", "BCSO 7", "2")]
		[InlineData("Los Santos Police Department", "L1", "01")]
		[InlineData("Los Santos Police Department", "BCSO 3", "012")]
		[InlineData("Blaine County Sheriffs Office", "LSPD 4", "012")]
		[InlineData("Blaine County Sheriffs Office", "CITY 5", "012")]
		[InlineData("Department not found", "BCSO 7", "2")]
		[InlineData("Department not found", "CITY 9", "01")]
		public void AcceptPicksTheLocation(string department, string callsign, string locations)
		{
			string[] subtitles = { "[LS-DISP]: Reports of a stricken boat by Banning Bridge!", "[LS-DISP]: Disabled boat", "[SD-DISP]" };
			SortedSet<int> picked = new SortedSet<int>();
			for (int run = 0; run < 60; run++)
			{
				string output = Run(department, callsign);
				// The coordinates the boat spawned at identify the picked job; if none match, the
				// index is -1 and the next line throws.
				int job = Array.FindIndex(JobCoords, coords => output.Contains($"Spawned Speeder at {coords}"));
				Vector3 owner = JobCoords[job];
				// The owner is expected 10 units above the boat, spawned just before the boat is
				// made non-driveable.
				owner.Z += 10f;
				Assert.Contains("Area blip: Yellow BigCircle, radius 75, alpha 100", output);
				Assert.Contains($"Subtitle (5000 ms): {subtitles[job]}", output);
				Assert.Contains($" at {owner}\nSpeeder driveable: False\n", output);
				picked.Add(job);
			}

			// The sorted set holds each index once, in ascending order, so picks 1, 0, 1 give
			// "01".
			Assert.Equal(locations, string.Concat(picked));
		}

		/// <summary>Arriving starts the engine fire, which warns before the boat explodes once, and then stops.</summary>
		[Fact]
		public void ArrivalStartsTheEngineFire()
		{
			string output = Run("Blaine County Sheriffs Office", "BCSO 7");
			// The backreference requires the blipped ped to be the one whose health is set, and
			// the $ requires the explosion message to be the last output.
			Assert.Matches(@"Player is on scene\nBlip attached to (\w+)\n\1 health: 100\nNotification \[minute \d+\]: Mount a rescue and recover the driver!\n(.*A fire is starting in the engine bay!\n)+Speeder explodes\n.*The boat exploded due to the engine fire!\n$", output);
			Assert.Single(output.Split('\n'), line => line == "Speeder explodes");
		}

		private static string Run(string department, string callsign)
		{
			TextWriter console = Console.Out;
			// With "\n" as NewLine, the expected strings match on any platform.
			StringWriter output = new StringWriter { NewLine = "\n" };
			Console.SetOut(output);
			try
			{
				Example.Program.Main(new[] { department, callsign }).GetAwaiter().GetResult();
			}
			finally
			{
				// Restoring in finally keeps later output on the real console even when a run
				// throws.
				Console.SetOut(console);
			}

			return output.ToString();
		}
	}
}
