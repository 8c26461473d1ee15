/*
 * Rebuilds the lab list of a home canvas for the current node, in one of two layouts picked by
 * _style. A _style of 1 gives a text list: one row per lab, with a translated name and a content
 * size that fits the widest name. A _style of 0 gives a picture grid: one tile per lab, with a
 * caption taken from an intro resource and a thumbnail texture. The grid also fills remNum with
 * scene numbers and sizes the content by the column count. The two colour methods give each button
 * group one shared ColorBlock and then run each button's exit handler.
 */
using UnityEngine;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void AllZhiShiDianInitColor()
    {
        ColorBlock _colors;
        // ColorBlock is a struct, so this is a copy of the first button's settings; only the two
        // colours below change, and the other fields come from gmeButtonQuanBu.
        _colors = gmeButtonQuanBu.GetComponent<Button>().colors;
        _colors.normalColor = new Color(0.21176471f, 0.21176471f, 0.21176471f);
        _colors.highlightedColor = new Color(0.69803923f, 0.41568628f, 0.15686275f);
        gmeButtonQuanBu.GetComponent<Button>().colors = _colors;
        gmeButtonLiXue.GetComponent<Button>().colors = _colors;
        gmeButtonNengLiang.GetComponent<Button>().colors = _colors;
        gmeButtonGuangXue.GetComponent<Button>().colors = _colors;
        gmeButtonDianXue.GetComponent<Button>().colors = _colors;
        gmeButtonShengXianXiang.GetComponent<Button>().colors = _colors;
        gmeButtonTuoZhan.GetComponent<Button>().colors = _colors;
        // The exit handlers run only after every button has its new colours.
        OnQuanBuExit();
        OnLiXueExit();
        OnNengLiangExit();
        OnGuangXueExit();
        OnDianXueExit();
        OnShengXianXiangExit();
        OnTuoZhanExit();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void AllNoteTypeInitColor()
    {
        ColorBlock _colors;
        // The block is read from gmeButtonQuanBu even though that button is not in this group, so
        // these six buttons take its non-colour fields.
        _colors = gmeButtonQuanBu.GetComponent<Button>().colors;
        // Equal RGB channels make a grey a little darker than the one in AllZhiShiDianInitColor;
        // the highlight colour is the same in both methods.
        _colors.normalColor = new Color(0.1764706f, 0.1764706f, 0.1764706f);
        _colors.highlightedColor = new Color(0.69803923f, 0.41568628f, 0.15686275f);
        gmeButtonJianJie.GetComponent<Button>().colors = _colors;
        gmeButtonMuDi.GetComponent<Button>().colors = _colors;
        gmeButtonQiCai.GetComponent<Button>().colors = _colors;
        gmeButtonBuZhou.GetComponent<Button>().colors = _colors;
        gmeButtonJieLun.GetComponent<Button>().colors = _colors;
        gmeButtonYuanLi.GetComponent<Button>().colors = _colors;
        OnJianJieExit();
        OnMuDiExit();
        OnQiCaiExit();
        OnBuZhouExit();
        OnJieLunExit();
        OnYuanLiExit();
    }

    //刷新页面
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void RefreshLabs()
    {
        if (_style == 1)
        {
            //速览
            for (int i = 0; i < gmeContentItems.transform.childCount; i++)
            {
                // DestroyImmediate detaches the child at once, so childCount shrinks; the i--
                // keeps i at 0, and each pass removes the first child until none remain.
                DestroyImmediate(gmeContentItems.transform.GetChild(i).gameObject);
                i--;
            }
            float _maxWidth = 0;
            // iRowCount counts the rows added below and sets both row positions and content
            // height.
            iRowCount = 0;
            string _allLabsText = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11390) + Lab3D.languageStr).ToString();
            Font _font = transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11460)).GetComponent<Text>().font;

            //备注实验与当前节点对比
            for (int i = 0; i < Garvetec_Chu_Labs.labCount; i++)
            {
                if (Garvetec_Chu_Labs.strUnityNO[i] != "")//跳过转换场景
                {
                    // This is a prefix match, so it includes every lab whose node text begins with
                    // the bracket followed by currentNode.
                    if (Garvetec_Chu_Labs.strLabNode[i].StartsWith("【" + Garvetec_Chu_Labs.currentNode))
                    {
                        GameObject _itemsText;
                        _itemsText = Instantiate(Resources.Load("TextTongBuSY_S"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        _itemsText.transform.SetParent(gmeContentItems.transform);
                        _itemsText.transform.localScale = new Vector3(1, 1, 1);
                        _itemsText.transform.localPosition = Vector3.zero;
                        _itemsText.transform.localEulerAngles = Vector3.zero;
                        // The item is named after the lab's Unity number, and the script on it
                        // gets references to this canvas object and component.
                        _itemsText.name = Garvetec_Chu_Labs.strUnityNO[i];
                        _itemsText.GetComponent<TextTongBuShiYanName_S>().GmeCanvasHomeTongBu = gameObject;
                        _itemsText.GetComponent<TextTongBuShiYanName_S>().otherScript = gameObject.GetComponent<_CanvasHomeTongBu_S>();
                        GameObject _textName = Lab3D.GetChildGameObjectStartsWith(_itemsText, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554));

                        string _labText;
                        // The resource key with the language suffix is tried first; if it loads
                        // nothing, the key without the suffix is used.
                        if (Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11632) + Garvetec_Chu_Labs.strUnityNO[i] + DyyVDbaRvM1YfIq9il.KX0HrYNeb(11686) + Lab3D.languageStr) != null)
                        {
                            _labText = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11632) + Garvetec_Chu_Labs.strUnityNO[i] + DyyVDbaRvM1YfIq9il.KX0HrYNeb(11686) + Lab3D.languageStr).ToString();
                        }
                        else
                        {
                            _labText = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11632) + Garvetec_Chu_Labs.strUnityNO[i] + DyyVDbaRvM1YfIq9il.KX0HrYNeb(11686)).ToString();
                        }

                        // The first three characters of the lab name are removed, so a name
                        // shorter than three characters throws here.
                        string _labName = Garvetec_Chu_Labs.strLabName[i].Substring(3, Garvetec_Chu_Labs.strLabName[i].Length - 3);
                        string _showName;
                        // An empty translation falls back to the stripped name.
                        if (Lab3D.languagesDic[_labName] != "")
                        {
                            _showName = Lab3D.languagesDic[_labName];
                        }
                        else
                        {
                            _showName = _labName;
                        }
                        _textName.GetComponent<Text>().text = _showName;
                        // _maxWidth keeps the widest preferred text width seen so far and sets the
                        // content width after the loop.
                        if (_textName.GetComponent<Text>().preferredWidth > _maxWidth)
                        {
                            _maxWidth = _textName.GetComponent<Text>().preferredWidth;
                        }
                        iRowCount++;
                        // Each row is half the text's preferred width and 21 units high; its x is
                        // half that row width, and its y drops 21 per row. For example, a width of
                        // 200 gives a 100-wide row at x 50, with y -11 for row 1 and -32 for row
                        // 2.
                        _itemsText.GetComponent<RectTransform>().sizeDelta = new Vector2(_textName.GetComponent<Text>().preferredWidth / 2f, 21f);
                        _itemsText.transform.localPosition = new Vector2(_textName.GetComponent<Text>().preferredWidth / 4f, 10 - 21 * iRowCount);
                    }
                }
            }
            gmeScrollbarHorizontal.GetComponent<Scrollbar>().value = 0;
            // The content is half the widest name plus 9 wide and 21 per row high, so 3 rows give
            // a height of 63.
            gmeContentItems.GetComponent<RectTransform>().sizeDelta = new Vector2(_maxWidth / 2f + 9f, 21f * iRowCount);
            gmeScrollbarVertical.GetComponent<Scrollbar>().value = 1;
        }
        else if (_style == 0)
        {
            //删除Items中已经生成的全部实验图片
            for (int i = 0; i < gmeContentItems_Pic.transform.childCount; i++)
            {
                // The same remove-first-child loop as above, here for the picture tiles.
                DestroyImmediate(gmeContentItems_Pic.transform.GetChild(i).gameObject);
                i--;
            }
            //清空以下列表中的数据
            remNum.Clear();
            iRowCount = 0;
            string _allIntro = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11700) + Lab3D.languageStr).ToString();
            Font _font = transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11460)).GetComponent<Text>().font;

            for (int i = 0; i < Garvetec_Chu_Labs.labCount; i++)
            {
                if (Garvetec_Chu_Labs.strUnityNO[i] != "")
                {
                    if (Garvetec_Chu_Labs.strLabNode[i].StartsWith("【" + Garvetec_Chu_Labs.currentNode))
                    {
                        GameObject _itemsPic;
                        _itemsPic = Instantiate(Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11770)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        _itemsPic.transform.SetParent(gmeContentItems_Pic.transform);
                        _itemsPic.transform.localScale = new Vector3(1, 1, 1);
                        _itemsPic.transform.localRotation = Quaternion.identity;
                        // The tile keeps its x and y but has z set to 0.
                        _itemsPic.transform.localPosition = new Vector3(_itemsPic.transform.localPosition.x, _itemsPic.transform.localPosition.y, 0);
                        _itemsPic.name = Garvetec_Chu_Labs.strUnityNO[i];
                        _itemsPic.GetComponent<TextTongBuShiYanName_S>().GmeCanvasHomeTongBu = gameObject;
                        _itemsPic.GetComponent<TextTongBuShiYanName_S>().otherScript = gameObject.GetComponent<_CanvasHomeTongBu_S>();
                        GameObject _picName = Lab3D.GetChildGameObjectStartsWith(_itemsPic, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554));
                        _picName.GetComponent<Text>().color = Color.white;

                        string _labText;
                        if (Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11632) + Garvetec_Chu_Labs.strUnityNO[i] + DyyVDbaRvM1YfIq9il.KX0HrYNeb(11686) + Lab3D.languageStr) != null)
                        {
                            _labText = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11632) + Garvetec_Chu_Labs.strUnityNO[i] + DyyVDbaRvM1YfIq9il.KX0HrYNeb(11686) + Lab3D.languageStr).ToString();
                        }
                        else
                        {
                            _labText = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11632) + Garvetec_Chu_Labs.strUnityNO[i] + DyyVDbaRvM1YfIq9il.KX0HrYNeb(11686)).ToString();
                        }

                        // The intro text is split again for every lab. Line i is indexed by lab
                        // index, not by tile count, so the resource needs one line per lab, in lab
                        // order, with the caption in its second tab field.
                        string[] _lines = _allIntro.Split('\n');
                        _picName.GetComponent<Text>().text = _lines[i].Split('\t')[1];
                        Lab3D.GetChildGameObjectStartsWith(_itemsPic, DyyVDbaRvM1YfIq9il.KX0HrYNeb(11902)).GetComponent<RawImage>().texture = Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(11922) + Garvetec_Chu_Labs.strUnityNO[i]) as Texture;
                        iRowCount++;
                        // One is added to the scene index, so a result of -1 becomes 0 and is not
                        // added to remNum.
                        int _sceneIndex = Garvetec_Chu_Labs.SceneNameToIndex(Garvetec_Chu_Labs.strUnityNO[i]) + 1;
                        if (_sceneIndex != 0)
                        {
                            remNum.Add(_sceneIndex);
                        }
                    }
                }
            }

            // The count is read after the loop, when only the new tiles remain under the content.
            int _picCount = gmeContentItems_Pic.transform.childCount;
            UpdateCol();
            // A partial last row counts as a full row, since 149 = 25 + 124. With col 3, seven
            // tiles give 149 + 124*2 = 397 and six give 25 + 124*2 = 273; zero tiles give 25.
            if (_picCount % col != 0)
            {
                gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 149 + 124 * (_picCount / col));
            }
            else
            {
                gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 25 + 124 * (_picCount / col));
            }
            StartCoroutine(ChangeVal(gmeScrollbarVertical_Pic));
        }
        // The list view's vertical scrollbar gets ChangeVal after either layout, and also when
        // _style is neither 0 nor 1.
        StartCoroutine(ChangeVal(gmeScrollbarVertical));
    }
}
