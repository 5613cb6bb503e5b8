// Stand-in for CitizenFX.Core, the game client's script API (a host program): only the members src/ calls.
// What the game would draw or change in its world is written to the console.
namespace CitizenFX.Core
{
	using System;
	using System.Threading.Tasks;

	/// <summary>Vehicle models.</summary>
	public enum VehicleHash
	{
		Speeder,
	}

	/// <summary>Ped models.</summary>
	public enum PedModel
	{
		Fisherman,
		Sailor,
		Tourist,
	}

	/// <summary>Blip colours.</summary>
	public enum BlipColor
	{
		Yellow,
	}

	/// <summary>Blip shapes.</summary>
	public enum BlipSprite
	{
		BigCircle,
	}

	/// <summary>A position in the game world.</summary>
	public struct Vector3(float x, float y, float z)
	{
		/// <summary>The coordinates: east, north and height.</summary>
		public float X = x, Y = y, Z = z;

		/// <inheritdoc/>
		public override string ToString() => $"({this.X}, {this.Y}, {this.Z})";
	}

	/// <summary>A thing in the game world, named by its model.</summary>
	public abstract class Entity(string model)
	{
		/// <summary>Writes a change to the entity and returns the new value.</summary>
		protected T Changed<T>(string what, T value)
		{
			Console.WriteLine($"{this} {what}: {value}");
			return value;
		}

		/// <inheritdoc/>
		public override string ToString() => model;
	}

	/// <summary>A person in the game world.</summary>
	public class Ped(string model) : Entity(model)
	{
		/// <summary>The ped's health.</summary>
		public int Health { get; set => field = this.Changed("health", value); }

		/// <summary>Marks the ped on the player's map.</summary>
		public void AttachBlip() => Console.WriteLine($"Blip attached to {this}");
	}

	/// <summary>A vehicle in the game world.</summary>
	public class Vehicle(string model) : Entity(model)
	{
		/// <summary>Whether the vehicle can be driven.</summary>
		public bool IsDriveable { get; set => field = this.Changed("driveable", value); }

		/// <summary>Blows the vehicle up for every player.</summary>
		public void ExplodeNetworked() => Console.WriteLine($"{this} explodes");
	}

	/// <summary>The game's clock.</summary>
	public static class BaseScript
	{
		/// <summary>Game time passed, in milliseconds.</summary>
		public static int GameTime { get; private set; }

		/// <summary>Moves the game clock on by <paramref name="ms"/> and completes at once.</summary>
		public static Task Delay(int ms)
		{
			GameTime += ms;
			return Task.CompletedTask;
		}
	}

	/// <summary>The client's log.</summary>
	public static class Debug
	{
		/// <summary>Writes a line to the log.</summary>
		public static void WriteLine(string message) => Console.WriteLine(message);
	}
}

namespace CitizenFX.Core.Native
{
	using System;

	/// <summary>The game's text drawing: components gathered, then drawn as a subtitle or notification.</summary>
	public static class API
	{
		private static string text;

		/// <summary>Starts a subtitle.</summary>
		public static void BeginTextCommandPrint(string entry) => text = string.Empty;

		/// <summary>Starts a notification.</summary>
		public static void SetNotificationTextEntry(string entry) => text = string.Empty;

		/// <summary>Adds text to the subtitle.</summary>
		public static void AddTextComponentSubstringPlayerName(string component) => text += component;

		/// <summary>Adds text to the notification.</summary>
		public static void AddTextComponentString(string component) => text += component;

		/// <summary>Draws the subtitle for <paramref name="duration"/> ms.</summary>
		public static void EndTextCommandPrint(int duration, bool drawImmediately) => Console.WriteLine($"Subtitle ({duration} ms): {text}");

		/// <summary>Draws the notification, stamped with the game clock's minutes.</summary>
		public static void DrawNotification(bool blink, bool saveToBrief) => Console.WriteLine($"Notification [minute {BaseScript.GameTime / 60000}]: {text}");
	}
}
