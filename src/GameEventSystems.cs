using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

/// <summary>
/// One event system for each Game listener. An add or a replace of a component is delivered at the
/// next Execute to the listeners, once per changed entity that still has the component. Collected
/// goes to the listeners on the changed entity itself; every other event goes to every listener
/// held by any entity.
/// </summary>
public sealed class GameEventSystems : Systems {

    public GameEventSystems(Contexts contexts) {
        var game = contexts.game;
        Add(new GameEventSystem<ICarryingListener>(game, GameMatcher.Carrying, GameMatcher.CarryingListener, true,
            e => e.carryingListener.value, (l, e) => l.OnCarrying(e, e.carrying.ingredient)));
        Add(new GameEventSystem<ICollectedListener>(game, GameMatcher.Collected, GameMatcher.CollectedListener, false,
            e => e.collectedListener.value, (l, e) => l.OnCollected(e)));
        Add(new GameEventSystem<ICookingModeListener>(game, GameMatcher.CookingMode, GameMatcher.CookingModeListener, true,
            e => e.cookingModeListener.value, (l, e) => l.OnCookingMode(e)));
        Add(new GameEventSystem<IGameActionSetListener>(game, GameMatcher.ActionSet, GameMatcher.GameActionSetListener, true,
            e => e.gameActionSetListener.value, (l, e) => l.OnActionSet(e, e.actionSet.value)));
        Add(new GameEventSystem<IGameCourseListener>(game, GameMatcher.Course, GameMatcher.GameCourseListener, true,
            e => e.gameCourseListener.value, (l, e) => l.OnCourse(e, e.course.value)));
        Add(new GameEventSystem<IPlayerListener>(game, GameMatcher.Player, GameMatcher.PlayerListener, true,
            e => e.playerListener.value, (l, e) => l.OnPlayer(e)));
        Add(new GameEventSystem<IRaceOverListener>(game, GameMatcher.RaceOver, GameMatcher.RaceOverListener, true,
            e => e.raceOverListener.value, (l, e) => l.OnRaceOver(e)));
        Add(new GameEventSystem<IRacingModeListener>(game, GameMatcher.RacingMode, GameMatcher.RacingModeListener, true,
            e => e.racingModeListener.value, (l, e) => l.OnRacingMode(e)));
        Add(new GameEventSystem<IWinnerListener>(game, GameMatcher.Winner, GameMatcher.WinnerListener, true,
            e => e.winnerListener.value, (l, e) => l.OnWinner(e)));
    }

    /// <summary>
    /// With any false, only the changed entity's own listeners hear it.
    /// </summary>
    sealed class GameEventSystem<TListener> : ReactiveSystem<GameEntity> {
        readonly IMatcher<GameEntity> _trigger;
        readonly IMatcher<GameEntity> _listener;
        readonly IGroup<GameEntity> _listeners;
        readonly Func<GameEntity, List<TListener>> _listenersOf;
        readonly Action<TListener, GameEntity> _notify;

        public GameEventSystem(GameContext game, IMatcher<GameEntity> trigger, IMatcher<GameEntity> listener, bool any,
            Func<GameEntity, List<TListener>> listenersOf, Action<TListener, GameEntity> notify)
            : base(game.GetGroup(trigger)) {
            _trigger = trigger;
            _listener = listener;
            _listeners = any ? game.GetGroup(listener) : null;
            _listenersOf = listenersOf;
            _notify = notify;
        }

        protected override bool Filter(GameEntity entity) {
            return _trigger.Matches(entity) && (_listeners != null || _listener.Matches(entity));
        }

        protected override void Execute(List<GameEntity> entities) {
            foreach (var entity in entities) {
                var holders = _listeners ?? (IEnumerable<GameEntity>)new[] { entity };
                foreach (var listener in holders.SelectMany(h => _listenersOf(h).ToArray())) {
                    _notify(listener, entity);
                }
            }
        }
    }
}
