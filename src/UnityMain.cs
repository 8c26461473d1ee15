using System.Runtime.CompilerServices;
using UnityEngine;
using DALMEVIA.Files;
using DALMEVIA.Main;
using DALMEVIA.UI;

public class UnityMain : MonoBehaviour
{
    public string projectName;
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Passes the Chinese language name as a string, plus the project name set in the
        // Inspector.
        WDMain.Ins.Init(LanguageState.Chinese.ToString(),projectName);
    }
    /// <summary>
    /// Reads back the UI layout that Save wrote and applies it to the UI objects.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load()
    {
        UIMain.Ins.Load();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save()
    {
        UIMain.Ins.Save();
    }
}
