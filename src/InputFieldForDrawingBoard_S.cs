/*
 * Resizes this object's RectTransform to fit the typed text, measured through the "Placeholder"
 * child's Text and raised to minimums chosen by font size.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldForDrawingBoard_S : MonoBehaviour
{
    InputField inputField;
    // Start is called before the first frame update
    void Start()
    {
        inputField = this.gameObject.GetComponent<InputField>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnInputFieldTextChange(){
        float preferredWidth;
        float preferredHeight;
        float minWidth;
        float minHeight;
        float topBottomGap;
        int textFontSize;

        // The placeholder Text is given the input text so that its preferredWidth and
        // preferredHeight measure what was typed.
        GameObject placeholderGameObject =  Lab3D.GetChildGameObjectByName(this.gameObject, "Placeholder");
        Text placeholderText = placeholderGameObject.GetComponent<Text>();
        placeholderText.text = this.gameObject.GetComponent<InputField>().text;

        preferredWidth = placeholderText.preferredWidth;
        preferredHeight = placeholderText.preferredHeight;
        textFontSize = placeholderText.fontSize;

        // Only font sizes 20, 13 and 32 have minimums; any other size returns early and leaves the
        // size untouched.
        if(textFontSize == 20){
            minWidth = 60;
            minHeight = 23;
            topBottomGap = 23;
        }else if(textFontSize == 13){
            minWidth = 40;
            minHeight = 15;
            topBottomGap = 15;
        }else if(textFontSize == 32){
            minWidth = 80;
            minHeight = 37;
            topBottomGap = 37;
        }else{
            return;
        }

        if(preferredWidth < minWidth){
            preferredWidth = minWidth;
        }

        if(preferredHeight < minHeight){
            preferredHeight = minHeight;
        }

        // Height adds topBottomGap as padding; for example, font 20 with a preferred size of 45 by
        // 20 gives 60 by 46.
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(preferredWidth, preferredHeight + topBottomGap); // テキスト入力欄を調整
    }
}
