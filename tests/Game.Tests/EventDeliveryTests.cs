using Behaviours;
using UnityEngine;
using Xunit;

// Contexts.sharedInstance and the stand-in's scene are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts with no objects and fresh contexts.</summary>
    public abstract class FreshScene
    {
        protected FreshScene()
        {
            Host.Clear();
            Contexts.sharedInstance = null;
        }
    }

    public class EventDeliveryTests : FreshScene
    {
        [Fact]
        public void ListenerRegisteredByABehaviourHearsAChangeAtTheNextLateUpdate()
        {
            new GameObject("Loop").AddComponent<ApplicationLoop>();
            var musicObject = new GameObject("Music");
            var source = musicObject.AddComponent<AudioSource>();
            var music = musicObject.AddComponent<MusicBehaviour>();
            music.raceMusic = new AudioClip { name = "race" };
            Host.Step();

            Contexts.sharedInstance.game.isCookingMode = true;
            Assert.False(source.isPlaying);
            Host.Step();

            Assert.True(source.isPlaying);
            Assert.Same(music.raceMusic, source.clip);
            Assert.True(source.loop);
        }
    }
}
