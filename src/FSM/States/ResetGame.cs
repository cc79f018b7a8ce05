/*
 * State that reloads a scene behind a curtain. Enter shows the curtain, and Execute waits for its
 * animation to finish. Execute then starts the async load, destroys every GameObject found and
 * drops the shared contexts. Exit clears the stored operation so a later entry loads again.
 */
using UnityEngine;
using Entitas.Unity;
using VossUtil;
using UnityEngine.SceneManagement;
using VossFSM;

namespace FSM.States
{
    public class ResetGame : Passthru
    {
        public Util.SceneField scene;
        public Animator curtain;
        bool _loaded;
        AsyncOperation _operation;
        protected override string description { get { return "Loads the "+scene?.name; } }

        protected override void Init()
        {
        }

        protected override void Enter()
        {
            curtain.gameObject.SetActive(true);
            curtain.SetTrigger("show");

        }

        protected override void Execute()
        {
            if (_operation == null)
            {
                // normalizedTime reaches 1 once the current state on layer 0 has played through
                // one time.
                if(curtain.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    _operation = SceneManager.LoadSceneAsync(scene.name, LoadSceneMode.Single);

                    var gameObjects = FindObjectsOfType<GameObject>();
                    foreach (var gameObjectToDestroy in gameObjects)
                    {
                        Destroy(gameObjectToDestroy);
                    }

                    Contexts.sharedInstance = null;
                }
            }
        }

        protected override void Exit()
        {
            _operation = null;
        }

    }
}
