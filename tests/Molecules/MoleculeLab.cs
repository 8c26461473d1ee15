using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh molecule viewer for the molecule tests, as the host starts it: the stand-in world and the lab state
/// are reset, the atom and stick prefabs are built (host/Scene.cs), and a "RunModelShow" object runs
/// RunModelShow_S (its Awake fills the atom table).
/// </summary>
static class MoleculeLab
{
    public static RunModelShow_S Start()
    {
        TestLab.Reset();
        HudScene.MoleculePrefabs();
        return new GameObject("RunModelShow").AddComponent<RunModelShow_S>();
    }

    /// <summary>The molecule component T on a new GameObject at position, after its Awake.</summary>
    public static LabObjectFenZi Add<T>(Vector3 position) where T : Component
    {
        var go = new GameObject("Molecule");
        go.transform.position = position;
        go.AddComponent<T>();
        return Assert.IsType<LabObjectFenZi>(Lab3D.FindLabObjectByName(go.name));
    }

    /// <summary>A description file written under the program's Resources folder for the test.</summary>
    public static string WriteDescription(string name, string text)
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "MoleculeTests", name + ".txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
        return "MoleculeTests/" + name;
    }

    public static int Row(string sName) { return System.Array.IndexOf(FenZi_S.sName, sName); }
}
