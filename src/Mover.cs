using UnityEngine;

public class Mover : MonoBehaviour {
    public float speed;
    // Start is called before the first frame update
    void Start() {
        // Velocity is set once along forward; nothing changes it after Start.
        GetComponent<Rigidbody>().velocity=transform.forward*speed;
    }

    // Update is called once per frame
    void Update() {

    }
}
