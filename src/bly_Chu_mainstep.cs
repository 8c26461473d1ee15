/*
 * Slides a UI panel vertically between its starting anchored position and a position 27 × step
 * units lower. Update moves it frame by frame, following a direction flag set by the click
 * handlers. Each click handler swaps which of the up and down buttons is visible, so only the
 * opposite move is offered.
 */
using UnityEngine;
using UnityEngine.UI;

public class bly_Chu_mainstep : MonoBehaviour
{
    //步长每一步单位 27
    public GameObject btn_up;
    public GameObject btn_down;
	//panel 对象
	private RectTransform rectTransform;

    public int step;
    
    /// <summary>
    /// 0 means idle, 1 moving up toward oldPos, 2 moving down; Update resets it to 0 on arrival.
    /// </summary>
    private int UpOrDown;
    
    private Vector2 oldPos;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        oldPos = rectTransform.anchoredPosition;//原始位置
    }


    // Update is called once per frame
    void Update()
    {       
        switch (UpOrDown)
        {
            case 2: 
                // The full distance takes about half a second, e.g. step 2 moves 108 units per
                // second over 54 units, and any overshoot is snapped back to the exact target.
                rectTransform.anchoredPosition += new Vector2(0,-27 * step) * Time.deltaTime * 2;
                if (rectTransform.anchoredPosition.y < (oldPos.y - 27 * step))
                {
                    rectTransform.anchoredPosition = oldPos + new Vector2(0, -27 * step);
                    UpOrDown = 0;
                }
                break;
            case 1: 
                rectTransform.anchoredPosition += new Vector2(0,27 * step) * Time.deltaTime * 2;
                if (rectTransform.anchoredPosition.y > oldPos.y)
                {
                    rectTransform.anchoredPosition = oldPos;
                    UpOrDown = 0;
                }
                break;
        }
    }

    public void up(){
    	GetComponent<Animator>().SetBool("can_up", false);
        GetComponent<Animator>().SetBool("can_down", false);
        btn_up.SetActive(false);
        btn_down.SetActive(true);
    }
    public void down(){
        btn_up.SetActive(true);
        btn_down.SetActive(false);
    }
    public void click_up()
    {
    	//移动，设置参数
    	btn_up.SetActive(false);
        btn_down.SetActive(true);
        
    	UpOrDown = 1;
    }
    
    public void click_down()
    {
    	//移动，设置参数
    	btn_down.SetActive(false);
        btn_up.SetActive(true);
        
    	UpOrDown = 2;
    }
    
}
