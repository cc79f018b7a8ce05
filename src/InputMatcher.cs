/// <summary>
/// Provides cached matchers for the Input context in the same way GameMatcher does for Game. Each
/// property builds an all-of matcher for one InputComponentsLookup index on first read, labels it
/// with Input's names and keeps it in a static field; AllOf and AnyOf build a new matcher on each
/// call.
/// </summary>
public sealed class InputMatcher {

    /// <summary>
    /// Static and null until first read, so every Input context shares these instances.
    /// </summary>
    static Entitas.IMatcher<InputEntity> _matcherActionSet;
    static Entitas.IMatcher<InputEntity> _matcherBinding;
    static Entitas.IMatcher<InputEntity> _matcherCommandPressed;
    static Entitas.IMatcher<InputEntity> _matcherController;
    static Entitas.IMatcher<InputEntity> _matcherInputActionSetListener;
    static Entitas.IMatcher<InputEntity> _matcherJoinPressed;

    /// <summary>
    /// Index 0 here, not Game's 3; these matchers are typed to InputEntity and serve only Input
    /// groups.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> ActionSet {
        get {
            if (_matcherActionSet == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.ActionSet);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherActionSet = matcher;
            }
            return _matcherActionSet;
        }
    }

    /// <summary>
    /// Matches entities holding index 1, where a Binding points at a Game entity.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> Binding {
        get {
            if (_matcherBinding == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Binding);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherBinding = matcher;
            }
            return _matcherBinding;
        }
    }

    /// <summary>
    /// Index 2, the slot wasCommandPressed toggles, so this group holds exactly the entities whose
    /// flag is currently true.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> CommandPressed {
        get {
            if (_matcherCommandPressed == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.CommandPressed);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherCommandPressed = matcher;
            }
            return _matcherCommandPressed;
        }
    }

    /// <summary>
    /// Controller is index 3 in Input but 8 in Game.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> Controller {
        get {
            if (_matcherController == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Controller);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherController = matcher;
            }
            return _matcherController;
        }
    }

    /// <summary>
    /// Index 5, the last slot, though listed fifth here because properties are ordered by name.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputActionSetListener {
        get {
            if (_matcherInputActionSetListener == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputActionSetListener);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputActionSetListener = matcher;
            }
            return _matcherInputActionSetListener;
        }
    }

    /// <summary>
    /// Index 4, the slot wasJoinPressed toggles.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> JoinPressed {
        get {
            if (_matcherJoinPressed == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.JoinPressed);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherJoinPressed = matcher;
            }
            return _matcherJoinPressed;
        }
    }

    /// <summary>
    /// Builds a new, unlabelled matcher requiring every listed index;
    /// AllOf(InputComponentsLookup.Controller, InputComponentsLookup.Binding) needs both 3 and 1.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of existing Input matchers, for example AllOf(InputMatcher.ActionSet,
    /// InputMatcher.Binding) for slots 0 and 1.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches an entity holding any listed index; AnyOf(InputComponentsLookup.CommandPressed,
    /// InputComponentsLookup.JoinPressed) accepts 2 or 4.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher form of AnyOf; also rebuilt on every call, so keep the result if it is used
    /// repeatedly.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AnyOf(matchers);
    }
}
