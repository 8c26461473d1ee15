using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class garvetec_chu_023_AddNum : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddNum (){
        // Looks up the object by name on every click; a renamed or missing object breaks this.
        GameObject.Find("\u56fe\u7247 (51)").GetComponent<garvetec_chu_023_S>().addNum++;
        
    }
}
