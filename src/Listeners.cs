/*
 * For each listened component, declares an interface whose method receives the changed entity,
 * plus that component's value where it has one, and a component that holds a list of such
 * listeners. An object subscribes by being in that list on some entity. GameEventSystems reads the
 * Game lists when Carrying, Collected, CookingMode and the other tracked components are added or
 * replaced. Input and Meal each get one listener type for their own context.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public interface ICarryingListener { void OnCarrying(GameEntity entity, GameObject ingredient); }
public interface ICollectedListener { void OnCollected(GameEntity entity); }
public interface ICookingModeListener { void OnCookingMode(GameEntity entity); }
public interface IGameActionSetListener { void OnActionSet(GameEntity entity, GamePlayerActionSet value); }
public interface IGameCourseListener { void OnCourse(GameEntity entity, Courses value); }
public interface IPlayerListener { void OnPlayer(GameEntity entity); }
public interface IRaceOverListener { void OnRaceOver(GameEntity entity); }
public interface IRacingModeListener { void OnRacingMode(GameEntity entity); }
public interface IWinnerListener { void OnWinner(GameEntity entity); }
/// <summary>
/// Shares its method name with IGameActionSetListener and differs only in entity type, so one class
/// can implement both as overloads; IMealCourseListener does the same with IGameCourseListener.
/// </summary>
public interface IInputActionSetListener { void OnActionSet(InputEntity entity, GamePlayerActionSet value); }
public interface IMealCourseListener { void OnCourse(MealEntity entity, Courses value); }

/// <summary>
/// GameEventSystems copies each list with ToArray before calling, so a listener may remove itself
/// from this list during its own call.
/// </summary>
[Game] public sealed class CarryingListenerComponent : IComponent { public List<ICarryingListener> value; }
[Game] public sealed class CollectedListenerComponent : IComponent { public List<ICollectedListener> value; }
[Game] public sealed class CookingModeListenerComponent : IComponent { public List<ICookingModeListener> value; }
[Game] public sealed class GameActionSetListenerComponent : IComponent { public List<IGameActionSetListener> value; }
[Game] public sealed class GameCourseListenerComponent : IComponent { public List<IGameCourseListener> value; }
[Game] public sealed class PlayerListenerComponent : IComponent { public List<IPlayerListener> value; }
[Game] public sealed class RaceOverListenerComponent : IComponent { public List<IRaceOverListener> value; }
[Game] public sealed class RacingModeListenerComponent : IComponent { public List<IRacingModeListener> value; }
[Game] public sealed class WinnerListenerComponent : IComponent { public List<IWinnerListener> value; }
[Input] public sealed class InputActionSetListenerComponent : IComponent { public List<IInputActionSetListener> value; }
[Meal] public sealed class MealCourseListenerComponent : IComponent { public List<IMealCourseListener> value; }
