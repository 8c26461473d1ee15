using UnityEngine;

public class _MessageBox_S : MonoBehaviour
{
    public GameObject gmeTitle;
    public GameObject gmeMessage;
    public GameObject gmeImageTiShi;
    public GameObject gmeImageJingZenvano;
    public UnityEngine.UI.InputField inputField;
    public int iType = 1;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When the box is destroyed, focus returns to the linked input field so typing can resume
    /// there.
    /// </summary>
    void OnDestroy()
    {
        // Unity's overloaded null check also skips a field that has already been destroyed.
        if (inputField != null)
        {
            inputField.ActivateInputField();
        }
    }
}
