/*
 * Drives a four-digit display with three decimal-point markers from the float Value. Start caches
 * four digit components and three point objects found by name among the direct children. Each
 * frame Update formats Value into text and lights the point that matches the position of '.'. It
 * then removes the dot and passes the first four characters to the digits, the first to Number4
 * and the fourth to Number1. Start must run before the first Update so that these references
 * exist.
 */
using UnityEngine;
using System;

public class Common_Digit_4_S : MonoBehaviour {
    /// <summary>
    /// The Range attribute only bounds the Inspector slider, so code can still assign values
    /// outside -999 to 9999; the first and last branches of UpdateShowSigned4 cover those values.
    /// </summary>
    [SerializeField]
    [Range(-999.0f, 9999.0f)]     //限制数值的范围（-999到9999）
    public float Value;

    /// <summary>
    /// The digit slots run right to left: Number1 gets the fourth character and Number4 the first.
    /// </summary>
    private Common_Digit_Number_S Number1;
    private Common_Digit_Number_S Number2;
    private Common_Digit_Number_S Number3;
    private Common_Digit_Number_S Number4;

    /// <summary>
    /// Point1 lights when the dot sits at index 3 of the formatted text, Point2 at index 2 and
    /// Point3 at index 1; a dot at any other index lights none of them.
    /// </summary>
    private GameObject Point1;
    private GameObject Point2;
    private GameObject Point3;

	// Use this for initialization
	void Start () {
        // Each lookup needs a direct child with that name, because GetChild returns null otherwise
        // and GetComponent is then called on null.
        Number1 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92380)).GetComponent<Common_Digit_Number_S>();
        Number2 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92398)).GetComponent<Common_Digit_Number_S>();
        Number3 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92416)).GetComponent<Common_Digit_Number_S>();
        Number4 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92434)).GetComponent<Common_Digit_Number_S>();
        Point1 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92452));
        Point2 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92468));
        Point3 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92484));
    }
	
	// Update is called once per frame
	void Update () {
        UpdateShowSigned4();
	}


    /// <summary>
    /// Scans only direct children, not deeper descendants, and returns the first one whose name
    /// matches exactly, or null if none does.
    /// </summary>
    private GameObject GetChild(String childName)
    {
        foreach (Transform child in gameObject.transform)
        {
            if (child.gameObject.name == childName)
            {
                return child.gameObject;
            }
        }
        return null;
    }


    //工具函数
    private void UpdateShowUnsigned4()
    {
        // Clamps to 0..9999: values at or below 0.0001, negatives included, show as 0, and 10000
        // or more shows as 9999.
        float showValue = 0;
        if (Value < 10000) //小于4位数
        {
            if (Value > 0.0001) //不是0.000
            {
                showValue = Value;
            }
            else
            {
                showValue = 0;
            }
        }
        else //大于等于4位数
        {
            showValue = 9999;
        }
        String showText = showValue.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92500));

        //末尾0删除
        while (showText[showText.Length - 1] == '0')
        {
            // Removes trailing '0' characters one at a time, so only significant places remain
            // after the dot.
            showText = showText.Substring(0, showText.Length - 1);
        }

        //前面补0.
        while (showText.Length < 5)
        {
            // Prepends the padding string until the text has five characters, four digits plus the
            // dot, so that indexes 0 to 3 are filled once the dot is gone.
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(4300) + showText;
        }

        //获取小数点位置
        int pointindex = showText.IndexOf('.');

        //改值
        Point3.SetActive(pointindex == 1);
        // Trace: "12.34" gives pointindex 2, which lights Point2, and becomes "1234", so Number4
        // shows '1' and Number1 shows '4'.
        showText = showText.Substring(0, pointindex) + showText.Substring(pointindex + 1, showText.Length - pointindex - 1);
        Number1.Value = showText[3];
        Point2.SetActive(pointindex == 2);
        Number2.Value = showText[2];
        Point1.SetActive(pointindex == 3);
        Number3.Value = showText[1];
        Number4.Value = showText[0];
    }




    private void UpdateShowSigned3()
    {
        // The sign is saved before Abs so the magnitude can be clamped and formatted on its own:
        // 1000 or more shows as 999, and 0.001 or less shows as 0.
        bool fuShu = Value < 0;
        float showValue = Math.Abs(Value);
        if (showValue >= 1000) //大于等于3位数
        {
            showValue = 999;
        }
        else if (showValue <= 0.001) //是0.00
        {
            showValue = 0;
        }

        //数值转 字符串
        String showText = showValue.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84712));

        //最后一位是0就删除
        while (showText[showText.Length - 1] == '0')
        {
            // Trailing zeros are removed first, then the text is padded to four characters, three
            // digits plus the dot.
            showText = showText.Substring(0, showText.Length - 1);
        }
        //补0
        while (showText.Length < 4)
        {
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(4300) + showText;
        }
        //负数补负号
        if (fuShu && showText != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92508))
        {
            // A negative value gets the sign prefix only when the padded text differs from the
            // string compared above; otherwise the padding prefix goes in that leading position.
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(30464) + showText;
        }
        else
        {
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(4300) + showText;
        }

        //获取小数点位置
        int pointindex = showText.IndexOf('.');

        //修改数字
        Point1.SetActive(pointindex == 3);
        Point2.SetActive(pointindex == 2);
        Point3.SetActive(pointindex == 1);
        showText = showText.Substring(0, pointindex) + showText.Substring(pointindex + 1, showText.Length - pointindex - 1);
        Number4.Value = showText[0];
        Number3.Value = showText[1];
        Number2.Value = showText[2];
        Number1.Value = showText[3];
    }


    /// <summary>
    /// Called every frame. Fixed strings cover -999 and below, the band from above -0.01 to below
    /// 0.001, and 9999 and above; the other ranges each use the format that fits their size.
    /// </summary>
    private void UpdateShowSigned4()
    {
        String showText;

        //按数值大小选择显示格式
        if (Value <= -999)
        {
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92520);
        }
        else if (Value <= -100)
        {
            // The branches are tested in order, so each one covers only what earlier ones missed;
            // this one takes -999 < Value <= -100.
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92532));
        }
        else if (Value <= -10)
        {
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92540));
        }
        else if (Value <= -0.01)
        {
            // Takes -10 < Value <= -0.01, so small negatives closer to zero fall to the fixed
            // string below.
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84712));
        }
        else if (Value < 0.001)
        {
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(78782);
        }
        else if (Value < 10)
        {
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92500));
        }
        else if (Value < 100)
        {
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84712));
        }
        else if (Value < 1000)
        {
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92540));
        }
        else if (Value < 9999)
        {
            // Takes 1000 <= Value < 9999; 9999 itself goes to the last branch.
            showText = Value.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92532));
        }
        else
        {
            showText = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92548);
        }

        // IndexOf returns -1 when the chosen text has no dot, which selects the branch that hides
        // all three points.
        int pointindex = showText.IndexOf('.');

        if (pointindex >= 0)
        {
            //显示小数点并删除
            Point1.SetActive(pointindex == 3);
            Point2.SetActive(pointindex == 2);
            Point3.SetActive(pointindex == 1);
            // Trace: "1.234" gives pointindex 1, lights only Point3 and leaves "1234".
            showText = showText.Substring(0, pointindex) + showText.Substring(pointindex + 1, showText.Length - pointindex - 1);
        }
        else
        {
            //没有小数点，全部隐藏
            Point1.SetActive(false);
            Point2.SetActive(false);
            Point3.SetActive(false);
        }

        //修改数字
        Number4.Value = showText[0];
        // The text needs at least four characters after the dot is removed; index 0 is the
        // leftmost slot, shown by Number4, and index 3 the rightmost, shown by Number1.
        Number3.Value = showText[1];
        Number2.Value = showText[2];
        Number1.Value = showText[3];
    }
}
