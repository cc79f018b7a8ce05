/// <summary>
/// Wraps a game entity so each component can be read, tested, added, replaced and removed through
/// typed members instead of raw component indices. Each index comes from GameComponentsLookup, and
/// every call goes through the base Entitas.Entity methods. Data components follow one pattern:
/// Add, Replace and Remove, with Add and Replace first filling a pooled or new component. Marker
/// components are bool properties that attach a pooled or shared instance and carry no values.
/// Listener components hold one list per entity, and single listeners are added to or taken out of
/// it by changing that list and replacing the component.
/// </summary>
public sealed class GameEntity : Entitas.Entity, IActionSetEntity, IControllerEntity, ICourseEntity, IIngredientEntity {

    /// <summary>
    /// Casts whatever GetComponent returns for the ActionSet index, so read it only after
    /// hasActionSet is true; Entitas throws when the component is absent.
    /// </summary>
    public ECS.ActionSet actionSet { get { return (ECS.ActionSet)GetComponent(GameComponentsLookup.ActionSet); } }
    public bool hasActionSet { get { return HasComponent(GameComponentsLookup.ActionSet); } }

    /// <summary>
    /// AddComponent needs the component to be absent; Entitas throws if the entity already has one
    /// at this index, so call ReplaceActionSet when it might already be there.
    /// </summary>
    public void AddActionSet(GamePlayerActionSet newValue) {
        var index = GameComponentsLookup.ActionSet;
        // CreateComponent can hand back an instance from this index's pool that still holds an
        // earlier value, which is why value is written every time before the component is
        // attached.
        var component = CreateComponent<ECS.ActionSet>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a new component and passes it to ReplaceComponent instead of editing the attached
    /// one, so Entitas sees a real replacement and raises its replace event. If the component was
    /// absent, this adds it.
    /// </summary>
    public void ReplaceActionSet(GamePlayerActionSet newValue) {
        var index = GameComponentsLookup.ActionSet;
        var component = CreateComponent<ECS.ActionSet>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if no ActionSet is attached; guard with hasActionSet when unsure.
    /// </summary>
    public void RemoveActionSet() {
        RemoveComponent(GameComponentsLookup.ActionSet);
    }

    public ECS.Animator animator { get { return (ECS.Animator)GetComponent(GameComponentsLookup.Animator); } }
    public bool hasAnimator { get { return HasComponent(GameComponentsLookup.Animator); } }

    /// <summary>
    /// Stores the Unity Animator reference as given; a second AddAnimator on the same entity
    /// throws, while ReplaceAnimator does not.
    /// </summary>
    public void AddAnimator(UnityEngine.Animator newValue) {
        var index = GameComponentsLookup.Animator;
        var component = CreateComponent<ECS.Animator>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in a fresh component holding the new Animator; the component it replaces goes back to
    /// the pool for this index.
    /// </summary>
    public void ReplaceAnimator(UnityEngine.Animator newValue) {
        var index = GameComponentsLookup.Animator;
        var component = CreateComponent<ECS.Animator>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimator() {
        RemoveComponent(GameComponentsLookup.Animator);
    }

    public ECS.Avatar avatar { get { return (ECS.Avatar)GetComponent(GameComponentsLookup.Avatar); } }
    public bool hasAvatar { get { return HasComponent(GameComponentsLookup.Avatar); } }

    /// <summary>
    /// Links the entity to a scene GameObject that is held by reference, so destroying that object
    /// in Unity leaves a destroyed reference in the component.
    /// </summary>
    public void AddAvatar(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.Avatar;
        var component = CreateComponent<ECS.Avatar>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Like ReplaceAnimator, it works whether or not an Avatar is attached yet.
    /// </summary>
    public void ReplaceAvatar(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.Avatar;
        var component = CreateComponent<ECS.Avatar>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAvatar() {
        RemoveComponent(GameComponentsLookup.Avatar);
    }

    /// <summary>
    /// The component's field is named ingredient and holds a GameObject, not an ingredient entity.
    /// </summary>
    public ECS.Carrying carrying { get { return (ECS.Carrying)GetComponent(GameComponentsLookup.Carrying); } }
    public bool hasCarrying { get { return HasComponent(GameComponentsLookup.Carrying); } }

    /// <summary>
    /// Throws if the entity already has Carrying; use ReplaceCarrying to change what is being
    /// carried.
    /// </summary>
    public void AddCarrying(UnityEngine.GameObject newIngredient) {
        var index = GameComponentsLookup.Carrying;
        var component = CreateComponent<ECS.Carrying>(index);
        component.ingredient = newIngredient;
        AddComponent(index, component);
    }

    public void ReplaceCarrying(UnityEngine.GameObject newIngredient) {
        var index = GameComponentsLookup.Carrying;
        var component = CreateComponent<ECS.Carrying>(index);
        component.ingredient = newIngredient;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing the component, not setting ingredient to null, is what makes hasCarrying false.
    /// </summary>
    public void RemoveCarrying() {
        RemoveComponent(GameComponentsLookup.Carrying);
    }

    /// <summary>
    /// The component wraps a List of ICarryingListener, and the list may be empty when it was last
    /// reduced with removeComponentWhenEmpty set to false.
    /// </summary>
    public CarryingListenerComponent carryingListener { get { return (CarryingListenerComponent)GetComponent(GameComponentsLookup.CarryingListener); } }
    public bool hasCarryingListener { get { return HasComponent(GameComponentsLookup.CarryingListener); } }

    /// <summary>
    /// Attaches the given list itself; later single-listener calls change this same list in place.
    /// </summary>
    public void AddCarryingListener(System.Collections.Generic.List<ICarryingListener> newValue) {
        var index = GameComponentsLookup.CarryingListener;
        var component = CreateComponent<CarryingListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCarryingListener(System.Collections.Generic.List<ICarryingListener> newValue) {
        var index = GameComponentsLookup.CarryingListener;
        var component = CreateComponent<CarryingListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCarryingListener() {
        RemoveComponent(GameComponentsLookup.CarryingListener);
    }

    /// <summary>
    /// Appends one listener, creating the list only when no CarryingListener component exists yet.
    /// </summary>
    public void AddCarryingListener(ICarryingListener value) {
        // The attached list is reused, so code holding a reference to it sees the new entry.
        var listeners = hasCarryingListener
            ? carryingListener.value
            : new System.Collections.Generic.List<ICarryingListener>();
        // No duplicate check: adding the same listener twice stores two entries, and one removal
        // takes out only one of them.
        listeners.Add(value);
        // Replace instead of Add because the component may already be present, which would make
        // AddComponent throw; it also raises the replace event for the changed list.
        ReplaceCarryingListener(listeners);
    }

    /// <summary>
    /// Reads carryingListener directly, so the component must exist; calling this on an entity
    /// without one makes the getter throw.
    /// </summary>
    public void RemoveCarryingListener(ICarryingListener value, bool removeComponentWhenEmpty = true) {
        var listeners = carryingListener.value;
        // List.Remove drops only the first matching entry and returns false without error when the
        // listener is absent; the component is still replaced afterwards.
        listeners.Remove(value);
        // With listeners [a, b], removing a leaves a count of 1 and the component is replaced;
        // removing b then gives 0 and the component is removed. With the flag false, an empty list
        // stays attached.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCarryingListener();
        } else {
            ReplaceCarryingListener(listeners);
        }
    }

    /// <summary>
    /// One instance shared by every entity of this class; the setter below never writes any field
    /// on it, so it serves only as a marker.
    /// </summary>
    static readonly ECS.Collected collectedComponent = new ECS.Collected();

    /// <summary>
    /// A marker: true means a Collected component is attached, false means it is not.
    /// </summary>
    public bool isCollected {
        get { return HasComponent(GameComponentsLookup.Collected); }
        set {
            // Returning early when the state already matches keeps AddComponent from throwing on a
            // duplicate and RemoveComponent from throwing on a missing component.
            if (value != isCollected) {
                var index = GameComponentsLookup.Collected;
                if (value) {
                    // Prefers a component from this index's pool, which Entitas refills when
                    // components are removed or replaced.
                    var componentPool = GetComponentPool(index);
                    // With an empty pool, the shared static instance is used, so no allocation
                    // happens.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : collectedComponent;

                    AddComponent(index, component);
                } else {
                    // The removed instance, possibly the shared one, can be pushed back into the
                    // pool and popped again for another entity.
                    RemoveComponent(index);
                }
            }
        }
    }

    public CollectedListenerComponent collectedListener { get { return (CollectedListenerComponent)GetComponent(GameComponentsLookup.CollectedListener); } }
    public bool hasCollectedListener { get { return HasComponent(GameComponentsLookup.CollectedListener); } }

    /// <summary>
    /// Adds the component holding this list, whether the list is empty or not, and throws if a
    /// CollectedListener is already attached.
    /// </summary>
    public void AddCollectedListener(System.Collections.Generic.List<ICollectedListener> newValue) {
        var index = GameComponentsLookup.CollectedListener;
        var component = CreateComponent<CollectedListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCollectedListener(System.Collections.Generic.List<ICollectedListener> newValue) {
        var index = GameComponentsLookup.CollectedListener;
        var component = CreateComponent<CollectedListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCollectedListener() {
        RemoveComponent(GameComponentsLookup.CollectedListener);
    }

    /// <summary>
    /// Same growth rule as the carrying listeners: the list is created on first use and then
    /// extended in place.
    /// </summary>
    public void AddCollectedListener(ICollectedListener value) {
        var listeners = hasCollectedListener
            ? collectedListener.value
            : new System.Collections.Generic.List<ICollectedListener>();
        listeners.Add(value);
        ReplaceCollectedListener(listeners);
    }

    /// <summary>
    /// Removing the last listener with removeComponentWhenEmpty false keeps hasCollectedListener
    /// true with an empty list.
    /// </summary>
    public void RemoveCollectedListener(ICollectedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = collectedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCollectedListener();
        } else {
            ReplaceCollectedListener(listeners);
        }
    }

    public ECS.Controller controller { get { return (ECS.Controller)GetComponent(GameComponentsLookup.Controller); } }
    public bool hasController { get { return HasComponent(GameComponentsLookup.Controller); } }

    /// <summary>
    /// Holds an InControl.InputDevice reference; the component's field is named device, not value.
    /// </summary>
    public void AddController(InControl.InputDevice newDevice) {
        var index = GameComponentsLookup.Controller;
        var component = CreateComponent<ECS.Controller>(index);
        component.device = newDevice;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the device creates a new component each time, so systems that watch replacements
    /// see the change.
    /// </summary>
    public void ReplaceController(InControl.InputDevice newDevice) {
        var index = GameComponentsLookup.Controller;
        var component = CreateComponent<ECS.Controller>(index);
        component.device = newDevice;
        ReplaceComponent(index, component);
    }

    public void RemoveController() {
        RemoveComponent(GameComponentsLookup.Controller);
    }

    public ECS.Cooker cooker { get { return (ECS.Cooker)GetComponent(GameComponentsLookup.Cooker); } }
    public bool hasCooker { get { return HasComponent(GameComponentsLookup.Cooker); } }

    /// <summary>
    /// Writes both player and meal before attaching, since a pooled component could still hold
    /// another entity's pair. The meal is a MealEntity, a type apart from GameEntity.
    /// </summary>
    public void AddCooker(GameEntity newPlayer, MealEntity newMeal) {
        var index = GameComponentsLookup.Cooker;
        var component = CreateComponent<ECS.Cooker>(index);
        component.player = newPlayer;
        component.meal = newMeal;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields must be supplied; to change one, pass the other's current value read from
    /// cooker.
    /// </summary>
    public void ReplaceCooker(GameEntity newPlayer, MealEntity newMeal) {
        var index = GameComponentsLookup.Cooker;
        var component = CreateComponent<ECS.Cooker>(index);
        component.player = newPlayer;
        component.meal = newMeal;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Takes off the player and meal references together.
    /// </summary>
    public void RemoveCooker() {
        RemoveComponent(GameComponentsLookup.Cooker);
    }

    /// <summary>
    /// Shared marker instance used when the CookingMode pool is empty.
    /// </summary>
    static readonly ECS.CookingMode cookingModeComponent = new ECS.CookingMode();

    /// <summary>
    /// Setting true when CookingMode is already attached, or false when it is not, changes nothing
    /// and raises no event.
    /// </summary>
    public bool isCookingMode {
        get { return HasComponent(GameComponentsLookup.CookingMode); }
        set {
            if (value != isCookingMode) {
                var index = GameComponentsLookup.CookingMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cookingModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Like the other listener getters, this throws when the component is absent; check
    /// hasCookingModeListener first.
    /// </summary>
    public CookingModeListenerComponent cookingModeListener { get { return (CookingModeListenerComponent)GetComponent(GameComponentsLookup.CookingModeListener); } }
    public bool hasCookingModeListener { get { return HasComponent(GameComponentsLookup.CookingModeListener); } }

    /// <summary>
    /// The given list becomes the entity's own, so the single-listener overloads below edit it in
    /// place.
    /// </summary>
    public void AddCookingModeListener(System.Collections.Generic.List<ICookingModeListener> newValue) {
        var index = GameComponentsLookup.CookingModeListener;
        var component = CreateComponent<CookingModeListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCookingModeListener(System.Collections.Generic.List<ICookingModeListener> newValue) {
        var index = GameComponentsLookup.CookingModeListener;
        var component = CreateComponent<CookingModeListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCookingModeListener() {
        RemoveComponent(GameComponentsLookup.CookingModeListener);
    }

    /// <summary>
    /// If a CookingModeListener component exists, the listener is added to its list; if not, a new
    /// one-element list is attached.
    /// </summary>
    public void AddCookingModeListener(ICookingModeListener value) {
        var listeners = hasCookingModeListener
            ? cookingModeListener.value
            : new System.Collections.Generic.List<ICookingModeListener>();
        listeners.Add(value);
        ReplaceCookingModeListener(listeners);
    }

    /// <summary>
    /// Needs an attached CookingModeListener; a listener that was never added leaves the list as it
    /// was, and the component is still replaced.
    /// </summary>
    public void RemoveCookingModeListener(ICookingModeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = cookingModeListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCookingModeListener();
        } else {
            ReplaceCookingModeListener(listeners);
        }
    }

    public ECS.Course course { get { return (ECS.Course)GetComponent(GameComponentsLookup.Course); } }
    public bool hasCourse { get { return HasComponent(GameComponentsLookup.Course); } }

    /// <summary>
    /// Stores a Courses value, whose type is not shown, in the component's value field.
    /// </summary>
    public void AddCourse(Courses newValue) {
        var index = GameComponentsLookup.Course;
        var component = CreateComponent<ECS.Course>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works with or without a Course already attached.
    /// </summary>
    public void ReplaceCourse(Courses newValue) {
        var index = GameComponentsLookup.Course;
        var component = CreateComponent<ECS.Course>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCourse() {
        RemoveComponent(GameComponentsLookup.Course);
    }

    public ECS.Creation creation { get { return (ECS.Creation)GetComponent(GameComponentsLookup.Creation); } }
    public bool hasCreation { get { return HasComponent(GameComponentsLookup.Creation); } }

    /// <summary>
    /// Points this game entity at a MealEntity, which is a type apart from GameEntity.
    /// </summary>
    public void AddCreation(MealEntity newMeal) {
        var index = GameComponentsLookup.Creation;
        var component = CreateComponent<ECS.Creation>(index);
        component.meal = newMeal;
        AddComponent(index, component);
    }

    /// <summary>
    /// A new component is filled and swapped in; the old one is not edited.
    /// </summary>
    public void ReplaceCreation(MealEntity newMeal) {
        var index = GameComponentsLookup.Creation;
        var component = CreateComponent<ECS.Creation>(index);
        component.meal = newMeal;
        ReplaceComponent(index, component);
    }

    public void RemoveCreation() {
        RemoveComponent(GameComponentsLookup.Creation);
    }

    /// <summary>
    /// Shared Detached marker instance, used when the pool for this index is empty.
    /// </summary>
    static readonly ECS.Detached detachedComponent = new ECS.Detached();

    /// <summary>
    /// Named wasDetached rather than isDetached, but it behaves like the other markers: it reads
    /// and sets whether a Detached component is attached.
    /// </summary>
    public bool wasDetached {
        get { return HasComponent(GameComponentsLookup.Detached); }
        set {
            if (value != wasDetached) {
                var index = GameComponentsLookup.Detached;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : detachedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds two camera references, camera and fallback.
    /// </summary>
    public ECS.FollowCam followCam { get { return (ECS.FollowCam)GetComponent(GameComponentsLookup.FollowCam); } }
    public bool hasFollowCam { get { return HasComponent(GameComponentsLookup.FollowCam); } }

    /// <summary>
    /// Both cameras are written on every add, since a pooled component may carry old references;
    /// passing null stores null.
    /// </summary>
    public void AddFollowCam(UnityEngine.Camera newCamera, UnityEngine.Camera newFallback) {
        var index = GameComponentsLookup.FollowCam;
        var component = CreateComponent<ECS.FollowCam>(index);
        component.camera = newCamera;
        component.fallback = newFallback;
        AddComponent(index, component);
    }

    /// <summary>
    /// Give both cameras even when only one changes; read followCam first to keep the other.
    /// </summary>
    public void ReplaceFollowCam(UnityEngine.Camera newCamera, UnityEngine.Camera newFallback) {
        var index = GameComponentsLookup.FollowCam;
        var component = CreateComponent<ECS.FollowCam>(index);
        component.camera = newCamera;
        component.fallback = newFallback;
        ReplaceComponent(index, component);
    }

    public void RemoveFollowCam() {
        RemoveComponent(GameComponentsLookup.FollowCam);
    }

    /// <summary>
    /// Listener list type used for ActionSet changes on this entity.
    /// </summary>
    public GameActionSetListenerComponent gameActionSetListener { get { return (GameActionSetListenerComponent)GetComponent(GameComponentsLookup.GameActionSetListener); } }
    public bool hasGameActionSetListener { get { return HasComponent(GameComponentsLookup.GameActionSetListener); } }

    /// <summary>
    /// Throws if a GameActionSetListener is already attached; to add to an existing list, use the
    /// single-listener overload.
    /// </summary>
    public void AddGameActionSetListener(System.Collections.Generic.List<IGameActionSetListener> newValue) {
        var index = GameComponentsLookup.GameActionSetListener;
        var component = CreateComponent<GameActionSetListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameActionSetListener(System.Collections.Generic.List<IGameActionSetListener> newValue) {
        var index = GameComponentsLookup.GameActionSetListener;
        var component = CreateComponent<GameActionSetListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameActionSetListener() {
        RemoveComponent(GameComponentsLookup.GameActionSetListener);
    }

    /// <summary>
    /// Adds one IGameActionSetListener, creating the list if needed, then replaces the component so
    /// the change is seen.
    /// </summary>
    public void AddGameActionSetListener(IGameActionSetListener value) {
        var listeners = hasGameActionSetListener
            ? gameActionSetListener.value
            : new System.Collections.Generic.List<IGameActionSetListener>();
        listeners.Add(value);
        ReplaceGameActionSetListener(listeners);
    }

    /// <summary>
    /// Needs hasGameActionSetListener to be true, because the list is read without a check.
    /// </summary>
    public void RemoveGameActionSetListener(IGameActionSetListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameActionSetListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameActionSetListener();
        } else {
            ReplaceGameActionSetListener(listeners);
        }
    }

    /// <summary>
    /// Listener list type used for Course changes on this entity.
    /// </summary>
    public GameCourseListenerComponent gameCourseListener { get { return (GameCourseListenerComponent)GetComponent(GameComponentsLookup.GameCourseListener); } }
    public bool hasGameCourseListener { get { return HasComponent(GameComponentsLookup.GameCourseListener); } }

    public void AddGameCourseListener(System.Collections.Generic.List<IGameCourseListener> newValue) {
        var index = GameComponentsLookup.GameCourseListener;
        var component = CreateComponent<GameCourseListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameCourseListener(System.Collections.Generic.List<IGameCourseListener> newValue) {
        var index = GameComponentsLookup.GameCourseListener;
        var component = CreateComponent<GameCourseListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameCourseListener() {
        RemoveComponent(GameComponentsLookup.GameCourseListener);
    }

    /// <summary>
    /// Extends the attached list in place, or starts a new one when there is none.
    /// </summary>
    public void AddGameCourseListener(IGameCourseListener value) {
        var listeners = hasGameCourseListener
            ? gameCourseListener.value
            : new System.Collections.Generic.List<IGameCourseListener>();
        listeners.Add(value);
        ReplaceGameCourseListener(listeners);
    }

    /// <summary>
    /// Once the last listener is removed and removeComponentWhenEmpty is true,
    /// hasGameCourseListener turns false.
    /// </summary>
    public void RemoveGameCourseListener(IGameCourseListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameCourseListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameCourseListener();
        } else {
            ReplaceGameCourseListener(listeners);
        }
    }

    /// <summary>
    /// The component's field is name, a plain string.
    /// </summary>
    public ECS.Ingredient ingredient { get { return (ECS.Ingredient)GetComponent(GameComponentsLookup.Ingredient); } }
    public bool hasIngredient { get { return HasComponent(GameComponentsLookup.Ingredient); } }

    /// <summary>
    /// Throws if an Ingredient is already attached; the string is stored as given, null included.
    /// </summary>
    public void AddIngredient(string newName) {
        var index = GameComponentsLookup.Ingredient;
        var component = CreateComponent<ECS.Ingredient>(index);
        component.name = newName;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the name goes through a new component so replace listeners fire.
    /// </summary>
    public void ReplaceIngredient(string newName) {
        var index = GameComponentsLookup.Ingredient;
        var component = CreateComponent<ECS.Ingredient>(index);
        component.name = newName;
        ReplaceComponent(index, component);
    }

    public void RemoveIngredient() {
        RemoveComponent(GameComponentsLookup.Ingredient);
    }

    /// <summary>
    /// Shared Loser marker instance.
    /// </summary>
    static readonly ECS.Loser loserComponent = new ECS.Loser();

    /// <summary>
    /// Marks or unmarks the entity; a pooled instance is used first, then the shared one.
    /// </summary>
    public bool isLoser {
        get { return HasComponent(GameComponentsLookup.Loser); }
        set {
            if (value != isLoser) {
                var index = GameComponentsLookup.Loser;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : loserComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Name component stores its string in value, unlike Ingredient, which uses name.
    /// </summary>
    public ECS.Name name { get { return (ECS.Name)GetComponent(GameComponentsLookup.Name); } }
    public bool hasName { get { return HasComponent(GameComponentsLookup.Name); } }

    /// <summary>
    /// Throws if a Name is already attached.
    /// </summary>
    public void AddName(string newValue) {
        var index = GameComponentsLookup.Name;
        var component = CreateComponent<ECS.Name>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceName(string newValue) {
        var index = GameComponentsLookup.Name;
        var component = CreateComponent<ECS.Name>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveName() {
        RemoveComponent(GameComponentsLookup.Name);
    }

    /// <summary>
    /// Shared Player marker instance.
    /// </summary>
    static readonly ECS.Player playerComponent = new ECS.Player();

    /// <summary>
    /// True attaches a Player marker and false removes it; repeated sets with the same value do
    /// nothing.
    /// </summary>
    public bool isPlayer {
        get { return HasComponent(GameComponentsLookup.Player); }
        set {
            if (value != isPlayer) {
                var index = GameComponentsLookup.Player;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public PlayerListenerComponent playerListener { get { return (PlayerListenerComponent)GetComponent(GameComponentsLookup.PlayerListener); } }
    public bool hasPlayerListener { get { return HasComponent(GameComponentsLookup.PlayerListener); } }

    /// <summary>
    /// Attaches the given list as this entity's player listener list.
    /// </summary>
    public void AddPlayerListener(System.Collections.Generic.List<IPlayerListener> newValue) {
        var index = GameComponentsLookup.PlayerListener;
        var component = CreateComponent<PlayerListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerListener(System.Collections.Generic.List<IPlayerListener> newValue) {
        var index = GameComponentsLookup.PlayerListener;
        var component = CreateComponent<PlayerListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerListener() {
        RemoveComponent(GameComponentsLookup.PlayerListener);
    }

    /// <summary>
    /// Adds to the existing player listener list, or creates one on first use.
    /// </summary>
    public void AddPlayerListener(IPlayerListener value) {
        var listeners = hasPlayerListener
            ? playerListener.value
            : new System.Collections.Generic.List<IPlayerListener>();
        listeners.Add(value);
        ReplacePlayerListener(listeners);
    }

    /// <summary>
    /// Reading playerListener throws if the component is missing, so call this only after at least
    /// one add.
    /// </summary>
    public void RemovePlayerListener(IPlayerListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerListener();
        } else {
            // Runs when listeners remain, or when the flag is false and the list is empty.
            ReplacePlayerListener(listeners);
        }
    }

    public ECS.Prompt prompt { get { return (ECS.Prompt)GetComponent(GameComponentsLookup.Prompt); } }
    public bool hasPrompt { get { return HasComponent(GameComponentsLookup.Prompt); } }

    /// <summary>
    /// Three UI references, a RectTransform, a UI Text and an Animator, are written together before
    /// attaching.
    /// </summary>
    public void AddPrompt(UnityEngine.RectTransform newTransform, UnityEngine.UI.Text newText, UnityEngine.Animator newAnimator) {
        var index = GameComponentsLookup.Prompt;
        var component = CreateComponent<ECS.Prompt>(index);
        component.transform = newTransform;
        component.text = newText;
        component.animator = newAnimator;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is supplied again; omitting one is not possible, so read prompt to keep current
    /// values.
    /// </summary>
    public void ReplacePrompt(UnityEngine.RectTransform newTransform, UnityEngine.UI.Text newText, UnityEngine.Animator newAnimator) {
        var index = GameComponentsLookup.Prompt;
        var component = CreateComponent<ECS.Prompt>(index);
        component.transform = newTransform;
        component.text = newText;
        component.animator = newAnimator;
        ReplaceComponent(index, component);
    }

    public void RemovePrompt() {
        RemoveComponent(GameComponentsLookup.Prompt);
    }

    public ECS.Race race { get { return (ECS.Race)GetComponent(GameComponentsLookup.Race); } }
    public bool hasRace { get { return HasComponent(GameComponentsLookup.Race); } }

    /// <summary>
    /// The checkpoint list is stored by reference; changing it later changes what the component
    /// holds without raising a replace event.
    /// </summary>
    public void AddRace(System.Collections.Generic.List<UnityEngine.GameObject> newCheckPoints) {
        var index = GameComponentsLookup.Race;
        var component = CreateComponent<ECS.Race>(index);
        component.checkPoints = newCheckPoints;
        AddComponent(index, component);
    }

    /// <summary>
    /// Calling this with the same list after editing it is a way to raise the replace event.
    /// </summary>
    public void ReplaceRace(System.Collections.Generic.List<UnityEngine.GameObject> newCheckPoints) {
        var index = GameComponentsLookup.Race;
        var component = CreateComponent<ECS.Race>(index);
        component.checkPoints = newCheckPoints;
        ReplaceComponent(index, component);
    }

    public void RemoveRace() {
        RemoveComponent(GameComponentsLookup.Race);
    }

    /// <summary>
    /// Shared RaceOver marker instance.
    /// </summary>
    static readonly ECS.RaceOver raceOverComponent = new ECS.RaceOver();

    /// <summary>
    /// The setter attaches or removes the marker only when the requested state differs from the
    /// current one.
    /// </summary>
    public bool isRaceOver {
        get { return HasComponent(GameComponentsLookup.RaceOver); }
        set {
            if (value != isRaceOver) {
                var index = GameComponentsLookup.RaceOver;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : raceOverComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Listener list type used when the RaceOver marker changes.
    /// </summary>
    public RaceOverListenerComponent raceOverListener { get { return (RaceOverListenerComponent)GetComponent(GameComponentsLookup.RaceOverListener); } }
    public bool hasRaceOverListener { get { return HasComponent(GameComponentsLookup.RaceOverListener); } }

    public void AddRaceOverListener(System.Collections.Generic.List<IRaceOverListener> newValue) {
        var index = GameComponentsLookup.RaceOverListener;
        var component = CreateComponent<RaceOverListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRaceOverListener(System.Collections.Generic.List<IRaceOverListener> newValue) {
        var index = GameComponentsLookup.RaceOverListener;
        var component = CreateComponent<RaceOverListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRaceOverListener() {
        RemoveComponent(GameComponentsLookup.RaceOverListener);
    }

    /// <summary>
    /// Adds one listener and replaces the component, creating the list when none exists.
    /// </summary>
    public void AddRaceOverListener(IRaceOverListener value) {
        var listeners = hasRaceOverListener
            ? raceOverListener.value
            : new System.Collections.Generic.List<IRaceOverListener>();
        listeners.Add(value);
        ReplaceRaceOverListener(listeners);
    }

    /// <summary>
    /// Needs an attached RaceOverListener; removing the last listener removes the component unless
    /// the flag is false.
    /// </summary>
    public void RemoveRaceOverListener(IRaceOverListener value, bool removeComponentWhenEmpty = true) {
        var listeners = raceOverListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveRaceOverListener();
        } else {
            ReplaceRaceOverListener(listeners);
        }
    }

    /// <summary>
    /// Shared RacingMode marker instance.
    /// </summary>
    static readonly ECS.RacingMode racingModeComponent = new ECS.RacingMode();

    /// <summary>
    /// Same marker behaviour as isCookingMode, but for the RacingMode index.
    /// </summary>
    public bool isRacingMode {
        get { return HasComponent(GameComponentsLookup.RacingMode); }
        set {
            if (value != isRacingMode) {
                var index = GameComponentsLookup.RacingMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : racingModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Listener list type used when the RacingMode marker changes.
    /// </summary>
    public RacingModeListenerComponent racingModeListener { get { return (RacingModeListenerComponent)GetComponent(GameComponentsLookup.RacingModeListener); } }
    public bool hasRacingModeListener { get { return HasComponent(GameComponentsLookup.RacingModeListener); } }

    public void AddRacingModeListener(System.Collections.Generic.List<IRacingModeListener> newValue) {
        var index = GameComponentsLookup.RacingModeListener;
        var component = CreateComponent<RacingModeListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRacingModeListener(System.Collections.Generic.List<IRacingModeListener> newValue) {
        var index = GameComponentsLookup.RacingModeListener;
        var component = CreateComponent<RacingModeListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRacingModeListener() {
        RemoveComponent(GameComponentsLookup.RacingModeListener);
    }

    /// <summary>
    /// The new listener goes on the end of the list; duplicates are kept.
    /// </summary>
    public void AddRacingModeListener(IRacingModeListener value) {
        var listeners = hasRacingModeListener
            ? racingModeListener.value
            : new System.Collections.Generic.List<IRacingModeListener>();
        listeners.Add(value);
        ReplaceRacingModeListener(listeners);
    }

    /// <summary>
    /// With removeComponentWhenEmpty false and listeners [a], removing a leaves an empty list that
    /// stays attached.
    /// </summary>
    public void RemoveRacingModeListener(IRacingModeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = racingModeListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveRacingModeListener();
        } else {
            ReplaceRacingModeListener(listeners);
        }
    }

    /// <summary>
    /// Wraps a UnityEngine.Rigidbody in the component's value field.
    /// </summary>
    public ECS.Rigidbody rigidbody { get { return (ECS.Rigidbody)GetComponent(GameComponentsLookup.Rigidbody); } }
    public bool hasRigidbody { get { return HasComponent(GameComponentsLookup.Rigidbody); } }

    /// <summary>
    /// Throws if a Rigidbody component is already attached.
    /// </summary>
    public void AddRigidbody(UnityEngine.Rigidbody newValue) {
        var index = GameComponentsLookup.Rigidbody;
        var component = CreateComponent<ECS.Rigidbody>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRigidbody(UnityEngine.Rigidbody newValue) {
        var index = GameComponentsLookup.Rigidbody;
        var component = CreateComponent<ECS.Rigidbody>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRigidbody() {
        RemoveComponent(GameComponentsLookup.Rigidbody);
    }

    /// <summary>
    /// Holds a list of Transforms.
    /// </summary>
    public ECS.Slots slots { get { return (ECS.Slots)GetComponent(GameComponentsLookup.Slots); } }
    public bool hasSlots { get { return HasComponent(GameComponentsLookup.Slots); } }

    /// <summary>
    /// The Transform list is stored by reference, not copied.
    /// </summary>
    public void AddSlots(System.Collections.Generic.List<UnityEngine.Transform> newValue) {
        var index = GameComponentsLookup.Slots;
        var component = CreateComponent<ECS.Slots>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Pass a new or edited list here to raise the replace event.
    /// </summary>
    public void ReplaceSlots(System.Collections.Generic.List<UnityEngine.Transform> newValue) {
        var index = GameComponentsLookup.Slots;
        var component = CreateComponent<ECS.Slots>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSlots() {
        RemoveComponent(GameComponentsLookup.Slots);
    }

    /// <summary>
    /// Shared Winner marker instance.
    /// </summary>
    static readonly ECS.Winner winnerComponent = new ECS.Winner();

    /// <summary>
    /// Setting true attaches the Winner marker; false removes it only if it is attached.
    /// </summary>
    public bool isWinner {
        get { return HasComponent(GameComponentsLookup.Winner); }
        set {
            if (value != isWinner) {
                var index = GameComponentsLookup.Winner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : winnerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Listener list type used when the Winner marker changes.
    /// </summary>
    public WinnerListenerComponent winnerListener { get { return (WinnerListenerComponent)GetComponent(GameComponentsLookup.WinnerListener); } }
    public bool hasWinnerListener { get { return HasComponent(GameComponentsLookup.WinnerListener); } }

    public void AddWinnerListener(System.Collections.Generic.List<IWinnerListener> newValue) {
        var index = GameComponentsLookup.WinnerListener;
        var component = CreateComponent<WinnerListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWinnerListener(System.Collections.Generic.List<IWinnerListener> newValue) {
        var index = GameComponentsLookup.WinnerListener;
        var component = CreateComponent<WinnerListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWinnerListener() {
        RemoveComponent(GameComponentsLookup.WinnerListener);
    }

    /// <summary>
    /// Appends to the existing winner listener list, or creates one first.
    /// </summary>
    public void AddWinnerListener(IWinnerListener value) {
        var listeners = hasWinnerListener
            ? winnerListener.value
            : new System.Collections.Generic.List<IWinnerListener>();
        listeners.Add(value);
        ReplaceWinnerListener(listeners);
    }

    /// <summary>
    /// Reads winnerListener without a check, so an entity with no WinnerListener throws here.
    /// </summary>
    public void RemoveWinnerListener(IWinnerListener value, bool removeComponentWhenEmpty = true) {
        var listeners = winnerListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            // Reached only when the flag is true and the list is now empty.
            RemoveWinnerListener();
        } else {
            // Replaces with the same list, which may be empty when the flag is false.
            ReplaceWinnerListener(listeners);
        }
    }
}
