/*
 * Runs only the game-event systems: they are built and initialized in Start, executed each
 * LateUpdate after the frame's updates, and torn down in OnDestroy.
 */
using Entitas;
using UnityEngine;

namespace Behaviours
{
    public class ApplicationLoop : MonoBehaviour
    {
        Systems _systems;
        Systems _events;

        void Start()
        {
            _events = new Systems();
            _events.Add(new GameEventSystems(Contexts.sharedInstance));
            _events.Initialize();
        }

        private void LateUpdate()
        {
           _events.Execute();
        }

        private void OnDestroy()
        {
            _events.TearDown();
        }

    }
}
