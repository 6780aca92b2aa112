/*
 * A pickup that grants one skill point when the player or a Help object touches it, then removes
 * itself; the GameController is found by tag in Start, and a failed lookup is only logged.
 */
using UnityEngine;

public class Light : MonoBehaviour {
    GameController GC;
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
    void OnTriggerEnter(Collider other)
    { 
        
        if(other.gameObject.CompareTag ("Player") || other.gameObject.CompareTag ("Help")){
            GC.AddskillScore();
            Destroy(gameObject);
        }
    }
}
