/*
 * Frees unused assets and forces garbage collection on start. If a target scene name is pending in
 * OBRORIO_SceneManager.CurScene, it waits a second and loads that scene asynchronously with
 * activation held back. It then pads the wait up to WaitTime and, if the eye effect is enabled and
 * active, closes it before activating the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBRORIO;
using OBRORIO.Effect;
using UnityEngine.SceneManagement;
using System;

[AddComponentMenu("OBRORIO/LoadScene/OBRORIO_Loading")]
public class OBRORIO_Loading : OBRORIO_OBRORIO
{
    AsyncOperation aync;
    public OBRORIO_Effect_GLEye Effect_Eye;
    public float WaitTime;
    public bool IsUse_EffectEye = false;
    void Start() {
        OnInit();
    }
    public void OnInit()
    {
        if (Effect_Eye==null)
        {
            if (IsUse_EffectEye)
            {
                Effect_Eye = gameObject.GetComponent<OBRORIO_Effect_GLEye>();
            }
        }
        ResourcesUnloadUnusedAssets();
        if (OBRORIO_SceneManager.CurScene != "")
        {
            StartCoroutine(LoadingCor());
        }
    }
    void ResourcesUnloadUnusedAssets() {
        Resources.UnloadUnusedAssets();
        // Collecting again after WaitForPendingFinalizers also reclaims objects released by
        // finalizers.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }
    IEnumerator LoadingCor() {
        yield return new WaitForSeconds(1);
        float startTime = 0;
        aync = SceneManager.LoadSceneAsync(OBRORIO_SceneManager.CurScene);
        aync.allowSceneActivation = false;
        // With activation disabled, Unity holds progress at 0.9, so this loop waits for loading
        // alone; startTime sums unscaled seconds spent.
        while (aync.progress<0.9f)
        {
            startTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        // For example, WaitTime 3 and 1.2s of loading leaves 1.8s more; slower loading waits 0.
        yield return new WaitForSeconds(Mathf.Max(WaitTime - startTime, 0));
        if (IsUse_EffectEye && Effect_Eye != null && Effect_Eye.gameObject.activeSelf)
        {//眼睛特效已打开
            Effect_Eye.Eye_Close(()=> {LoadScene();}, 1);
        }
        else
        {
            LoadScene();
        }
    }
    public void LoadScene() {
        // aync is only set by LoadingCor, so this must run after that coroutine has started the
        // load.
        aync.allowSceneActivation = true;
        OBRORIO_SceneManager.CurScene = "";
        OBRORIO_SceneManager.IsLoadFinish = true;
    }
}
