// Stand-in for CalloutAPI, the callout framework (a host program) that loads this plug-in: only the members
// src/ calls, and what example/ needs to play the framework's part.
namespace CalloutAPI
{
	using System;
	using System.Threading.Tasks;
	using CitizenFX.Core;

	/// <summary>How often a callout is offered.</summary>
	public enum Probability
	{
		Low,
	}

	/// <summary>Names a callout to the framework.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CalloutPropertiesAttribute(string name, string author, string version, Probability probability) : Attribute
	{
		/// <summary>The callout's name.</summary>
		public string Name { get; } = name;

		/// <summary>Who wrote the callout.</summary>
		public string Author { get; } = author;

		/// <summary>The callout's version.</summary>
		public string Version { get; } = version;

		/// <summary>How often the callout is offered.</summary>
		public Probability Probability { get; } = probability;
	}

	/// <summary>The player's department and callsign, as the framework knows them.</summary>
	public record PlayerData(string Department, string Callsign);

	/// <summary>A callout that the framework offers to a player and drives.</summary>
	public abstract class Callout
	{
		private static readonly Random Random = new Random();

		/// <summary>The callout's short name.</summary>
		public string ShortName { get; set; }

		/// <summary>What the callout is about.</summary>
		public string CalloutDescription { get; set; }

		/// <summary>The response code.</summary>
		public int ResponseCode { get; set; }

		/// <summary>How near the player comes before OnStart.</summary>
		public float StartDistance { get; set; }

		/// <summary>Where the callout takes place.</summary>
		public Vector3 Location { get; private set; }

		/// <summary>The player, set by the framework.</summary>
		public PlayerData PlayerData { get; set; }

		/// <summary>The handlers the framework runs, one call after another, for as long as any is there.</summary>
		public event Func<Task> Tick;

		/// <summary>Called when the callout is accepted.</summary>
		public abstract Task Init();

		/// <summary>Called when the player gets within StartDistance.</summary>
		public virtual void OnStart(Ped player) => Console.WriteLine($"{player} is on scene");

		/// <summary>Runs the tick handlers until none is left.</summary>
		public async Task RunTicks()
		{
			while (this.Tick != null)
			{
				await this.Tick();
			}
		}

		/// <summary>Keeps the callout's location.</summary>
		protected void InitBase(Vector3 location) => this.Location = location;

		/// <summary>Draws the area blip.</summary>
		protected void OnAccept(float radius, BlipColor color, BlipSprite sprite, int alpha) => Console.WriteLine($"Area blip: {color} {sprite}, radius {radius}, alpha {alpha}");

		/// <summary>Spawns a vehicle.</summary>
		protected Task<Vehicle> SpawnVehicle(VehicleHash model, Vector3 position, float heading) => Spawned(new Vehicle(model.ToString()), position);

		/// <summary>Spawns a ped.</summary>
		protected Task<Ped> SpawnPed(PedModel model, Vector3 position, float heading) => Spawned(new Ped(model.ToString()), position);

		/// <summary>Picks a ped model at random.</summary>
		protected PedModel GetRandomPed()
		{
			PedModel[] models = Enum.GetValues<PedModel>();
			return models[Random.Next(models.Length)];
		}

		/// <summary>The player's Department and Callsign.</summary>
		protected dynamic GetPlayerData() => this.PlayerData;

		private static Task<T> Spawned<T>(T entity, Vector3 position)
		{
			Console.WriteLine($"Spawned {entity} at {position}");
			return Task.FromResult(entity);
		}
	}
}
