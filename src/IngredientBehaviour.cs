/*
 * Makes a scene object a collectible ingredient: it creates an entity holding the object and its
 * name, links them, and listens for that entity becoming collected. A trigger contact from a
 * qualifying carrier marks it collected and reparents it there. OnCollected then strips its
 * physics, and FixedUpdate draws it to the carrier's origin while spinning it.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

[SelectionBase]
public class IngredientBehaviour : MonoBehaviour, ICollectedListener
{
    GameContext _game;

    GameEntity _entity;

    // Use this for initialization
    void Start()
    {
        _game = Contexts.sharedInstance.game;
        _entity = _game.CreateEntity();
        _entity.AddAvatar(gameObject);
        _entity.AddIngredient(gameObject.name);

        _entity.AddCollectedListener(this);

        gameObject.Link(_entity, _game);
    }

    void FixedUpdate()
    {
        if (_entity.isCollected)
        {
            transform.localPosition = Filter.FIR(transform.localPosition, Vector3.zero, 0.9f);
            // Spins 360 degrees per second about the Y axis, since Time.deltaTime inside
            // FixedUpdate returns the fixed step.
            transform.Rotate(0, Time.deltaTime*360, 0);
        }
    }

    public void OnCollected(GameEntity entity)
    {
        var rb = GetComponent<Rigidbody>();
        Destroy(rb);
        foreach (Collider c in GetComponents<Collider>())
        {
            // The rotation reset and audio playback sit inside this loop, so they run only when
            // the object has at least one Collider. GetChild(0) needs a child transform.
            c.enabled = false;
            transform.rotation = Quaternion.identity;
            transform.GetChild(0).localPosition = Vector3.up;

            foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
            {
                source.Play();
            }
        }
    }

    public LayerMask pickedUpBy;

    public AudioClip pickup;
    public AudioClip drop;

    private void OnTriggerEnter(Collider other)
    {
        if (_entity.isCollected)
        {
            return;
        }

        // Layer bit test: an object on layer 8 passes only when bit 256 is set in the mask.
        if ((pickedUpBy.value & 1 << other.gameObject.layer) != 0)
        {
            // Expects the touching collider to have a parent object that is linked to an entity.
            var parentLink = other.gameObject.transform.parent.gameObject.GetEntityLink();

            var gameEntity = parentLink.entity as GameEntity;
            if (gameEntity != null)
            {
                // A carrier already holding something, or with no slots, leaves the ingredient
                // free for later contacts.
                if(gameEntity.hasCarrying)
                {
                    return;
                }

                if (!gameEntity.hasSlots)
                {
                    return;
                }


                gameEntity.AddCarrying(gameObject);
                _entity.isCollected = true;

                // Keeping the world pose avoids a snap, and FixedUpdate then draws the local
                // position toward zero.
                transform.SetParent(gameEntity.avatar.value.transform, true);
            }
            else
            {
                throw new System.NullReferenceException("Entity not expected what it is");
            }
           
        }
    }

    void OnDestroy()
    {
        gameObject.Unlink();

        _entity.Destroy();
    }
}
