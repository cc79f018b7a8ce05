/*
 * Checks that entity changes reach their listeners only at the next host step. FreshScene clears
 * the host's objects and drops the shared contexts before every test, which is why tests here run
 * one at a time. The first test drives a music behaviour through the cooking-mode flag; the second
 * traces which collected and course changes arrive, and how often.
 */
using System.Collections.Generic;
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
            // This step runs the loop and the behaviour once before the flag changes; the change
            // itself is only heard a step later, as the false check before the next step shows.
            Host.Step();

            Contexts.sharedInstance.game.isCookingMode = true;
            Assert.False(source.isPlaying);
            Host.Step();

            Assert.True(source.isPlaying);
            Assert.Same(music.raceMusic, source.clip);
            Assert.True(source.loop);
        }

        sealed class Heard : ICollectedListener, IGameCourseListener
        {
            public readonly List<string> calls = new List<string>();
            public void OnCollected(GameEntity entity) => calls.Add("collected " + entity.name.value);
            public void OnCourse(GameEntity entity, Courses value) => calls.Add("course " + entity.name.value + " " + value);
        }

        [Fact]
        public void EventsReachTheirListenersOncePerChangeStillPresent()
        {
            new GameObject("Loop").AddComponent<ApplicationLoop>();
            Host.Step();
            var game = Contexts.sharedInstance.game;
            Heard heard = new Heard(), other = new Heard();
            var a = game.CreateEntity();
            a.AddName("a");
            a.AddCollectedListener(heard);
            var b = game.CreateEntity();
            b.AddName("b");
            b.AddCollectedListener(other);
            // This course listener sits on an entity with no course, yet it hears b's course
            // changes; b is never collected, so the collected listener on b hears nothing.
            game.CreateEntity().AddGameCourseListener(heard);

            a.isCollected = true;
            b.AddCourse(Courses.Fish);
            b.ReplaceCourse(Courses.Main);
            var gone = game.CreateEntity();
            gone.AddCourse(Courses.Main);
            gone.RemoveCourse();
            Host.Step();

            // Trace: a's collection gives one call; b's Fish then Main gives one call with the
            // last value; the course added and removed on another entity before the step gives
            // none.
            Assert.Equal(new[] { "collected a", "course b Main" }, heard.calls);
            Assert.Empty(other.calls);

            a.isCollected = false;
            b.ReplaceCourse(Courses.Dessert);
            Host.Step();
            b.RemoveCourse();
            Host.Step();
            // Uncollecting a and removing b's course add no calls; only the Dessert replacement is
            // heard.
            Assert.Equal(new[] { "collected a", "course b Main", "course b Dessert" }, heard.calls);
        }
    }
}
