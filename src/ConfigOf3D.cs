using UnityEngine;

using System;
using System.IO;

public class ConfigOf3D : MonoBehaviour {
    string url;
    int End;
    void Awake() {
        url = Application.dataPath;
        // The base path is everything before "Assets"; if that is absent, a slash is appended and
        // the whole path is used.
        End = url.LastIndexOf("Assets");
        if (End < 0) { url = url + "/"; End = url.Length; }
        Invoke("wwwGetText", 0.5f);
    }
    public void wwwGetText()
    {
        if (!File.Exists(url.Substring(0, End) + "XXXXL/YYYYLL/LAB_3D")) {
            StreamWriter sw = new FileInfo(url.Substring(0, End) + "XXXXL/YYYYLL/LAB_3D").CreateText();
            sw.WriteLine("yuka6-typeOf3D-null");
            sw.WriteLine(Lab3D.EyeDis);
            sw.WriteLine("person");
            sw.Close();
            sw.Dispose();
            // This call now finds the file and loads the defaults just written.
            wwwGetText();
            StreamWriter sr = new FileInfo(url + "/XXXXL/YYYYLL/LAB_LIST").CreateText();
            for (var i = 0; i < Garvetec_Chu_Labs.isDemo.Length; i++)
            {
                if (Garvetec_Chu_Labs.isDemo[i])
                    sr.WriteLine(Garvetec_Chu_Labs.strLabName[i]);
            }
            sr.Close();
            sr.Dispose();
            wwwGetText();
            return;
        }
        string[] contents = File.ReadAllLines(url.Substring(0, End) + "XXXXL/YYYYLL/LAB_3D");
        Lab3D.typeOf3D = contents[0];
        Lab3D.EyeDis = float.Parse(contents[1]);
        // The third line sets ChangeLR: "yuka6" gives -1, "person" gives 1, and any other value
        // leaves it unchanged.
        if (contents[2] == "yuka6")
        {
            Lab3D.ChangeLR = -1;
        }
        else
        {
            if (contents[2] == "person")
                Lab3D.ChangeLR = 1;
        }
    }



}
