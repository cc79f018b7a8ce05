// A small replacement for Entitas contexts, groups and matchers: a context makes entities and keeps
// one live group per matcher, current as components change. Written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IMatcher<TEntity>
    {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface IAnyOfMatcher<TEntity> : IMatcher<TEntity>
    {
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity>
    {
    }

    public sealed class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : Entity
    {
        int[] _allOf = new int[0];
        int[] _anyOf = new int[0];

        /// <summary>Names for the indices, as the context's lookup lists them.</summary>
        public string[] componentNames { get; set; }

        public int[] indices => _allOf.Union(_anyOf).ToArray();

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) => new Matcher<TEntity> { _allOf = Sorted(indices) };
        /// <summary>
        /// Merges the indices of all the given matchers, whatever their count; Entitas instead
        /// throws a MatcherException when a given matcher has other than one index.
        /// </summary>
        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) => AllOf(matchers.SelectMany(m => m.indices).ToArray());
        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) => new Matcher<TEntity> { _anyOf = Sorted(indices) };
        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) => AnyOf(matchers.SelectMany(m => m.indices).ToArray());

        static int[] Sorted(int[] indices) => indices.Distinct().OrderBy(i => i).ToArray();

        public bool Matches(TEntity entity) => entity.HasComponents(_allOf) && (_anyOf.Length == 0 || entity.HasAnyComponent(_anyOf));

        public override bool Equals(object obj) => obj is Matcher<TEntity> other && _allOf.SequenceEqual(other._allOf) && _anyOf.SequenceEqual(other._anyOf);
        public override int GetHashCode() => string.Join(",", _allOf).GetHashCode() ^ string.Join(";", _anyOf).GetHashCode();
    }

    public interface IGroup<TEntity> : IEnumerable<TEntity>
    {
        int count { get; }
        /// <summary>Raised when an entity joins, or when a component of the matcher is replaced on a member.</summary>
        event Action<TEntity> OnEntityAdded;
        TEntity GetSingleEntity();
    }

    sealed class Group<TEntity> : IGroup<TEntity> where TEntity : Entity
    {
        readonly IMatcher<TEntity> _matcher;
        readonly List<TEntity> _entities = new List<TEntity>();

        public Group(IMatcher<TEntity> matcher) { _matcher = matcher; }

        /// <summary>
        /// A member's replace raises only this event, with the entity alone; Entitas raises
        /// OnEntityRemoved, OnEntityAdded, then OnEntityUpdated, each with the group, index and
        /// component.
        /// </summary>
        public event Action<TEntity> OnEntityAdded;
        public int count => _entities.Count;

        public void Update(TEntity entity, bool replaced)
        {
            if (!_matcher.Matches(entity)) _entities.Remove(entity);
            else if (!_entities.Contains(entity))
            {
                _entities.Add(entity);
                OnEntityAdded?.Invoke(entity);
            }
            else if (replaced) OnEntityAdded?.Invoke(entity);
        }

        /// <summary>Null for none; more than one throws.</summary>
        public TEntity GetSingleEntity()
        {
            if (_entities.Count > 1) throw new InvalidOperationException("The group holds " + _entities.Count + " entities, not one");
            return _entities.FirstOrDefault();
        }

        /// <summary>A snapshot, so members may change while it is walked.</summary>
        public IEnumerator<TEntity> GetEnumerator() => _entities.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Context<TEntity> where TEntity : Entity, new()
    {
        readonly Stack<IComponent>[] _pools;
        readonly ContextInfo _info;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly List<TEntity> _entities = new List<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        int _creationIndex;

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory)
        {
            _pools = Enumerable.Range(0, totalComponents).Select(i => new Stack<IComponent>()).ToArray();
            _groupsForIndex = Enumerable.Range(0, totalComponents).Select(i => new List<Group<TEntity>>()).ToArray();
            _creationIndex = startCreationIndex;
            _info = contextInfo;
            _aercFactory = aercFactory;
        }

        public int count => _entities.Count;

        public TEntity CreateEntity()
        {
            // Always a new entity; Entitas reuses one from its pool of destroyed entities when it
            // has one.
            var entity = new TEntity();
            entity.Initialize(_creationIndex++, _pools, _info, _aercFactory(entity), Changed, Destroyed);
            _entities.Add(entity);
            entity.Retain(this);
            return entity;
        }

        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            if (!_groups.TryGetValue(matcher, out var group))
            {
                _groups[matcher] = group = new Group<TEntity>(matcher);
                foreach (var entity in _entities) group.Update(entity, false);
                foreach (var index in matcher.indices) _groupsForIndex[index].Add(group);
            }
            return group;
        }

        void Changed(Entity entity, int index, bool replaced)
        {
            foreach (var group in _groupsForIndex[index].ToList()) group.Update((TEntity)entity, replaced);
        }

        void Destroyed(Entity entity)
        {
            _entities.Remove((TEntity)entity);
            entity.Release(this);
        }
    }
}
