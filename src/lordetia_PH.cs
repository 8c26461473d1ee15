/*
 * Animates a fading, shrinking texture on the test paper and passes rule-highlight calls to
 * lordetia_RulesSetting. ReturnValue seeds baseScaleTop, and Update animates the texture until the
 * scale reaches 0.25. ReStart resets the alpha and tiling, and PHShiZhi marks the main canvas
 * finished and stops the Animator.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

/// 模型材质转换

public class lordetia_PH : MonoBehaviour
{
    Animator animator;
    _CanvasMain_S canvasMain;

    public GameObject gmeTestPaper;

    Material dotMaterialTop;
    float baseScaleTop;
    float col_aTop;
    Color colorTop;

  [MethodImpl(MethodImplOptions.NoInlining)]
  void PHShiZhi()
    {
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();

        canvasMain.isMove = false;
        canvasMain.isFinsh = true;

        canvasMain.playAndPauseImage.sprite = canvasMain.play;

        animator.enabled = false;

        lordetia_RulesSetting.instance.OnRefushColor();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReturnNum(int ruleIndex)
    {
        lordetia_RulesSetting.instance.OnRefushColor();
            lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
           
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReturnValue(float value)
    {
        baseScaleTop = value;
    }

  [MethodImpl(MethodImplOptions.NoInlining)]
  void ReStart()
  {
    baseScaleTop = 0;

    col_aTop = 0;

    // The alpha goes to 0 so the paper is fully transparent again before the next ReturnValue.
    dotMaterialTop.color = new Color(1f / 255f * 146f, 1f / 255f * 70f, 1f / 255f * 75f, col_aTop);

    dotMaterialTop.SetTextureScale("_MainTex", new Vector2(10f, 10f));
    dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(10f, 10f));
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Start()
  {
    animator = transform.GetComponent<Animator>();

    // Renderer.material gives this renderer its own material instance, so these edits leave the
    // shared asset alone. Update and ReStart depend on this being set first.
    dotMaterialTop = gmeTestPaper.GetComponent<MeshRenderer>().material;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Update()
  {
    if (baseScaleTop > 0)
    {
      // The scale shrinks by its own fraction each frame. From 1 at deltaTime 0.02 it becomes
      // 0.98, giving tiling (0.98, 7.84) and offset (0.01, -3.42), which keeps the pattern
      // centered.
      baseScaleTop -= baseScaleTop * Time.deltaTime;
      if (baseScaleTop < 0.25f)
      {
        baseScaleTop = 0.25f;
      }

      col_aTop += 1 * Time.deltaTime;
      if (col_aTop > 1)
      {
        col_aTop = 1;
      }

      float a = baseScaleTop;
      var c = baseScaleTop * 8;

      dotMaterialTop.color = new Color(1f / 255f * 146f, 1f / 255f * 70f, 1f / 255f * 75f, col_aTop);
      dotMaterialTop.SetTextureScale("_MainTex", new Vector2(a, c));
      dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(-a / 2 + 0.5f, -c / 2 + 0.5f));

      // Reaching the clamp ends the effect, but alpha stays where it is; only ReStart resets it.
      if (baseScaleTop == 0.25f)
      {
        baseScaleTop = 0;
      }
    }
  }
}
