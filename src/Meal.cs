/*
 * Generated Entitas plumbing for the Meal context. MealComponentsLookup fixes an index for each
 * component, and MealEntity wraps the raw index-based calls in typed members. MealMatcher caches
 * one AllOf matcher per component, and MealContext is built from the lookup's count, names and
 * types. Value components come from CreateComponent, which may hand back a pooled instance, so
 * every field is assigned before Add or Replace; the two flag components reuse a pooled or shared
 * instance instead.
 */
using System.Collections.Generic;
using ECS;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

/// <summary>
/// Every member reads or writes a component by its MealComponentsLookup index.
/// </summary>
public sealed class MealEntity
    //-:cn.sub
    : Entity, ICourseEntity, IIngredientEntity
    //+:cn.sub
{
    /// <summary>
    /// Flag components carry no data, so one shared instance per flag stands in whenever that
    /// index's pool is empty.
    /// </summary>
    static readonly ECS.Cooked cookedComponent = new ECS.Cooked();
    static readonly ECS.Served servedComponent = new ECS.Served();

    /// <summary>
    /// GetComponent on a missing component throws in Entitas, so check hasChef before reading chef.
    /// </summary>
    public ECS.Chef chef { get { return (ECS.Chef)GetComponent(MealComponentsLookup.Chef); } }
    public bool hasChef { get { return HasComponent(MealComponentsLookup.Chef); } }

    /// <summary>
    /// AddComponent throws if Chef is already present; ReplaceChef adds or swaps it and raises the
    /// replace event.
    /// </summary>
    public void AddChef(GameEntity newPlayer)
    {
        var index = MealComponentsLookup.Chef;
        // May return a recycled instance from the pool, which is why player is set before adding.
        var component = CreateComponent<ECS.Chef>(index);
        component.player = newPlayer;
        AddComponent(index, component);
    }

    public void ReplaceChef(GameEntity newPlayer)
    {
        var index = MealComponentsLookup.Chef;
        var component = CreateComponent<ECS.Chef>(index);
        component.player = newPlayer;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// RemoveComponent throws when Chef is absent.
    /// </summary>
    public void RemoveChef()
    {
        RemoveComponent(MealComponentsLookup.Chef);
    }

    /// <summary>
    /// Setting the current value does nothing; true adds a pooled or the shared instance, and false
    /// removes the flag.
    /// </summary>
    public bool isCooked
    {
        get { return HasComponent(MealComponentsLookup.Cooked); }
        set
        {
            if (value != isCooked)
            {
                var index = MealComponentsLookup.Cooked;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    // Prefers a recycled instance; the shared static one is only a fallback.
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : cookedComponent;
                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ECS.Course course { get { return (ECS.Course)GetComponent(MealComponentsLookup.Course); } }
    public bool hasCourse { get { return HasComponent(MealComponentsLookup.Course); } }

    /// <summary>
    /// Same pattern as Chef: AddCourse fails if a course exists, and ReplaceCourse adds or swaps
    /// it.
    /// </summary>
    public void AddCourse(Courses newValue)
    {
        var index = MealComponentsLookup.Course;
        var component = CreateComponent<ECS.Course>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCourse(Courses newValue)
    {
        var index = MealComponentsLookup.Course;
        var component = CreateComponent<ECS.Course>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCourse()
    {
        RemoveComponent(MealComponentsLookup.Course);
    }

    public ECS.Ingredient ingredient { get { return (ECS.Ingredient)GetComponent(MealComponentsLookup.Ingredient); } }
    public bool hasIngredient { get { return HasComponent(MealComponentsLookup.Ingredient); } }

    public void AddIngredient(string newName)
    {
        var index = MealComponentsLookup.Ingredient;
        var component = CreateComponent<ECS.Ingredient>(index);
        component.name = newName;
        AddComponent(index, component);
    }

    public void ReplaceIngredient(string newName)
    {
        var index = MealComponentsLookup.Ingredient;
        var component = CreateComponent<ECS.Ingredient>(index);
        component.name = newName;
        ReplaceComponent(index, component);
    }

    public void RemoveIngredient()
    {
        RemoveComponent(MealComponentsLookup.Ingredient);
    }

    /// <summary>
    /// Keeps this entity's course-change listeners as one list inside a single component.
    /// </summary>
    public MealCourseListenerComponent mealCourseListener { get { return (MealCourseListenerComponent)GetComponent(MealComponentsLookup.MealCourseListener); } }
    public bool hasMealCourseListener { get { return HasComponent(MealComponentsLookup.MealCourseListener); } }

    public void AddMealCourseListener(List<IMealCourseListener> newValue)
    {
        var index = MealComponentsLookup.MealCourseListener;
        var component = CreateComponent<MealCourseListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMealCourseListener(List<IMealCourseListener> newValue)
    {
        var index = MealComponentsLookup.MealCourseListener;
        var component = CreateComponent<MealCourseListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMealCourseListener()
    {
        RemoveComponent(MealComponentsLookup.MealCourseListener);
    }

    /// <summary>
    /// Appends to the existing list in place, or starts a new one, then replaces the component so
    /// it is stored and the change signalled; adding the same listener twice registers it twice.
    /// </summary>
    public void AddMealCourseListener(IMealCourseListener value)
    {
        var listeners = hasMealCourseListener
            ? mealCourseListener.value
            : new List<IMealCourseListener>();
        listeners.Add(value);
        ReplaceMealCourseListener(listeners);
    }

    /// <summary>
    /// Removes one occurrence; an emptied list drops the whole component unless
    /// removeComponentWhenEmpty is false. Calling it without a listener component throws, since
    /// mealCourseListener reads a missing component.
    /// </summary>
    public void RemoveMealCourseListener(IMealCourseListener value, bool removeComponentWhenEmpty = true)
    {
        var listeners = mealCourseListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0)
        {
            RemoveMealCourseListener();
        }
        else
        {
            ReplaceMealCourseListener(listeners);
        }
    }

    public ECS.Recipe recipe { get { return (ECS.Recipe)GetComponent(MealComponentsLookup.Recipe); } }
    public bool hasRecipe { get { return HasComponent(MealComponentsLookup.Recipe); } }

    /// <summary>
    /// The component keeps the caller's list itself, so later edits to that list are visible
    /// through recipe; CookerBehaviour edits it in place and replaces it with the same list.
    /// </summary>
    public void AddRecipe(List<string> newIngredients)
    {
        var index = MealComponentsLookup.Recipe;
        var component = CreateComponent<ECS.Recipe>(index);
        component.ingredients = newIngredients;
        AddComponent(index, component);
    }

    public void ReplaceRecipe(List<string> newIngredients)
    {
        var index = MealComponentsLookup.Recipe;
        var component = CreateComponent<ECS.Recipe>(index);
        component.ingredients = newIngredients;
        ReplaceComponent(index, component);
    }

    public void RemoveRecipe()
    {
        RemoveComponent(MealComponentsLookup.Recipe);
    }

    public ECS.Review review { get { return (ECS.Review)GetComponent(MealComponentsLookup.Review); } }
    public bool hasReview { get { return HasComponent(MealComponentsLookup.Review); } }

    /// <summary>
    /// Review pairs a numeric score with a verdict string, and DisplayReviews shows both.
    /// </summary>
    public void AddReview(int newScore, string newVerdict)
    {
        // Both fields are set on the possibly recycled instance before it is added.
        var index = MealComponentsLookup.Review;
        var component = CreateComponent<ECS.Review>(index);
        component.score = newScore;
        component.verdict = newVerdict;
        AddComponent(index, component);
    }

    public void ReplaceReview(int newScore, string newVerdict)
    {
        var index = MealComponentsLookup.Review;
        var component = CreateComponent<ECS.Review>(index);
        component.score = newScore;
        component.verdict = newVerdict;
        ReplaceComponent(index, component);
    }

    public void RemoveReview()
    {
        RemoveComponent(MealComponentsLookup.Review);
    }

    /// <summary>
    /// Same add-once, remove-on-false flag pattern as isCooked.
    /// </summary>
    public bool isServed
    {
        get { return HasComponent(MealComponentsLookup.Served); }
        set
        {
            if (value != isServed)
            {
                var index = MealComponentsLookup.Served;
                if (value)
                {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : servedComponent;
                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }
}

/// <summary>
/// Static matcher cache: each property builds its matcher on first use and returns that same
/// instance afterwards.
/// </summary>
public sealed class MealMatcher
{
    static Entitas.IMatcher<MealEntity> _matcherChef;
    static Entitas.IMatcher<MealEntity> _matcherCooked;
    static Entitas.IMatcher<MealEntity> _matcherCourse;
    static Entitas.IMatcher<MealEntity> _matcherIngredient;
    static Entitas.IMatcher<MealEntity> _matcherMealCourseListener;
    static Entitas.IMatcher<MealEntity> _matcherRecipe;
    static Entitas.IMatcher<MealEntity> _matcherReview;
    static Entitas.IMatcher<MealEntity> _matcherServed;

    public static Entitas.IMatcher<MealEntity> Chef
    {
        get
        {
            if (_matcherChef == null)
            {
                // The cast exposes componentNames, which is set so the matcher's text shows
                // component names rather than bare indices.
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Chef);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherChef = matcher;
            }
            return _matcherChef;
        }
    }

    public static Entitas.IMatcher<MealEntity> Cooked
    {
        get
        {
            if (_matcherCooked == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Cooked);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherCooked = matcher;
            }
            return _matcherCooked;
        }
    }

    public static Entitas.IMatcher<MealEntity> Course
    {
        get
        {
            if (_matcherCourse == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Course);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherCourse = matcher;
            }
            return _matcherCourse;
        }
    }

    public static Entitas.IMatcher<MealEntity> Ingredient
    {
        get
        {
            if (_matcherIngredient == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Ingredient);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherIngredient = matcher;
            }
            return _matcherIngredient;
        }
    }

    public static Entitas.IMatcher<MealEntity> MealCourseListener
    {
        get
        {
            if (_matcherMealCourseListener == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.MealCourseListener);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherMealCourseListener = matcher;
            }
            return _matcherMealCourseListener;
        }
    }

    public static Entitas.IMatcher<MealEntity> Recipe
    {
        get
        {
            if (_matcherRecipe == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Recipe);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherRecipe = matcher;
            }
            return _matcherRecipe;
        }
    }

    public static Entitas.IMatcher<MealEntity> Review
    {
        get
        {
            if (_matcherReview == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Review);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherReview = matcher;
            }
            return _matcherReview;
        }
    }

    public static Entitas.IMatcher<MealEntity> Served
    {
        get
        {
            if (_matcherServed == null)
            {
                var matcher = (Entitas.Matcher<MealEntity>)Entitas.Matcher<MealEntity>.AllOf(MealComponentsLookup.Served);
                matcher.componentNames = MealComponentsLookup.componentNames;
                _matcherServed = matcher;
            }
            return _matcherServed;
        }
    }

    /// <summary>
    /// Combination matchers are built fresh on every call and never cached.
    /// </summary>
    public static Entitas.IAllOfMatcher<MealEntity> AllOf(params int[] indices)
    {
        return Entitas.Matcher<MealEntity>.AllOf(indices);
    }

    /// <summary>
    /// AllOf over matchers merges their component indices into one matcher.
    /// </summary>
    public static Entitas.IAllOfMatcher<MealEntity> AllOf(params Entitas.IMatcher<MealEntity>[] matchers)
    {
        return Entitas.Matcher<MealEntity>.AllOf(matchers);
    }

    /// <summary>
    /// AnyOf matches entities holding at least one of the given components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<MealEntity> AnyOf(params int[] indices)
    {
        return Entitas.Matcher<MealEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<MealEntity> AnyOf(params Entitas.IMatcher<MealEntity>[] matchers)
    {
        return Entitas.Matcher<MealEntity>.AnyOf(matchers);
    }
}

/// <summary>
/// Context attribute naming Meal, which the code generator uses to assign components to this
/// context.
/// </summary>
public sealed class MealAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute
{
    public MealAttribute() : base("Meal")
    {
    }
}

/// <summary>
/// Each index must equal its position in componentNames and componentTypes; TotalComponents is one
/// past the highest index, 7 plus 1 giving 8.
/// </summary>
public static class MealComponentsLookup
{
    public const int Chef = 0;
    public const int Cooked = 1;
    public const int Course = 2;
    public const int Ingredient = 3;
    public const int Recipe = 4;
    public const int Review = 5;
    public const int Served = 6;
    /// <summary>
    /// MealCourseListener sits last although the other names are alphabetical, and its position in
    /// both arrays below matches.
    /// </summary>
    public const int MealCourseListener = 7;

    public const int TotalComponents = 8;

    /// <summary>
    /// Indexed by the constants above; matchers and the context use it for readable names.
    /// </summary>
    public static readonly string[] componentNames =
    {
        "Chef",
        "Cooked",
        "Course",
        "Ingredient",
        "Recipe",
        "Review",
        "Served",
        "MealCourseListener"
    };

    /// <summary>
    /// Parallel to componentNames: entry i is the type stored at index i.
    /// </summary>
    public static readonly System.Type[] componentTypes =
    {
        typeof(ECS.Chef),
        typeof(ECS.Cooked),
        typeof(ECS.Course),
        typeof(ECS.Ingredient),
        typeof(ECS.Recipe),
        typeof(ECS.Review),
        typeof(ECS.Served),
        typeof(MealCourseListenerComponent)
    };
}

public sealed class MealContext
    //-:cn.sub
    : Entitas.Context<MealEntity>
    //+:cn.sub
{
    /// <summary>
    /// Sized to TotalComponents with creation index starting at 0, and each entity gets SafeAERC
    /// reference counting.
    /// </summary>
    public MealContext()
        //-:cn.sub
        : base(MealComponentsLookup.TotalComponents, 0,
            new Entitas.ContextInfo("Meal",
                MealComponentsLookup.componentNames,
                MealComponentsLookup.componentTypes),
            (entity) => new Entitas.SafeAERC(entity))
    //+:cn.sub
    {
    }
}
