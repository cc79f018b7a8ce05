/// <summary>
/// Gives Input entities typed access to six components: the data components ActionSet, Binding and
/// Controller, the flags CommandPressed and JoinPressed, and a list of action-set listeners. Each
/// data component gets a getter, a has-check and Add, Replace and Remove methods that fill a
/// component taken from the entity's pool and hand it to Entitas under its InputComponentsLookup
/// index. The flags are bool properties that add or remove a component. The listener helpers keep
/// one list per entity and push every change through Replace.
/// </summary>
public sealed class InputEntity : Entitas.Entity, IActionSetEntity, IControllerEntity {
    /// <summary>
    /// Casts the raw slot; when the entity lacks ActionSet this is null, so check hasActionSet
    /// first.
    /// </summary>
    public ECS.ActionSet actionSet { get { return (ECS.ActionSet)GetComponent(InputComponentsLookup.ActionSet); } }
    public bool hasActionSet { get { return HasComponent(InputComponentsLookup.ActionSet); } }

    public void AddActionSet(GamePlayerActionSet newValue) {
        const int index = InputComponentsLookup.ActionSet;
        // CreateComponent may hand back a pooled instance that was used before, so value is set
        // every time rather than assumed fresh.
        var component = CreateComponent<ECS.ActionSet>(index);
        component.value = newValue;
        // AddComponent fails if ActionSet is already present; ReplaceActionSet overwrites it or
        // adds it without that check.
        AddComponent(index, component);
    }

    public void ReplaceActionSet(GamePlayerActionSet newValue) {
        const int index = InputComponentsLookup.ActionSet;
        var component = CreateComponent<ECS.ActionSet>(index);
        component.value = newValue;
        // Replace adds the component when it is missing and otherwise swaps it in, raising a
        // replaced event that reactive systems can observe.
        ReplaceComponent(index, component);
    }

    public void RemoveActionSet() {
        // Fails if the entity has no ActionSet.
        RemoveComponent(InputComponentsLookup.ActionSet);
    }

    public ECS.Binding binding { get { return (ECS.Binding)GetComponent(InputComponentsLookup.Binding); } }
    public bool hasBinding { get { return HasComponent(InputComponentsLookup.Binding); } }

    public void AddBinding(GameEntity newPlayer) {
        const int index = InputComponentsLookup.Binding;
        var component = CreateComponent<ECS.Binding>(index);
        // Links this input entity to a Game entity; the reference is stored as given, and null is
        // not rejected here.
        component.player = newPlayer;
        AddComponent(index, component);
    }

    public void ReplaceBinding(GameEntity newPlayer) {
        const int index = InputComponentsLookup.Binding;
        var component = CreateComponent<ECS.Binding>(index);
        component.player = newPlayer;
        ReplaceComponent(index, component);
    }

    public void RemoveBinding() {
        RemoveComponent(InputComponentsLookup.Binding);
    }

    /// <summary>
    /// Shared instance used only when this index's pool is empty.
    /// </summary>
    static readonly ECS.CommandPressed commandPressedComponent = new ECS.CommandPressed();

    public bool wasCommandPressed {
        get { return HasComponent(InputComponentsLookup.CommandPressed); }
        set {
            // Acts only on a real change, so setting true twice adds once, and setting false on an
            // entity without the flag does nothing instead of failing in RemoveComponent.
            if (value != wasCommandPressed) {
                const int index = InputComponentsLookup.CommandPressed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Entitas returns removed components to this pool, so later adds reuse them
                    // before falling back to the shared static instance.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : commandPressedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ECS.Controller controller { get { return (ECS.Controller)GetComponent(InputComponentsLookup.Controller); } }
    public bool hasController { get { return HasComponent(InputComponentsLookup.Controller); } }

    public void AddController(InControl.InputDevice newDevice) {
        const int index = InputComponentsLookup.Controller;
        var component = CreateComponent<ECS.Controller>(index);
        // Stores the InControl.InputDevice reference as given.
        component.device = newDevice;
        AddComponent(index, component);
    }

    public void ReplaceController(InControl.InputDevice newDevice) {
        const int index = InputComponentsLookup.Controller;
        var component = CreateComponent<ECS.Controller>(index);
        component.device = newDevice;
        ReplaceComponent(index, component);
    }

    public void RemoveController() {
        RemoveComponent(InputComponentsLookup.Controller);
    }

    public InputActionSetListenerComponent inputActionSetListener { get { return (InputActionSetListenerComponent)GetComponent(InputComponentsLookup.InputActionSetListener); } }
    public bool hasInputActionSetListener { get { return HasComponent(InputComponentsLookup.InputActionSetListener); } }

    public void AddInputActionSetListener(System.Collections.Generic.List<IInputActionSetListener> newValue) {
        const int index = InputComponentsLookup.InputActionSetListener;
        var component = CreateComponent<InputActionSetListenerComponent>(index);
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputActionSetListener(System.Collections.Generic.List<IInputActionSetListener> newValue) {
        const int index = InputComponentsLookup.InputActionSetListener;
        var component = CreateComponent<InputActionSetListenerComponent>(index);
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputActionSetListener() {
        RemoveComponent(InputComponentsLookup.InputActionSetListener);
    }

    public void AddInputActionSetListener(IInputActionSetListener value) {
        // Appends to the existing list object when the component is present, otherwise starts a
        // new list; duplicates are not checked, so adding one listener twice stores it twice.
        var listeners = hasInputActionSetListener
            ? inputActionSetListener.value
            : new System.Collections.Generic.List<IInputActionSetListener>();
        listeners.Add(value);
        // Replacing with the same list raises a replaced event so the change is seen, and on the
        // first call adds the component.
        ReplaceInputActionSetListener(listeners);
    }

    public void RemoveInputActionSetListener(IInputActionSetListener value, bool removeComponentWhenEmpty = true) {
        // The entity must already hold the listener component; the list is read straight from it.
        var listeners = inputActionSetListener.value;
        // List.Remove drops only the first matching entry and leaves the list unchanged when the
        // listener is absent.
        listeners.Remove(value);
        // With the default true, removing the last listener removes the component; passing false
        // keeps an empty list on the entity.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInputActionSetListener();
        } else {
            ReplaceInputActionSetListener(listeners);
        }
    }

    static readonly ECS.JoinPressed joinPressedComponent = new ECS.JoinPressed();

    /// <summary>
    /// Same flag pattern as wasCommandPressed, with its own shared instance and pool at index 4.
    /// </summary>
    public bool wasJoinPressed {
        get { return HasComponent(InputComponentsLookup.JoinPressed); }
        set {
            if (value != wasJoinPressed) {
                const int index = InputComponentsLookup.JoinPressed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : joinPressedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
