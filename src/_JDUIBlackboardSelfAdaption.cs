/*
 * Reflows the text of the attached UI Text into lines of at most twelve width units and keeps a
 * copy of the object as a sibling named "textNote". Start creates that copy once per parent.
 * Update checks the source text each frame and calls ChangeText when the text changes or the Y key
 * is released. ChangeText splits the text into lines and measures them with CalculateNumberSpace.
 * It carries the numbered-item indent state in isSuoJin and suoJinNum from each line to the next,
 * writes the wrapped result back to the source, and builds marker text for the copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class _JDUIBlackboardSelfAdaption : MonoBehaviour
{
    /// <summary>
    /// Last text that ChangeText produced; Update compares the live text with it to decide whether
    /// to reflow.
    /// </summary>
    private string textNote;
    private Text tx;
    /// <summary>
    /// A line holds lineMaxCount * 2 = 12 width units: a full-width character counts 2 and a narrow
    /// one 1, so six full-width characters fill a line.
    /// </summary>
    private int lineMaxCount = 6;
    /// <summary>
    /// These clone references stay null on instances where Start returns early, and the null check
    /// in Update depends on that.
    /// </summary>
    private GameObject textNoteClone;
    private RectTransform cloneRectTra;
    private RectTransform rectTra;
    private Text cloneTx;
    private bool isSuoJin = false;//判断是不是开启了“（1）（2）”,主要是是改变texNote后面要加的空格属性
    private int suoJinNum = 0;//判断是不是“（1）（2）”有几位数，（2）或（15）之类的

    // Use this for initialization
    void Start()
    {
        tx = GetComponent<Text>();

        tx.GetComponent<RectTransform>().sizeDelta = new Vector2(456.0f, tx.GetComponent<RectTransform>().sizeDelta.y);//因为显示范围的尺寸是不随文本大小改变的，要不初始显示不上
        rectTra = GetComponent<RectTransform>();
        // On this path the clone fields stay null, so Update does nothing for this instance.
        if (this.transform.parent.Find("textNote") != null)     //防止过度创造
            return;

        // Instantiate copies this whole object, including this component and its current text,
        // under the same parent.
        textNoteClone = Instantiate(this.gameObject, this.transform.parent);
        //clone中要添加的东西
        textNoteClone.name = "textNote";   //这个一定不要忘啦好麽，要不删掉自己后，上级对象再遍历子对象找名字为text的时候就找不到啦
        textNoteClone.transform.position = this.transform.position;
        // Removing the copied component at once keeps the copy from running its own Start and
        // cloning again.
        DestroyImmediate(textNoteClone.GetComponent<_JDUIBlackboardSelfAdaption>());
        cloneRectTra = textNoteClone.GetComponent<RectTransform>();
        // The copy keeps a fixed x of 1.27 and follows this object's y; Update repeats this every
        // frame.
        cloneRectTra.anchoredPosition = new Vector2(1.27f, rectTra.anchoredPosition.y);
        cloneTx = textNoteClone.GetComponent<Text>();
        cloneTx.text = "";//这个很重要
    }

    // Update is called once per frame
    void Update()
    {
        if (cloneRectTra == null)
            return;
        cloneRectTra.anchoredPosition = new Vector2(1.27f, rectTra.anchoredPosition.y);
        // ChangeText writes its result into both tx.text and textNote, so the next frame matches
        // and returns until the text changes.
        if (tx.text == textNote && !Input.GetKeyUp(KeyCode.Y))
        {
            return;
        }
        textNote = tx.text;

        ChangeText();

    }

    public void ChangeText()
    {
        string[] textTmp;
        int i;
        char[] tmpChar;
        float numberSpaceWide;//数字的数量
        int numberCount, chineseNumberCount, j;
        float tmpInt;
        int lineNumberCount, lineChineseCount, k;
        string copyNote;
        int line;

        // The indent state is reset here and then carried forward, so a numbered line affects the
        // lines after it.
        textTmp = textNote.Split('\n');
        cloneTx.text = "";
        isSuoJin = false;
        suoJinNum = 0;
        for (i = 0; i < textTmp.Length; i++)
        {
            tmpChar = textTmp[i].ToCharArray();
            numberSpaceWide = CalculateNumberSpace(tmpChar);
            // Width is Length * 2 minus CalculateNumberSpace. For example, "1.中文" gives 4 * 2 - 2
            // = 6 units, which fits in 12 and takes this branch.
            if (textTmp[i].Length * 2 - numberSpaceWide <= lineMaxCount * 2)
            {
                // A line after a numbered item gets an indent prefix as long as that item's
                // number.
                if (suoJinNum == 2)
                    textTmp[i] = textTmp[i].Insert(0, "33");
                else if (suoJinNum == 3)
                    textTmp[i] = textTmp[i].Insert(0, "333");

                numberCount = 0;
                chineseNumberCount = 0;
                // Detection reads tmpChar, which was taken before the insertion. Lines shorter
                // than three characters never reach the j == 2 step and leave the state unchanged.
                for (j = 0; j < tmpChar.Length; j++)
                {
                    // numberCount reaches 2 for starts such as "1." or "12". It reaches 3 for
                    // "12." only while the current indent is two wide.
                    if (j == 0 && ((tmpChar[j] >= '1' && tmpChar[j] <= '9') || (tmpChar[j] >= 'a' && tmpChar[j] <= 'z')))
                        ++numberCount;
                    else if (j == 1 && (tmpChar[j] == '.' || (tmpChar[j] >= '0' && tmpChar[j] <= '9')))
                        ++numberCount;
                    else if (j == 2 && tmpChar[j] == '.' && suoJinNum == 2)
                        ++numberCount;

                    //一到十
                    if (j == 0 && (tmpChar[j] == 19968 || tmpChar[j] == 20108 || tmpChar[j] == 19977 || tmpChar[j] == 22235 || tmpChar[j] == 20116 ||
                                   tmpChar[j] == 20845 || tmpChar[j] == 19971 || tmpChar[j] == 20843 || tmpChar[j] == 20061 || tmpChar[j] == 21313))
                        ++chineseNumberCount;
                    else if (j == 1 && tmpChar[j] == 12289)
                        ++chineseNumberCount;

                    // At the third character the prefix is judged: a count of 2 or 3 starts or
                    // renews the indent, and anything less ends it.
                    if (j == 2)
                    {
                        if (chineseNumberCount == 2 && isSuoJin == true)
                            textTmp[i] = textTmp[i].Remove(0, chineseNumberCount);
                        if (numberCount <= 1)
                        {
                            isSuoJin = false;
                            suoJinNum = 0;
                        }
                        else
                        {
                            // A new numbered item drops the indent just inserted. For example,
                            // "1.ab" after "1.xy" loses its "33" and sets suoJinNum to 2 again.
                            if (isSuoJin == true)
                                textTmp[i] = textTmp[i].Remove(0, suoJinNum);
                            isSuoJin = true;
                            suoJinNum = numberCount;
                        }
                    }
                }

                // The inserted indent can push the line past the limit. Stepping i back reruns the
                // same, now prefixed, line through the wrapping branch.
                numberSpaceWide = CalculateNumberSpace(textTmp[i].ToCharArray());
                if (textTmp[i].Length * 2 - numberSpaceWide > lineMaxCount * 2)
                {
                    --i;
                    continue;
                }
                // The copy's text gets one "0" per output line.
                cloneTx.text += "0";
            }
            else
            {
                // tmpInt is the width of the current output line. It starts at the indent width
                // because textTmp[i] is rebuilt from the indent prefix alone.
                tmpInt = 0.0f;
                if (suoJinNum == 2)
                {
                    textTmp[i] = "33";
                    tmpInt = 2.0f;
                }
                else if (suoJinNum == 3)
                {
                    textTmp[i] = "333";
                    tmpInt = 3.0f;
                }
                else
                {
                    textTmp[i] = "";
                }

                // lineNumberCount also chooses the indent written after each wrap of this line.
                lineNumberCount = 0;
                lineChineseCount = 0;
                for (k = 0; k < tmpChar.Length; k++)
                {
                    if (k == 0 && ((tmpChar[k] >= '1' && tmpChar[k] <= '9') || (tmpChar[k] >= 'a' && tmpChar[k] <= 'z')))
                        ++lineNumberCount;
                    else if (k == 1 && (tmpChar[k] == '.' || (tmpChar[k] >= '0' && tmpChar[k] <= '9')))
                        ++lineNumberCount;
                    else if (k == 2 && tmpChar[k] == '.' && lineNumberCount == 2)
                        ++lineNumberCount;

                    //一到十
                    if (k == 0 && (tmpChar[k] == 19968 || tmpChar[k] == 20108 || tmpChar[k] == 19977 || tmpChar[k] == 22235 || tmpChar[k] == 20116 ||
                                   tmpChar[k] == 20845 || tmpChar[k] == 19971 || tmpChar[k] == 20843 || tmpChar[k] == 20061 || tmpChar[k] == 21313))
                        ++lineChineseCount;
                    else if (k == 1 && tmpChar[k] == 12289)
                        ++lineChineseCount;

                    if (k == 2)
                    {
                        // A numbered line strips the old indent and subtracts its width. For
                        // example, "1.abc" after a two-wide indent goes from tmpInt 2 + 1 + 1 = 4
                        // to 2.
                        if (lineNumberCount > 1)
                        {
                            if (isSuoJin == true)
                            {
                                textTmp[i] = textTmp[i].Remove(0, suoJinNum);
                                tmpInt -= suoJinNum;
                            }
                            isSuoJin = true;
                            suoJinNum = lineNumberCount;
                        }
                        else
                        {
                            // A plain line after a numbered one keeps the old indent for its own
                            // wrapped parts, while the state is cleared for later lines.
                            if (isSuoJin == true)
                                lineNumberCount = suoJinNum;
                            isSuoJin = false;
                            suoJinNum = 0;
                        }
                        if (lineChineseCount == 2)
                            textTmp[i] = textTmp[i].Remove(0, lineChineseCount);
                    }

                    // Narrow characters add 1 and char 8710 adds 1.5. This is the same rule as
                    // CalculateNumberSpace, except that '%' and '~' are narrow only here.
                    if ((tmpChar[k] >= '0' && tmpChar[k] <= '9') || (tmpChar[k] >= 'a' && tmpChar[k] <= 'z') || (tmpChar[k] >= 'A' && tmpChar[k] <= 'Z') ||
                        (tmpChar[k] >= 8320 && tmpChar[k] <= 8329) || (tmpChar[k] >= 8308 && tmpChar[k] <= 8315) ||
                        tmpChar[k] == 186 || tmpChar[k] == 185 || tmpChar[k] == 178 || tmpChar[k] == 179 || tmpChar[k] == 8710 ||
                        tmpChar[k] == ' ' || tmpChar[k] == '.' || tmpChar[k] == ',' || tmpChar[k] == '(' || tmpChar[k] == ')' || tmpChar[k] == '%' ||
                        tmpChar[k] == '_' || tmpChar[k] == '|' || tmpChar[k] == '!' || tmpChar[k] == '-' || tmpChar[k] == '+' || tmpChar[k] == '*' ||
                        tmpChar[k] == '/' || tmpChar[k] == '=' || tmpChar[k] == '~')
                    {
                        if (tmpChar[k] == 8710)
                            tmpInt += 1.5f;
                        else
                            tmpInt += 1;
                    }
                    else if (tmpChar[k] == 65292 || tmpChar[k] == 12290 || tmpChar[k] == 12289 || tmpChar[k] == 65307 || tmpChar[k] == 65306 || tmpChar[k] == 65311)
                    {
                        //标点位于行首时放到上一行的行尾
                        if (tmpInt == 0.0f || (lineNumberCount == 2 && tmpInt == 2.0f) || (lineNumberCount == 3 && tmpInt == 3.0f) || tmpInt == 35.0f)
                        {
                            if (tmpInt == 35.0f)
                            {
                                cloneTx.text += tmpChar[k].ToString();
                            }
                            else
                            {
                                // The character replaces the copy's last "0" and is followed by a
                                // new "0". The continue keeps it out of this line and its width.
                                copyNote = cloneTx.text;
                                copyNote = copyNote.Remove(copyNote.Length - 1);
                                cloneTx.text = copyNote;
                                cloneTx.text = cloneTx.text + tmpChar[k].ToString() + "0";
                            }
                            continue;
                        }
                        tmpInt += 2.0f;
                    }
                    else
                    {
                        tmpInt += 2.0f;
                    }

                    // Characters that fit are appended. Reaching exactly 12 units before the last
                    // character forces a break.
                    if (tmpInt <= lineMaxCount * 2)
                    {
                        textTmp[i] += tmpChar[k].ToString();
                        if (tmpInt == lineMaxCount * 2 && k != tmpChar.Length - 1)
                        {
                            // When the one remaining character is a listed punctuation mark, no
                            // break is added, so it stays on this line.
                            if (k + 1 == tmpChar.Length - 1 &&
                                (tmpChar[tmpChar.Length - 1] == ',' || tmpChar[tmpChar.Length - 1] == 12290 || tmpChar[tmpChar.Length - 1] == 12289 ||
                                 tmpChar[tmpChar.Length - 1] == 65307 || tmpChar[tmpChar.Length - 1] == 65306 || tmpChar[tmpChar.Length - 1] == '.' ||
                                 tmpChar[tmpChar.Length - 1] == 65311))
                            {
                                tmpInt = 0.0f;
                            }
                            else if (lineNumberCount == 2)
                            {
                                // "0" ends the output line, then the item's indent is written and
                                // tmpInt restarts at that indent's width.
                                textTmp[i] += "033";
                                tmpInt = 2.0f;
                            }
                            else if (lineNumberCount == 3)
                            {
                                textTmp[i] += "0333";
                                tmpInt = 3.0f;
                            }
                            else
                            {
                                textTmp[i] += "0";
                                tmpInt = 0.0f;
                            }
                            cloneTx.text += "0";
                        }
                    }
                    else	//超出一行长度的情况
                    {
                        // The overflowing character opens the next line after the break and
                        // indent, so tmpInt becomes the indent plus 2: 4, 5 or 2.
                        if (lineNumberCount == 2)
                        {
                            textTmp[i] = textTmp[i] + "033" + tmpChar[k].ToString();
                            tmpInt = 4.0f;
                        }
                        else if (lineNumberCount == 3)
                        {
                            textTmp[i] = textTmp[i] + "0333" + tmpChar[k].ToString();
                            tmpInt = 5.0f;
                        }
                        else
                        {
                            textTmp[i] = textTmp[i] + "0" + tmpChar[k].ToString();
                            tmpInt = 2.0f;
                        }
                        cloneTx.text += "0";
                    }

                    // The end of each source line adds one more "0" to the copy's text.
                    if (k == tmpChar.Length - 1)
                        cloneTx.text += "0";
                }
            }
        }

        textNote = "";//一定要加这个，要不会一直往下加的
        // Lines are joined with "0" between them but not after the last one, so "ab" and "cd"
        // become "ab0cd".
        for (line = 0; line < textTmp.Length; line++)
        {
            textNote += textTmp[line];
            if (line != textTmp.Length - 1)
                textNote += "0";
        }
        tx.text = textNote;
    }

    /// <summary>
    /// Returns the amount to subtract from Length * 2: 1 per narrow character and 1.5 for char
    /// 8710. For example, "ab中" gives 2, for a width of 3 * 2 - 2 = 4. Empty input gives 0.
    /// </summary>
    private static float CalculateNumberSpace(char[] tmpChar)
    {
        float numberSpaceWide = 0.0f;
        int j;
        for (j = 0; j < tmpChar.Length; ++j)
        {
            if ((tmpChar[j] >= '0' && tmpChar[j] <= '9') || (tmpChar[j] >= 'a' && tmpChar[j] <= 'z') || (tmpChar[j] >= 'A' && tmpChar[j] <= 'Z') ||
                (tmpChar[j] >= 8320 && tmpChar[j] <= 8329) || (tmpChar[j] >= 8308 && tmpChar[j] <= 8315) ||
                tmpChar[j] == 186 || tmpChar[j] == 185 || tmpChar[j] == 178 || tmpChar[j] == 179 || tmpChar[j] == 8710 ||
                tmpChar[j] == ' ' || tmpChar[j] == '.' || tmpChar[j] == ',' || tmpChar[j] == '(' || tmpChar[j] == ')' ||
                tmpChar[j] == '_' || tmpChar[j] == '|' || tmpChar[j] == '!' || tmpChar[j] == '-' || tmpChar[j] == '+' || tmpChar[j] == '*' ||
                tmpChar[j] == '/' || tmpChar[j] == '=')
            {
                if (tmpChar[j] == 8710)
                    numberSpaceWide += 1.5f;
                else
                    ++numberSpaceWide;
            }
        }
        return numberSpaceWide;
    }
}
