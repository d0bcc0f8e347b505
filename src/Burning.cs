/*
 * Burns down a stored fuel budget over game time. StartBurning starts a coroutine that calls Burn
 * once per frame, and each call subtracts heat times GameTime.DeltaTimeHour from the remaining
 * fuel hours. The loop runs until StopBurning clears the shared _burning flag. Awake registers
 * this component on its InteractiveObject, and Save/Load round-trip the fuel under the
 * "fuelPoints" key.
 */
using System.Collections;
using Prinelix.Serialization.Json;
using UnityEngine;

public class Burning : MonoBehaviour
{
    [SerializeField]
    float _fuelHours = default;
    public float FuelHours { get { return _fuelHours; } }

    [Prinelix.PREFAB_PROCESSOR_GetComponentAttribute]
    [SerializeField]
    private Prinelix.InteractiveObject _interactiveObject = default;
    public Prinelix.InteractiveObject InteractiveObject { get { return _interactiveObject; } }

    bool _burning = false;

    public virtual void Awake()
    {
        _interactiveObject.Burning = this;
    }

    public void StartBurning(float heat)
    {
        // Each call starts its own coroutine, and all running loops share the one _burning flag,
        // so a single StopBurning ends every one of them.
        StartCoroutine(Burning_Sequence(heat));
    }

    public void StopBurning()
    {
        // The coroutine only sees the cleared flag on its next resume, one frame later, and then
        // exits.
        _burning = false;
    }

    protected virtual IEnumerator Burning_Sequence(float heat)
    {
        _burning = true;
        while (_burning)
        {
            Burn(heat);

            yield return null;
        }
    }

    public virtual void Burn(float heat)
    {
        // The guard only blocks further burning, so the last frame's burn can push fuel slightly
        // below zero. For example, heat 2 with a 0.01 game-hour frame removes 0.02 fuel hours.
        if (_fuelHours > 0)
        {
            _fuelHours -= heat * Prinelix.GameTime.DeltaTimeHour;
        }
    }

    public Prinelix.Serialization.Json.JObject Save()
    {
        Prinelix.Serialization.Json.JObject obj = new Prinelix.Serialization.Json.JObject();

        obj.AddField("fuelPoints", Prinelix.Serialization.Json.JSerializer.Serialize(_fuelHours));

        return obj;
    }

    public void Load(Prinelix.Serialization.Json.JObject data)
    {
        float value = data.GetField("fuelPoints").GetValue<float>();
        _fuelHours = value;
    }
}
