/*
 * Initializes ClientStateManager with four room names and logs the current and passed value
 * whenever its mode or scene events fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestClient : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The coroutine only waits three seconds; Start carries on at once without waiting for it.
        StartCoroutine(LateBing());
        ClientStateManager.Instance.Init(new string[] { "Room1", "Room2", "Room3", "Room4" });
        ClientStateManager.Instance.ModeEvent += ((mode) => {
            Debug.Log(ClientStateManager.Instance.GetCurrentMode());
            Debug.Log(mode);
        }) ;
        ClientStateManager.Instance.SceneEvent += ((scene) => {
            Debug.Log(ClientStateManager.Instance.GetCurrentScene());
            Debug.Log(scene);
        });
    }

    IEnumerator LateBing()
    {
        yield return new WaitForSeconds(3);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
