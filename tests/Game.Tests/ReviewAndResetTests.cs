/*
 * Tests the review scene's panels and the reset that reloads a scene. Chef and Meal build player
 * entities in the game context and meal entities pointing at them, with a review only when a
 * verdict is given. The reset test times the curtain delay between 0.9 and 1.1 seconds and checks
 * that all objects and contexts are replaced.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ReviewAndResetTests : FreshScene
    {
        static GameEntity Chef(string name, bool actionSet, bool loser)
        {
            var player = Contexts.sharedInstance.game.CreateEntity();
            player.AddName(name);
            if (actionSet) player.AddActionSet(new GamePlayerActionSet());
            player.isLoser = loser;
            return player;
        }

        static void Meal(GameEntity chef, int score, string verdict)
        {
            var meal = Contexts.sharedInstance.meal.CreateEntity();
            meal.AddChef(chef);
            if (verdict != null) meal.AddReview(score, verdict);
        }

        [Fact]
        public void EachReviewedMealWhoseChefHasAnActionSetGetsAPanel()
        {
            Meal(Chef("Alice", true, false), 20, "Crisp.");
            Meal(Chef("Bob", true, true), 10, "Thin.");
            Meal(Chef("Carol", false, false), 30, "Lost.");
            // Carol has no action set and Dave's meal has no review, so only Alice and Bob get
            // panels.
            Meal(Chef("Dave", true, false), 0, null);

            var reviews = OtherScenes.Review();
            Host.Step();

            var texts = reviews.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
            Assert.Equal(2, texts.Length);
            // Alice, not a loser, gets a line containing the text checked next, where Bob, a
            // loser, has only blank lines before his points.
            Assert.StartsWith(" Cook: Alice \n \nCrisp.\n", texts[0]);
            Assert.Contains("driv", texts[0]);
            Assert.EndsWith("20 Points", texts[0]);
            Assert.Equal(" Cook: Bob \n \nThin.\n \n\n\n10 Points", texts[1]);
        }

        [Fact]
        public void ResetShowsTheCurtainLoadsOnceItHasPlayedAndLeavesFreshContexts()
        {
            var before = Contexts.sharedInstance;
            before.meal.CreateEntity();
            var other = new GameObject("Left over");

            OtherScenes.Reset("Race", out var curtain);
            Assert.True(curtain.gameObject.activeSelf);
            Assert.Equal("show", curtain.lastTrigger);
            Host.Run(0.9f);

            Assert.Empty(Host.loadedScenes);
            Assert.Same(before, Contexts.sharedInstance);
            Assert.Contains(other, Object.FindObjectsOfType<GameObject>());

            // Now 1.1 seconds in all: the scene loads once, the leftover object is gone and the
            // contexts are new and empty.
            Host.Run(0.2f);

            Assert.Equal(new[] { "Race" }, Host.loadedScenes);
            Assert.Empty(Object.FindObjectsOfType<GameObject>());
            Assert.NotSame(before, Contexts.sharedInstance);
            Assert.Equal(0, Contexts.sharedInstance.meal.count);
        }
    }
}
