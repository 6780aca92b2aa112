/*
 * A pickup worth scoreValue points, collected when the player or a Help object touches it, after
 * which it removes itself; Start finds the GameController by tag and only logs a failed lookup.
 */
using UnityEngine;
using System;
public class Peki : MonoBehaviour
{   GameController GC;
    public int scoreValue;
    void Start()
    {   GameObject gameControllerObj = GameObject.FindWithTag ("GameController");//得到游戏对象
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
            GC.AddScore(scoreValue);
            Destroy(gameObject);
        }

        
    }
}
