/// <summary>
/// Fixes the Input context's six component slots, 0 to 5, with names and types listed in the same
/// order; TotalComponents, 6, sizes each entity's component array and must equal both array
/// lengths.
/// </summary>
public static class InputComponentsLookup {
    public const int ActionSet = 0;
    public const int Binding = 1;
    public const int CommandPressed = 2;
    public const int Controller = 3;
    public const int JoinPressed = 4;
    public const int InputActionSetListener = 5;
    public const int TotalComponents = 6;
    public static readonly string[] componentNames = { "ActionSet", "Binding", "CommandPressed", "Controller", "JoinPressed", "InputActionSetListener" };
    public static readonly System.Type[] componentTypes = { typeof(ECS.ActionSet), typeof(ECS.Binding), typeof(ECS.CommandPressed), typeof(ECS.Controller), typeof(ECS.JoinPressed), typeof(InputActionSetListenerComponent) };
}
