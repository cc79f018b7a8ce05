// The start: plays the host's part for a whole round. It builds the scenes' objects, steps frames,
// and sends the trigger messages that physics would; the game's own code does the rest.
using Console = System.Console;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// Held across Main and the helpers so Cook, Pass and the print methods reach the same
        /// scene objects.
        /// </summary>
        static RaceScene _scene;

        static void Main()
        {
            Console.WriteLine("== Race scene");
            _scene = RaceScene.Build();
            Host.Step();
            PrintHud("course");

            // Join adds only avatar, name, player flag and action set, with Alice on Car 1 and Bob
            // on Car 2; the creation and slots read below must come from game code during the two
            // steps.
            var players = new[] { RaceScene.Join(_scene.cars[0], "Alice"), RaceScene.Join(_scene.cars[1], "Bob") };
            Host.Step();
            Host.Step();
            foreach (var player in players)
            {
                var meal = player.creation.meal;
                Console.WriteLine($"{player.name.value} joins: slots {string.Join(", ", player.slots.value.Select(s => s.name))};"
                    + $" meal course {meal.course.value}, recipe [{string.Join(", ", meal.recipe.ingredients)}]");
            }
            PrintHud("cooking starts");
            PrintMusic();

            // Sets each car moving at 10 units along its forward axis before 2.5 seconds are run.
            foreach (var car in _scene.cars) car.GetComponent<Rigidbody>().velocity = car.transform.forward * 10;
            Host.Run(2.5f);
            foreach (var car in _scene.cars)
            {
                // Car builds no AudioSource on the car object itself, so the sources read here
                // were added once the game ran; the last one is taken as the engine.
                var engine = car.GetComponents<AudioSource>().Last();
                var target = car.GetComponent<CameraLeading>().cameraTarget;
                Console.WriteLine($"{car.name}: engine {engine.clip.name} at pitch {engine.pitch:F3}, camera target at {target.localPosition}");
            }

            Console.WriteLine("== Cooking");
            // Alice cooks twice and Bob once, on a stove that Build gave two active slots; the
            // runs between cooks let time pass before the next bump.
            Cook(players[0]);
            Host.Run(1.1f);
            Cook(players[0]);
            PrintHud("racing starts");
            PrintMusic();
            Host.Run(1.1f);
            Cook(players[1]);

            Console.WriteLine("== Race");
            var game = Contexts.sharedInstance.game;
            // ToList gives each player a list of its own, so changes to one player's checkpoints
            // leave the other's and the scene's array as they were.
            foreach (var player in players) player.AddRace(_scene.checkpoints.ToList());
            // Bob passes Checkpoint 1; Alice tries Checkpoint 2 first, then passes both in order,
            // and each line shows whether the pass changed her list.
            Pass(players[1], 0);
            Pass(players[0], 1);
            Pass(players[0], 0);
            Pass(players[0], 1);
            foreach (var player in players) Console.WriteLine($"{player.name.value}: winner {player.isWinner}, loser {player.isLoser}");
            Console.WriteLine($"race over {game.isRaceOver}");
            PrintHud("race over");
            Host.Run(5);
            Console.WriteLine($"scenes asked for after 5 seconds: {string.Join(", ", Host.loadedScenes)}");

            Console.WriteLine("== Review scene");
            foreach (var meal in Contexts.sharedInstance.meal.GetGroup(MealMatcher.Chef))
            {
                // The judge: ten points an ingredient, and a verdict on the dish.
                var ingredients = meal.recipe.ingredients;
                // With two ingredients the score is 20 and the verdict "a full plate."; with one
                // it is 10 and "a bit thin."
                meal.AddReview(10 * ingredients.Count, $"{meal.course.value} of {string.Join(" and ", ingredients)}: "
                    + (ingredients.Count > 1 ? "a full plate." : "a bit thin."));
            }
            var reviews = OtherScenes.Review();
            Host.Step();
            foreach (var text in reviews.GetComponentsInChildren<Text>())
            {
                Console.WriteLine("Panel:" + text.text.Replace("\n", " | "));
            }

            Console.WriteLine("== Reset");
            // Kept to show, after the reset, whether Contexts.sharedInstance is a new object.
            var before = Contexts.sharedInstance;
            OtherScenes.Reset("Race", out _);
            var frames = 0;
            // Steps until the name Race is among the asked-for scenes, at most 300 frames; frames
            // then holds that count, or 300 if the name never appeared.
            for (; frames < 300 && !Host.loadedScenes.Contains("Race"); frames++) Host.Step();
            Host.Step();
            Console.WriteLine($"scene Race asked for {Host.loadedScenes.Contains("Race")} after {frames} frames; objects left {Object.FindObjectsOfType<GameObject>().Length};"
                + $" contexts fresh {Contexts.sharedInstance != before}, meals {Contexts.sharedInstance.meal.count}");
        }

        /// <summary>The car bumps the hopper, picks up what it spawned and dumps it at the stove.</summary>
        static void Cook(GameEntity player)
        {
            var car = player.avatar.value;
            // Bump gives null when no new ingredient appeared, which the immediate second bump
            // prints as nothing.
            var spawned = _scene.Bump(car);
            Console.WriteLine($"{car.name} bumps the hopper: {spawned.name} spawned, velocity {spawned.GetComponent<Rigidbody>().velocity}");
            Console.WriteLine($"a second bump in the cooldown spawns {(_scene.Bump(car) == null ? "nothing" : "another")}");
            Host.Step();
            RaceScene.PickUp(spawned, car);
            Host.Step();
            Console.WriteLine($"{car.name} carries {player.carrying.ingredient.name}; its parent {spawned.transform.parent.name}");
            _scene.Dump(car);
            Host.Step();
            // Prints the slot count as 0 once the player has no Slots component, rather than
            // reading one that is gone.
            Console.WriteLine($"{player.name.value}'s recipe [{string.Join(", ", player.creation.meal.recipe.ingredients)}],"
                + $" slots left {(player.hasSlots ? player.slots.value.Count : 0)}");
        }

        static void Pass(GameEntity player, int checkpoint)
        {
            // The count is taken before the pass: with 2 before and 1 after the line says counted,
            // and it says ignored only while the player still has a race of the same length.
            var left = player.race.checkPoints.Count;
            _scene.Pass(player.avatar.value, checkpoint);
            Host.Step();
            Console.WriteLine($"{player.name.value} passes {_scene.checkpoints[checkpoint].name}: "
                + (player.hasRace && player.race.checkPoints.Count == left ? "ignored" : "counted"));
        }

        static void PrintHud(string when)
        {
            Console.WriteLine($"HUD after {when} ({_scene.hud.GetComponent<Animator>().lastTrigger}): "
                + $"{_scene.mainPrompt.text.Replace("\n", " ")} | {_scene.details.text.Replace("\n", " ")}");
        }

        static void PrintMusic()
        {
            var source = _scene.music.GetComponent<AudioSource>();
            Console.WriteLine($"Music: {source.clip.name}, loop {source.loop}, playing {source.isPlaying}");
        }
    }
}
