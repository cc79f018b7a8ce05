/// <summary>
/// Supplies one cached all-of matcher per Game component, plus factories for combined matchers.
/// Each property builds its matcher on first read from the matching index in GameComponentsLookup,
/// labels it with that class's name array, keeps it in a static field and returns the same instance
/// afterwards. GameContext reads the CookingMode, RaceOver and RacingMode properties to find its
/// unique-flag entities. The AllOf and AnyOf methods pass straight to Entitas.Matcher and build a
/// new, uncached matcher on every call.
/// </summary>
public sealed class GameMatcher {

    /// <summary>
    /// Backing fields for the properties below, null until the matching property is first read;
    /// being static, they are shared by every GameContext instance.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherActionSet;
    static Entitas.IMatcher<GameEntity> _matcherAnimator;
    static Entitas.IMatcher<GameEntity> _matcherAvatar;
    static Entitas.IMatcher<GameEntity> _matcherCarrying;
    static Entitas.IMatcher<GameEntity> _matcherCarryingListener;
    static Entitas.IMatcher<GameEntity> _matcherCollected;
    static Entitas.IMatcher<GameEntity> _matcherCollectedListener;
    static Entitas.IMatcher<GameEntity> _matcherController;
    static Entitas.IMatcher<GameEntity> _matcherCooker;
    static Entitas.IMatcher<GameEntity> _matcherCookingMode;
    static Entitas.IMatcher<GameEntity> _matcherCookingModeListener;
    static Entitas.IMatcher<GameEntity> _matcherCourse;
    static Entitas.IMatcher<GameEntity> _matcherCreation;
    static Entitas.IMatcher<GameEntity> _matcherDetached;
    static Entitas.IMatcher<GameEntity> _matcherFollowCam;
    static Entitas.IMatcher<GameEntity> _matcherGameActionSetListener;
    static Entitas.IMatcher<GameEntity> _matcherGameCourseListener;
    static Entitas.IMatcher<GameEntity> _matcherIngredient;
    static Entitas.IMatcher<GameEntity> _matcherLoser;
    static Entitas.IMatcher<GameEntity> _matcherName;
    static Entitas.IMatcher<GameEntity> _matcherPlayer;
    static Entitas.IMatcher<GameEntity> _matcherPlayerListener;
    static Entitas.IMatcher<GameEntity> _matcherPrompt;
    static Entitas.IMatcher<GameEntity> _matcherRace;
    static Entitas.IMatcher<GameEntity> _matcherRaceOver;
    static Entitas.IMatcher<GameEntity> _matcherRaceOverListener;
    static Entitas.IMatcher<GameEntity> _matcherRacingMode;
    static Entitas.IMatcher<GameEntity> _matcherRacingModeListener;
    static Entitas.IMatcher<GameEntity> _matcherRigidbody;
    static Entitas.IMatcher<GameEntity> _matcherSlots;
    static Entitas.IMatcher<GameEntity> _matcherWinner;
    static Entitas.IMatcher<GameEntity> _matcherWinnerListener;

    /// <summary>
    /// Game's ActionSet lives at index 3, unlike the Input context's ActionSet at index 0, so each
    /// context needs its own matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ActionSet {
        get {
            if (_matcherActionSet == null) {
                // AllOf is typed to return an interface, so the result is cast to the concrete
                // Matcher class to reach its componentNames field.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ActionSet);
                // Lets the matcher's text form show names such as ActionSet instead of bare
                // indices when groups or matchers are printed.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // This is the only place the field is filled; no shown code resets it, so later
                // reads skip this branch.
                _matcherActionSet = matcher;
            }
            // Returning one instance means repeated GetGroup calls with this property look up the
            // same group instead of allocating a fresh matcher each time.
            return _matcherActionSet;
        }
    }

    /// <summary>
    /// Checks index 4 only, so an entity matches whenever it holds Animator, whatever else it
    /// carries.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Animator {
        get {
            if (_matcherAnimator == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Animator);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimator = matcher;
            }
            return _matcherAnimator;
        }
    }

    /// <summary>
    /// Matches on index 5; the parallel name array entry at 5 is "Avatar", which is what this
    /// matcher prints.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Avatar {
        get {
            if (_matcherAvatar == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Avatar);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAvatar = matcher;
            }
            return _matcherAvatar;
        }
    }

    /// <summary>
    /// Carrying sits at index 6 while its listener component sits at 0, so the two matchers select
    /// different entities.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Carrying {
        get {
            if (_matcherCarrying == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Carrying);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCarrying = matcher;
            }
            return _matcherCarrying;
        }
    }

    /// <summary>
    /// Index 0, the first slot in the lookup, though the properties here are ordered by name rather
    /// than by index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CarryingListener {
        get {
            if (_matcherCarryingListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CarryingListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCarryingListener = matcher;
            }
            return _matcherCarryingListener;
        }
    }

    /// <summary>
    /// Tests index 7; entities matched here are not necessarily the ones matched by
    /// CollectedListener at index 1.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Collected {
        get {
            if (_matcherCollected == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Collected);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollected = matcher;
            }
            return _matcherCollected;
        }
    }

    /// <summary>
    /// Index 1, one of the three listener slots placed before the data components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectedListener {
        get {
            if (_matcherCollectedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectedListener = matcher;
            }
            return _matcherCollectedListener;
        }
    }

    /// <summary>
    /// Index 8 in Game; the Input context's Controller is index 3, and this matcher is typed to
    /// GameEntity, so it only serves Game groups.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Controller {
        get {
            if (_matcherController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Controller);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherController = matcher;
            }
            return _matcherController;
        }
    }

    /// <summary>
    /// Matches entities holding index 9.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Cooker {
        get {
            if (_matcherCooker == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Cooker);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCooker = matcher;
            }
            return _matcherCooker;
        }
    }

    /// <summary>
    /// Index 10; GameContext.cookingModeEntity groups on this matcher and expects at most one
    /// entity to match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CookingMode {
        get {
            if (_matcherCookingMode == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CookingMode);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCookingMode = matcher;
            }
            return _matcherCookingMode;
        }
    }

    /// <summary>
    /// Listener slot 2, separate from the CookingMode flag at 10, so an entity can listen without
    /// carrying the flag.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CookingModeListener {
        get {
            if (_matcherCookingModeListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CookingModeListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCookingModeListener = matcher;
            }
            return _matcherCookingModeListener;
        }
    }

    /// <summary>
    /// Course at index 11; the listener for it is GameCourseListener at 27.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Course {
        get {
            if (_matcherCourse == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Course);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCourse = matcher;
            }
            return _matcherCourse;
        }
    }

    /// <summary>
    /// Matches entities holding index 12.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Creation {
        get {
            if (_matcherCreation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Creation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCreation = matcher;
            }
            return _matcherCreation;
        }
    }

    /// <summary>
    /// Matches entities holding index 13.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Detached {
        get {
            if (_matcherDetached == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Detached);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDetached = matcher;
            }
            return _matcherDetached;
        }
    }

    /// <summary>
    /// Matches entities holding index 14.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FollowCam {
        get {
            if (_matcherFollowCam == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FollowCam);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFollowCam = matcher;
            }
            return _matcherFollowCam;
        }
    }

    /// <summary>
    /// Index 26, distinct from the Input context's own listener component at Input index 5.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameActionSetListener {
        get {
            if (_matcherGameActionSetListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameActionSetListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameActionSetListener = matcher;
            }
            return _matcherGameActionSetListener;
        }
    }

    /// <summary>
    /// Index 27, paired with Course at 11.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameCourseListener {
        get {
            if (_matcherGameCourseListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameCourseListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameCourseListener = matcher;
            }
            return _matcherGameCourseListener;
        }
    }

    /// <summary>
    /// Matches entities holding index 15.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Ingredient {
        get {
            if (_matcherIngredient == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Ingredient);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherIngredient = matcher;
            }
            return _matcherIngredient;
        }
    }

    /// <summary>
    /// Loser uses index 16, apart from Winner at 25, so the two are separate groups and an entity
    /// could hold both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Loser {
        get {
            if (_matcherLoser == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Loser);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLoser = matcher;
            }
            return _matcherLoser;
        }
    }

    /// <summary>
    /// Matches entities holding index 17.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Name {
        get {
            if (_matcherName == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Name);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherName = matcher;
            }
            return _matcherName;
        }
    }

    /// <summary>
    /// Player uses index 18; its listener component is at 28.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Player {
        get {
            if (_matcherPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Player);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayer = matcher;
            }
            return _matcherPlayer;
        }
    }

    /// <summary>
    /// Index 28, paired with Player at 18.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerListener {
        get {
            if (_matcherPlayerListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerListener = matcher;
            }
            return _matcherPlayerListener;
        }
    }

    /// <summary>
    /// Matches entities holding index 19.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Prompt {
        get {
            if (_matcherPrompt == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Prompt);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPrompt = matcher;
            }
            return _matcherPrompt;
        }
    }

    /// <summary>
    /// Race is index 20, a different slot from RaceOver at 21, so a race entity does not match the
    /// RaceOver group.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Race {
        get {
            if (_matcherRace == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Race);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRace = matcher;
            }
            return _matcherRace;
        }
    }

    /// <summary>
    /// Index 21; GameContext.raceOverEntity relies on this matcher and treats more than one match
    /// as an error.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RaceOver {
        get {
            if (_matcherRaceOver == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RaceOver);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRaceOver = matcher;
            }
            return _matcherRaceOver;
        }
    }

    /// <summary>
    /// Index 29, paired with the RaceOver flag at 21.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RaceOverListener {
        get {
            if (_matcherRaceOverListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RaceOverListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRaceOverListener = matcher;
            }
            return _matcherRaceOverListener;
        }
    }

    /// <summary>
    /// Index 22; GameContext.racingModeEntity groups on this matcher for its single flag entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RacingMode {
        get {
            if (_matcherRacingMode == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RacingMode);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRacingMode = matcher;
            }
            return _matcherRacingMode;
        }
    }

    /// <summary>
    /// Index 30, paired with RacingMode at 22.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RacingModeListener {
        get {
            if (_matcherRacingModeListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RacingModeListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRacingModeListener = matcher;
            }
            return _matcherRacingModeListener;
        }
    }

    /// <summary>
    /// Matches entities holding index 23.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rigidbody {
        get {
            if (_matcherRigidbody == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rigidbody);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRigidbody = matcher;
            }
            return _matcherRigidbody;
        }
    }

    /// <summary>
    /// Matches entities holding index 24.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Slots {
        get {
            if (_matcherSlots == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Slots);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSlots = matcher;
            }
            return _matcherSlots;
        }
    }

    /// <summary>
    /// Winner is index 25; its listener is at 31.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Winner {
        get {
            if (_matcherWinner == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Winner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWinner = matcher;
            }
            return _matcherWinner;
        }
    }

    /// <summary>
    /// Index 31, the last slot, one below TotalComponents of 32.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> WinnerListener {
        get {
            if (_matcherWinnerListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.WinnerListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWinnerListener = matcher;
            }
            return _matcherWinnerListener;
        }
    }

    /// <summary>
    /// Builds a fresh matcher needing every listed index; AllOf(GameComponentsLookup.Player,
    /// GameComponentsLookup.Avatar) matches only entities holding both 18 and 5. The result is not
    /// cached and has no component names set.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of existing matchers, so AllOf(GameMatcher.Player, GameMatcher.Rigidbody)
    /// requires 18 and 23 together; the returned all-of matcher can be narrowed further with the
    /// library's AnyOf and NoneOf chaining.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches an entity holding at least one listed index; AnyOf(GameComponentsLookup.Winner,
    /// GameComponentsLookup.Loser) accepts an entity with 25, with 16, or with both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher form of AnyOf, for example AnyOf(GameMatcher.Winner, GameMatcher.Loser); like the
    /// int form it builds a new matcher on every call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AnyOf(matchers);
    }
}
