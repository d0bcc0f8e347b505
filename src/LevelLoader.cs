/*
 * Runs scene loading as one MEC coroutine on a persistent singleton, which also acts as the
 * current ILoader while a scene loads. A load mutes audio, disables input and cameras, and loads
 * the scene asynchronously. It then branches on the game state to build the showcase intro, create
 * a new world or restore a save. After that it unloads assets, collects garbage and clears the
 * deferred, post and physical action lists that other code fills during the load. Finally it fades
 * picture and sound back in and re-enables the input maps that fit the state. A save restore can
 * also fly a camera from the saved screen capture spot to the player.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using MEC;
using Rewired;
using Prinelix;
using Prinelix.Events;
using Prinelix.UI;
using Prinelix.Utilities;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;

using AudioListener = UnityEngine.AudioListener;

public class LevelLoader : MonoBehaviour, ILoader
{
	/// <summary>
	/// Set by Awake on the first instance; any later instance destroys its own GameObject there.
	/// </summary>
	private static LevelLoader _Instance;

	public static LevelLoader Instance
	{
		get
		{
			// AddComponent runs Awake at once, so Awake stores the new component in _Instance and
			// marks it DontDestroyOnLoad before this assignment repeats it. Once the game is
			// quitting nothing is created, and null can be returned.
			if ( _Instance == null && !Prinelix.Game.IsQuitting )
			{
				_Instance = new GameObject ("~LevelLoader").AddComponent <LevelLoader>();
				_Instance.transform.SetAsFirstSibling();
				_Instance.transform.position = Vector3.zero;
				_Instance.transform.rotation = Quaternion.identity;
			}

			return _Instance;
		}
	}

	#region FIELDS

	private Transform _loadingContainer;
	/// <summary>
	/// Filled by callers through HashCodes; IsLoading(GameObject) tests membership by the object's
	/// GetHashCode.
	/// </summary>
	private HashSet<int> _hashCodes = new HashSet<int>();
	private HashSet<Zone> _loadingZones = new HashSet<Zone>();

	/// <summary>
	/// Points at this instance for the length of a scene load and goes back to null at its end; the
	/// public CurrentLoader setter lets another ILoader take the slot.
	/// </summary>
	private ILoader _currentLoader;
	/// <summary>
	/// Kept so that Load can kill a running sequence before it starts another.
	/// </summary>
	private CoroutineHandle _loadingSequence;
	private bool _isLoadingScene;
	/// <summary>
	/// Clone of the player camera placed at the saved screen capture; LoadGame_Sequence creates it
	/// and the save fade-in flies, unregisters and destroys it.
	/// </summary>
	private Camera _animationCamera;

	#endregion

	/// <summary>
	/// True only when some loader is current and has its flag set; this loader sets the flag only
	/// when a scene load starts in the LoadGame state.
	/// </summary>
	public static bool IsLoading()
	{
		var loader = CurrentLoader;
		bool isLoading = loader != null && loader.IsLoading;

		return isLoading;
	}

	/// <summary>
	/// Adds membership of the object's hash code in this singleton's set to the global loading
	/// flag.
	/// </summary>
	public static bool IsLoading( GameObject gameObject )
	{
		bool loading = IsLoading() && Instance.HashCodes.Contains( gameObject.GetHashCode() );

		return loading;
	}

	/// <summary>
	/// Unlike IsLoading(), this is true through the scene sequence in every game state, from its
	/// first step until just before the cameras come back on.
	/// </summary>
	public static bool IsLoadingScene()
	{
		bool isLoading = Instance._isLoadingScene;

		return isLoading;
	}

	#region ILOADER

	public static ILoader CurrentLoader
	{
		get { return Instance._currentLoader; }
		set { Instance._currentLoader = value; }
	}

	/// <summary>
	/// Explicit implementation, reached through CurrentLoader or an ILoader reference; the static
	/// IsLoading() reads it.
	/// </summary>
	bool ILoader.IsLoading { get; set; }

	public ICollection <int> HashCodes { get { return _hashCodes; } }

	public ICollection <Zone> LoadingZones { get { return _loadingZones; } }

	public IList <System.Action> DeferredLoading { get { return _deferredLoading; } }
	public IList <System.Action> PostLoading { get { return _postLoading; } }
	public IList <System.Action> PhysicalLoading { get { return _physicalLoading; } }

	public Transform LoadingContainer { get { return _loadingContainer; } }

	#endregion

	#region LOAD STATE MANAGEMENT

	private List <System.Action> _deferredLoading = new List <System.Action>();
	private List <System.Action> _postLoading = new List <System.Action>();
	private List <System.Action> _physicalLoading = new List <System.Action>();

	#endregion

	/// <summary>
	/// Keeps a single loader across scenes. The first instance builds an inactive LoadingContainer
	/// child, so anything parented under it stays inactive in the hierarchy until moved out.
	/// </summary>
	private void Awake()
	{
		if ( _Instance )
		{
			Prinelix.Utilities.BravaNia.Destroy( gameObject );
		}
		else
		{
			_Instance = this;
			DontDestroyOnLoad( gameObject );

			_loadingContainer = new GameObject("LoadingContainer").transform;
			_loadingContainer.gameObject.SetActive( false );

			_loadingContainer.parent = _Instance.transform;
			_loadingContainer.transform.position = Vector3.zero;
			_loadingContainer.transform.rotation = Quaternion.identity;
		}
	}

	private void OnDestroy()
	{
		Prinelix.Utilities.BravaNia.Destroy( _loadingContainer.gameObject );
	}

	public static void LoadLevel( int level, LoadSceneMode mode, System.Action OnStart, System.Action OnComplete )
	{
		Instance.Load( level, mode, OnStart, OnComplete );
	}

	/// <summary>
	/// Killing the old handle first means a new request replaces a load still in progress instead
	/// of running beside it.
	/// </summary>
	public void Load( int level, LoadSceneMode mode, System.Action OnStart, System.Action OnComplete )
	{
		Timing.KillCoroutines( _loadingSequence );
		_loadingSequence = Timing.RunCoroutine( LoadScene_Sequence( level, mode, OnStart, OnComplete ) );
	}

	private IEnumerator <float> LoadScene_Sequence( int level, LoadSceneMode mode, System.Action OnStart, System.Action OnComplete )
	{
		// Each yield return 0 below waits one frame, which gives the progress event just raised a
		// frame to show before the next blocking step.
		_isLoadingScene = true;

		CurrentLoader = this;
		// Only a save restore flags the loader as loading, so IsLoading() stays false while a new
		// game is built.
		CurrentLoader.IsLoading = Prinelix.Game.State == Prinelix.GameState.LoadGame;

		OnStart?.Invoke();

		// Disable input
		RewiredUtilities.SetAndCacheMapsEnabled( RewiredUtilities.Players, false );
		AudioListener.volume = 0;

		EventManager.RaiseEvent ( new LoadingProgressChangedEvent ( "LOADING_PROGRESS_TEXT_INITIALIZING_OBJECTS" ) );
		yield return 0;

		Prinelix.Serialization.Prefabs.Initialize();

		// Begin loading scene
		EventManager.RaiseEvent ( new LoadingProgressChangedEvent ( "LOADING_PROGRESS_TEXT_LOADING_SCENE" ) );
		yield return 0;
		// The loop polls once per frame until the scene finishes; this object survives the switch
		// through DontDestroyOnLoad.
		var async = SceneManager.LoadSceneAsync( level, mode );

		while ( !async.isDone )
			yield return 0;

		// Set again after the scene arrives, so sound stays off through the state-specific
		// building that follows.
		AudioListener.volume = 0;

		foreach ( var camera in Prinelix.Cameras.AllCameras )
			camera.gameObject.SetActive( false );

		// Wait for all data dependent building
		if ( Prinelix.Game.State == Prinelix.GameState.NewGame_Showcase )
		{
			// The showcase always creates players and then waits on the scene's
			// PrivateJet_Assetloader if one exists. A state that matches no branch goes straight
			// to asset cleanup.
			Prinelix.PlayerRegistry.CreatePlayers();
			var introLoader = FindObjectOfType <PrivateJet_Assetloader>();

			if ( introLoader != null )
				yield return introLoader.Load_Async();
		}
		else if ( Prinelix.Game.State == Prinelix.GameState.NewGame_Create )
		{
			// Both waits block this sequence until their inner coroutine ends, through MEC's
			// WaitUntilDone.
			yield return CreateGame_Async();
		}
		else if ( Prinelix.Game.State == Prinelix.GameState.LoadGame )
		{
			yield return LoadGame_Async();
		}
		else if ( Prinelix.Game.State == Prinelix.GameState.None )
		{
			// State None restores the loader state, cameras and input, then returns with
			// sound on, skipping cleanup, list clearing and the fade below.
			CurrentLoader.IsLoading = false;
			CurrentLoader = null;
			_isLoadingScene = false;

			foreach ( var camera in Prinelix.Cameras.AllCameras )
				camera.gameObject.SetActive( true );

			RewiredUtilities.SetAndCacheMapsEnabled( RewiredUtilities.Players, true ); // Reenable the input disabled above
			AudioListener.volume = 1;
			yield break;
		}

		// Unload unused assets
		EventManager.RaiseEvent ( new LoadingProgressChangedEvent ( "LOADING_PROGRESS_TEXT_UNLOADING_ASSETS" ) );
		yield return 0;
		Resources.UnloadUnusedAssets();

		EventManager.RaiseEvent ( new LoadingProgressChangedEvent ( "LOADING_PROGRESS_TEXT_CLEANING_UP" ) );
		yield return 0;
		System.GC.Collect();

		// OnComplete runs while CurrentLoader still points here and the action lists still hold
		// their entries; the lists are cleared right after.
		OnComplete?.Invoke();

		CurrentLoader.DeferredLoading.Clear();
		CurrentLoader.PostLoading.Clear();
		CurrentLoader.PhysicalLoading.Clear();

		CurrentLoader.IsLoading = false;
		CurrentLoader = null;

		_isLoadingScene = false;

		foreach ( var camera in Prinelix.Cameras.AllCameras )
			camera.gameObject.SetActive ( true );

		yield return Timing.WaitForSeconds( 2 );

		// Fade in
		if ( Prinelix.Game.State != Prinelix.GameState.LoadGame )
		{
			// The fade starts without waiting, and the loop ramps the volume beside it. From 0 the
			// volume gains 1/2.7 per second, so it is about 0.5 at 1.35 s and about 1 at 2.7 s.
			// Unscaled time keeps the ramp moving while the game is paused.
			Prinelix.Singleton <Prinelix.UI.Fader>.Instance.FadeIn_Async ( 2.7f );

			float timer = 0;

			while ( timer < 2.7f )
			{
				timer += Time.unscaledDeltaTime;
				AudioListener.volume += ( 1 / 2.7f ) * Time.unscaledDeltaTime;
				yield return 0;
			}
		}
		else
		{
			// A save load sets the fader to solid black with linear easing before stepping it in.
			Prinelix.Singleton <Prinelix.UI.Fader>.Instance.ResetFade( FadeMode.Solid, FadeDirection.In );
			Prinelix.Singleton <Prinelix.UI.Fader>.Instance.SetFadeColor( Color.black );
			Prinelix.Singleton <Prinelix.UI.Fader>.Instance.SetFadeEasing( EasingType.Linear );

			// Fade in from old save camera movement animation
			if ( !Prinelix.Utilities.BravaNia.IsNullOrDestroyed( this._animationCamera ) )
			{
				foreach ( var camera in Prinelix.Cameras.AllCameras )
					camera.gameObject.SetActive( false );

				Vector3 start = this._animationCamera.transform.position;
				// The target is four units above the first player's movement transform, so at
				// least one player must exist.
				Vector3 dest = Prinelix.PlayerRegistry.AllPlayers[0].Movement.transform.position + ( Vector3.up * 4 );

				// Four stops, at t = 0, 1/3, 2/3 and 1. Each stop moves the camera, sets the
				// volume to t, fades in for 0.6 s and waits 1 s. The step is incremented in the
				// check below, so the warm-up animation starts after the third stop (t = 2/3),
				// before the last one.
				for ( int step = 0; step <= 3; )
				{
					float t = Mathf.Clamp01 ( step / 3f );
					this._animationCamera.transform.position = Vector3.Lerp ( start, dest, t );
					AudioListener.volume = t;

					yield return Prinelix.Singleton<Prinelix.UI.Fader>.Instance.FadeIn_Async ( 0.6f );
					yield return Timing.WaitForSeconds ( 1 );

					if ( ++step == 3 )
						Prinelix.PlayerRegistry.AllPlayers.ForEach_NonAlloc ( p => p.Character.PlayWarmUpCharacterAnimation ( p.Id ) );
				}

				foreach ( var camera in Prinelix.Cameras.AllCameras )
					camera.gameObject.SetActive( true );

				// Unregistered from Cameras before it is destroyed, pairing with the Add in
				// LoadGame_Sequence.
				Prinelix.Singleton <Prinelix.Cameras>.Instance.CameraData.Remove( this._animationCamera );
				Prinelix.Utilities.BravaNia.Destroy ( this._animationCamera?.gameObject );
			}
			else
			{
				Debug.LogError( "LevelLoader:: Old Save Detected. Missing ScreencaptureData for AnimationCamera." );
			}

			yield return Prinelix.Singleton<Prinelix.UI.Fader>.Instance.FadeIn_Async ( 0.6f );
			yield return Timing.WaitForSeconds ( 2 );

			Prinelix.Singleton<Prinelix.UI.Fader>.Instance.ResetColor();
			Prinelix.Singleton<Prinelix.UI.Fader>.Instance.ResetEase();

			EventManager.RaiseEvent ( new Prinelix.TrackEvent ( Prinelix.TrackType.Ambience_Sunny_2, Prinelix.TrackEventType.Play_Instantly ) );
		}

		// Restore all sound
		AudioListener.volume = 1;

		// Resume if we're loading/generating a world
		if ( Prinelix.Game.State == Prinelix.GameState.NewGame_Create || Prinelix.Game.State == Prinelix.GameState.LoadGame )
		{
			// New and loaded worlds resume game time, which LoadGame_Sequence paused, and reset
			// every player's busy condition to its default.
			Prinelix.Singleton <Prinelix.GameTime>.Instance.Paused = false;

			for ( int i = 0; i < Prinelix.PlayerRegistry.AllPlayers.Count; i++ )
			{
				var player = Prinelix.PlayerRegistry.AllPlayers[i];
				player.Movement.IsBusy = default( Condition );
			}

			// Intro maps go off and gameplay maps come on; the showcase gets its intro maps back
			// instead, and any other state leaves the maps disabled since the start of the load.
			RewiredUtilities.SetAndCacheMapsEnabled( RewiredUtilities.Players, false, RewiredMapCategory.Intro );
			RewiredUtilities.SetAndCacheMapsEnabled( RewiredUtilities.Players, true, RewiredMapCategory.Default ); // Enable gameplay controls
		}
		else if ( Prinelix.Game.State == Prinelix.GameState.NewGame_Showcase )
		{
			RewiredUtilities.SetAndCacheMapsEnabled( RewiredUtilities.Players, true, RewiredMapCategory.Intro ); // Reenable main menu controls while showcasing
		}

	}

	/// <summary>
	/// Returns MEC's wait value, so LoadScene_Sequence can yield on it and resume only when
	/// CreateGame_Sequence ends.
	/// </summary>
	private float CreateGame_Async()
	{
		return Timing.WaitUntilDone( CreateGame() );
	}

	private float LoadGame_Async()
	{
		return Timing.WaitUntilDone( LoadGame() );
	}

	private CoroutineHandle CreateGame()
	{
		return Timing.RunCoroutine( CreateGame_Sequence() );
	}

	private CoroutineHandle LoadGame()
	{
		return Timing.RunCoroutine( LoadGame_Sequence() );
	}

	private IEnumerator <float> CreateGame_Sequence()
	{
		// A new game brings its players, unless it already has them.
		if ( Prinelix.PlayerRegistry.AllPlayers.Count == 0 )
			Prinelix.PlayerRegistry.CreatePlayers();

		yield return Prinelix.Singleton <StrandedWorld>.Instance.CreateWorld_Async();
	}

	/// <summary>
	/// Restores a save in this order: time and calendar, player and camera, world, every other
	/// persistent saveable, deferred and post actions, then the screen capture camera. When the
	/// persistent node is missing it only logs, and LoadScene_Sequence still runs its cleanup with
	/// nothing restored.
	/// </summary>
	private IEnumerator <float> LoadGame_Sequence()
	{
		JObject rootData = SaveManager.LoadSaveFile( Prinelix.Game.Mode );
		JObject persistentData = SaveManager.GetPersistentData( rootData );

		if( persistentData != null 
			&& !persistentData.IsNull() )
		{
			JObject gameTimeData = persistentData.GetField( "GameTime" );
			SavingUtilities.Load ( Prinelix.Singleton<Prinelix.GameTime>.Instance, gameTimeData );

			JObject gameCalendarData = persistentData.GetField( "GameCalendar" );
			SavingUtilities.Load ( Prinelix.Singleton <Prinelix.GameCalendar>.Instance, gameCalendarData );

			// Physics stepping stops and the fixed step becomes 10 s while the world loads; both
			// are restored only when this whole branch completes.
			Physics.autoSimulation = false;
			float originalFixedDelta = Time.fixedDeltaTime;
			Time.fixedDeltaTime = 10;
			Prinelix.Singleton <Prinelix.GameTime>.Instance.Paused = true;

			Prinelix.LegacyUtilities.LoadPlayer( persistentData );

			// Only the first registered player has its character and camera refreshed from the
			// loaded data.
			var player = Prinelix.PlayerRegistry.AllPlayers[0];
			player.Character.RefreshPosition();
			player.Character.RefreshRotation();
			player.Character.SetCameraMode( player.PlayerCamera.CameraMode );

			player.PlayerCamera.CameraMovement.SetPosition( player.Character.CameraRigTransform );
			player.PlayerCamera.CameraMovement.SetRotation( player.Character.CameraRigTransform );
			player.PlayerCamera.UpdateCameraPosition ( true );

			JObject strandedWorldData = persistentData.GetField( "StrandedWorld" );
			yield return Prinelix.Singleton <StrandedWorld>.Instance.LoadWorld_Async( strandedWorldData );

			// Load persistent objects
			Object.FindObjectsOfType<MonoBehaviour>()
			.Where( behaviour => behaviour is IPersistentSaveable && !( behaviour is Prinelix.GameTime ) && !( behaviour is Prinelix.GameCalendar ) && !( behaviour is StrandedWorld ) )
			.Cast <IPersistentSaveable>()
			.ToList()
			.ForEach( saveableObject =>
			{
				// FindObjectsOfType returns active objects only. Each remaining saveable reads the
				// field named after its runtime type, so a component of type Foo reads field Foo,
				// and two objects of one type read the same field. GameTime, GameCalendar and
				// StrandedWorld are filtered out because they were loaded explicitly above.
				var typeName = saveableObject.GetType().Name;
				var data = persistentData.GetField( typeName );

				if ( data != null )
				{
					SavingUtilities.Load( saveableObject, data );
				}
				else
				{
					Debug.LogWarning( $"LevelLoader:: No data was saved for persistent object [{typeName}]." );
				}
			});

			// Finish deferred loading actions after all serializable data has been loaded
			for ( int index = 0; index < DeferredLoading.Count; index++ )
			{
				// Count is read on every pass, so actions appended while a loop runs are also
				// executed; post actions run only after every deferred one.
				var action = DeferredLoading [ index ];
				LoadingActionUtilities.ExecuteDeferredAction( action );
			}

			for ( int index = 0; index < PostLoading.Count; index++ )
			{
				var action = PostLoading [ index ];
				LoadingActionUtilities.ExecuteDeferredAction( action );
			}

			JObject screenCaptureData = rootData.GetField("ScreenCapture");

			if ( screenCaptureData != null && !screenCaptureData.IsNull() )
			{
				// Clones the player's camera and makes it full screen. It is placed at the saved
				// position facing the saved direction. Its depth is one below the post camera, so
				// that camera draws after it.
				_animationCamera = Instantiate( player.PlayerCamera.Camera.gameObject ).GetComponent <Camera>();
				_animationCamera.rect = new Rect ( 0, 0, 1, 1 );
				_animationCamera.transform.position = JSerializer.Deserialize <Vector3> ( screenCaptureData.GetField ( "Pos" ) );
				_animationCamera.transform.rotation = Quaternion.LookRotation ( JSerializer.Deserialize <Vector3> ( screenCaptureData.GetField ( "Dir" ) ) );
				_animationCamera.depth = Prinelix.Cameras.GetPostCamera().depth - 1;
				_animationCamera.GetComponent <CameraUtils>() ?.RemoveComponents();
				Prinelix.Singleton <Prinelix.Cameras>.Instance.CameraData.Add ( _animationCamera, new AlwaysCameraData ( _animationCamera ) );
			}

			Time.fixedDeltaTime = originalFixedDelta;
			Physics.autoSimulation = true;
		}
		else
		{
			Debug.LogError( "LevelLoader:: [Persistent] node is null or empty." );
		}
	}
}
