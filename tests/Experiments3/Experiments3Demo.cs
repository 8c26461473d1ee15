using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene of an animation-driven demonstration (lordetia_*): the lab HUD (Experiments1Lab.Hud,
/// its Start running on the first frame) whose _CanvasMain_S carries the play state and the
/// play/pause button; the guide (lordetia_RulesSetting) with its lines in a scroll view (viewport,
/// horizontal and vertical scrollbars); the demo's animated model carrying an Animator. The
/// Animator's events are sent to the model's components by name, as the engine sends animation
/// events.
/// </summary>
sealed class Experiments3Demo
{
    public _CanvasMain_S Hud;
    public Sprite Play, Pause;
    public lordetia_RulesSetting Guide;
    public List<Text> Lines = new List<Text>();
    public Scrollbar GuideScroll;
    public GameObject Model;
    public Animator Animator;

    public Experiments3Demo(int lines)
    {
        TestLab.StartChemLab();
        Hud = Experiments1Lab.Hud();
        GameObject canvas = Hud.gameObject;
        Play = Resources.Load<Sprite>("UI/play");
        Pause = Resources.Load<Sprite>("UI/pause");
        Hud.play = Play;
        Hud.playAndPauseImage = TestLab.Child(canvas, "PlayAndPause", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        Hud.playAndPauseImage.sprite = Pause;

        var view = new GameObject("Scroll View", typeof(RectTransform), typeof(ScrollRect));
        GameObject content = TestLab.Child(TestLab.Child(view, "Viewport", typeof(RectTransform)), "Content", typeof(RectTransform));
        TestLab.Child(view, "Scrollbar Horizontal", typeof(RectTransform), typeof(Scrollbar));
        GuideScroll = TestLab.Child(view, "Scrollbar Vertical", typeof(RectTransform), typeof(Scrollbar)).GetComponent<Scrollbar>();
        for (int i = 0; i < lines; i++)
            Lines.Add(TestLab.Text("tt" + (i + 1), content.transform));
        Guide = new GameObject("RulesSetting").AddComponent<lordetia_RulesSetting>();
        Guide.texts = Lines;

        Model = new GameObject("Model");
        Model.SetActive(false);
        Animator = Model.AddComponent<Animator>();
    }

    /// <summary>An effect object; one with a renderer starts transparent, as the demos' steam and droplets do.</summary>
    public static GameObject Effect(string name, bool withRenderer = false)
    {
        var go = withRenderer ? new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer)) : new GameObject(name);
        if (withRenderer)
            go.GetComponent<MeshRenderer>().material = new Material((Shader)null) { color = new Color(0.5f, 0.5f, 0.5f, 0f) };
        return go;
    }

    /// <summary>An animation event of the playing clip.</summary>
    public void Event(string name, object value = null)
    {
        if (value == null)
            Model.SendMessage(name);
        else
            Model.SendMessage(name, value);
    }

    public static Color Grey => new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);
    public static Color Orange => new Color(241f / 255f, 143f / 255f, 55f / 255f, 1f);
}
