/*
 * Resolves a hazard's trigger contacts: boundaries are ignored, a bolt adds scoreValue and removes
 * both objects with boom1, the player removes both with boom2 and ends the game, and a Help object
 * adds score while only the hazard is removed. GameController is looked up by tag in Start.
 */
using UnityEngine;

public class DestoryByContact : MonoBehaviour {
    
    public GameObject boom1; 
    public GameObject boom2;
    public GameController GC;
    public int scoreValue;
    // Start is called before the first frame update
    void Start()
    {
        GameObject gameControllerObj = GameObject.FindWithTag ("GameController");//得到游戏对象
        if (gameControllerObj != null)
        {
             GC = gameControllerObj.GetComponent<GameController>();//得到游戏对象上的脚本组件
        }
        else
        {
            Debug.Log ("没有找到游戏对象！");
        }
        if (GC == null)//没有得到脚本组件
        {
            Debug.Log ("没有找到脚本组件！");
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag =="Boundary")
        return;
        if(other.gameObject.tag == "bolt")
        {   GC.AddScore(scoreValue);     
            Destroy(other.gameObject);
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this transform is still valid for
            // placing the explosion.
            Instantiate(boom1,gameObject.transform.position,gameObject.transform.rotation);
        }
        else if(other.gameObject.CompareTag ("Player")){
            Destroy(other.gameObject);
            Destroy(gameObject);
            Instantiate(boom2,gameObject.transform.position,gameObject.transform.rotation);
            GC.GameOver();
        }
        else if(other.gameObject.CompareTag("Help"))
        {
            GC.AddScore(scoreValue);
            Instantiate(boom1,gameObject.transform.position,gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }
}
