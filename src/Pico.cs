/*
 * Start gives ShowLine the hand model and sets its ProModel to 1. Each frame, Update then copies
 * the hand's world position, rotation and forward direction into ShowLine's static fields. When
 * IsShowFps is on, Update also counts frames and turns them into a rate over elapsed real time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Pico : MonoBehaviour
{
    public GameObject HandModel;
    public static Scene NowScene;
    private GameObject ChoseSlider;
    private bool IsChangeRo;
    public bool IsShowFps;
    private GameObject FpsText;
    private float m_lastupdatashowtime;
    private float m_updatashowdeltatime;
    private int m_frameupdata;
    private float m_fps;

    void Start()
    {
        ShowLine.ProModel = 1;
        ShowLine.VRcontroller_obj = HandModel;
    }

    void Update()
    {
        PlayerInputTest();

        if (IsShowFps)
        {
            m_frameupdata++;
            // realtimeSinceStartup ignores Time.timeScale, so the rate stays correct while the
            // game is paused or slowed.
            if (Time.realtimeSinceStartup - m_lastupdatashowtime >= m_updatashowdeltatime)
            {
                // Frames counted since the last sample divided by the seconds elapsed: for
                // example, 45 frames over 0.5 s gives 90.
                m_fps = m_frameupdata / (Time.realtimeSinceStartup - m_lastupdatashowtime);
                m_frameupdata = 0;
                m_lastupdatashowtime = Time.realtimeSinceStartup;
            }
            if (FpsText != null)
                FpsText.GetComponent<TextMesh>().text = m_fps.ToString("FPS_FORMAT");
        }
    }

    private void PlayerInputTest()
    {
        // Runs before the FPS code on every Update, so ShowLine always holds the hand pose of the
        // current frame.
        ShowLine.VRcontroller_pos = HandModel.transform.position;
        ShowLine.VRcontroller_rot = HandModel.transform.rotation;
        ShowLine.VRcontroller_dir = HandModel.transform.forward;
    }
}
