/*
 * Drives a car's engine sound from game action events. A helper entity created in Start holds the
 * action-set listener. When an action set arrives for the entity whose avatar is this object, the
 * start clip plays once, and after _startClipDelay seconds a looping engine clip replaces it. Once
 * the loop runs, Update sets its pitch every frame from the Rigidbody's forward speed. StopSound
 * destroys every AudioSource on the object and halts these pitch updates.
 */
using UnityEngine;
using System.Collections;
using Entitas;

public class PlayerCarAudio : MonoBehaviour , IGameActionSetListener
{
    public AudioClip _startClip;
    public AudioClip _engineClip;
    public float _startClipDelay = 2.0f;

    public float pitchMultiplier = 1f;
    public float lowPitchMin = 1f;
    public float lowPitchMax = 6f;
    public float highPitchMultiplier = 0.25f;
    public float maxRolloffDistance = 500;
    public float dopplerLevel = 1;
    public bool useDoppler;

    private PlayerCarController _playerCar;
    private bool _soundStarted;
    private AudioSource _engineSource;
    private GameEntity _entity;

    // Use this for initialization
    private void Start()
    {
        _entity = Contexts.sharedInstance.game.CreateEntity();
        _entity.AddGameActionSetListener(this);
    }

    private void OnDestroy()
    {
        _entity.Destroy();
    }

    // Update is called once per frame
    private void Update()
    {
        if (_soundStarted)
        {
            Rigidbody r = gameObject.GetComponent<Rigidbody>();
            // Converts velocity to local space, so z is the speed along the car's forward axis and
            // is negative when reversing.
            float forwardSpeed = transform.InverseTransformDirection(r.velocity).z;
            float speedFactor = forwardSpeed/20F;

            // Example: 10 units/s gives speedFactor 0.5 and pitch 3.5, so the final pitch is 3.5 * 1 *
            // 0.25 = 0.875. Reversing goes below lowPitchMin, and nothing clamps it.
            float pitch = ULerp(lowPitchMin, lowPitchMax, speedFactor);
            // Only the top is capped: 30 units/s gives speedFactor 1.5 and pitch 8.5, held at 6,
            // so the final pitch is 6 * 1 * 0.25 = 1.5.
            pitch = Mathf.Min(lowPitchMax, pitch);
            _engineSource.pitch = pitch*
                                        pitchMultiplier*
                                        highPitchMultiplier;
            _engineSource.dopplerLevel = useDoppler ? dopplerLevel : 0;
            // Raises the volume from the 0 that SetupAudioSource sets, so the loop stays silent
            // until the first Update after it starts.
            _engineSource.volume = 1;
        }

    }

    public void PlayEngineStart()
    {
        // A source destroyed by StopSound compares equal to null under Unity's object equality, so
        // a fresh one is added on the next start.
        if (_engineSource == null)
        {
            _engineSource = gameObject.AddComponent<AudioSource>();
        }

        // No Start Audioclip just play engine loop
        if (_startClip == null)
        {
            StartSound();
        }
        else
        {
            // Start Audioclip defined
            _engineSource.clip = _startClip;
            _engineSource.volume = 1;
            _engineSource.loop = false;
            _engineSource.Play();
            StartCoroutine(startEngineLoopSound());
        }

    }

    IEnumerator startEngineLoopSound()
    {
        yield return new WaitForSeconds(_startClipDelay);
        // Cuts off the start clip at the delay, even if the clip is longer.
        _engineSource.Stop();
        StartSound();
    }

    public void StartSound()
    {
        // Without a PlayerCarController nothing plays and _soundStarted stays false, so Update
        // never touches the source.
        _playerCar = GetComponent<PlayerCarController>();
        if (_playerCar != null)
        {
            // Start engine loop sound
            Debug.Log("Staring Engine Loop Sound");
            SetupAudioSource(_engineClip);
            _soundStarted = true;

        }
    }

    public void StopSound()
    {
        //Destroy all audio sources on this object:
        foreach (var source in GetComponents<AudioSource>())
        {
            Destroy(source);
        }

        _soundStarted = false;
    }

    private AudioSource SetupAudioSource(AudioClip clip)
    {
        var source = _engineSource;
        if (source == null)
        {
            _engineSource = gameObject.AddComponent<AudioSource>();
            source = _engineSource;
        }
        else
        {
            source.Stop();
        }

        source.clip = clip;
        source.volume = 0;
        source.loop = true;


        // Starts the loop at a random point in the clip. A null _engineClip would fail here on
        // clip.length.
        source.time = Random.Range(0f, clip.length);
        source.Play();
        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        // Doppler starts off, and Update applies dopplerLevel only when useDoppler is set.
        source.dopplerLevel = 0;
        return source;
    }

    private static float ULerp(float from, float to, float value)
    {
        // Unclamped: value 0 gives from, 1 gives to, and values outside 0..1 extrapolate past
        // either end.
        return (1.0f - value)*from + value*to;
    }

    public void OnActionSet(GameEntity entity, GamePlayerActionSet value)
    {
        GameObject avatar = entity.avatar.value;
        // Action sets for any entity reach this listener, so only the one whose avatar is this
        // object starts the engine.
        if(avatar == gameObject)
        {
            PlayEngineStart();
        }
    }
}
