/*
 * Edits the IP and port held by a TcpClient_S. Start fills the input fields from it. OK writes the
 * fields back and reinitialises the socket, then saves both values as two lines of Setting.txt in
 * the PhysicsLab folder under application data. About 0.3 seconds later, Update destroys the panel
 * and reloads the active scene.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class _IP_Port_Setting_S : MonoBehaviour
{
    public GameObject gmeTcpClient;
    public InputField InputFieldIP;
    public InputField InputFieldPort;
    bool isButtonOKClick;
    float fTime;

    void Start()
    {
        InputFieldIP.text = gmeTcpClient.GetComponent<TcpClient_S>().strIP;
        InputFieldPort.text = gmeTcpClient.GetComponent<TcpClient_S>().strPort;
    }

    public void OnButtonOKClick()
    {
        gmeTcpClient.GetComponent<TcpClient_S>().strIP = InputFieldIP.text;
        gmeTcpClient.GetComponent<TcpClient_S>().strPort = InputFieldPort.text;

        // The socket is reinitialised before saving, so a failed save does not undo the new
        // connection settings.
        gmeTcpClient.GetComponent<TcpClient_S>().InitSocket();

        FileStream fileStream = null;
        StreamWriter streamWriter = null;
        try
        {
            // If the PhysicsLab folder does not exist, this throws and the catch shows a message
            // box instead.
            fileStream = new FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"/PhysicsLab/Setting.txt", FileMode.OpenOrCreate);
            streamWriter = new StreamWriter(fileStream);
            streamWriter.WriteLine(gmeTcpClient.GetComponent<TcpClient_S>().strIP);
            streamWriter.WriteLine(gmeTcpClient.GetComponent<TcpClient_S>().strPort);
            streamWriter.Flush();
        }
        catch (System.Exception)
        {
            Lab3D.ShowMessageBox("", "没有找到存储文件", 0, null);
        }
        finally
        {
            // The writer is closed before the underlying stream, and each only if it was created.
            if (streamWriter != null) streamWriter.Close();
            if (fileStream != null) fileStream.Close();
        }
        isButtonOKClick = true;
        // realtimeSinceStartup ignores Time.timeScale, so the delay holds even when game time is
        // paused.
        fTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (isButtonOKClick)
        {
            if (Time.realtimeSinceStartup - fTime > 0.3)
            {
                // Destroy is deferred to the end of the frame, and the reload then rebuilds the
                // scene.
                Destroy(gameObject);
                UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                UnityEngine.SceneManagement.SceneManager.LoadScene(scene.name);
            }
        }
    }

    public void OnButtonQuitClick()
    {
        Application.Quit();
    }
}
