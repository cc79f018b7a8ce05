/*
 * Declares the entity components as plain data, each tagged with the contexts whose entities may
 * carry it: Game, Input or Meal. ActionSet, Controller, Course and Ingredient carry two tags, so
 * the same data can sit on either kind of entity. Entities in different contexts point at each
 * other through fields: Creation and Cooker point a player at a meal, Chef points a meal back at
 * its player, and Binding ties an input entity to a player. Components with no fields are flags,
 * and only their presence or absence carries meaning.
 */
using System.Collections.Generic;
using Entitas;

namespace ECS
{
    [Game, Input] public sealed class ActionSet : IComponent { public GamePlayerActionSet value; }
    [Game, Input] public sealed class Controller : IComponent { public InControl.InputDevice device; }
    [Game, Meal] public sealed class Course : IComponent { public Courses value; }
    [Game, Meal] public sealed class Ingredient : IComponent { public string name; }

    [Game] public sealed class Animator : IComponent { public UnityEngine.Animator value; }
    [Game] public sealed class Avatar : IComponent { public UnityEngine.GameObject value; }
    [Game] public sealed class Carrying : IComponent { public UnityEngine.GameObject ingredient; }
    [Game] public sealed class Collected : IComponent { }
    [Game] public sealed class Cooker : IComponent { public GameEntity player; public MealEntity meal; }
    [Game] public sealed class CookingMode : IComponent { }
    [Game] public sealed class Creation : IComponent { public MealEntity meal; }
    [Game] public sealed class Detached : IComponent { }
    [Game] public sealed class FollowCam : IComponent { public UnityEngine.Camera camera; public UnityEngine.Camera fallback; }
    [Game] public sealed class Loser : IComponent { }
    [Game] public sealed class Name : IComponent { public string value; }
    [Game] public sealed class Player : IComponent { }
    [Game] public sealed class Prompt : IComponent { public UnityEngine.RectTransform transform; public UnityEngine.UI.Text text; public UnityEngine.Animator animator; }
    /// <summary>
    /// Program gives each player its own copy of the scene's checkpoints here and judges a pass by
    /// whether this list's count changed.
    /// </summary>
    [Game] public sealed class Race : IComponent { public List<UnityEngine.GameObject> checkPoints; }
    [Game] public sealed class RaceOver : IComponent { }
    [Game] public sealed class RacingMode : IComponent { }
    [Game] public sealed class Rigidbody : IComponent { public UnityEngine.Rigidbody value; }
    [Game] public sealed class Slots : IComponent { public List<UnityEngine.Transform> value; }
    [Game] public sealed class Winner : IComponent { }

    [Input] public sealed class Binding : IComponent { public GameEntity player; }
    [Input] public sealed class CommandPressed : IComponent { }
    [Input] public sealed class JoinPressed : IComponent { }

    [Meal] public sealed class Chef : IComponent { public GameEntity player; }
    [Meal] public sealed class Cooked : IComponent { }
    [Meal] public sealed class Recipe : IComponent { public List<string> ingredients; }
    /// <summary>
    /// Program scores a meal at 10 per recipe ingredient and writes the verdict line here.
    /// </summary>
    [Meal] public sealed class Review : IComponent { public int score; public string verdict; }
    [Meal] public sealed class Served : IComponent { }
}
