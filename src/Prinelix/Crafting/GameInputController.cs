using System.Linq;
using UnityEngine;

namespace Prinelix.Crafting
{
	/// <summary>
	/// Runs the player's input handlers (the components below it that implement IGameInputHandler:
	/// Raycaster, Selecter, Interacter, User, Dragger, Skinner, FireLighter) once a frame, the
	/// Raycaster first so the others see this frame's target. A handler set as CurrentHandler gets
	/// the input alone until it sets it back to null. Disabling this component stops them all.
	/// </summary>
	public class GameInputController : MonoBehaviour, IGameInputController, INeedPlayerComponent
	{
		private IPlayer					_player;
		private IGameInputHandler[]		_handlers;
		private Raycaster				_raycaster;
		private Interacter				_interacter;
		private IDragger				_dragger;
		private FireLighter				_fireLighter;

		public Raycaster				Raycaster		{ get { return _raycaster; } }
		public Interacter				Interacter		{ get { return _interacter; } }
		/// <summary>
		/// A NullDragger when the player has no Dragger.
		/// </summary>
		public IDragger					Dragger			{ get { return _dragger; } }
		public FireLighter				FireLighter		{ get { return _fireLighter; } }
		public IGameInputHandler		CurrentHandler	{ get; set; }
		IPlayer INeedPlayerComponent.Player			{ get { return _player; } }

		/// <summary>
		/// The handlers are looked up here, not in SetPlayer, because Movement and the HUD ask for
		/// them before this component is given its player.
		/// </summary>
		private void Awake()
		{
			_handlers		=	GetComponentsInChildren<IGameInputHandler>(true).OrderBy(handler => handler is Raycaster ? 0 : 1).ToArray();
			_raycaster		=	GetComponentInChildren<Raycaster>(true);
			_interacter		=	GetComponentInChildren<Interacter>(true);
			_fireLighter	=	GetComponentInChildren<FireLighter>(true);
			Dragger dragger	=	GetComponentInChildren<Dragger>(true);
			_dragger		=	dragger != null ? (IDragger)dragger : new NullDragger();
		}

		/// <summary>
		/// Hands the player to the handlers that need it, then initializes every handler with this
		/// controller; input is read from the next frame on.
		/// </summary>
		public void SetPlayer(IPlayer player)
		{
			_player = player;
			foreach (IGameInputHandler handler in _handlers)
			{
				INeedPlayerComponent component = handler as INeedPlayerComponent;
				if (component != null)
					component.SetPlayer(player);
			}
			foreach (IGameInputHandler handler in _handlers)
				handler.Initialize(this);
		}

		private void Update()
		{
			if (_player == null)
				return;

			if (CurrentHandler != null)
			{
				CurrentHandler.CheckInput();
				return;
			}

			foreach (IGameInputHandler handler in _handlers)
				handler.CheckInput();
		}
	}
}
