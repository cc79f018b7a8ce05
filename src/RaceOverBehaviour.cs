/*
 * Waits five seconds after the race-over event and then loads the review scene by name; the
 * listener entity is created in Start and destroyed with this object.
 */
using System.Collections;
using System.Collections.Generic;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RaceOverBehaviour : MonoBehaviour, IRaceOverListener
{
    public Util.SceneField reviewScene;
    GameEntity _listeningForRaceOver;

    // Use this for initialization
    void Start()
    {
        var gameCxt = Contexts.sharedInstance.game;
        _listeningForRaceOver = gameCxt.CreateEntity();
        _listeningForRaceOver.AddRaceOverListener(this);
    }

    void OnDestroy()
    {
        _listeningForRaceOver.Destroy();
    }

    IEnumerator GotoNext()
    {
        // WaitForSeconds runs on scaled time, so a zero time scale holds back the scene change.
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(reviewScene.name);
    }

    public void OnRaceOver(GameEntity entity)
    {
        StartCoroutine(GotoNext());
    }
}
