/*
 * Drives a spyglass zoom on the player's camera. Setup raises Toggled and sets the baseline to 1x
 * with the default FOV, or to 2x with a narrower FOV. SetZoomPercent maps a percentage between
 * that baseline and 8x, tweens the camera FOV to match, and publishes the new zoom level.
 * SetPlayer and Setup must both run before zooming.
 */
using System;
using UnityEngine;
using Prinelix;
using Prinelix.Events;

namespace Renmelia
{
	public class SpyGlassZoomChangedEvent : IEvent
	{	
		public float ZoomLevel;

		public SpyGlassZoomChangedEvent (float zoomLevel)
		{
			ZoomLevel = zoomLevel;
		}
	}
	
	public class SpyGlass : MonoBehaviour, INeedPlayerComponent
	{			
		public  event Action<bool> Toggled;
			protected virtual void OnToggled (bool activated)
			{
				if (Toggled == null) return;
				Toggled(activated);
			}

		public const float ZOOM_DURATION = 0.3f;

		private const int NORMAL_ZOOM_LEVEL = 1;
		private const int X2_ZOOM_LEVEL = 2;
		private const int MAX_ZOOM_LEVEL = 8;
		
		private float _currentNormalZoom = NORMAL_ZOOM_LEVEL;
		private float _currentNormalFOV;
		private float _currentFOV;
		
		private float _currentZoomLevel = NORMAL_ZOOM_LEVEL;
		private float _targetFOV;
				
		private float FULL_ZOOM_FOV {get{
			// Finds the FOV that magnifies by the zoom factor: the tangent of half the default
			// angle is divided by 8, and the arctangent is doubled. A 60-degree default gives
			// about 8.3 degrees.
			return 2f * Mathf.Atan (Mathf.Tan (Cameras.DefaultFOV * 0.5f * Mathf.Deg2Rad) / MAX_ZOOM_LEVEL) * Mathf.Rad2Deg;
		}}
		
		private float X2_ZOOM_FOV {get{
			return 2f * Mathf.Atan (Mathf.Tan (Cameras.DefaultFOV * 0.5f * Mathf.Deg2Rad) / X2_ZOOM_LEVEL) * Mathf.Rad2Deg;
		}}

		public float ZoomLevel {get{return _currentZoomLevel;}}
		
		private IPlayer _player;

		IPlayer INeedPlayerComponent.Player
		{
			get {
				return _player;
			}
		}

		public void SetPlayer (IPlayer player)
		{
			_player = player;
		}
		
		internal void Setup (bool activate)
		{
			OnToggled (activate);
			
			if (!activate)
			{			
				_currentNormalZoom = NORMAL_ZOOM_LEVEL;
				_currentNormalFOV = Cameras.DefaultFOV;
			}
			else
			{
				_currentNormalZoom = X2_ZOOM_LEVEL;
				_currentNormalFOV = X2_ZOOM_FOV;
			}
		}
		
		public void SetZoomPercent (float percent)
		{
			// Mathf.Lerp clamps percent to 0..1. A value of 0 gives the baseline zoom and FOV, and
			// 1 gives 8x with FULL_ZOOM_FOV.
			_currentZoomLevel = Mathf.Lerp (_currentNormalZoom, MAX_ZOOM_LEVEL, percent);
			_targetFOV = Mathf.Lerp (FULL_ZOOM_FOV, _currentNormalFOV, 1 - percent);
				
			_currentFOV = _player.PlayerCamera.Camera.fieldOfView;
			
			// Cancelling stops any running zoom tween, so the new tween starts from the camera's
			// current FOV.
			LeanTween.cancel (gameObject);
			LeanTween.value (gameObject, Zoom, _currentFOV, _targetFOV, ZOOM_DURATION);
			
			EventManager.RaiseEvent (new SpyGlassZoomChangedEvent (_currentZoomLevel));
		}
		
		private void Zoom (float fov)
		{		
			_player.PlayerCamera.Camera.fieldOfView = fov;
		}
	}
}
