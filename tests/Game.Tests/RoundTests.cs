/*
 * Plays the race scene through RaceScene's helpers: Build sets up a scene with a given number of
 * active slots, Join puts a named player on a car, and Bump, PickUp, Dump and Pass act as a car
 * hitting the hopper, an ingredient, the stove and a checkpoint. Host.Step runs one frame and
 * Host.Run advances the given seconds. The tests follow a round in order: joining and slot
 * assignment, cooking mode, spawning and carrying ingredients, filling slots until racing starts,
 * finishing, and loading the review five seconds later.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The race scene's jobs, as the example's host plays them.</summary>
    public class RoundTests : FreshScene
    {
        RaceScene _scene;
        GameEntity _alice, _bob;
        /// <summary>
        /// Read at each use, since every test starts with the shared contexts dropped.
        /// </summary>
        GameContext game => Contexts.sharedInstance.game;

        void Load(int activeSlots = 2)
        {
            _scene = RaceScene.Build(activeSlots);
            Host.Step();
        }

        void JoinBoth()
        {
            _alice = RaceScene.Join(_scene.cars[0], "Alice");
            _bob = RaceScene.Join(_scene.cars[1], "Bob");
            Host.Step();
            // A second step, so changes made during the first are delivered before the callers'
            // checks.
            Host.Step();
        }

        /// <summary>Bump, pick up, dump; then waits out the hopper's cooldown.</summary>
        IngredientBehaviour Cook(GameEntity player)
        {
            var car = player.avatar.value;
            var ingredient = _scene.Bump(car);
            Host.Step();
            RaceScene.PickUp(ingredient, car);
            Host.Step();
            _scene.Dump(car);
            Host.Step();
            // 1.1 seconds is past the hopper's cooldown, bounded between 0.9 and 1.1 seconds by
            // the bump test, so the next Cook can bump again.
            Host.Run(1.1f);
            return ingredient;
        }

        [Theory]
        [InlineData(Courses.Appetizer, "Appetizer!")]
        [InlineData(Courses.Fish, "Fish, maybe?")]
        [InlineData(Courses.Main, "Main Course!")]
        [InlineData(Courses.CheeseSalad, "Cheese or Salad?")]
        [InlineData(Courses.Dessert, "Dessert")]
        public void StovesCourseShowsOnTheHudWithAPulse(Courses course, string prompt)
        {
            _scene = RaceScene.Build();
            _scene.stove.course = course;
            // One step without Load is enough for the stove's course to reach the prompt and pulse
            // the HUD.
            Host.Step();

            Assert.Equal(prompt, _scene.mainPrompt.text);
            Assert.EndsWith("Gamepad</color>", _scene.details.text);
            Assert.Equal("Pulse", _scene.hud.GetComponent<Animator>().lastTrigger);
        }

        [Fact]
        public void FirstPlayerTakesTheNearerSideTheSecondTheOtherAndAThirdNone()
        {
            Load();
            var bob = RaceScene.Join(_scene.cars[1], "Bob");
            Host.Step();
            var alice = RaceScene.Join(_scene.cars[0], "Alice");
            var carol = RaceScene.Join(new GameObject("Car 3"), "Carol");
            Host.Step();

            // Bob joins first on the second car and gets the right side; Alice, second, gets the
            // left; Carol's car was made outside the scene and she gets neither slots nor a meal.
            Assert.Equal(new[] { "Right slot 3", "Right slot 4" }, bob.slots.value.Select(s => s.name));
            Assert.Equal(new[] { "Left slot 3", "Left slot 4" }, alice.slots.value.Select(s => s.name));
            Assert.False(carol.hasSlots);
            Assert.False(carol.hasCreation);
            foreach (var player in new[] { bob, alice })
            {
                // Each meal points back to its player as chef and starts with an empty recipe and
                // the Main course.
                Assert.Same(player, player.creation.meal.chef.player);
                Assert.Empty(player.creation.meal.recipe.ingredients);
                Assert.Equal(Courses.Main, player.creation.meal.course.value);
            }
        }

        [Fact]
        public void WithOneActiveSlotAJoiningPlayerGetsItsSlotAndAMeal()
        {
            Load(1);
            var alice = RaceScene.Join(_scene.cars[0], "Alice");
            Host.Step();

            // With one active slot only slot 4 is handed out, while the two-slot case uses slots 3
            // and 4.
            Assert.Equal("Left slot 4", alice.slots.value.Single().name);
            Assert.True(alice.hasCreation);
        }

        [Fact]
        public void AnActionSetStartsCookingTheMusicAndEachCarsEngine()
        {
            Load();
            JoinBoth();

            Assert.True(game.isCookingMode);
            Assert.Equal("READY, SET, COOK!", _scene.mainPrompt.text);
            var music = _scene.music.GetComponent<AudioSource>();
            Assert.Same(_scene.music.raceMusic, music.clip);
            Assert.True(music.loop && music.isPlaying);
            var car = _scene.cars[1];
            // Single shows the car has exactly one audio source, so the start and loop clips play
            // on the same one.
            var engine = car.GetComponents<AudioSource>().Single();
            Assert.Equal("engineStart", engine.clip.name);
            Assert.Equal("engineStart", _scene.cars[0].GetComponent<AudioSource>().clip.name);

            // Ten units a second along the car's own forward, which is the world's x here.
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            car.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
            Host.Run(2.1f);

            Assert.Equal("engineLoop", engine.clip.name);
            Assert.True(engine.loop && engine.isPlaying);
            // At ten units a second forward the pitch settles to 0.875, compared to three decimal
            // places.
            Assert.Equal(0.875f, engine.pitch, 3);
        }

        [Fact]
        public void ABumpSpawnsAnIngredientNamedAfterAModelPushedOutThenCoolsDown()
        {
            Load();
            var car = _scene.cars[0];

            var ingredient = _scene.Bump(car);

            Assert.Contains(ingredient.name, new[] { "Tomato", "Cheese" });
            // The model is the ingredient's second child, rendered with the hopper's override
            // material.
            var model = ingredient.transform.GetChild(1);
            Assert.Equal("model", model.name);
            Assert.Same(_scene.hopper.materialOverride, model.GetComponent<MeshRenderer>().material);
            Assert.Equal(_scene.hopper.spawner.transform.position.y, ingredient.transform.position.y);
            var velocity = ingredient.GetComponent<Rigidbody>().velocity;
            // Pushed mostly upward, 4 to 6 units a second, and forward 1 to 3, from the spawner's
            // height.
            Assert.InRange(velocity.y, 4f, 6f);
            Assert.InRange(velocity.z, 1f, 3f);
            Assert.True(_scene.hopper.GetComponent<AudioSource>().isPlaying);

            // Bumps at once and after 0.9 seconds return null; after 1.1 seconds in all one
            // succeeds, so the cooldown ends between the two.
            Assert.Null(_scene.Bump(car));
            Host.Run(0.9f);
            Assert.Null(_scene.Bump(car));
            Host.Run(0.2f);
            Assert.NotNull(_scene.Bump(car));
        }

        [Fact]
        public void ACarrierWithSlotsAndFreeHandsCollectsTheIngredient()
        {
            Load();
            JoinBoth();
            var car = _scene.cars[0];
            var ingredient = _scene.Bump(car);
            Host.Run(1.1f);
            var second = _scene.Bump(car);
            Host.Step();

            RaceScene.PickUp(ingredient, car);
            // Both pickups land in the same step; only the first is carried, and the second keeps
            // its rigidbody.
            RaceScene.PickUp(second, car);
            Host.Step();

            Assert.Same(ingredient.gameObject, _alice.carrying.ingredient);
            Assert.Same(car.transform, ingredient.transform.parent);
            Assert.Null(ingredient.GetComponent<Rigidbody>());
            Assert.False(ingredient.GetComponent<Collider>().enabled);
            Assert.True(ingredient.GetComponent<AudioSource>().isPlaying);
            Assert.NotNull(second.GetComponent<Rigidbody>());
            var distance = ingredient.transform.localPosition.magnitude;
            Host.Step();
            // After one more step the ingredient has moved 5 to 15 percent of the way toward the
            // car's origin and turned to a yaw of 6.
            Assert.InRange(ingredient.transform.localPosition.magnitude, 0.85f * distance, 0.95f * distance);
            Assert.Equal(6, ingredient.transform.localRotation.yaw, 3);
        }

        [Fact]
        public void APickupByAnUnlinkedCarrierThrows()
        {
            Load();
            var stranger = new GameObject("Stranger");
            var bumper = new GameObject("Bumper") { layer = RaceScene.RacerLayer };
            bumper.transform.SetParent(stranger.transform);
            var ingredient = _scene.Bump(_scene.cars[0]);
            Host.Step();

            // The bumper is on the racer layer, but its parent object was never joined as a
            // player; the trigger reaching it throws.
            Assert.Throws<System.NullReferenceException>(() => ingredient.gameObject.SendMessage("OnTriggerEnter", bumper.AddComponent<Collider>()));
        }

        [Fact]
        public void DumpingFillsASlotAndTheRecipeAndTheLastSlotStartsTheRace()
        {
            Load();
            JoinBoth();
            var firstSlot = _alice.slots.value[0];

            var first = Cook(_alice);

            Assert.Same(firstSlot, first.transform.parent);
            Assert.Equal(new[] { first.name }, _alice.creation.meal.recipe.ingredients);
            // Each filled slot leaves the player's slot list, so one of the two remains here.
            Assert.Single(_alice.slots.value);
            Assert.False(game.isRacingMode);

            var second = Cook(_alice);

            Assert.Equal(new[] { first.name, second.name }, _alice.creation.meal.recipe.ingredients);
            // Filling the last slot clears slots and carrying, ends cooking and starts racing with
            // the derby music played once.
            Assert.False(_alice.hasSlots || _alice.hasCarrying || game.isCookingMode);
            Assert.True(game.isRacingMode);
            Assert.Equal("RACE IS ON", _scene.mainPrompt.text);
            var music = _scene.music.GetComponent<AudioSource>();
            Assert.Same(_scene.music.derbyMusic, music.clip);
            Assert.False(music.loop);
        }

        [Fact]
        public void AStoveWithNoActiveSlotsRacesAtOnce()
        {
            Load(0);
            // With no active slots and no players, the extra step alone switches to racing.
            Host.Step();

            Assert.Empty(_scene.stove.player1Slots);
            Assert.True(game.isRacingMode);
            Assert.Equal("RACE IS ON", _scene.mainPrompt.text);
        }

        [Fact]
        public void TheCameraTargetLeadsAlongTheCarsVelocity()
        {
            Load();
            var car = _scene.cars[0];
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            car.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);

            Host.Run(1);

            var target = car.GetComponent<CameraLeading>().cameraTarget.localPosition;
            // After a second at ten units a second along the car's forward, the target leads 0.6
            // to 0.75 ahead on the local z and stays centred on x.
            Assert.InRange(target.z, 0.6f, 0.75f);
            Assert.Equal(0, target.x, 3);
        }

        [Fact]
        public void CheckpointsCountInOrderAndTheFirstFinisherWins()
        {
            Load();
            JoinBoth();
            Cook(_alice);
            Cook(_alice);
            Cook(_bob);
            // This pass comes before either player has a race component.
            _scene.Pass(_scene.cars[0], 0);
            foreach (var player in new[] { _alice, _bob }) player.AddRace(_scene.checkpoints.ToList());

            _scene.Pass(_scene.cars[1], 0);
            _scene.Pass(_scene.cars[0], 1);
            // Neither list has shrunk yet: both still hold two checkpoints.
            Assert.Equal(2, _bob.race.checkPoints.Count);
            Assert.Equal(2, _alice.race.checkPoints.Count);

            _scene.Pass(_scene.cars[0], 0);
            _scene.Pass(_scene.cars[0], 1);
            // Alice's passes through 0 then 1 and a step finish her race: the component is
            // removed, she wins and Bob loses.
            Host.Step();

            Assert.False(_alice.hasRace);
            Assert.True(game.isRaceOver);
            Assert.True(_alice.isWinner && !_alice.isLoser);
            Assert.True(_bob.isLoser && !_bob.isWinner);
            Assert.Equal("\nWinner, Winner\n \n<color=yellow>Chicken Dinner</color>", _scene.mainPrompt.text);
            Assert.Equal("Pulse", _scene.hud.GetComponent<Animator>().lastTrigger);
        }

        [Fact]
        public void FiveSecondsAfterTheRaceTheReviewSceneLoads()
        {
            Load();
            game.isRaceOver = true;
            Host.Step();

            Host.Run(4.9f);
            Assert.Empty(Host.loadedScenes);
            // At 5.1 seconds in all the delay has passed; at 4.9 it had not.
            Host.Run(0.2f);

            Assert.Equal(new[] { "Review" }, Host.loadedScenes);
            Assert.Empty(Object.FindObjectsOfType<GameObject>());
            // The destroyed behaviours take their listener entities with them; the flag stays.
            Assert.Equal(1, game.count);
        }
    }
}
