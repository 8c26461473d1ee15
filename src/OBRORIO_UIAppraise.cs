/*
 * This collects the labels of the switched-on child toggles and joins them into one string. On
 * first access, the Appraises getter builds a toggle array and a parallel AppraiseTexts array
 * indexed by child position. Appraise refreshes SelectAppraise from each toggle's IsOpen state and
 * concatenates the result.
 */
using OBRORIO;
using OBRORIO.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OBRORIO_UIAppraise : MonoBehaviour
{
    OBRORIO_Toggle[] appraises;
    public OBRORIO_Toggle[] Appraises
    {
        get
        {
            // Both arrays are sized by the child count on first read. Children added later are not
            // seen, and label text is read only this once.
            if (appraises == null)
            {
                appraises = new OBRORIO_Toggle[transform.childCount];
                AppraiseTexts = new string[transform.childCount];
                for (int i = 0; i < appraises.Length; i++)
                {
                    var _appr = transform.GetChild(i).GetComponent<OBRORIO_Toggle>();
                    if (_appr)
                    {
                        appraises[i] = _appr;
                        var _text = OBRORIO_Kit.FindChild<Text>(_appr.gameObject, OBRORIO_Path.UI_Record_AppraiseText);
                        if (_text)
                        {
                            AppraiseTexts[i] = _text.text;
                        }
                    }
                }
            }

            return appraises;
        }

        set => appraises = value;
    }

    /// <summary>
    /// 选中的评价
    /// </summary>
    public List<string> SelectAppraise;
    string[] AppraiseTexts;

    string appraise;
    /// <summary>
    /// 返回已选中的评价文本
    /// </summary>
    public string Appraise
    {
        get
        {
            RefreshSelectAppraise();
            appraise = null;
            // Example: if toggles labelled "A" and "B" are open, the result is "A、B". With nothing
            // selected, the loop never runs and null is returned.
            for (int i = 0; i < SelectAppraise.Count; i++)
            {
                if (i != 0)
                {
                    appraise += "、";
                }
                appraise += SelectAppraise[i];
            }
            return appraise;
        }
    }
    /// <summary>
    /// The list is cleared and refilled on every call, so SelectAppraise reflects toggle state only
    /// as of the last Appraise read.
    /// </summary>
    void RefreshSelectAppraise()
    {
        if (SelectAppraise == null)
        {
            SelectAppraise = new List<string>();
        }
        else
        {
            SelectAppraise.Clear();
        }
        for (int i = 0; i < Appraises.Length; i++)
        {
            if (Appraises[i].IsOpen)
            {
                SelectAppraise.Add(AppraiseTexts[i]);
            }
        }
    }
}
