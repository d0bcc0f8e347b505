/*
 * Runs a bird trap that catches a bird when it lands on the trap's landing spot and holds it until
 * a player collects it. The spot's Landed event calls Trap, which kills and destroys the live
 * bird, shows the proxy gull and closes the spot. Collecting spawns a dead gull from the prefab
 * for the player and resets the timer. A repeating poll keeps the spot closed until three game
 * hours have passed since the last catch or collection, and reopens it only when no bird is held.
 * Save and Load keep the catch time and the held flag.
 */
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.UI;
using Prinelix.Utilities;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;
using Prinelix.Obfuscated.Users;

/// <summary>
/// Bird trap.
/// </summary>
public class Constructing_TRAP_BIRD : Constructing, IInteractable
{	
	[HeaderAttribute("INTERACTING")]
	[SerializeField]
	private bool _canInteract;
	
	/// <summary>
	/// Game hours the landing spot stays closed after a catch or a collection before another bird
	/// may land.
	/// </summary>
	private const float CATCH_INTERVAL_HOURS = 3f;
	
	[SerializeField]
	private GameObject _proxyGull;

	[SerializeField]
	private Interactive_BIRD _prefabGull;
	
	[SerializeField]
	private LandingSpot _landingSpot;
	
	/// <summary>
	/// True from a catch until a player collects, and while it is set the poll never reopens the
	/// landing spot.
	/// </summary>
	private bool _hasTrapped;
	
	/// <summary>
	/// Game time of the last catch or collection; both start the three-hour closed period.
	/// </summary>
	private System.DateTime _lastCaughtTime;
		
	[HideInInspector]
	[SerializeField]
	public UnityEvent OnTrapped;
	
	public Constructing_TRAP_BIRD() : base()
	{
		
	}
	
	public bool CanInteract
	{
		get
		{
			return _canInteract;
		}
		set
		{
			_canInteract = value;
		}
	}
	
	string IInteractable.GetInteractionDescription(int playerId, IBase obj)
	{	
		return _hasTrapped ? "ITEM_INTERACTION_DESCRIPTION_COLLECT" : string.Empty;
	}
	
	protected override void Start()
	{
		base.Start();	
		
		// Subscribed before the loading check so that a trap restored from a save still catches
		// birds.
		_landingSpot.Landed += Trap;
		
		// While loading, Load restores the saved catch time and starts polling, so the time is not
		// overwritten here.
		if (LevelLoader.IsLoading(gameObject)) return;
		
		_lastCaughtTime = GameTime.Now;

		Initialize();
	}

	private void Initialize()
	{
		// Min(1, 3) is 1, so the spot is rechecked every game hour, starting one second after this
		// call.
		float timeLeft = Mathf.Min(1f, CATCH_INTERVAL_HOURS) * GameTime.OneGameHour;
		InvokeRepeating("Poll_InvokeRepeating", 1f, timeLeft);
	}

	private void OnDestroy()
	{
		CancelInvoke("Poll_InvokeRepeating");
	}
	
	private void Poll_InvokeRepeating()
	{
		ValidateLandingspot();
	}
	
	private void ValidateLandingspot()
	{
		float hoursSince = GameTime.GetHoursSince(_lastCaughtTime);
		if (hoursSince < CATCH_INTERVAL_HOURS)
		{
			// Still inside the closed period, for example 2 hours after a catch, so birds cannot
			// land yet.
			_landingSpot.Occupied = true;
			return;
		}
		
		if (_hasTrapped) return;

		_landingSpot.Occupied = false;
	}
	
	private void Trap()
	{
		FlockChild landed = _landingSpot.FlockChild;
		if (landed == null) return;
		
		// A lander without an Interactive_BIRD component is ignored and the trap stays empty.
		Interactive_BIRD flock = landed.GetComponent<Interactive_BIRD>();
		if (flock == null) return;

		flock.Kill(-1);
		BravaNia.Destroy(flock.gameObject);

		_lastCaughtTime = GameTime.Now;
		_hasTrapped = true;
		_landingSpot.Occupied = true;
		CreateProxy();

		OnTrapped?.Invoke();
	}
	
	private void CreateProxy()
	{
		_proxyGull.SetActive(true);
	}
	
	private void ResetTrap()
	{
		_proxyGull.SetActive(false);
		
		_lastCaughtTime = GameTime.Now;
		_hasTrapped = false;
		
		ValidateLandingspot();
	}
	
	public bool Interact(IPlayer player)
	{
		if (CollectTrap(player)) return true;
		
		return false;
	}
	
	public bool InteractWithObject(IPlayer player, IBase obj)
	{
		return Interact(player);
	}
	
	private bool CollectTrap(IPlayer player)
	{
		if (_hasTrapped)
		{
			// The caught bird was destroyed in Trap, so a new one is made from the prefab and
			// killed for this player.
			Interactive_BIRD flock = Instantiate(_prefabGull);
			flock.Kill(player.Id);
			
			if (player.Holder.Storage.CanPush(flock))
			{
				player.Holder.Storage.Push(flock);
			}
			else
			{
				// With no room in storage, the bird is dropped where the player stands.
				flock.transform.position = player.transform.position;
			}

			var notification = new LocalizedNotification(new Notification());
			notification.Priority = NotificationPriority.Low;
			notification.Duration = 4f;
			notification.PlayerId = player.Id;
			notification.MessageText.SetTerm("TRAP_BIRD_NTF_CAUGHT_BIRD_DESC");
			notification.MessageText.SetArgs(flock.DisplayName);
			notification.Raise();
			
			EventManager.RaiseEvent(new ExperienceEvent(player.Id, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));
			EventManager.RaiseEvent(new AddStatsEvent(player.Id, new Stats() { AnimalsTrapped = 1 }));
			
			// Runs after the rewards, and the check inside it keeps the spot closed for another
			// three hours.
			ResetTrap();
			
			return true;
		}
		
		return false;
	}

	#region Save & Load

	public override JObject Save()
	{
		JObject json = base.Save();
		
		json.AddField("LastCaughtTime", JSerializer.Serialize(_lastCaughtTime));
		json.AddField("HasTrapped", JSerializer.Serialize(_hasTrapped));
		
		return json;
	}
	
	public override void Load(JObject data)
	{
		base.Load(data);

		System.DateTime caughtTime = JSerializer.Deserialize<System.DateTime>(data.GetField("LastCaughtTime"));
		_lastCaughtTime = caughtTime;
		
		_hasTrapped = data.GetField("HasTrapped").GetValue<bool>();
		
		// Trap does not run again on load, so a held bird's proxy and the closed spot are restored
		// here.
		if (_hasTrapped)
		{
			_landingSpot.Occupied = true;
			CreateProxy();
		}
		
		Initialize();
	}

	#endregion
}
