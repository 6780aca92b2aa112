/*
 * Gives an object a random tumble and a diagonal drift toward -z, reversing its x direction
 * whenever it passes maxLeft or maxRight so it zigzags between them.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour {

    public float tumble = 10f,speed = 2f;
    public  float maxLeft,maxRight;
    // Start is called before the first frame update
    void Start() {
        GetComponent<Rigidbody>().angularVelocity=Random.insideUnitSphere*tumble;
        GetComponent<Rigidbody>().velocity=new Vector3(speed,0,-speed);
    }
    void Update(){
        Rigidbody rb=GetComponent<Rigidbody>();
        if(rb.position.x<maxLeft)
        rb.velocity=new Vector3(speed,0,-speed);
        else if(rb.position.x>maxRight)
        rb.velocity=new Vector3(-speed,0,-speed);
        
    }
}
