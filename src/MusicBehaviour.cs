/*
 * Swaps background music with the game mode. A listener entity created in Start gets cooking and
 * racing mode events: cooking plays raceMusic on loop, and racing plays derbyMusic once. OnDestroy
 * destroys the entity.
 */
using UnityEngine;
using Entitas.Unity;

public class MusicBehaviour : MonoBehaviour, IRacingModeListener, ICookingModeListener
{
    AudioSource _source;
    GameEntity _entity;
    public AudioClip raceMusic;
    public AudioClip derbyMusic;

	// Use this for initialization
	void Start ()
    {
        _source = GetComponent<AudioSource>();
        _entity = Contexts.sharedInstance.game.CreateEntity();
        _entity.AddCookingModeListener(this);
        _entity.AddRacingModeListener(this);
    }

    void OnDestroy()
    {
        _entity.Destroy();
    }
	

    public void OnRacingMode(GameEntity entity)
    {
        _source.clip = derbyMusic;
        _source.loop = false;
        _source.Play();
    }

    public void OnCookingMode(GameEntity entity)
    {
        _source.clip = raceMusic;
        _source.loop = true;
        _source.Play();
    }
}
