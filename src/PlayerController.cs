/*
 * Drives the player ship: Update handles firing, the skill key and pause, while FixedUpdate turns
 * the movement axes into clamped, banked rigidbody motion. Spread shots widen with the
 * GameController score.
 */
using UnityEngine;
/// <summary>
/// Serializable so the bounds can be set in the Inspector; yMin and yMax limit the z position, not
/// y.
/// </summary>
[System.Serializable]
public class Boundary{
    public float xMin ,xMax,yMax,yMin;
}
public class PlayerController : MonoBehaviour {
    public float speed = 5.0f,title=5.0f;
    public Boundary bj;
    public GameObject bolt;
    public GameObject bolt2;

    public GameObject shotspawn;
    public GameObject help;
    public GameObject helpspawn;
    public float firerate;
    public float nextfire;
    GameController GC;

    
    void Start(){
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
    
    // Update is called once per frame
    void Update() {
        if (Input.GetButton ("Fire1")&&Time.time>nextfire) {
             
             // One bolt per 15° step from -n to n, with n = score/100/2 in integer division: score
             // 250 gives n 1 and three bolts at -15°, 0° and 15°; below 200 only one.
             for(int i=(-GC.score/100/2);i<(GC.score/100/2)+1;i++){
             GameObject bulletFlown = Instantiate(bolt, shotspawn.transform.position,Quaternion.identity);
             bulletFlown.transform.Rotate(0,15*i,0);
             nextfire=Time.time+firerate;
             }
        }
        // Both fire buttons share nextfire, so either one delays the other by firerate.
        if (Input.GetButton("Fire2")&&Time.time>nextfire){
            Instantiate(bolt2, shotspawn.transform.position,shotspawn.transform.rotation);
            nextfire=Time.time+firerate;
        }
        // canskill runs only when Space was pressed this frame, so a point is spent only on the
        // key press.
        if(Input.GetKeyDown(KeyCode.Space)&&GC.canskill())
        {
                Instantiate(help, helpspawn.transform.position,helpspawn.transform.rotation);

        }
        if(Input.GetKeyDown(KeyCode.P))
        {
            Time.timeScale=0;
        }
        if(Input.GetKeyDown(KeyCode.O))
        {
            Time.timeScale=1;
        }
        
    }
    void FixedUpdate () {
		float moveHorizontal = Input.GetAxis ("Horizontal");
		float moveVertical = Input.GetAxis ("Vertical");

		Vector3 movement = new Vector3(moveHorizontal,0f, moveVertical);
		Rigidbody rb = GetComponent<Rigidbody>();

        
        if(rb!=null){
              
              rb.velocity = movement *speed;//刚体移动
              rb.position = new Vector3
			(
				Mathf.Clamp(rb.position.x, bj.xMin, bj.xMax), 
				0.0f, 
				Mathf.Clamp (rb.position.z, bj.yMin, bj.yMax)
			);//战机移动限制
              // Banks around z in proportion to sideways speed: velocity.x 5 with title 5 gives
              // -25°.
              rb.rotation=Quaternion.Euler(0.0f,0.0f,rb.velocity.x * -title);
              //战机左右倾斜效果
              
        }
    }
}
