/*
 * Animates a buoy: the chain is kept level with the floating buoy, and a bell rings at random
 * intervals. The buoy light follows day and night through the Atmosphere sunset event, which Start
 * subscribes to and OnDestroy unsubscribes from.
 */
using System;
using Prinelix;
using Prinelix.Utilities;
using Ceto;
using UnityEngine;

public class Boss_Squid_Environment : MonoBehaviour
{
    [SerializeField] private Transform _buoy;
    [SerializeField] private Transform _buoyChain;
    [SerializeField] private Light _buoyLight;
    [SerializeField] private AudioSource _buoyBellAudio;

    private float _buoyBellTime;
    private float _buoyBellTimer;

    // Start is called before the first frame update
    private void Start()
    {
        TriggerLight();
        if (Singleton<Atmosphere>.Instance)
        {
            Singleton<Atmosphere>.Instance.SunsetEvent += TriggerLight;
        }
    }

    private void OnDestroy()
    {
        if (Singleton<Atmosphere>.Instance)
        {
            Singleton<Atmosphere>.Instance.SunsetEvent -= TriggerLight;
        }
    }

    private void Update()
    {
        _buoyChain.position = new Vector3(_buoyChain.position.x, _buoy.position.y, _buoyChain.position.z);

        _buoyBellTime += Time.deltaTime;
        // Both fields start at 0, so the bell rings on the first frame with positive delta time.
        // The integer Range overload gives a whole 5 to 14 seconds. A one-in-ten roll shortens the
        // next gap to 1 second.
        if (_buoyBellTime > _buoyBellTimer)
        {
            _buoyBellTime = 0;
            _buoyBellTimer = UnityEngine.Random.Range(5, 15);
            _buoyBellAudio.pitch = UnityEngine.Random.Range(.95f, 1.05f);
            _buoyBellAudio.Play();
            if (UnityEngine.Random.value < 0.1f)
                _buoyBellTimer = 1;
        }
    }

    private void TriggerLight()
    {
        // The light is on whenever the atmosphere reports that it is not daytime.
        _buoyLight.enabled = !Singleton<Atmosphere>.Instance.DayTime;
    }
}
