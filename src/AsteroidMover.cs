using UnityEngine;

public class AsteroidMover : MonoBehaviour {
    public float speed =5.0f;
    // Start is called before the first frame update
    void Start() {
       // Velocity is set once against the object's forward axis; after this only physics moves the
       // asteroid.
       GetComponent<Rigidbody>().velocity=-(transform.forward*speed);
    }

    // Update is called once per frame
    void Update() {

    }
}
