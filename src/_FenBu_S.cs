/*
 * A collapsible list of step buttons. Start gathers Content's children as steps and wires each to
 * OnClick_Step. It also sets the slide distance. Update slides the panel between oldPos and oldPos
 * lowered by stepCount, as chosen by UpOrDown. At each end it turns the triangle, and
 * OnClick_UpOrDown later reads that angle to choose the next direction. The scrollbar shifts
 * Content.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _FenBu_S : MonoBehaviour
{
    RectTransform rectTransform;
    GameObject[] Obj_BuZhou;
    public RectTransform Content;

    public RectTransform SanJiaoXing;
    public Scrollbar gmeScrollbar;

    int UpOrDown;
    Vector2 oldPos;
    GameObject nowStep;

    float stepCount;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        oldPos = rectTransform.anchoredPosition;

        Obj_BuZhou = new GameObject[Content.childCount];
        for (int i = 0; i < Content.childCount; i++)
        {
            Obj_BuZhou[i] = Content.GetChild(i).gameObject;
            Obj_BuZhou[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick_Step();
            });
        }
        // Content needs at least one child; with none, index 0 of the empty array throws.
        nowStep = Obj_BuZhou[0];

        //滚动条大小
        if (Content.childCount > 3)
            gmeScrollbar.size = 3.0f / Content.childCount;
        else
            gmeScrollbar.gameObject.SetActive(false);

        // stepCount starts at 0, so this acts as an assignment of 20 units per step. For example,
        // 5 steps gives a 100-unit slide.
        stepCount += Content.childCount * 20;
    }

    // Update is called once per frame
    void Update()
    {
        //一直处理三角形 方向 和移动 显示方案
        switch (UpOrDown)
        {
            //1正在收起 2 正在放出
            case 1:
                // The speed is 2 × stepCount per second, so a full slide takes about half a second
                // whatever the step count.
                rectTransform.anchoredPosition += new Vector2(0, stepCount) * Time.deltaTime * 2.0f;
                // An overshoot is snapped to the exact endpoint, and the triangle is set to 180
                // degrees to mark the raised state.
                if (rectTransform.anchoredPosition.y > oldPos.y)
                {
                    rectTransform.anchoredPosition = oldPos;
                    UpOrDown = 0;
                    SanJiaoXing.eulerAngles = new Vector3(0, 0, 180);
                }
                break;
            case 2:
                rectTransform.anchoredPosition -= new Vector2(0, stepCount) * Time.deltaTime * 2.0f;
                // Mirrors the case above: the panel snaps to its lowered end and the triangle goes
                // to 0 degrees.
                if (rectTransform.anchoredPosition.y < oldPos.y - stepCount)
                {
                    rectTransform.anchoredPosition = oldPos + new Vector2(0, -stepCount);
                    UpOrDown = 0;
                    SanJiaoXing.eulerAngles = new Vector3(0, 0, 0);
                }
                break;
        }
    }

    public void OnClick_UpOrDown()
    {
        // rotation is a quaternion, so z is near 1 at 180 degrees (raised, so lower it) and near 0
        // at 0 degrees (lowered, so raise it). Any other angle leaves UpOrDown unchanged.
        if (Mathf.Abs(SanJiaoXing.rotation.z - 1) < 0.1f)
        {
            UpOrDown = 2;
        }
        else if (Mathf.Abs(SanJiaoXing.rotation.z) < 0.1f)
        {
            UpOrDown = 1;
        }
    }

    /// <summary>
    /// 步骤切换 
    /// </summary>
    public void OnClick_Step()
    {
        // The listener passes no argument, so the clicked step is taken from the EventSystem's
        // current selection.
        GameObject go = EventSystem.current.currentSelectedGameObject;
        //去掉之前选中的
        if (nowStep != null)
        {
            // The previous step is switched back by disabling child 1's image and enabling its
            // first child's image; the new step gets the opposite.
            nowStep.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
            nowStep.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }

        go.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = true;
        go.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>().enabled = false;

        nowStep = go.gameObject;
        // Choosing a step also slides the panel back up to oldPos.
        UpOrDown = 1;
    }

    public void ScrollbarValueChange()
    {
        // The scroll range is 60 units per step minus 180. For example, with 5 steps a value of 1
        // puts Content at y = 120.
        Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, (Content.childCount * 60 - 180) * gmeScrollbar.value);
    }

    //按在滚动条上后 禁用各种控制
    public void OnPointDown()
    {
        // The flag stays set while the pointer is held on the scrollbar and is cleared on release.
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnPointUp()
    {
        Lab3D.isMouseCtrlButton = false;
    }
}
