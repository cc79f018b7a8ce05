/*
 * Two-sided stove: it registers itself as a game entity and gives the first two players that
 * appear a slot list and a meal entity. It also turns each ingredient carried into its trigger
 * into a recipe entry. When a player's last slot is used, the global flags move from cooking to
 * racing mode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Entitas.Unity;
using ECS;

[SelectionBase]
public class CookerBehaviour : MonoBehaviour, IPlayerListener, IGameActionSetListener
{
    /// <summary>
    /// Slots kept per side; Start destroys the rest, and zero or less starts the game in racing
    /// mode.
    /// </summary>
    public int activeSlots = 2;
    public LayerMask dumpLayers;
    public Courses course;
    public List<Transform> player1Slots;
    public List<Transform> player2Slots;
    int _assignedPlayers;
    GameEntity _entity;
    GameContext _game;
    MealContext _mealContext;

    // Use this for initialization
    void Start()
    {
        _game = Contexts.sharedInstance.game;
        _mealContext = Contexts.sharedInstance.meal;
        _entity = _game.CreateEntity();
        _entity.AddAvatar(gameObject);
        _entity.AddCourse(course);
        gameObject.Link(_entity, _game);
        _entity.AddPlayerListener(this);
        _entity.AddGameActionSetListener(this);
        // Trims from the front, so the last activeSlots entries survive: four slots with
        // activeSlots 2 lose entries 0 and 1.
        while(player1Slots.Count> activeSlots)
        {
            Destroy(player1Slots[0].gameObject);
            player1Slots.RemoveAt(0);
        }
        while (player2Slots.Count > activeSlots)
        {
            Destroy(player2Slots[0].gameObject);
            player2Slots.RemoveAt(0);
        }
        if (activeSlots <= 0)
        {
            Contexts.sharedInstance.game.isRacingMode = true;
        }
    }

    public void OnPosition(GameEntity entity, Vector3 value)
    {
        transform.position = value;
    }

    private void OnDestroy()
    {
        gameObject.Unlink();
        _entity.Destroy();
    }

    private void OnTriggerEnter(Collider other)
    {
        if ((dumpLayers.value & 1 << other.gameObject.layer) != 0)
        {
            // The entity link is looked up on the parent of the collider that entered.
            var player = other.transform.parent.gameObject.GetEntityLink().entity as GameEntity;
            if (player != null && player.hasCarrying)
            {
                var sources = GetComponentsInChildren<AudioSource>();
                foreach (var source in sources)
                {
                    source.Play();
                }
                var go = player.carrying.ingredient;
                //add it to a slot and named as the text
                if (player.slots.value.Count > 0)
                {
                    go.transform.SetParent(player.slots.value.First(), true);
                }
                go.transform.localScale = Vector3.one * 0.75f;
                // Slots are consumed front to back, one per ingredient.
                player.slots.value.RemoveAt(0);

                // The list is edited in place and handed back to ReplaceRecipe, so the change goes
                // through the entity as a replace.
                var ingredients = player.creation.meal.recipe.ingredients;
                ingredients.Add(go.name);
                player.creation.meal.ReplaceRecipe(ingredients);
                // With every slot used, the player's slots are removed and the global flags flip
                // from cooking to racing.
                if (player.slots.value.Count == 0)
                {
                    player.RemoveSlots();
                    Contexts.sharedInstance.game.isCookingMode = false;
                    Contexts.sharedInstance.game.isRacingMode = true;
                }
                player.RemoveCarrying();
            }
        }
    }

    /// <summary>
    /// Only the first two players get a side. The first player to join takes the side whose first
    /// slot is nearer, so both lists need at least one entry here.
    /// </summary>
    public void OnPlayer(GameEntity entity)
    {
        if (_assignedPlayers >= 2)
        {
            return;
        }

        if (_assignedPlayers == 0)
        {
            // Swaps the lists when the first player is nearer player2Slots, so player1Slots always
            // ends up as that player's nearer side.
            var d1 = Vector3.Distance(entity.avatar.value.transform.position, player1Slots[0].transform.position);
            var d2 = Vector3.Distance(entity.avatar.value.transform.position, player2Slots[0].transform.position);
            if(d1>d2)
            {
                var temp = player2Slots;
                player2Slots = player1Slots;
                player1Slots = temp;
            }
            // In racing mode the first player gets no slots, while the second player gets slots
            // either way.
            if (!Contexts.sharedInstance.game.isRacingMode)
            {
                entity.AddSlots(player1Slots);
            }
        }
        if (_assignedPlayers == 1)
        {
            entity.AddSlots(player2Slots);
        }
        _assignedPlayers++;

        // Each of the first two players gets a meal entity pointing back to it as chef, with an
        // empty recipe and this stove's course.
        var creation = _mealContext.CreateEntity();
        creation.AddChef(entity);
        creation.AddRecipe(new List<string>());
        creation.AddCourse(course);
        entity.AddCreation(creation);
    }

    public void OnActionSet(GameEntity entity, GamePlayerActionSet value)
    {
        // Any action-set change turns cooking mode on unless racing mode is already set.
        Contexts.sharedInstance.game.isCookingMode = !Contexts.sharedInstance.game.isRacingMode;
    }
}
