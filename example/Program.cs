namespace RescueCallouts.Example
{
	using System;
	using System.Reflection;
	using System.Threading.Tasks;
	using CalloutAPI;
	using CitizenFX.Core;

	/// <summary>Plays the callout framework's part: lists the callout, accepts it, arrives on scene and runs its ticks.</summary>
	public static class Program
	{
		/// <summary>Runs the callout for a player.</summary>
		/// <param name="args">The player's department and callsign.</param>
		public static async Task Main(string[] args)
		{
			Callout callout = new RescueCallouts { PlayerData = new PlayerData(args[0], args[1]) };
			CalloutPropertiesAttribute properties = callout.GetType().GetCustomAttribute<CalloutPropertiesAttribute>();
			Console.WriteLine($"{properties.Name} by {properties.Author}, version {properties.Version}, probability {properties.Probability}, response code {callout.ResponseCode}");
			Console.WriteLine(callout.CalloutDescription);

			await callout.Init();
			Console.WriteLine($"Player within {callout.StartDistance} of {callout.Location}");
			callout.OnStart(new Ped("Player"));
			await callout.RunTicks();
		}
	}
}
