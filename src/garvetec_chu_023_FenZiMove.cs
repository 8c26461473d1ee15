/*
 * Jitters the attached Rigidbody by giving it a new random velocity most frames, within a range
 * chosen from the shared garvetec_chu_023_S.speed value and scaled per axis.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class garvetec_chu_023_FenZiMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        time = 0f;
        delayTime = 0f;
        Speed = 0.025f;
    }

    // Update is called once per frame
    void Update()
    {
        // Exact float match, so any other speed value leaves Speed unchanged.
        if (garvetec_chu_023_S.speed == 0.8f){
            Speed = 0.03f;
        }
        else if (garvetec_chu_023_S.speed == 1.0f){
            Speed = 0.02f;
        }
        
        
        
        
        time += Time.deltaTime;
        // When the timer passes 0.25 s it resets, and that frame keeps the previous velocity.
        if (time > 0.25){
            time = 0f;
        }
        else{
            GetComponent<Rigidbody>().velocity = new Vector3(xSpeedScale*Random.Range(-Speed, Speed), ySpeedScale*Random.Range(-Speed, Speed), zSpeedScale*Random.Range(-Speed, Speed));;
        }
        
        
    }
    private float time;
    private float delayTime;
    public float Speed;
    public float xSpeedScale;
    public float ySpeedScale;
    public float zSpeedScale;
    private bool isCanMove;


}
