using UnityEngine;

namespace VossFSM
{
    /// <summary>
    /// A state of the state machine as a behaviour: enabling the object enters the state, each
    /// frame executes it, and disabling it exits.
    /// </summary>
    public abstract class Passthru : MonoBehaviour
    {
        protected abstract string description { get; }

        protected abstract void Init();
        protected abstract void Enter();
        protected abstract void Execute();
        protected abstract void Exit();

        void Awake()
        {
            Init();
        }

        void OnEnable()
        {
            Enter();
        }

        void Update()
        {
            Execute();
        }

        void OnDisable()
        {
            Exit();
        }
    }
}
