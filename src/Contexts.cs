/// <summary>
/// The game's three contexts. Setting sharedInstance to null makes the next read build fresh ones.
/// </summary>
public sealed class Contexts {

    static Contexts _sharedInstance;

    public static Contexts sharedInstance {
        get { return _sharedInstance ?? (_sharedInstance = new Contexts()); }
        set { _sharedInstance = value; }
    }

    public GameContext game { get; } = new GameContext();
    public InputContext input { get; } = new InputContext();
    public MealContext meal { get; } = new MealContext();
}
