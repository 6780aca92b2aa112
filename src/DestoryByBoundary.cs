using UnityEngine;

public class DestoryByBoundary : MonoBehaviour {
    /// <summary>
    /// Anything that leaves this trigger volume is destroyed, whatever its tag.
    /// </summary>
    private void OnTriggerExit(Collider other){
        Destroy(other.gameObject);
    }
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {

    }
}
