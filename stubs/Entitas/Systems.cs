// A small replacement for Entitas systems: a list of systems run in order, and a reactive system
// that collects the entities a group hears added or replaced and handles them at its next Execute.
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public interface ITearDownSystem : ISystem
    {
        void TearDown();
    }

    public class Systems : IInitializeSystem, IExecuteSystem, ITearDownSystem
    {
        readonly List<ISystem> _systems = new List<ISystem>();

        public Systems Add(ISystem system)
        {
            _systems.Add(system);
            return this;
        }

        public void Initialize()
        {
            foreach (var system in _systems.OfType<IInitializeSystem>()) system.Initialize();
        }

        public void Execute()
        {
            foreach (var system in _systems.OfType<IExecuteSystem>()) system.Execute();
        }

        public void TearDown()
        {
            foreach (var system in _systems.OfType<ITearDownSystem>()) system.TearDown();
        }
    }

    public abstract class ReactiveSystem<TEntity> : IExecuteSystem, ITearDownSystem where TEntity : Entity
    {
        readonly IGroup<TEntity> _trigger;
        readonly List<TEntity> _collected = new List<TEntity>();

        /// <summary>Collects from the moment it is made.</summary>
        protected ReactiveSystem(IGroup<TEntity> trigger)
        {
            _trigger = trigger;
            _trigger.OnEntityAdded += Collect;
        }

        void Collect(TEntity entity)
        {
            if (!_collected.Contains(entity)) _collected.Add(entity);
        }

        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        /// <summary>Hands on, once each, the collected entities that still pass the filter.</summary>
        public void Execute()
        {
            var entities = _collected.Where(Filter).ToList();
            _collected.Clear();
            if (entities.Count > 0) Execute(entities);
        }

        public void TearDown()
        {
            _trigger.OnEntityAdded -= Collect;
            _collected.Clear();
        }
    }
}
