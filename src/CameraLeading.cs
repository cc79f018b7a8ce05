using UnityEngine;

public class CameraLeading : MonoBehaviour
{
    Rigidbody _rb;
    public Transform cameraTarget;
    [Range(0,1)]public float lead = 0.15f;
    // Use this for initialization
    void Start ()
    {
        _rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update ()
    {

        // The target moves ahead along the velocity, taken in the target's local frame. With lead
        // 0.15 at 10 units per second, the goal is 1.5 units ahead before filtering.
        cameraTarget.localPosition
            = Filter.FIR(cameraTarget.localPosition, cameraTarget.worldToLocalMatrix * _rb.velocity * lead, 0.99f);


	}
}
