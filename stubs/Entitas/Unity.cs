// A small replacement for Entitas's Unity glue: a game object linked to the entity it shows. The
// link retains the entity until it is unlinked.
using UnityEngine;

namespace Entitas.Unity
{
    public class EntityLink : MonoBehaviour
    {
        public IEntity entity { get; private set; }

        internal void Link(IEntity linked)
        {
            linked.Retain(this);
            entity = linked;
        }

        public void Unlink()
        {
            entity.Release(this);
            entity = null;
        }
    }

    public static class GameObjectExtension
    {
        public static EntityLink Link(this GameObject gameObject, IEntity entity, object context)
        {
            var link = gameObject.AddComponent<EntityLink>();
            link.Link(entity);
            return link;
        }

        public static EntityLink GetEntityLink(this GameObject gameObject) => gameObject.GetComponent<EntityLink>();

        /// <summary>Releases the entity and removes the link.</summary>
        public static void Unlink(this GameObject gameObject)
        {
            var link = gameObject.GetEntityLink();
            link.Unlink();
            Object.Destroy(link);
        }
    }
}

namespace Entitas.CodeGeneration.Attributes
{
    /// <summary>Marks a component for the context of that name.</summary>
    public class ContextAttribute : System.Attribute
    {
        public ContextAttribute(string contextName)
        {
        }
    }
}
