/*
 * Highlights one of five UI Text objects at a time. Each public Step method first greys out all
 * five through HuiFuColor and then paints its own target orange through ChangeTextColor. The order
 * matters: reversing the two calls would grey out the new highlight, and skipping the reset would
 * leave the earlier highlight lit. Step1 also clears the "change" bool on this object's Animator.
 * Every tt field must be assigned and carry a Text component, because each reset touches all five.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UnityEngine.UI;

public class TextColorChange : MonoBehaviour
{
    public GameObject tt1;  // 主标题
    public GameObject tt2;  // 副标题
    public GameObject tt3;  // 正文
    public GameObject tt4;  //返回
    public GameObject tt5;  //下一步
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    { 

  
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Step1() 
    {
        HuiFuColor();
        ChangeTextColor(tt1);
        // This needs an Animator on the same GameObject as this script; the other steps never
        // touch it.
        this.GetComponent<Animator>().SetBool("change", false);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Step2() 
    {
        HuiFuColor();
        ChangeTextColor(tt2);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Step3() 
    {
        HuiFuColor();
        ChangeTextColor(tt3);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Step4()
    {
        HuiFuColor();
        ChangeTextColor(tt4);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Step5()
    {
        HuiFuColor();
        ChangeTextColor(tt5);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ChangeTextColor(GameObject T) 
    {
        // The alpha is left at Color's default of 1, so the highlighted text is fully opaque,
        // unlike the reset colour.
        T.GetComponent<Text>().color = new Color(241f / 255f, 143f / 255f, 55f / 255f);//241,143,55
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HuiFuColor() 
    {
        // The fourth argument sets alpha to 184/255 ≈ 0.72, so non-highlighted text is also partly
        // transparent, not just grey.
        tt1.GetComponent<Text>().color = new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);//184,184,184
        tt2.GetComponent<Text>().color = new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);//184,184,184
        tt3.GetComponent<Text>().color = new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);//184,184,184
        tt4.GetComponent<Text>().color = new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);//184,184,184
        tt5.GetComponent<Text>().color = new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);//184,184,184
    }
}
