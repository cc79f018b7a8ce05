/// <summary>
/// Maps every Game component to a fixed slot. Constants 0 to 31 index each entity's component
/// array, and componentNames and componentTypes list the same components in exactly that order, so
/// position 5 is "Avatar" and ECS.Avatar, matching the Avatar constant. TotalComponents is 32, one
/// past the last index, and is the slot count GameContext passes to Entitas. Listener components
/// take slots 0–2 and 26–31, with the data and flag components between them. Changing an index
/// means changing both arrays at the same position, or names and types get reported against the
/// wrong slot.
/// </summary>
public static class GameComponentsLookup {
    public const int CarryingListener = 0;
    public const int CollectedListener = 1;
    public const int CookingModeListener = 2;
    public const int ActionSet = 3;
    public const int Animator = 4;
    public const int Avatar = 5;
    public const int Carrying = 6;
    public const int Collected = 7;
    public const int Controller = 8;
    public const int Cooker = 9;
    public const int CookingMode = 10;
    public const int Course = 11;
    public const int Creation = 12;
    public const int Detached = 13;
    public const int FollowCam = 14;
    public const int Ingredient = 15;
    public const int Loser = 16;
    public const int Name = 17;
    public const int Player = 18;
    public const int Prompt = 19;
    public const int Race = 20;
    public const int RaceOver = 21;
    public const int RacingMode = 22;
    public const int Rigidbody = 23;
    public const int Slots = 24;
    public const int Winner = 25;
    public const int GameActionSetListener = 26;
    public const int GameCourseListener = 27;
    public const int PlayerListener = 28;
    public const int RaceOverListener = 29;
    public const int RacingModeListener = 30;
    public const int WinnerListener = 31;
    public const int TotalComponents = 32;
    /// <summary>
    /// Position in this array is the only link between a slot and its display name; GameMatcher and
    /// GameContext both read it.
    /// </summary>
    public static readonly string[] componentNames = { "CarryingListener", "CollectedListener", "CookingModeListener", "ActionSet", "Animator", "Avatar", "Carrying", "Collected", "Controller", "Cooker", "CookingMode", "Course", "Creation", "Detached", "FollowCam", "Ingredient", "Loser", "Name", "Player", "Prompt", "Race", "RaceOver", "RacingMode", "Rigidbody", "Slots", "Winner", "GameActionSetListener", "GameCourseListener", "PlayerListener", "RaceOverListener", "RacingModeListener", "WinnerListener" };
    public static readonly System.Type[] componentTypes = { typeof(CarryingListenerComponent), typeof(CollectedListenerComponent), typeof(CookingModeListenerComponent), typeof(ECS.ActionSet), typeof(ECS.Animator), typeof(ECS.Avatar), typeof(ECS.Carrying), typeof(ECS.Collected), typeof(ECS.Controller), typeof(ECS.Cooker), typeof(ECS.CookingMode), typeof(ECS.Course), typeof(ECS.Creation), typeof(ECS.Detached), typeof(ECS.FollowCam), typeof(ECS.Ingredient), typeof(ECS.Loser), typeof(ECS.Name), typeof(ECS.Player), typeof(ECS.Prompt), typeof(ECS.Race), typeof(ECS.RaceOver), typeof(ECS.RacingMode), typeof(ECS.Rigidbody), typeof(ECS.Slots), typeof(ECS.Winner), typeof(GameActionSetListenerComponent), typeof(GameCourseListenerComponent), typeof(PlayerListenerComponent), typeof(RaceOverListenerComponent), typeof(RacingModeListenerComponent), typeof(WinnerListenerComponent) };
}
