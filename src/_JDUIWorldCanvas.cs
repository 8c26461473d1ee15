/*
 * A world-space canvas that pops open beside its parent and follows it, facing the camera. Start
 * hides it by setting its scale to zero. Each frame, Update picks the raycaster for desktop or VR
 * mode, turns mouse presses and releases into open or close requests, and then advances the
 * animation. Opening overshoots to maxScale times the original scale and settles back, while
 * closing shrinks it to zero. LateUpdate places it to the camera's right of the parent, at the
 * starting offset distance.
 */
using UnityEngine;
using UnityEngine.UI;

public enum _JDUICanvasRayCast
{
    Graphic,
    World
}

public partial class _JDUIWorldCanvas : MonoBehaviour
{


    ///雷线组件
    private _JDUICanvasRayCast curRayCast;

    private GraphicRaycaster graphicRaycaster;
    private WorldCanvasRaycast worldCanvasRaycast;


    /// <summary>
    /// 画布组件
    /// </summary>
    private Canvas canvas;

    private Transform mainCamera;

    /// <summary>
    /// Exactly one of these four flags is true at a time, because each transition sets one and
    /// clears the rest.
    /// </summary>
    private bool isOpened, isOpening, isClosed, isClosing;

    /// <summary>
    /// Set once the opening reaches the overshoot scale, after which it settles back. It is cleared
    /// only when closing starts.
    /// </summary>
    private bool isTouchMax;

    /// <summary>
    /// Set by a press while the parent is on layer 8. A release then counts as a click only if this
    /// is still set.
    /// </summary>
    private bool isClicked;

    private float maxScale;
    private float lerpSpeed = 0.3f;
    private float offsetScale;

    /// <summary>
    /// 画布原始缩放、相对父物体的偏移、上次点击时父物体的位置
    /// </summary>
    private Vector3 localScale;
    private Vector3 offsetWorld;
    /// <summary>
    /// Holds the parent position at the previous release. In desktop mode a release opens the
    /// canvas only if the parent has not moved since then, so drags do not open it.
    /// </summary>
    private Vector3 beforeClickPos;

    void Start()
    {     
        if (!GetComponent<GraphicRaycaster>())
            gameObject.AddComponent<GraphicRaycaster>();
        graphicRaycaster = GetComponent<GraphicRaycaster>();

        if (!GetComponent<WorldCanvasRaycast>())
            gameObject.AddComponent<WorldCanvasRaycast>();
        worldCanvasRaycast = GetComponent<WorldCanvasRaycast>();
        worldCanvasRaycast.enabled = false;

        canvas = GetComponent<Canvas>();//开启 关闭Canvas组件   
        canvas.enabled = true;

        offsetWorld = transform.position - transform.parent.position;

        isClosing = isOpening = isOpened = false;
        isClosed = true;

        localScale = transform.localScale;

        transform.localScale = Vector3.zero;

        // With localScale.x of 0.01, lerpSpeed is 0.08 per frame and the snap tolerance is
        // 0.00004. At localScale.x of 0.125 or more, lerpSpeed reaches 1 and each animation step
        // jumps straight to its target.
        maxScale = 1.2f;//先设置成从0到1.2（在到1）
        lerpSpeed = localScale.x * 8;
        offsetScale = localScale.x / 250;

        mainCamera = Camera.main.transform;
    }

    void Update()
    {
        if (CameraMain_S.IsChange)
        {
            SelectRayCast(_JDUICanvasRayCast.World);
            mainCamera = ShowLine.VR_Head.transform;
        }
        else
        {
            SelectRayCast(_JDUICanvasRayCast.Graphic);
            mainCamera = Camera.main.transform;
        }

        if (Lab3D.mouseState==MouseState.DOWN)
        {
            // A press while the parent is off layer 8 closes an opened canvas. A press on a
            // layer-8 parent opens a closed canvas at once in VR mode, while desktop mode waits
            // for the release.
            if (transform.parent.gameObject.layer!=8)
            {
                if (isOpened)
                {
                    isClosing = true;
                    isClosed = isOpened = isOpening = isTouchMax = false;
                }
            }
            else
            {
                if (CameraMain_S.IsChange && isClosed)
                {
                    isOpening = true;
                    isOpened = isClosed = isClosing = false;
                }
                isClicked = true;
            }
        }
        else if (Lab3D.mouseState==MouseState.UP)
        {
            if (!CameraMain_S.IsChange && beforeClickPos == transform.parent.position && isClicked && isClosed)
            {
                isOpening = true;
                isOpened = isClosed = isClosing = false;
            }
            isClicked = false;
            beforeClickPos = transform.parent.position;
        }
        #region Utils
        if (isOpening)
        {
            OpenWorldCanvasAnimation();
        }
        else if (isClosing)
        {
            CloseWorldCanvasAnimation();
        }
        #endregion
    }


    private void LateUpdate()
    {
        // Only the length of offsetWorld is used, so the canvas stays on the camera's right
        // however the camera turns.
        transform.position = transform.parent.position + offsetWorld.magnitude * mainCamera.right;
        transform.rotation = mainCamera.rotation;
    }

    private void SelectRayCast(_JDUICanvasRayCast rayCast)
    {
        // curRayCast starts at Graphic, the enum default, so on the first desktop frame this
        // switch does nothing and relies on Start having disabled WorldCanvasRaycast.
        if (rayCast != curRayCast)
        {
            curRayCast = rayCast;

            DisPoseCanvasRayCast();

        }

    }


    /// <summary>
    ///  销毁射线组件
    /// </summary>
    private void DisPoseCanvasRayCast()
    {
        switch (curRayCast)
        {
            case _JDUICanvasRayCast.Graphic:
                GetComponent<Canvas>().worldCamera = null;
                graphicRaycaster.enabled = true;
                worldCanvasRaycast.enabled = false;
                break;
            case _JDUICanvasRayCast.World:
                graphicRaycaster.enabled = false;
                worldCanvasRaycast.enabled = true;        
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 开启画布动画
    /// </summary>
    private void OpenWorldCanvasAnimation()
    {
        // Only the x component drives the uniform lerp, so a non-uniform original scale becomes
        // uniform until the final snap restores localScale.
        if (isTouchMax)
        {
            transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.x, localScale.x, lerpSpeed);
            if (Mathf.Abs(transform.localScale.x - localScale.x) < offsetScale)
            {
                isOpening = false;
                isOpened = true;
                transform.localScale = localScale;
            }
        }
        else
        {
            transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.x, localScale.x * maxScale, lerpSpeed);
            if (Mathf.Abs(transform.localScale.x - localScale.x * maxScale) < offsetScale)
            {
                transform.localScale = localScale * maxScale;
                isTouchMax = true;
            }
        }

 
    }

    /// <summary>
    /// 关闭画布动画
    /// </summary>
    private void CloseWorldCanvasAnimation()
    {
        // Lerp alone only approaches zero, so the scale snaps to zero once it is within
        // offsetScale.
        transform.localScale = Vector3.one * Mathf.Lerp(transform.localScale.x, 0, lerpSpeed);
        if (Mathf.Abs(transform.localScale.x - 0) < offsetScale)
        {
            transform.localScale = Vector3.zero;
       
            isClosing = false;

            isClosed = true;
        }
    }
}
