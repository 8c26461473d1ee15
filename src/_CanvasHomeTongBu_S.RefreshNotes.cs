/*
 * Builds the lab-notes panel for the current scene. RefreshNotes loads the scene's note text from
 * Resources, using a language-specific file where one exists, and strips carriage returns and
 * byte-order marks. It then cuts six tagged sections into heading-prefixed rich-text strings held
 * in fields. It also sets the lab title, the background image and the conclusion button layout,
 * shows the section that strCurrentNoteType selects, and sizes the content rectangle to the text.
 * ReplceSYMD removes the first progress-bar marker from a string, places a ProgressBar clone at
 * that marker's spot in the text, and passes the result to ReplceStr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
    /// <summary>
    /// Garvetec_Chu_Labs.currentScene and the Lab3D language strings must be set first, because
    /// every resource path, tag and heading comes from them. Each call rebuilds all six section
    /// strings, not only the one shown.
    /// </summary>
    public void RefreshNotes() { 


        //读取说明文本
        string strAll;
        // "Phy_" scenes read from NoteTXTPhy with no language fallback, so that asset must exist
        // or ToString on the null result throws. Other scenes try NoteTXTEx/<scene><languageStr>
        // before the plain file.
        if (Garvetec_Chu_Labs.currentScene.StartsWith("Phy_"))
        {
            strAll = Resources.Load(@"NoteTXTPhy/" + Garvetec_Chu_Labs.currentScene).ToString();
        }
        else if (Resources.Load(@"NoteTXTEx/" + Garvetec_Chu_Labs.currentScene + Lab3D.languageStr) != null)
        {
            strAll = Resources.Load(@"NoteTXTEx/" + Garvetec_Chu_Labs.currentScene + Lab3D.languageStr).ToString();
        }
        else
        {
            strAll = Resources.Load(@"NoteTXTEx/" + Garvetec_Chu_Labs.currentScene).ToString();
        }

        //实验名
        int intCurrentLabName = Garvetec_Chu_Labs.SceneNameToIndex(Garvetec_Chu_Labs.currentScene);
        // The stored name has a three-character prefix that is cut off to form the dictionary key.
        // For example, a 12-character entry gives its last 9 characters as the key. The key must
        // exist in languagesDic, or the indexer throws.
        string strLabNameEng = Garvetec_Chu_Labs.strLabName[intCurrentLabName];
        //显示实验名
        gmeBigLabName.GetComponent<Text>().text = Lab3D.languagesDic[strLabNameEng.Substring(3, strLabNameEng.Length-3)];
        //没有译名时显示原名
        if (Lab3D.languagesDic[strLabNameEng.Substring(3, strLabNameEng.Length - 3)] == "")
        {
            gmeBigLabName.GetComponent<Text>().text = strLabNameEng.Substring(3, strLabNameEng.Length - 3);
        }

        //实验背景图片
        if (Resources.Load(@"LabSprite\" + Garvetec_Chu_Labs.currentScene + Lab3D.languageStr) != null)
        {
            gmeRawImageLab.GetComponent<RawImage>().texture = Resources.Load((@"LabSprite\" + Garvetec_Chu_Labs.currentScene + Lab3D.languageStr)) as Texture;
        }
        else
        {
            gmeRawImageLab.GetComponent<RawImage>().texture = Resources.Load(@"LabSprite\" + Garvetec_Chu_Labs.currentScene) as Texture;
        }

        //去除多余字符
        int intRemoveIndex = strAll.IndexOf("\r");
        while (intRemoveIndex != -1)
        {
            strAll = strAll.Substring(0, intRemoveIndex) + strAll.Substring(intRemoveIndex + 1, strAll.Length - intRemoveIndex - 1);
            intRemoveIndex = strAll.IndexOf("\r");
        }
        intRemoveIndex = strAll.IndexOf('\uFEFF');
        while (intRemoveIndex != -1)
        {
            strAll = strAll.Substring(0, intRemoveIndex) + strAll.Substring(intRemoveIndex + 1, strAll.Length - intRemoveIndex - 1);
            intRemoveIndex = strAll.IndexOf('\uFEFF');
        }

        //"[简介]"所在位置
        int startPos = strAll.IndexOf("<" + Lab3D.languageSYJJJudgeStr + ">");
        //"[简介]"结束标签位置
        int endPos = strAll.IndexOf("</" + Lab3D.languageSYJJJudgeStr + ">");
        // The slice starts 9 + L characters after the tag's '<', where L is the judge string's
        // length. It ends one character before the closing tag. For example, L = 4, startPos = 0
        // and endPos = 40 give Substring(13, 26), which covers indices 13 to 38.
        if (startPos != -1)
        {
            //拼凑字符串
            strJianJie = "<b><color=#92cddcff>" + Lab3D.languageSYJJStr + "</color></b>" + strAll.Substring(startPos + 9 + Lab3D.languageSYJJJudgeStr.Length, endPos - startPos - 10 - Lab3D.languageSYJJJudgeStr.Length);
        }
        else
        {
            // Each fallback marker is 12 characters long. So +13 skips the marker plus the one
            // character after it, and a length of endPos - startPos - 14 stops one character
            // before <SYJJ_End>. For example, startPos 0 and endPos 50 give Substring(13, 36). If
            // both markers are missing, the start is 12 and the length negative, so Substring
            // throws. Fallback branches use fixed Chinese headings rather than the Lab3D heading
            // strings.
            startPos = strAll.IndexOf("<SYJJ_Start>");
            endPos = strAll.IndexOf("<SYJJ_End>");
            //拼凑字符串
            strJianJie = "<b><color=#92cddcff>实验简介</color></b>" + strAll.Substring(startPos + 13, endPos - startPos - 14);
        }

        //"[目的]"所在位置
        startPos = strAll.IndexOf("<" + Lab3D.languageSYMDJudgeStr + ">");
        //"[目的]"结束位置
        endPos = strAll.IndexOf("</" + Lab3D.languageSYMDJudgeStr + ">");
        // The same slicing as the introduction, stored in strMuDi; the materials, steps and
        // principle sections below repeat it.
        if (startPos != -1)
        {
            //拼凑字符串
            strMuDi = "<b><color=#92cddcff>" + Lab3D.languageSYMDStr + "</color></b>" + strAll.Substring(startPos + 9 + Lab3D.languageSYMDJudgeStr.Length, endPos - startPos - 10 - Lab3D.languageSYMDJudgeStr.Length);
        }
        else
        {
            startPos = strAll.IndexOf("<SYMD_Start>");
            endPos = strAll.IndexOf("<SYMD_End>");
            //拼凑字符串
            strMuDi = "<b><color=#92cddcff>实验目的</color></b>" + strAll.Substring(startPos + 13, endPos - startPos - 14);
        }

        //"[实验材料]"所在位置
        startPos = strAll.IndexOf("<" + Lab3D.languageSYQCJudgeStr + ">");
        //"[实验材料]"结束位置
        endPos = strAll.IndexOf("</" + Lab3D.languageSYQCJudgeStr + ">");
        if (startPos != -1)
        {
            //拼凑字符串
            strQiCai = "<b><color=#92cddcff>" + Lab3D.languageSYQCStr + "</color></b>" + strAll.Substring(startPos + 9 + Lab3D.languageSYQCJudgeStr.Length, endPos - startPos - 10 - Lab3D.languageSYQCJudgeStr.Length);
        }
        else
        {
            startPos = strAll.IndexOf("<SYQC_Start>");
            endPos = strAll.IndexOf("<SYQC_End>");
            //拼凑字符串
            strQiCai = "<b><color=#92cddcff>实验材料</color></b>" + strAll.Substring(startPos + 13, endPos - startPos - 14);
        }

        //"[步骤]"所在位置
        startPos = strAll.IndexOf("<" + Lab3D.languageSYBZJudgeStr + ">");
        //"[步骤]"结束位置
        endPos = strAll.IndexOf("</" + Lab3D.languageSYBZJudgeStr + ">");
        if (startPos != -1)
        {
            //拼凑字符串
            strBuZhou = "<b><color=#92cddcff>" + Lab3D.languageSYBZStr + "</color></b>" + strAll.Substring(startPos + 9 + Lab3D.languageSYBZJudgeStr.Length, endPos - startPos - 10 - Lab3D.languageSYBZJudgeStr.Length);
        }
        else
        {
            startPos = strAll.IndexOf("<SYBZ_Start>");
            endPos = strAll.IndexOf("<SYBZ_End>");
            //拼凑字符串
            strBuZhou = "<b><color=#92cddcff>实验步骤</color></b>" + strAll.Substring(startPos + 13, endPos - startPos - 14);
        }

        //"[结论]"所在位置
        startPos = strAll.IndexOf("<" + Lab3D.languageSYJLJudgeStr + ">");
        //"[结论]"结束位置
        endPos = strAll.IndexOf("</" + Lab3D.languageSYJLJudgeStr + ">");
        if (startPos != -1)
        {
            // The threshold 14 is fixed and does not depend on the judge string's length. For
            // example, startPos 100 and endPos 120 give 6 > 0, which shows the detail button. Tags
            // 14 or fewer characters apart are treated as having no conclusion.
            if (endPos - startPos - 14 > 0)
            {
                //拼凑字符串
                strJieLun = "<b><color=#92cddcff>" + Lab3D.languageSYJLStr + "</color></b>" + strAll.Substring(startPos + 9 + Lab3D.languageSYJLJudgeStr.Length, endPos - startPos - 10 - Lab3D.languageSYJLJudgeStr.Length);
                //显示"查看详情"按钮
                gmeButtonJieLun.SetActive(true);
                // When a conclusion is present, the principle button is placed at x = 225.
                gmeButtonYuanLi.transform.localPosition = new Vector3(225, 0, 0);
            }
            else
            {
                //没有结论内容时隐藏结论按钮，原理按钮移到其位置
                strJieLun = "<b><color=#92cddcff>" + Lab3D.languageSYJLStr + "</color></b>\n";
                // Hiding the conclusion button and moving the principle button into its
                // localPosition leaves no gap where the conclusion button was.
                gmeButtonJieLun.SetActive(false);
                gmeButtonYuanLi.transform.localPosition = gmeButtonJieLun.transform.localPosition;
            }
        }
        else
        {
            // This branch does not touch either button, so they keep whatever state the previous
            // call left.
            startPos = strAll.IndexOf("<SYJL_Start>");
            endPos = strAll.IndexOf("<SYJL_End>");
            //拼凑字符串
            strJieLun = "<b><color=#92cddcff>实验结论</color></b>" + strAll.Substring(startPos + 13, endPos - startPos - 14);
        }

        //"[实验原理]"所在位置
        startPos = strAll.IndexOf("<" + Lab3D.languageSYYLJudgeStr + ">");
        //"[实验原理]"结束位置
        endPos = strAll.IndexOf("</" + Lab3D.languageSYYLJudgeStr + ">");
        if (startPos != -1)
        {
            //拼凑字符串
            strYuanLi = "<b><color=#92cddcff>" + Lab3D.languageSYYLStr + "</color></b>" + strAll.Substring(startPos + 9 + Lab3D.languageSYYLJudgeStr.Length, endPos - startPos - 10 - Lab3D.languageSYYLJudgeStr.Length);
        }
        else
        {
            startPos = strAll.IndexOf("<SYYL_Start>");
            endPos = strAll.IndexOf("<SYYL_End>");
            //拼凑字符串
            strYuanLi = "<b><color=#92cddcff>实验原理</color></b>" + strAll.Substring(startPos + 13, endPos - startPos - 14);
        }

        //清除已生成的符号
        if (fuHaos_SYYL.Count > 0)
        {
            // Walking backwards keeps index i valid after each removal. Unity defers Destroy until
            // the end of the frame, so each object is still present when it is removed from the
            // list.
            for (int i = fuHaos_SYYL.Count - 1; i >= 0; i--)
            {
                Destroy(fuHaos_SYYL[i]);
                fuHaos_SYYL.Remove(fuHaos_SYYL[i]);
            }
        }

        //显示文本
        if (strCurrentNoteType == FenFaZongKongZhi_S.strJJNoteType)
        {
            gmeTextNote.GetComponent<Text>().text = strJianJie;
        }
        else if (strCurrentNoteType == FenFaZongKongZhi_S.strMDNoteType)
        {
            gmeTextNote.GetComponent<Text>().text = strMuDi;
        }
        else if (strCurrentNoteType == FenFaZongKongZhi_S.strQCNoteType)
        {
            gmeTextNote.GetComponent<Text>().text = strQiCai;
        }
        else if (strCurrentNoteType == FenFaZongKongZhi_S.strBZNoteType)
        {
            gmeTextNote.GetComponent<Text>().text = strBuZhou;
        }
        else if (strCurrentNoteType == FenFaZongKongZhi_S.strJLNoteType)
        {
            gmeTextNote.GetComponent<Text>().text = strJieLun;
        }
        else if (strCurrentNoteType == FenFaZongKongZhi_S.strSYYLNoteType)
        {
            gmeTextNote.GetComponent<Text>().text = strYuanLi;
            // Only the principle section is passed to ReplceStr, and only after it has been
            // assigned to the Text.
            ReplceStr(strYuanLi);
        }
        // The height is half the Text's preferred height plus 5; for example, 400 gives 205. An x
        // of 0 leaves the width to the anchors. If strCurrentNoteType matches none of the six
        // types, the text stays unchanged but the height is still recomputed.
        gmeContentNote.GetComponent<RectTransform>().sizeDelta = new Vector2(0, gmeTextNote.GetComponent<Text>().preferredHeight / 2 + 5);

    }

    /// <summary>
    /// This does nothing unless the marker is present. Only the first occurrence is replaced per
    /// call, so any further markers stay in the string.
    /// </summary>
    void ReplceSYMD(string strSYMD)
    {
        if (strSYMD.Contains("<offsetPIRequired>"))
        {
            //替换字符
            strSYMD = new Regex("<offsetPIRequired>").Replace(strSYMD, "", 1);

            GameObject gmeOffsetClone = Instantiate(Resources.Load<GameObject>("ProgressBar/ProgressBar"));
            // SetParent keeps the world transform by default, so scale and rotation are reset
            // afterwards to match the text's local space.
            gmeOffsetClone.transform.SetParent(gmeTextNote.transform);
            gmeOffsetClone.transform.localScale = Vector3.one;
            gmeOffsetClone.transform.localEulerAngles = Vector3.zero;

            //设置显示位置
            Vector3 vector3TextOffset = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "<offsetPIRequired>", 1);
            gmeOffsetClone.transform.localPosition = vector3TextOffset + new Vector3(0, 3, 0);
            fuHaos_SYMD.Add(gmeOffsetClone);

            // The marker-free string is shown first and then handed to ReplceStr, in the same
            // order RefreshNotes uses for the principle section.
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
    }
}
