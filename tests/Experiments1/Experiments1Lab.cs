using UnityEngine;

/// <summary>
/// What the tests of the experiment scripts 000–039 add to the shared lab (TestLab): the renderers
/// the scenes give their materials.
/// </summary>
static class Experiments1Lab
{
    /// <summary>A renderer with the material the scene gives it.</summary>
    public static MeshRenderer Renderer(GameObject go)
    {
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
        return renderer;
    }
}
