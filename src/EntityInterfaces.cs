/// <summary>
/// The accessors that entities of more than one context share, so code can take either entity.
/// </summary>
public interface IActionSetEntity {
    /// <summary>
    /// Matches ECS.ActionSet, which is tagged for both Game and Input, so a caller can read or set
    /// a player's actions on either entity type.
    /// </summary>
    ECS.ActionSet actionSet { get; }
    bool hasActionSet { get; }
    void AddActionSet(GamePlayerActionSet newValue);
    void ReplaceActionSet(GamePlayerActionSet newValue);
    void RemoveActionSet();
}

public interface IControllerEntity {
    ECS.Controller controller { get; }
    bool hasController { get; }
    /// <summary>
    /// Takes the device only; ECS.Controller keeps it in its field device.
    /// </summary>
    void AddController(InControl.InputDevice newDevice);
    void ReplaceController(InControl.InputDevice newDevice);
    void RemoveController();
}

public interface ICourseEntity {
    ECS.Course course { get; }
    bool hasCourse { get; }
    /// <summary>
    /// Course is tagged Game and Meal; Program reads it from a player's meal.
    /// </summary>
    void AddCourse(Courses newValue);
    void ReplaceCourse(Courses newValue);
    void RemoveCourse();
}

public interface IIngredientEntity {
    ECS.Ingredient ingredient { get; }
    bool hasIngredient { get; }
    void AddIngredient(string newName);
    void ReplaceIngredient(string newName);
    void RemoveIngredient();
}
