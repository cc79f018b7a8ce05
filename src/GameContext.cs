/// <summary>
/// Holds all Game entities and exposes three unique flags, CookingMode, RaceOver and RacingMode, as
/// bool properties, each kept on an entity of its own. Reading a flag asks for the GameMatcher
/// group of that component and checks for a single entity. Setting a flag creates or destroys that
/// entity only when the value actually changes.
/// </summary>
public sealed class GameContext : Entitas.Context<GameEntity> {

    /// <summary>
    /// Passes 32 component slots, a starting creation index of 0, names and types for debug output,
    /// and an Entitas.SafeAERC per entity for reference tracking.
    /// </summary>
    public GameContext()
        : base(
            GameComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo("Game", GameComponentsLookup.componentNames, GameComponentsLookup.componentTypes),
            (entity) => new Entitas.SafeAERC(entity)
        ) {
    }

    /// <summary>
    /// GetSingleEntity gives null when no entity has the flag and fails if two or more carry it.
    /// </summary>
    public GameEntity cookingModeEntity { get { return GetGroup(GameMatcher.CookingMode).GetSingleEntity(); } }

    public bool isCookingMode {
        get { return cookingModeEntity != null; }
        set {
            var entity = cookingModeEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isCookingMode = true;
                } else {
                    // Destroys the whole entity, not just the flag, so anything else added to that
                    // entity is lost too.
                    entity.Destroy();
                }
            }
        }
    }

    public GameEntity raceOverEntity { get { return GetGroup(GameMatcher.RaceOver).GetSingleEntity(); } }

    public bool isRaceOver {
        get { return raceOverEntity != null; }
        set {
            var entity = raceOverEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isRaceOver = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GameEntity racingModeEntity { get { return GetGroup(GameMatcher.RacingMode).GetSingleEntity(); } }

    public bool isRacingMode {
        get { return racingModeEntity != null; }
        set {
            var entity = racingModeEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isRacingMode = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
