using UnityEngine;

public class DestoryByTime : MonoBehaviour {
    public float destorytime;
    // Start is called before the first frame update
    void Start() {
        // The object is removed destorytime seconds after Start.
        Destroy(gameObject,destorytime);
    }

    // Update is called once per frame
    void Update() {

    }
    
}
