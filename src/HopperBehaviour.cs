/*
 * Ingredient dispenser: while a body on bumpLayers stays in its trigger, it launches a new
 * ingredient with a randomly chosen model at most once per coolDown seconds. It plays its sound on
 * each launch.
 */
using UnityEngine;

[SelectionBase]
public class HopperBehaviour : MonoBehaviour
{
    public float coolDown = 1;
    public GameObject[] models;
    public GameObject ingredientPrefab;
    public GameObject spawner;
    AudioSource _source;
    public LayerMask bumpLayers;
    public Material materialOverride;
    float _time;

    // Use this for initialization
    void Start ()
    {
        _source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        _time -= Time.deltaTime;
	}

    private void OnTriggerStay(Collider other)
    {
        // _time counts down every frame and may go below zero; any value above zero blocks
        // spawning.
        if (_time>0)
        {
            return;
        }
        if ((bumpLayers.value & 1 << other.gameObject.layer) != 0)
        {
            _source.Play();
            _time = coolDown;
            var newObject = Instantiate(ingredientPrefab, spawner.transform.position, Quaternion.identity);
            var prefab = models.Pick();
            var model = Instantiate(prefab, newObject.transform);
            model.name = "model";
            model.GetComponentInChildren<MeshRenderer>().material = materialOverride;
            model.transform.localScale = new Vector3(1.5f, 1.5f, 6f);
            // The ingredient takes the model prefab's name, which the stove later records as the
            // recipe entry.
            newObject.name = prefab.name;
            var forceVec = spawner.transform.forward * 2 + Random.insideUnitSphere;
            var rb = newObject.GetComponent<Rigidbody>();
            // The impulse is 5 up plus 2 along the spawner's forward plus a random vector of
            // length up to 1.
            rb.AddForce(Vector3.up * 5 + forceVec, ForceMode.Impulse);
            rb.AddTorque((Random.Range(-3f, 5f) * Vector3.up) + spawner.transform.forward, ForceMode.Impulse);
        }
    }
}
