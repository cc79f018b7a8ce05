// Builds in code the objects that the game's scenes would hold, as the host would load them.
using System.Collections.Generic;
using System.Linq;
using Behaviours;
using Entitas.Unity;
using FSM.States;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The race scene's objects, built as the scene file would hold them.</summary>
    public sealed class RaceScene
    {
        public const int RacerLayer = 8;
        /// <summary>
        /// Built as 1 &lt;&lt; 8 = 256 and given to the stove, hopper, ingredient prefab and
        /// checkpoints as their layer mask; only each car's Bumper child is put on RacerLayer.
        /// </summary>
        public static readonly LayerMask Racers = new LayerMask { value = 1 << RacerLayer };

        public HUDBehaviour hud;
        public MusicBehaviour music;
        public CookerBehaviour stove;
        public HopperBehaviour hopper;
        public GameObject[] checkpoints;
        public GameObject[] cars;

        public Text mainPrompt => hud.mainPrompt;
        public Text details => hud.details;

        /// <summary>
        /// Build wires each object's fields before returning; activeSlots, 2 unless given, is
        /// passed straight to the stove.
        /// </summary>
        public static RaceScene Build(int activeSlots = 2)
        {
            var scene = new RaceScene();
            new GameObject("ApplicationLoop").AddComponent<ApplicationLoop>();

            var hudObject = new GameObject("HUD");
            hudObject.AddComponent<Animator>();
            scene.hud = hudObject.AddComponent<HUDBehaviour>();
            // The prompt and details Text objects sit on HUD children; the mainPrompt and details
            // properties read them back through hud.
            scene.hud.mainPrompt = Child("MainPrompt", hudObject).AddComponent<Text>();
            scene.hud.details = Child("Details", hudObject).AddComponent<Text>();

            var musicObject = new GameObject("Music");
            musicObject.AddComponent<AudioSource>();
            scene.music = musicObject.AddComponent<MusicBehaviour>();
            scene.music.raceMusic = new AudioClip { name = "raceMusic", length = 90 };
            scene.music.derbyMusic = new AudioClip { name = "derbyMusic", length = 60 };

            new GameObject("RaceOver").AddComponent<RaceOverBehaviour>().reviewScene = new Util.SceneField { name = "Review" };

            var stoveObject = new GameObject("Stove");
            scene.stove = stoveObject.AddComponent<CookerBehaviour>();
            scene.stove.course = Courses.Main;
            scene.stove.activeSlots = activeSlots;
            scene.stove.dumpLayers = Racers;
            // Each side gets four slots, left at x -3 and right at x 3 on the stove, and
            // player1Slots takes the left.
            scene.stove.player1Slots = Slots("Left", -3, stoveObject);
            scene.stove.player2Slots = Slots("Right", 3, stoveObject);
            Child("Sizzle", stoveObject).AddComponent<AudioSource>();

            var hopperObject = new GameObject("Hopper");
            hopperObject.transform.position = new Vector3(0, 0, 20);
            hopperObject.AddComponent<AudioSource>();
            scene.hopper = hopperObject.AddComponent<HopperBehaviour>();
            scene.hopper.bumpLayers = Racers;
            scene.hopper.materialOverride = new Material { name = "Glow" };
            scene.hopper.models = new[] { Model("Tomato"), Model("Cheese") };
            scene.hopper.ingredientPrefab = IngredientPrefab();
            // Child leaves a zero local offset, so the spawner, set to local (0, 2, 0), sits at
            // (0, 2, 20) in the world under the hopper at z 20.
            scene.hopper.spawner = Child("Spawner", hopperObject);
            scene.hopper.spawner.transform.localPosition = new Vector3(0, 2, 0);

            // Checkpoints stand at z 40 and 80 and the cars start at x -5 and 5; Program pairs
            // cars[0] with its first player.
            scene.checkpoints = new[] { Checkpoint("Checkpoint 1", 40), Checkpoint("Checkpoint 2", 80) };
            scene.cars = new[] { Car("Car 1", -5), Car("Car 2", 5) };
            return scene;
        }

        /// <summary>A player joins as the game's join step makes one.</summary>
        public static GameEntity Join(GameObject car, string name)
        {
            var game = Contexts.sharedInstance.game;
            var player = game.CreateEntity();
            player.AddAvatar(car);
            // Link ties the car object to the player entity in the game context; the avatar
            // component holds the same car from the entity's side.
            car.Link(player, game);
            player.AddName(name);
            player.isPlayer = true;
            // Added last, so anything that reacts when the entity joins an ActionSet group already
            // finds avatar, name and the player flag.
            player.AddActionSet(new GamePlayerActionSet());
            return player;
        }

        /// <summary>The collider that physics would report for this car.</summary>
        public static Collider Trigger(GameObject car) => car.transform.GetChild(1).gameObject.GetComponent<Collider>();

        /// <summary>The car's bumper stays in the hopper's trigger; returns what it spawned, if anything.</summary>
        public IngredientBehaviour Bump(GameObject car)
        {
            // Ingredients are listed before and after the stay message; SingleOrDefault returns
            // the one new ingredient, null when none appeared, and throws if two did.
            var before = Object.FindObjectsOfType<IngredientBehaviour>();
            hopper.gameObject.SendMessage("OnTriggerStay", Trigger(car));
            return Object.FindObjectsOfType<IngredientBehaviour>().Except(before).SingleOrDefault();
        }

        /// <summary>
        /// PickUp, Dump and Pass send OnTriggerEnter with the car's bumper collider; only Bump uses
        /// OnTriggerStay.
        /// </summary>
        public static void PickUp(IngredientBehaviour ingredient, GameObject car) => ingredient.gameObject.SendMessage("OnTriggerEnter", Trigger(car));

        public void Dump(GameObject car) => stove.gameObject.SendMessage("OnTriggerEnter", Trigger(car));

        public void Pass(GameObject car, int checkpoint) => checkpoints[checkpoint].SendMessage("OnTriggerEnter", Trigger(car));

        static GameObject Child(string name, GameObject parent)
        {
            var child = new GameObject(name);
            // With worldPositionStays false the child keeps a zero local offset, so it starts at
            // its parent's position rather than at the world origin.
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        static List<Transform> Slots(string side, float x, GameObject stove)
        {
            var slots = new List<Transform>();
            for (var i = 1; i <= 4; i++)
            {
                var slot = Child(side + " slot " + i, stove).transform;
                // Slot i sits i units along z and 1 up; Left slot 3, for one, is at local (-3, 1,
                // 3).
                slot.localPosition = new Vector3(x, 1, i);
                slots.Add(slot);
            }
            return slots;
        }

        static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            // Templates stay inactive, so in Unity their components get no Awake or OnEnable while
            // they serve as prefabs.
            prefab.SetActive(false);
            return prefab;
        }

        static GameObject Model(string name)
        {
            var model = Prefab(name);
            model.AddComponent<MeshRenderer>();
            return model;
        }

        static GameObject IngredientPrefab()
        {
            var prefab = Prefab("Ingredient");
            prefab.AddComponent<IngredientBehaviour>().pickedUpBy = Racers;
            prefab.AddComponent<Rigidbody>();
            prefab.AddComponent<Collider>();
            prefab.AddComponent<AudioSource>();
            Child("Label", prefab);
            return prefab;
        }

        static GameObject Checkpoint(string name, float z)
        {
            var checkpoint = new GameObject(name);
            checkpoint.transform.position = new Vector3(0, 0, z);
            checkpoint.AddComponent<AudioSource>();
            checkpoint.AddComponent<CheckpointBehaviour>().racers = Racers;
            return checkpoint;
        }

        static GameObject Car(string name, float x)
        {
            var car = new GameObject(name);
            car.transform.position = new Vector3(x, 0, 0);
            car.AddComponent<Rigidbody>();
            car.AddComponent<PlayerCarController>();
            var audio = car.AddComponent<PlayerCarAudio>();
            audio._startClip = new AudioClip { name = "engineStart", length = 2 };
            audio._engineClip = new AudioClip { name = "engineLoop", length = 4 };
            // CameraTarget is added before Bumper, which makes the bumper child 1, the index
            // Trigger reads; adding a child ahead of it would hand Trigger the wrong collider.
            car.AddComponent<CameraLeading>().cameraTarget = Child("CameraTarget", car).transform;
            var trigger = Child("Bumper", car);
            trigger.layer = RacerLayer;
            trigger.AddComponent<Collider>();
            return car;
        }
    }

    /// <summary>
    /// Builds the objects for the review scene and for the reset state, each made when Program
    /// reaches that part of the round.
    /// </summary>
    public static class OtherScenes
    {
        /// <summary>The review scene: a DisplayReviews with a panel prefab holding a text.</summary>
        public static DisplayReviews Review()
        {
            var panel = new GameObject("Panel");
            // The panel stays inactive as a template, with its Text on a child; DisplayReviews
            // receives it as panelPrefab.
            panel.SetActive(false);
            var text = new GameObject("Text");
            text.AddComponent<Text>();
            text.transform.SetParent(panel.transform, false);
            var reviews = new GameObject("Reviews").AddComponent<DisplayReviews>();
            reviews.panelPrefab = panel;
            return reviews;
        }

        /// <summary>An FSM state object, activated as the machine enters it.</summary>
        public static ResetGame Reset(string sceneName, out Animator curtain)
        {
            // The curtain is created inactive and handed back through out, so the caller can reach
            // it while it does not run.
            var curtainObject = new GameObject("Curtain");
            curtainObject.SetActive(false);
            curtain = curtainObject.AddComponent<Animator>();
            var state = new GameObject("ResetGame");
            // The state object stays inactive while its scene and curtain are set; in Unity its
            // Awake and OnEnable then run only at the SetActive(true) below, with both fields in
            // place.
            state.SetActive(false);
            var reset = state.AddComponent<ResetGame>();
            reset.scene = new Util.SceneField { name = sceneName };
            reset.curtain = curtain;
            state.SetActive(true);
            return reset;
        }
    }
}
