using UnityEngine;

//棉花冒烟特效的控制脚本
public class Smoke_Smoke_S : MonoBehaviour
{
    public ParticleSystem psSmoke_Smoke;

    // Start is called before the first frame update
    void Start()
    {
        // Stretch factor for the smoke particles; only takes effect when the renderer uses
        // stretched billboards.
        psSmoke_Smoke.GetComponent<ParticleSystemRenderer>().lengthScale = 30;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
