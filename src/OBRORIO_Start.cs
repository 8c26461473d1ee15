/*
 * Waits waitTime seconds after start, then loads StartScene asynchronously; for the Client user
 * type it first hides Logo if one is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBRORIO;
using UnityEngine.SceneManagement;

public class OBRORIO_Start : MonoBehaviour
{
    public float waitTime;
    public GameObject Logo;
    public string StartScene;
    void Start()
    {
        if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
        {
            if (Logo != null) {
                Logo.SetActive(false);
            }
            Debug.Log(Logo);
        }
        StartCoroutine(LoadStart());
    }
    IEnumerator LoadStart() {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadSceneAsync(StartScene);
    }
}
