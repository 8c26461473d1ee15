/*
 * Places a step-message panel vertically according to how tall its message text wants to be, and
 * stretches a content rectangle for long messages. Start applies this layout to whatever text is
 * already set. SendMessageBuZhou writes the step number and the message, then repeats the same
 * layout, so the two copies must be kept in step.
 */
using UnityEngine.UI;
using UnityEngine;


public class _MessageBuZhou_S : MonoBehaviour
{
    public Text message_Text;
    public Text num_Text;

    public RectTransform content;

    int i;
    float height;

    void Awake()
    {

    }
    void Start()
    {
        // Bands of 20 units of preferred height choose the y offset. For example, a height of 35
        // falls in the 20–40 band and gives y 5, while 15 gives y -20.
        if (message_Text.preferredHeight > 60)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 45);
        }
        else if (message_Text.preferredHeight > 40)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
        }
        else if (message_Text.preferredHeight > 20)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -20);
        }

        if (message_Text.preferredHeight > 60)
        {
            // Each full 20 units beyond 60 counts as one extra line. A preferred height of 105
            // gives (105-60)/20 = 2, so content becomes 80+40 = 120 tall. At 60 or less, content
            // keeps whatever size it already had.
            int lines = (int)((message_Text.preferredHeight - 60f) / 20f);

            content.sizeDelta = new Vector2(0, 80 + 20 * lines);
        }
    }
    void Update()
    {

    }

    public void SendMessageBuZhou(string stepNum, string message)
    {
        // Only message_Text is checked here. num_Text and content are used as assigned.
        if (message_Text != null)
        {
            message_Text.text = message;
            num_Text.text = stepNum;

            if (message_Text.preferredHeight > 60)
            {
                GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 45);
            }
            else if (message_Text.preferredHeight > 40)
            {
                GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
            }
            else if (message_Text.preferredHeight > 20)
            {
                GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
            }
            else
            {
                GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -20);
            }

            if (message_Text.preferredHeight > 60)
            {
                int lines = (int)((message_Text.preferredHeight - 60f) / 20f);

                content.sizeDelta = new Vector2(0, 80 + 20 * lines);
            }
        }
    }
    //UI解除屏蔽
    public void UnFree()
    {
        Lab3D.mouseState = MouseState.UP;
    }
}
