/// <summary>
/// A player's set of input actions. Its presence on a player is what the game reacts to.
/// </summary>
public class GamePlayerActionSet : InControl.PlayerActionSet {
}
