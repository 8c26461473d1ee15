/*
 * Shows VR input events in a UI Text and moves a target object with the directional events. Start
 * subscribes one handler to each event on the manager's VRInput, so the target, text and Speed
 * fields must be assigned before any event fires. Each handler overwrites the Text with its own
 * label. The four continuous move handlers also shift the target along world X or Y, while the
 * Once variants only change the label.
 */
using OBRORIO;
using UnityEngine;
using UnityEngine.UI;

public class TestInput : MonoBehaviour
{
    public GameObject target;
    /// <summary>
    /// Each move step multiplies this by Time.deltaTime, so with Speed 2 and a 0.02 s frame one
    /// call moves the target 0.04 units.
    /// </summary>
    public float Speed;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per component instance, so each handler is added once; adding the
        // handlers a second time would make every event call its handler twice.
        OBRORIO_Manager.VRInput.OnClick.AddListener(OnClick);
        OBRORIO_Manager.VRInput.OnDown.AddListener(OnDown);
        OBRORIO_Manager.VRInput.OnUp.AddListener(OnUp);
        OBRORIO_Manager.VRInput.OnDownStay.AddListener(OnDownStay);
        OBRORIO_Manager.VRInput.OnCancel.AddListener(OnCancel);
        OBRORIO_Manager.VRInput.OnMoveUp.AddListener(OnMoveUp);
        OBRORIO_Manager.VRInput.OnMoveDown.AddListener(OnMoveDown);
        OBRORIO_Manager.VRInput.OnMoveLeft.AddListener(OnMoveLeft);
        OBRORIO_Manager.VRInput.OnMoveRight.AddListener(OnMoveRight);
        OBRORIO_Manager.VRInput.OnMoveUpOnce.AddListener(OnMoveUpOnce);
        OBRORIO_Manager.VRInput.OnMoveDownOnce.AddListener(OnMoveDownOnce);
        OBRORIO_Manager.VRInput.OnMoveLeftOnce.AddListener(OnMoveLeftOnce);
        OBRORIO_Manager.VRInput.OnMoveRightOnce.AddListener(OnMoveRightOnce);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnClick()
    {
        text.text = "OnClick";
    }
    public void OnDown()
    {
        text.text = "OnDown";
    }
    public void OnUp()
    {
        text.text = "OnUp";
    }
    public void OnDownStay()
    {
        text.text = "OnDownStay";
    }
    public void OnCancel()
    {
        text.text = "OnCancel";
    }
    public void OnMoveUp()
    {
        text.text = "A MoveUp";
        // Only y changes, and x and z are copied from the current position so the target keeps its
        // other coordinates.
        target.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + Speed * Time.deltaTime, target.transform.position.z);
    }
    public void OnMoveDown()
    {
        text.text = "A MoveDown";
        target.transform.position = new Vector3(target.transform.position.x, target.transform.position.y - Speed * Time.deltaTime, target.transform.position.z);
    }
    public void OnMoveLeft()
    {
        text.text = "A MoveLeft";
        // Left and right subtract from and add to x, so a negative Speed would reverse every
        // direction.
        target.transform.position = new Vector3(target.transform.position.x - Speed * Time.deltaTime, target.transform.position.y, target.transform.position.z);
    }
    public void OnMoveRight()
    {
        text.text = "A MoveRight";
        target.transform.position = new Vector3(target.transform.position.x + Speed * Time.deltaTime, target.transform.position.y, target.transform.position.z);
    }
    public void OnMoveUpOnce()
    {
        text.text = "A MoveUpOnce";
    }
    public void OnMoveDownOnce()
    {
        text.text = "A MoveDownOnce";
    }
    public void OnMoveLeftOnce()
    {
        text.text = "A MoveLeftOnce";
    }
    public void OnMoveRightOnce()
    {
        text.text = "A MoveRightOnce";
    }
}
