namespace RescueCallouts
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using CalloutAPI;
	using CitizenFX.Core;
	using static CitizenFX.Core.Native.API;

	[CalloutProperties("Stricken Watercraft", "Kestrel Dawson", "1.1", Probability.Low)]
	public class RescueCallouts : Callout
	{
		private Random random = new Random();
		private Random fireRandom = new Random();
		private int jobSelect;
		private int fireTimer;

		/// <summary>
		/// Index order matters. CheckDept treats 0 and 1 as Los Santos spots and 2 as the Blaine
		/// County spot, and Init's subtitles follow the same order.
		/// </summary>
		public Vector3[] jobCoords = new Vector3[]
		{
			new Vector3(282.639f, -2310.271f, 0.006f),      // Banning Bridge
			new Vector3(-2071.2f, -1501.774f, 1.165f),      // Pier
			new Vector3(1357.233f, 3979.751f, 29.645f),     // Alamo Sea
		};

		private Vector3 jobLocation;
		private Ped victim;
		private Vehicle boat;

		public RescueCallouts()
		{
			ShortName = "Stricken Watercraft";
			CalloutDescription = $"A boat has come into some issues and is now stricken. The owner of the boat needs rescuing. \nThis call will require access to a boat or vehicle capable of traversing water.";
			ResponseCode = 2;
			StartDistance = 400f;
		}

		/// <summary>Called when the callout is accepted.</summary>
		/// <returns>Nothing</returns>
		public async override Task Init()
		{
			OnAccept(75f, BlipColor.Yellow, BlipSprite.BigCircle, 100);

			//The callout has been accepted by the player
			this.CheckDept();

			// jobSelect must already be set by CheckDept and lie within jobCoords.
			this.jobLocation = this.jobCoords[this.jobSelect];

			if (this.jobSelect == 0)
			{
				this.DrawSubtitle("[LS-DISP]: Reports of a stricken boat by Banning Bridge!", 5000);
			}
			else if (this.jobSelect == 1)
			{
				this.DrawSubtitle("[LS-DISP]: Disabled boat in the waters off the pier, rescue needed!", 5000);


			}
			else if (this.jobSelect == 2)
			{
				this.DrawSubtitle("[SD-DISP]: Speedboat stuck out on the lake, rescue needed!", 5000);
			}

			InitBase(jobLocation);

			ShortName = "Stricken Watercraft";
			CalloutDescription = $"A boat has come into some issues and is now stricken. The owner of the boat needs rescuing. \nThis call will require access to a boat or vehicle capable of traversing water.";
			ResponseCode = 2;
			StartDistance = 400f;		
			// The occupant spawns 10 units above the boat's position.
			Vector3 driverLocation = new Vector3(this.jobLocation.X, this.jobLocation.Y, this.jobLocation.Z + 10f);

			boat = await SpawnVehicle(VehicleHash.Speeder, this.jobLocation, 0f);
			victim = await SpawnPed(GetRandomPed(), driverLocation, 0f);
			// Set after spawning so the boat stays stranded until rescue.
			boat.IsDriveable = false;

		}

		/// <summary>Called when the player gets within the callout start range</summary>
		/// <param name="player">The player ped</param>
		/// <returns>Nothing</returns>
		public override void OnStart(Ped player)
		{
			base.OnStart(player);

			// Instantiate fire timer
			this.fireTimer = this.fireRandom.Next(4, 10);

			// Attach Blips
			this.victim.AttachBlip();			

			// Set victim health
			victim.Health = 100;

			this.Notification("Mount a rescue and recover the driver!");

			// Begin Coroutine
			Tick += DamageTimer;
		}
		

		/// <summary>Picks the callout location from the player's department and callsign</summary>
		private void CheckDept()
		{
			dynamic playerData = GetPlayerData();
			string callsign = playerData.Callsign;

			if (playerData.Department == "Los Santos Police Department")
			{
				// The upper bound is exclusive, so this picks only 0 or 1, the two Los Santos
				// locations.
				this.jobSelect = random.Next(0, 2);

				// An LSPD-department player with a BCSO callsign may also roll the Blaine County
				// location.
				if (callsign.StartsWith("BCSO", StringComparison.Ordinal))
				{
					// BCSO player, add chance for a BCSO only callout.
					this.jobSelect = random.Next(0, 3);
					CitizenFX.Core.Debug.WriteLine(this.jobSelect.ToString());
					return;
				}
			}
			else if (playerData.Department == "Blaine County Sheriffs Office")
			{
				// Always 2, the Alamo Sea location.
				this.jobSelect = random.Next(2, 3);

				if (callsign.StartsWith("LSPD", StringComparison.Ordinal)
					|| callsign.StartsWith("CITY", StringComparison.Ordinal))
				{
					// Both bounds include every location.
					this.jobSelect = random.Next(0, 3);
					return;
				}
			}
			else
			{
				if (playerData.Department != "San Andreas Highway Patrol"
					&& playerData.Department != "Los Santos Police Department"
					&& playerData.Department != "Blaine County Sheriffs Office")
				{
					CitizenFX.Core.Debug.WriteLine("SCP: Department not found, Using callsign only.");
					if (callsign.StartsWith("LSPD", StringComparison.Ordinal)
						|| callsign.StartsWith("CITY", StringComparison.Ordinal))
					{
						this.jobSelect = random.Next(0, 2);
					}

					if (callsign.StartsWith("BCSO", StringComparison.Ordinal))
					{
						this.jobSelect = random.Next(2, 3);
					}
				}
				else
				{
					// Dept not registered, give full chanche.
					CitizenFX.Core.Debug.WriteLine("SCP: Department name not recognised, rolling all available callout locations.");
					this.jobSelect = random.Next(0, 3);
				}
			}
		}

		/// <summary>Engine fire tick</summary>
		/// <returns>The next tick that will run this function</returns>
		private async Task DamageTimer()
		{
			// Counts down once per run, then waits 60 s before checking. A start value of 4 gives
			// the fire warning on the third run and the explosion on the fourth, about four
			// minutes in. Unsubscribing at zero means the boat is exploded only once.
			this.fireTimer -= 1;
			await BaseScript.Delay(60000);

			if (this.fireTimer <= 1)
			{
				this.Notification("A fire is starting in the engine bay!");

				if (this.fireTimer <= 0)
				{
					this.boat.ExplodeNetworked();
					this.Notification("The boat exploded due to the engine fire!");
					this.Tick -= this.DamageTimer;
				}
			}	
		}

		/// <summary>
		/// Helper function to draw a subtitle on the screen
		/// </summary>
		/// <param name="message">The message being drawn</param>
		/// <param name="dur">The duration the subtitle is drawn</param>
		private void DrawSubtitle(string message, int dur)
		{
			BeginTextCommandPrint("STRING");
			AddTextComponentSubstringPlayerName(message);
			EndTextCommandPrint(dur, false);
		}

		/// <summary>
		/// Sends a notification over the player's gps informing them of the situation.
		/// </summary>
		/// <param name="message">The message being passed to the player.</param>
		private void Notification(string message)
		{
			// Send a notification to the player
			SetNotificationTextEntry("STRING");
			AddTextComponentString(message);
			DrawNotification(false, false);
		}
	}
}
