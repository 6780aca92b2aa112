/*
 * Runs a round: a coroutine spawns hazard waves and, once the game is over, enables the restart
 * prompt, while Update drops Peki pickups every 3 seconds and Light pickups every 8 seconds until
 * game over. Other scripts report points, skill changes and game over through the public methods,
 * which keep the score and skill texts current. Restart reloads the scene only after the coroutine
 * has set restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour {
  
    public GameObject gb;
    public Vector3 spawnPosition;
    public Quaternion spawnRotation;
    public Vector3 spawnValue;
    public int count;

    public float starttime;
    public float wavetime;
    public float timestep;

    public Text gameOverText;
    bool gameover;
    public Text scoreText;
    public int score;
    public Text skillText;
    public int skillscore;
    public Text restartText;
    public bool restart;
    public GameObject Peki;
    public float timerPeki = 0f;
    public GameObject Light;
    public float timerLight=0f;
    

    /// <summary>
    /// Waits starttime, then spawns waves of 10 asteroids timestep apart, with wavetime between
    /// waves, until the game ends.
    /// </summary>
    IEnumerator spawnFun()
    {
        yield return new WaitForSeconds(starttime);
        while(true)
        {
            for(int i=0;i<10;i++)
            {   
                spawnRotation=Quaternion.identity;
                // x is drawn from [-spawnValue.x, spawnValue.x]; y is pinned to 0 and z to
                // spawnValue.z, so every asteroid enters along one line.
                spawnPosition.x=Random.Range(-spawnValue.x,spawnValue.x);
                spawnPosition.y=0;
                spawnPosition.z=spawnValue.z;
                Instantiate(gb,spawnPosition,spawnRotation);
                yield return new WaitForSeconds(timestep);
                // gameover is checked only after each spawn's wait, so the restart prompt appears
                // up to timestep after GameOver, or later if GameOver falls in the wavetime gap,
                // since one more asteroid spawns first.
                if(gameover)
                {   
                    restart=true;  
                    restartText.text="按R重新开始";
                    yield break;

                }
                
            }
            yield return new WaitForSeconds(wavetime);
        }
    }
    
    // Start is called before the first frame update
    void Start() {
        score=0;
        skillscore=0;
        UpdateScore();
        UpdateskillScore();
        StartCoroutine(spawnFun());
        // The coroutine runs only up to its first starttime wait before this line, so resetting
        // gameover here is still seen in time.
        gameover=false;
        gameOverText.text=" ";
        restartText.text=" ";
        restart=false;

    }
    public void GameOver()
    {
        gameover=true;
        gameOverText.text="游戏结束";
    }

    public void AddScore(int scorevalue)
    {
        score+=scorevalue;
        UpdateScore();
    }
    public void UpdateScore()
    {
        scoreText.text="得分:"+score;
    }
    public void AddskillScore()
    {
        skillscore++;
        UpdateskillScore();
    }
    public void subskillScore()
    {
        skillscore--;
        UpdateskillScore();
    }
    public void UpdateskillScore()
    {
        skillText.text="技能:"+skillscore;
    }
    /// <summary>
    /// Spends one skill point if any are left: with skillscore 1 it drops to 0 and returns true; at
    /// 0 it returns false and nothing changes.
    /// </summary>
    public bool canskill()
    {
        if(skillscore>0)
        {
            subskillScore();
            return true;
        }
        else return false;
    }
    // Update is called once per frame
    void Update() {
        if(!gameover)
        {
        timerPeki+=Time.deltaTime;
        timerLight +=Time.deltaTime;
        if(timerPeki>=3f)
        {   
            timerPeki=0;
            Vector3 PPos=new Vector3(Random.Range(-4f,4f),0.0f,14f);
            Instantiate(Peki,PPos,Quaternion.identity);
        }
        if(timerLight>=8f)
        {   
            timerLight=0f;
            Vector3  pos=new Vector3(Random.Range(-4f,4f),0.0f,14f);
            Instantiate(Light,pos,Quaternion.identity);
        }
        }
        if(restart){
            if(Input.GetKeyDown(KeyCode.R)){
            SceneManager.LoadScene("MyPlaneWar");
            }
        }
    }
}
