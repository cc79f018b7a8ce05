// A small replacement for the Entitas ECS library, which is not on NuGet: entities with component
// slots and shared component pools, retained by their owners. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IComponent
    {
    }

    public interface IEntity
    {
        void Retain(object owner);
        void Release(object owner);
    }

    /// <summary>Automatic entity reference counting: who holds an entity.</summary>
    public interface IAERC
    {
        void Retain(object owner);
        void Release(object owner);
    }

    /// <summary>Records each owner, so the same owner retaining twice, or releasing without retaining, throws.</summary>
    public sealed class SafeAERC : IAERC
    {
        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>();

        public SafeAERC(IEntity entity) { _entity = entity; }

        public void Retain(object owner)
        {
            if (!_owners.Add(owner)) throw new InvalidOperationException(_entity + " is already retained by " + owner);
        }

        public void Release(object owner)
        {
            if (!_owners.Remove(owner)) throw new InvalidOperationException(_entity + " is not retained by " + owner);
        }
    }

    public sealed class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public class Entity : IEntity
    {
        IComponent[] _components;
        Stack<IComponent>[] _pools;
        IAERC _aerc;
        ContextInfo _info;
        Action<Entity, int, bool> _changed;
        Action<Entity> _destroyed;

        public int creationIndex { get; private set; }

        /// <summary>changed gets the entity, the index, and whether a present component was replaced.</summary>
        internal void Initialize(int creationIndex, Stack<IComponent>[] pools, ContextInfo info, IAERC aerc,
            Action<Entity, int, bool> changed, Action<Entity> destroyed)
        {
            this.creationIndex = creationIndex;
            _components = new IComponent[pools.Length];
            _pools = pools;
            _info = info;
            _aerc = aerc;
            _changed = changed;
            _destroyed = destroyed;
        }

        public bool HasComponent(int index) => _components[index] != null;
        public bool HasComponents(int[] indices) => indices.All(HasComponent);
        public bool HasAnyComponent(int[] indices) => indices.Any(HasComponent);

        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index)) throw new InvalidOperationException(this + " has no " + _info.componentNames[index]);
            return _components[index];
        }

        /// <summary>The pool of removed and replaced components for this index, shared by the context's entities.</summary>
        public Stack<IComponent> GetComponentPool(int index) => _pools[index];

        public T CreateComponent<T>(int index) where T : IComponent, new()
        {
            var pool = _pools[index];
            return pool.Count > 0 ? (T)pool.Pop() : new T();
        }

        public void AddComponent(int index, IComponent component)
        {
            if (HasComponent(index)) throw new InvalidOperationException(this + " already has " + _info.componentNames[index]);
            _components[index] = component;
            _changed(this, index, false);
        }

        public void ReplaceComponent(int index, IComponent component)
        {
            if (HasComponent(index)) Swap(index, component);
            else AddComponent(index, component);
        }

        public void RemoveComponent(int index)
        {
            GetComponent(index);
            Swap(index, null);
        }

        void Swap(int index, IComponent component)
        {
            var previous = _components[index];
            _components[index] = component;
            if (previous != component) _pools[index].Push(previous);
            _changed(this, index, component != null);
        }

        /// <summary>Removes every component, then the entity leaves its context.</summary>
        public void Destroy()
        {
            for (var index = 0; index < _components.Length; index++)
            {
                if (HasComponent(index)) RemoveComponent(index);
            }
            _destroyed(this);
        }

        public void Retain(object owner) => _aerc.Retain(owner);
        public void Release(object owner) => _aerc.Release(owner);

        public override string ToString() => _info.name + "Entity_" + creationIndex;
    }
}
