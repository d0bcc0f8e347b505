/*
 * Runs one weather event through build, hold and dissipate phases, measured in game minutes since
 * StartedTime. StartEvent runs a MEC coroutine that initializes the effects and each frame
 * refreshes colours, specular shader globals and effects until build plus duration has passed.
 * StopEvent then runs a second coroutine that fades them out and deactivates the object. Sky and
 * light code reads colours through the Get*Color methods, and Save and Load persist the start
 * state so a loaded game resumes the right phase.
 */
using UnityEngine;
using System.Collections;
using MEC;
using Prinelix.Serialization.Json;
using System;
using System.Collections.Generic;

public class WeatherEvent : MonoBehaviour {

	[SerializeField, HideInInspector] private int _percentage;
	[SerializeField, HideInInspector] private float _buildTime;
	[SerializeField, HideInInspector] private float _duration;
	[SerializeField, HideInInspector] private float _dissipateTime;

	[SerializeField, HideInInspector] private float _temperature;
	[SerializeField, HideInInspector] private float _humidity;

	[SerializeField, HideInInspector] private bool _affectSpecular;
	[SerializeField, HideInInspector] private float _specularPower = 1.0f;

	[SerializeField, HideInInspector] private bool _affectLights;
	[SerializeField, HideInInspector] private Gradient _sunColorGradient;
	private Color _sunColor;
	[SerializeField, HideInInspector] private Gradient _moonColorGradient;
	private Color _moonColor;

	[SerializeField, HideInInspector] private Gradient _ambientSkyColorGradient;
	private Color _ambientSkyColor;
	[SerializeField, HideInInspector] private Gradient _ambientGroundColorGradient;
	private Color _ambientGroundColor;

	[SerializeField] private List<Prinelix.WeatherEventEffectBase> _effects;

	#region Properties

	public int Percentage {
		get {
			return _percentage;
		}
	}

	public float BuildTime {
		get {
			return _buildTime;
		}
	}

	public float Duration {
		get {
			return _duration;
		}
	}

	public float DissipateTime {
		get {
			return _dissipateTime;
		}
	}

	/// <summary>
	/// Build, hold and dissipate lengths are in game minutes; for example, 10 + 60 + 20 gives 90
	/// minutes, which TotalEventHours turns into 1.5.
	/// </summary>
	public float TotalEventMinutes {
		get {
			return _buildTime + _duration + _dissipateTime;
		}
	}

	public float TotalEventHours {
		get {
			return TotalEventMinutes / 60.0f;
		}
	}

	public float Temperature {
		get {
			return _temperature;
		}
	}

	public float TemperatureC {
		get {
			return (_temperature - 32f) * 0.555555f;
		}
	}

	public float Humidity {
		get {
			return _humidity;
		}
	}	

	public bool AffectSpecular {
		get {
			return _affectSpecular;
		}
	}

	public float SpecularPower {
		get {
			return _specularPower;
		}
	}

	public bool AffectLights {
		get {
			return _affectLights;
		}
	}

	public float StartTime {
		get {
			return _startTime;
		}
		set {
			_startTime = value;
		}
	}
	private float _startTime;

	public DateTime StartedTime {
		get {
			return _startedTime;
		}
		set {
			_startedTime = value;
		}
	}
	private DateTime _startedTime;

	public float NormalizedFadeValue {
		get {
			// _fading is true from InitializeEvent until CeaseEvent. This gives the build fade,
			// rising 0 to 1, while building and holding, and the dissipate fade, falling 1 to 0,
			// afterwards.
			return _fading ? _normalizedBuildTime : _normalizedDissipateTime;
		}
	}

	public bool IsActive {
		get {
			return _isActive;
		}
	}

	public bool HasStarted {
		get {
			return _hasStarted;
		}
	}	

	#endregion // Properties

	public event Prinelix.WeatherEventHandler Started;
	protected virtual void OnStarted (WeatherEvent weather) {
		if (Started != null) {
			Started(weather);
		}
	}

	public event Prinelix.EmptyEventHandler Stopped;
	protected virtual void OnStopped () {
		if (Stopped != null) {
			Stopped();
		}
	}

	private bool _isActive;
	private bool _hasStarted;
	/// <summary>
	/// Kills both coroutines and, if the event had begun, resets shaders and effects so a destroyed
	/// event leaves no weather behind; subscribers are dropped too.
	/// </summary>
	private void OnDestroy () {
		Timing.KillCoroutines(_startSequence);
		Timing.KillCoroutines(_stopSequence);
		if (_hasStarted) {
			CeaseSpecular();
			CeaseEffects();
		}
		Started = null;
		Stopped = null;
	}

	/// <summary>
	/// Restarts the event from the current game time. Started fires through Invoke after the build
	/// time, scaled by GameTime.OneGameMinute.
	/// </summary>
	public void StartEvent () {
		Timing.KillCoroutines(_startSequence);
		Timing.KillCoroutines(_stopSequence);
		_startedTime = Prinelix.GameTime.Now;
		_startSequence = Timing.RunCoroutine(StartEvent_Sequence());
		Invoke("DelayedStartEvent", _buildTime * Prinelix.GameTime.OneGameMinute);
	}

	public void StopEvent () {
		Timing.KillCoroutines(_startSequence);
		Timing.KillCoroutines(_stopSequence);
		_stopSequence = Timing.RunCoroutine(StopEvent_Sequence());
	}

	private void DelayedStartEvent () {
		OnStarted(this);
	}

	private float _normalizedBuildTime;
	private float _normalizedDissipateTime;
	private bool _fading;
	private CoroutineHandle _startSequence;
	private IEnumerator<float> StartEvent_Sequence () {
		InitializeEvent();
		float elapsedMinutes = 0.0f;
		// The loop ends once build plus duration game minutes have passed, then hands over to
		// StopEvent, which kills this coroutine and starts the dissipate one.
		while (elapsedMinutes < _buildTime + _duration) {
			elapsedMinutes = Prinelix.GameTime.GetMinutesSince(_startedTime);
			// IsActive turns true only after the build time, so effects such as lightning wait for
			// the full buildup.
			_isActive = elapsedMinutes > _buildTime;
			_normalizedBuildTime = Mathf.Clamp01(elapsedMinutes / _buildTime);

			float timeOfDay = Prinelix.GameTime.Instance.NormalizedTime;
			UpdateLights(timeOfDay);
			UpdateAmbient(timeOfDay);
			UpdateSpecular();
			UpdateEffects();
			yield return 0f;
		}

		StopEvent();
	}

	private CoroutineHandle _stopSequence;
	private IEnumerator<float> StopEvent_Sequence () {
		CeaseEvent();

		float elapsedMinutes = 0.0f;
		while (elapsedMinutes < TotalEventMinutes) {
			elapsedMinutes = Prinelix.GameTime.GetMinutesSince(_startedTime);
			// The fade runs from 1 at the end of the hold to 0 at the end of the event; with build
			// 10, duration 60 and dissipate 20, minute 80 gives 1 - 10/20 = 0.5.
			_normalizedDissipateTime = 1.0f - Mathf.Clamp01((elapsedMinutes - _buildTime - _duration) / _dissipateTime);

			float timeOfDay = Prinelix.GameTime.Instance.NormalizedTime;
			UpdateLights(timeOfDay);
			UpdateAmbient(timeOfDay);
			UpdateSpecular();
			UpdateEffects();
			yield return 0f;
		}

		// After dissipating, shaders and effects are reset, the storm reference is cleared and the
		// object is deactivated. _hasStarted goes false last so the colour getters stop blending.
		CeaseSpecular();
		CeaseEffects();
		AtmosphereStorm.Instance?.ClearWeatherEvent();
		gameObject.SetActive(false);
		_hasStarted = false;
	}

	private void InitializeEvent () {
		AtmosphereStorm.Instance?.SetWeatherEvent(this);
		gameObject.SetActive(true);

		_hasStarted = true;
		_fading = true;
		_normalizedBuildTime = 0.0f;
		_normalizedDissipateTime = 1.0f;
		
		InitializeEffects();
	}

	/// <summary>
	/// Switches NormalizedFadeValue to the dissipate value, which starts at 1 so the fade continues
	/// from full strength, and notifies Stopped.
	/// </summary>
	private void CeaseEvent () {
		_normalizedBuildTime = 0.0f;
		_normalizedDissipateTime = 1.0f;
		_isActive = false;
		_fading = false;

		OnStopped();
	}

	/// <summary>
	/// Unlike StopEvent, this drops the event at once with no dissipate phase and also cancels the
	/// pending Started notification.
	/// </summary>
	public void ResetEvent () {
		if (_hasStarted) {
			Timing.KillCoroutines(_startSequence);
			Timing.KillCoroutines(_stopSequence);
			CancelInvoke("DelayedStartEvent");
			CeaseEvent();
			CeaseSpecular();
			CeaseEffects();
		}
		AtmosphereStorm.Instance?.ClearWeatherEvent();
		gameObject.SetActive(false);
		_hasStarted = false;
	}

	/// <summary>
	/// Picks the phase from the elapsed game minutes. If the event is still building or holding,
	/// the build coroutine restarts and recomputes its fade from StartedTime; otherwise
	/// InitializeEvent sets the effects up before dissipating.
	/// </summary>
	public void ResumeEvent () {
		float elapsedMinutes = Prinelix.GameTime.GetMinutesSince(_startedTime);
		// weather is still building up, build it
		if (elapsedMinutes < _buildTime + _duration) {
			_startSequence = Timing.RunCoroutine(StartEvent_Sequence());
		}
		// weather has passed, ensure it just begins dissipating
		else if (elapsedMinutes >= _buildTime + _duration) {
			InitializeEvent();
			_stopSequence = Timing.RunCoroutine(StopEvent_Sequence());
		}
	}

	private void InitializeEffects () {
		for (int i = 0; i < _effects.Count; ++i) {
			_effects[i].InitializeEffect(this);
		}
	}

	private void UpdateEffects () {
		for (int i = 0; i < _effects.Count; ++i) {
			_effects[i].UpdateEffect(NormalizedFadeValue);
		}
	}

	private void CeaseEffects () {
		for (int i = 0; i < _effects.Count; ++i) {
			_effects[i].Cease();
		}
	}

	private void UpdateLights (float normalizedTimeOfDay) {
		_sunColor = _sunColorGradient.Evaluate(normalizedTimeOfDay);
		_moonColor = _moonColorGradient.Evaluate(normalizedTimeOfDay);
	}

	private void UpdateAmbient (float normalizedTimeOfDay) {
		_sunColor = _sunColorGradient.Evaluate(normalizedTimeOfDay);
		_moonColor = _moonColorGradient.Evaluate(normalizedTimeOfDay);
		_ambientSkyColor = _ambientSkyColorGradient.Evaluate(normalizedTimeOfDay);
		_ambientGroundColor = _ambientGroundColorGradient.Evaluate(normalizedTimeOfDay);
	}

	private void UpdateSpecular () {
		if (!_affectSpecular) {
			return;
		}

		Shader.SetGlobalFloat("_AfsRainamount", NormalizedFadeValue);
		Shader.SetGlobalFloat("_AfsSpecPower", _specularPower);
	}

	private void CeaseSpecular () {
		if (!_affectSpecular) {
			return;
		}

		Shader.SetGlobalFloat("_AfsRainamount", 0.0f);
		Shader.SetGlobalFloat("_AfsSpecPower", 1.0f);
	}

	/// <summary>
	/// Blends the caller's colour toward the event's gradient colour by the fade, so a fade of 0.5
	/// gives the halfway colour. Before the event starts, or when lights aren't affected, the input
	/// passes through unchanged.
	/// </summary>
	public Color GetSunColor (Color sunColor) {
		return _affectLights && _hasStarted ? Color.Lerp (sunColor, _sunColor, NormalizedFadeValue) : sunColor;
	}

	public Color GetMoonColor (Color moonColor) {
		return _affectLights && _hasStarted ? Color.Lerp (moonColor, _moonColor, NormalizedFadeValue) : moonColor;
	}

	public Color GetAmbientSkyColor (Color skyColor) {
		return _hasStarted ? Color.Lerp (skyColor, _ambientSkyColor, NormalizedFadeValue) : skyColor;
	}

	public Color GetAmbientGroundColor (Color groundColor) {
		return _hasStarted ? Color.Lerp (groundColor, _ambientGroundColor, NormalizedFadeValue) : groundColor;
	}	

	public JObject Save () {
		JObject data = new JObject();
		data.AddField("HasStarted", JSerializer.Serialize(_hasStarted));
		data.AddField("StartTime", JSerializer.Serialize(_startTime));
		data.AddField("StartedTime", JSerializer.Serialize(_startedTime));
		return data;
	}

	/// <summary>
	/// All three fields must be present or nothing changes. A started event resumes at the phase
	/// its saved start time implies; otherwise the event is handed to AtmosphereStorm as a new
	/// event.
	/// </summary>
	public void Load (JObject data) {
		JObject hasStarted = data.GetField("HasStarted");
		JObject startedTime = data.GetField("StartedTime");
		JObject startTime = data.GetField("StartTime");
		if (hasStarted == null || startedTime == null || startTime == null) {
			return;
		}

		_hasStarted = hasStarted.GetValue<bool>();
		_startTime = startTime.GetValue<float>();
		if (_hasStarted == true) {
			_startedTime = JSerializer.Deserialize<DateTime>(startedTime);
			ResumeEvent();
		}
		else {
			AtmosphereStorm.Instance?.NewWeatherEvent(this);
		}
	}
}
