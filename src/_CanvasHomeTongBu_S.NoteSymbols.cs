/*
 * Adds symbol overlays to the note text and handles the JIANJIE note-type button. ReplceStr looks
 * through the note text for fixed marker phrases and acts on the first one it finds. It spawns a
 * prefab overlay, parents it under gmeTextNote and records it in fuHaos_SYYL. It then rewrites the
 * text and places the overlay at the marker through TextMoveHelper. Two of the markers call
 * ReplceStr again on the rewritten text, so that further markers are handled. The JIANJIE handlers
 * switch strCurrentNoteType, refresh the notes and keep the button's colours matched to the
 * current selection.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
    // 当前工作方式：首页的显示风格（0 图标，1 列表）
    int WorkTyep()
    {
        return _style;
    }

    /// <summary>
    /// Each call handles one marker, apart from the two recursive branches. Regex.Replace with a
    /// count of 1 changes only the first occurrence, so a repeated marker needs another call.
    /// </summary>
    void ReplceStr(string strSYMD)
    {
        if (strSYMD.Contains("若曰"))
        {
            GameObject gmeRuoYue_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceRuoYueH_L"));
            gmeRuoYue_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeRuoYue_L);
            strSYMD = new Regex("若曰").Replace(strSYMD, "", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            // SetParent keeps the world transform, so the local position and scale are set
            // afterwards to place the overlay in gmeTextNote's space. The last GetPosAtText
            // argument and the added offset differ from one marker to the next.
            gmeRuoYue_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "若曰", 10) + new Vector3(-0.25f, 3f, 0f);
            gmeRuoYue_L.transform.localScale = Vector3.one;
            return;
        }
        if (strSYMD.Contains("曰止令字"))
        {
            GameObject gmeYueZhiLing_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceYueZhiLingH_L"));
            gmeYueZhiLing_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeYueZhiLing_L);
            strSYMD = new Regex("曰止令字").Replace(strSYMD, "", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            gmeYueZhiLing_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "曰止令字", 7) + new Vector3(-0.25f, 3f, 0f);
            gmeYueZhiLing_L.transform.localScale = Vector3.one;
            return;
        }
        if (strSYMD.Contains("曰："))
        {
            GameObject gmeYueMaoHaoHY_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceYueMaoHaoHY_L"));
            gmeYueMaoHaoHY_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeYueMaoHaoHY_L);
            // Unlike the other branches, this one puts a full stop in place of the marker instead
            // of deleting it.
            strSYMD = new Regex("曰：").Replace(strSYMD, "。", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            gmeYueMaoHaoHY_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "曰：", 7) + new Vector3(-0.1f, 3f, 0f);
            gmeYueMaoHaoHY_L.transform.localScale = Vector3.one;
            return;
        }
        // This check must stay ahead of the shorter 右\n曰 check below. That marker is a prefix of
        // this one, so it would otherwise always match first.
        if (strSYMD.Contains("右\n曰。"))
        {
            GameObject gmeMaoHaoYKH_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceMaoHaoYKH_L"));
            gmeMaoHaoYKH_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeMaoHaoYKH_L);
            strSYMD = new Regex("右\n曰。").Replace(strSYMD, "右曰", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            gmeMaoHaoYKH_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "右\n曰。", 1) + new Vector3(0f, 3f, 0f);
            gmeMaoHaoYKH_L.transform.localScale = Vector3.one;
            return;
        }
        if (strSYMD.Contains("右\n曰"))
        {
            GameObject gmeMaoHaoYK_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceMaoHaoYK_L"));
            gmeMaoHaoYK_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeMaoHaoYK_L);
            strSYMD = new Regex("右\n曰").Replace(strSYMD, "右\n曰", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            gmeMaoHaoYK_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "右\n曰", 0);
            gmeMaoHaoYK_L.transform.localScale = Vector3.one;
            return;
        }
        if (strSYMD.Contains("大集"))
        {
            GameObject gmeDaJiH_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceDaJiH_L"));
            gmeDaJiH_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeDaJiH_L);
            strSYMD = new Regex("大集").Replace(strSYMD, "丅靈\n", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            gmeDaJiH_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "大集", 1) + new Vector3(0f, 3f, 0f);
            gmeDaJiH_L.transform.localScale = Vector3.one;
            // With _style 0 or 1, this recurses on the rewritten text so that later markers get
            // overlays as well. Any other style falls through to the 長父子兄弟 check in this same
            // call.
            if (WorkTyep() == 0 || WorkTyep() == 1)
            {
                ReplceStr(strSYMD);
                return;
            }

        }
        if (strSYMD.Contains("長父子兄弟"))
        {
            GameObject gmeChangFaZiH_L = Instantiate(Resources.Load<GameObject>("[YY]DingPrefab/ReplceChangFaZiH_L"));
            gmeChangFaZiH_L.transform.SetParent(gmeTextNote.transform);
            fuHaos_SYYL.Add(gmeChangFaZiH_L);
            strSYMD = new Regex("長父子兄弟").Replace(strSYMD, "", 1);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            gmeChangFaZiH_L.transform.localPosition = TextMoveHelper.GetPosAtText(GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "長父子兄弟", 7) + new Vector3(-0.1f, 3f, 0f);
            gmeChangFaZiH_L.transform.localScale = Vector3.one;
            // With _style 0 or 1, any markers left in the rewritten text are handled by recursion.
            // Any other style stops after this one overlay.
            if (WorkTyep() == 0 || WorkTyep() == 1)
            {
                ReplceStr(strSYMD);
                return;
            }
            return;

        }
    }

    /// <summary>
    /// The order matters here. AllNoteTypeInitColor resets every note-type button first, and only
    /// then are this button's normal and highlighted colours set to orange, so the selection stays
    /// marked.
    /// </summary>
    public void OnJianJieDown()
    {
        Scv.value = 1f;
        strCurrentNoteType = "JIANJIE";
        RefreshNotes();
        AllNoteTypeInitColor();
        ColorBlock cbItem = gmeButtonJianJie.GetComponent<Button>().colors;
        cbItem.normalColor = Lab3D.colorOrange;
        cbItem.highlightedColor = Lab3D.colorOrange;
        gmeButtonJianJie.GetComponent<Button>().colors = cbItem;
    }

    public void OnJianJieEnter()
    {
        // The label turns white on pointer enter, whichever note type is selected.
        Lab3D.GetChildGameObjectStartsWith(gmeButtonJianJie, "href_TextJJ").GetComponent<Text>().color = Color.white;
    }

    public void OnJianJieExit()
    {

        GameObject gmeChildText = Lab3D.GetChildGameObjectStartsWith(gmeButtonJianJie, "href_TextJJ");
        // The selected note type keeps its white label. Only an unselected button goes back to
        // grey when the pointer leaves.
        if (strCurrentNoteType != "JIANJIE")
        {
            gmeChildText.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }

}
