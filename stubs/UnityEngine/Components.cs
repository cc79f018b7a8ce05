// Stand-in for Unity's built-in components, scenes and UI: plain holders of the values the game
// sets, with no physics, sound or rendering. Only the members that are called are here.
namespace UnityEngine
{
    public enum ForceMode { Impulse }

    /// <summary>Mass 1: an impulse adds straight to the velocity. Nothing moves the body.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1, dopplerLevel = 1, time, minDistance = 1, maxDistance = 500;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Every clip lasts one second: normalizedTime counts seconds since the last trigger.</summary>
    public class Animator : Behaviour
    {
        double _triggeredAt = Host.time;
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            _triggeredAt = Host.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = (float)(Host.time - _triggeredAt) };
        }
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Camera : Behaviour
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
    }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text;
        }
    }

    namespace SceneManagement
    {
        public enum LoadSceneMode { Single }

        /// <summary>Scenes aren't written here: a load logs the name and ends the current scene's objects.</summary>
        public static class SceneManager
        {
            public static void LoadScene(string sceneName)
            {
                Debug.Log("Loading scene " + sceneName);
                Host.loadedScenes.Add(sceneName);
                foreach (var o in Host.objects.ToArray())
                {
                    if (o.transform.parent == null) Object.Destroy(o);
                }
            }

            public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
            {
                LoadScene(sceneName);
                return new AsyncOperation();
            }
        }
    }
}
