/*
 * Handles the home canvas's five note-category tabs, the Run button and the left/right lab arrows.
 * Each tab's Down handler resets Scv, stores a short key in strCurrentNoteType, refreshes the
 * notes and recolors the tabs so its own button is orange. The Exit handlers compare against that
 * key. The Run handler checks the Garvetec_Chu_Labs tables for the current scene, resets Lab3D
 * state and starts a coroutine that loads the scene asynchronously. The coroutine drives a
 * progress bar and holds scene activation until the displayed percentage reaches 100. The arrow
 * handlers step currentScene to the previous or next lab whose node begins with "1-" plus
 * currentNode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
    public void OnMuDiDown()
    {
        ColorBlock colorBlock;
        // Scv goes back to 1 before the new list is shown, so switching tabs never keeps the old
        // scroll position.
        this.Scv.value = 1f;
        this.strCurrentNoteType = "Mu";
        this.RefreshNotes();
        // This call comes before this button's colors are set, so anything it applies to this
        // button is overwritten by the orange below.
        this.AllNoteTypeInitColor();

        colorBlock = this.gmeButtonMuDi.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        this.gmeButtonMuDi.GetComponent<Button>().colors = colorBlock;
    }

    public void OnMuDiEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonMuDi, "LabelText").GetComponent<Text>().color = Color.white;
    }

    public void OnMuDiExit()
    {
        // The selected tab's label keeps its current color; only unselected tabs fall back to
        // grey.
        if (this.strCurrentNoteType == "Mu")
        {
            return;
        }
        // Each channel is 154/255, about 0.604, a mid grey.
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonMuDi, "LabelText").GetComponent<Text>().color = new Color(154 / 255f, 154 / 255f, 154 / 255f);
    }

    /// <summary>
    /// Follows the same sequence as OnMuDiDown but uses the key "Qi", which must match the string
    /// OnQiCaiExit compares against.
    /// </summary>
    public void OnQiCaiDown()
    {
        ColorBlock colorBlock;
        this.Scv.value = 1f;
        this.strCurrentNoteType = "Qi";
        this.RefreshNotes();
        this.AllNoteTypeInitColor();

        colorBlock = this.gmeButtonQiCai.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        this.gmeButtonQiCai.GetComponent<Button>().colors = colorBlock;
    }

    public void OnQiCaiEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonQiCai, "LabelText").GetComponent<Text>().color = Color.white;
    }

    public void OnQiCaiExit()
    {
        if (this.strCurrentNoteType == "Qi")
        {
            return;
        }
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonQiCai, "LabelText").GetComponent<Text>().color = new Color(154 / 255f, 154 / 255f, 154 / 255f);
    }

    public void OnBuZhouDown()
    {
        ColorBlock colorBlock;
        this.Scv.value = 1f;
        this.strCurrentNoteType = "Bu";
        this.RefreshNotes();
        this.AllNoteTypeInitColor();

        colorBlock = this.gmeButtonBuZhou.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        this.gmeButtonBuZhou.GetComponent<Button>().colors = colorBlock;
    }

    public void OnBuZhouEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonBuZhou, "LabelText").GetComponent<Text>().color = Color.white;
    }

    public void OnBuZhouExit()
    {
        if (this.strCurrentNoteType == "Bu")
        {
            return;
        }
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonBuZhou, "LabelText").GetComponent<Text>().color = new Color(154 / 255f, 154 / 255f, 154 / 255f);
    }

    public void OnJieLunDown()
    {
        ColorBlock colorBlock;
        this.Scv.value = 1f;
        this.strCurrentNoteType = "Lun";
        this.RefreshNotes();
        this.AllNoteTypeInitColor();

        colorBlock = this.gmeButtonJieLun.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        this.gmeButtonJieLun.GetComponent<Button>().colors = colorBlock;
    }

    public void OnJieLunEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonJieLun, "LabelText").GetComponent<Text>().color = Color.white;
    }

    public void OnJieLunExit()
    {
        if (this.strCurrentNoteType == "Lun")
        {
            return;
        }
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonJieLun, "LabelText").GetComponent<Text>().color = new Color(154 / 255f, 154 / 255f, 154 / 255f);
    }

    public void OnYuanLiDown()
    {
        ColorBlock colorBlock;
        this.Scv.value = 1f;
        this.strCurrentNoteType = "Yuan";
        this.RefreshNotes();
        this.AllNoteTypeInitColor();

        colorBlock = this.gmeButtonYuanLi.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        this.gmeButtonYuanLi.GetComponent<Button>().colors = colorBlock;
    }

    public void OnYuanLiEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonYuanLi, "LabelText").GetComponent<Text>().color = Color.white;
    }

    public void OnYuanLiExit()
    {
        if (this.strCurrentNoteType == "Yuan")
        {
            return;
        }
        Lab3D.GetChildGameObjectStartsWith(this.gmeButtonYuanLi, "LabelText").GetComponent<Text>().color = new Color(154 / 255f, 154 / 255f, 154 / 255f);
    }


    public void OnButtonRunDown()
    {
        // With no scene selected there is nothing to load.
        if (Garvetec_Chu_Labs.currentScene == "")
        {
            return;
        }
        // Blocks a second load while one is already under way; nothing in these handlers clears
        // the flag again.
        if (isClickRunButton)
        {
            return;
        }

        int i = 0;
        // Returns early if any table entry with this scene name has isDemo false. The load only
        // proceeds when every matching entry is a demo, or when no entry matches.
        while (i < Garvetec_Chu_Labs.labCount)
        {
            if (Garvetec_Chu_Labs.strUnityNO[i] == Garvetec_Chu_Labs.currentScene)
            {
                if (!Garvetec_Chu_Labs.isDemo[i])
                {
                    return;
                }
            }
            i++;
        }
        isClickRunButton = true;
        Lab3D.LoadLanguages("_CanvasHomeTongBu_S - OnButtonRunDown");
        Lab3D.psWorlds.Clear();
        Lab3D.Init();
        Lab3D.environmentQiTi = "ENVIRONMENT_PLACEHOLDER";
        Lab3D.isCanvasHomeTongBu = false;
        Lab3D.isLoading = true;
        slidrValue.gameObject.SetActive(true);
        // StartCoroutine runs the coroutine up to its first yield and then returns, so the next
        // line runs while the load continues over later frames.
        StartCoroutine(this.StartLoading());
        Lab3D.isLoading = false;
    }

    //异步加载所选实验场景并显示进度
    private IEnumerator StartLoading()
    {
        displayProgress = 0;
        toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(Garvetec_Chu_Labs.currentScene);
        // With activation held, Unity's reported progress stops at 0.9. That is why the loop below
        // exits at 0.9 instead of 1.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            // For example, op.progress 0.45 gives toProgress 45, and displayProgress climbs by 1
            // per frame until it reaches 45.
            toProgress = op.progress * 100;
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                showPercent(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        // Once the scene data is ready, the bar animates the rest of the way to 100 one step per
        // frame before the scene is shown.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            showPercent(displayProgress);
            yield return new WaitForEndOfFrame();
        }
        // The scene switches only after the bar has visibly reached 100%.
        op.allowSceneActivation = true;
    }

    //显示进度
    private void showPercent(float displayProgress)
    {
        slidrValue.gameObject.SetActive(true);
        // Maps the 0–100 count onto the slider's 0–1 range, so 45 becomes 0.45. The clamp below
        // changes only the text, since the slider is already set.
        slidrValue.value = displayProgress * 0.01f;
        if (displayProgress > 100)
        {
            displayProgress = 100;
        }
        textValue.text = "加载进度：" + displayProgress.ToString("F0") + "%";
    }


    public void OnArrowLeftDown()
    {
        int currentNo;
        int i;
        // Runs the JianJie enter and down handlers first, then moves to the neighboring scene.
        this.OnJianJieEnter();
        this.OnJianJieDown();
        currentNo = Garvetec_Chu_Labs.SceneNameToIndex(Garvetec_Chu_Labs.currentScene);
        ((Button)this.gmeArrowRight.GetComponent(typeof(Button))).interactable = true;
        if (-1 == currentNo)
        {
            Debug.LogError("The Current Scene isn't Existed!");
            return;
        }
        // Searches backwards from the entry just before the current one and stops at the first
        // match.
        i = currentNo - 1;
        while (i >= 0)
        {
            // For example, with currentNode "2", an entry whose strLabNode begins with "1-2" is
            // selected, and its strUnityNO becomes the new currentScene.
            if (Garvetec_Chu_Labs.strLabNode[i].StartsWith("1-" + Garvetec_Chu_Labs.currentNode))
            {
                Garvetec_Chu_Labs.currentScene = Garvetec_Chu_Labs.strUnityNO[i];
                this.RefreshNotes();
                return;
            }
            i--;
        }
        ((Button)this.gmeArrowLeft.GetComponent(typeof(Button))).interactable = false;
    }

    public void OnArrowLeftEnter()
    {
        ColorBlock colorBlock;
        colorBlock = this.gmeArrowLeft.GetComponent<Button>().colors;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        this.gmeArrowLeft.GetComponent<Button>().colors = colorBlock;
    }

    public void OnArrowLeftExit()
    {
        ColorBlock colorBlock;
        colorBlock = this.gmeArrowLeft.GetComponent<Button>().colors;
        // Copying normalColor into highlightedColor undoes the orange hover tint from
        // OnArrowLeftEnter.
        colorBlock.highlightedColor = colorBlock.normalColor;
        this.gmeArrowLeft.GetComponent<Button>().colors = colorBlock;
    }

    public void OnArrowRightDown()
    {
        int currentNo;
        int i;
        this.OnJianJieEnter();
        this.OnJianJieDown();
        currentNo = Garvetec_Chu_Labs.SceneNameToIndex(Garvetec_Chu_Labs.currentScene);
        ((Button)this.gmeArrowLeft.GetComponent(typeof(Button))).interactable = true;
        if (-1 == currentNo)
        {
            Debug.LogError("The Current Scene isn't Existed!");
            return;
        }

        // Mirrors OnArrowLeftDown but searches forward up to labCount, disabling the right arrow
        // when nothing further matches.
        i = currentNo + 1;
        while (i < Garvetec_Chu_Labs.labCount)
        {
            if (Garvetec_Chu_Labs.strLabNode[i].StartsWith("1-" + Garvetec_Chu_Labs.currentNode))
            {
                Garvetec_Chu_Labs.currentScene = Garvetec_Chu_Labs.strUnityNO[i];
                this.RefreshNotes();
                return;
            }
            i++;
        }
        ((Button)this.gmeArrowRight.GetComponent(typeof(Button))).interactable = false;
    }
}
