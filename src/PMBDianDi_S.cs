/*
 * Drips liquid from the currently selected chemistry object into the object found straight below
 * it. OnPointDown and OnPointUp bracket a press. While the press is held, Update calls OnDianDi
 * every fDianDiStep seconds once 0.5 s have passed, and release fires one last drop. OnDianDi
 * casts a 0.5-unit ray down on the Tilt and Drop layers, resolves the hit to a LabObjectChem and
 * spawns a drop prefab whose _ShuiDi_S gets the start point, end point, source and target. Hints
 * go through a shared Tishi message object, with time_TiShi counting how long the latest hint
 * stays before later checks send a null message over it.
 */
using UnityEngine;

public class PMBDianDi_S : MonoBehaviour
{
    /// <summary>
    /// True between OnPointDown and OnPointUp; Update only repeats drops while it is set.
    /// </summary>
    bool _InDianDi;
    /// <summary>
    /// Time.time of the last repeated drop, compared with fDianDiStep to space repeats about 0.5 s
    /// apart.
    /// </summary>
    float fDianDiTime;
    float fDianDiStep = 0.5f;
    float startTime;
    /// <summary>
    /// Root object of the most recent drop target, set in OnDianDi; Update compares the current
    /// target with it.
    /// </summary>
    GameObject GmeTmpYiqi;
    GameObject Tishi;
    GameObject Canvas;
    /// <summary>
    /// Captured once in Start along with ani, so a selection made later does not change which
    /// Animator the press animation drives.
    /// </summary>
    GameObject lastSelectGmeObj;
    Animator ani;

    void Start()
    {
        // Start reuses an existing child named Tishi under Canvas; if there is none, Update
        // creates one on its first frame.
        Canvas = GameObject.Find("Canvas");
        LabObject lastSelectLabObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        lastSelectGmeObj = lastSelectLabObj != null ? lastSelectLabObj.gmeObj : null;
        if (lastSelectGmeObj != null) ani = lastSelectGmeObj.GetComponentInChildren<Animator>();
        if (Canvas.transform.Find("Tishi") != null)
        {
            Tishi = Canvas.transform.Find("Tishi").gameObject;
        }

    }
    void Update()
    {
        if (_InDianDi)
        {
            // Both gates matter: the 0.5 s from startTime limits a short click to the single drop
            // fired by OnPointUp, and fDianDiStep spaces the repeats.
            if (Time.time - startTime > 0.5f && Time.time - fDianDiTime > fDianDiStep)
            {
                OnDianDi();
                fDianDiTime = Time.time;
            }

            // Only in non-VR mode and for selected objects with either name prefix, a paused
            // Animator is started on Incline just past its start, with KesongRun set to 1.
            if (!CameraMain_S.IsVR && lastSelectGmeObj != null
                && (lastSelectGmeObj.name.StartsWith("NamePrefixA_") || lastSelectGmeObj.name.StartsWith("NamePrefixB_"))
                && ani.speed == 0)
            {
                ani.speed = 1;
                ani.Play("Incline", 0, 0.02f);
                ani.SetFloat("KesongRun", 1);
            }
        }
        else if (!CameraMain_S.IsVR && ani != null && ani.speed != 0)
        {
            if (ani.GetFloat("KesongRun") > 0)
            {
                ani.Play("Incline", 0, 1f);
                ani.SetFloat("KesongRun", -2);
            }

            if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.05f)
            {
                ani.SetFloat("KesongRun", 1);
                ani.speed = 0;
            }
        }

        // Counts down to exactly 0; the checks below only replace a hint while this is still above
        // 0.
        if (time_TiShi > 0)
        {
            time_TiShi -= Time.deltaTime;
            if (time_TiShi <= 0)
                time_TiShi = 0;
        }

        // Builds the hint panel from the Message prefab under Canvas, forcing local z to 0 and
        // scale to 1 so it sits flat on the canvas.
        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load("Prefab/UI/Message"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = "Tishi";
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
        }

        if (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) == null)
            return;

        LabObjectChem last_labObjChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (last_labObjChem == null) return;

        Vector3 currentPointIn_WORLD = last_labObjChem.gmeObj.transform.position;

        // Uses the same downward 0.5-unit ray on Tilt and Drop as OnDianDi, so the hint checks
        // follow the target a drop would use.
        Ray ray = new Ray(currentPointIn_WORLD, Vector3.down);
        int mask1 = 1 << LayerMask.NameToLayer("Tilt");
        int mask2 = 1 << LayerMask.NameToLayer("Drop");
        int mask = mask1 | mask2;
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 0.5f, mask)) return;

        GameObject _go = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        LabObjectChem to_labObjChem = Lab3D.FindLabObjectByGameObject(_go) as LabObjectChem;
        if (to_labObjChem == null) return;

        // World y of the target's bottom, taken from its local y yBottomQD.
        float to_HR = _go.transform.TransformPoint(0, to_labObjChem.labRongQi.yBottomQD, 0).y;

        float fWaterDistance;
        LabObjectChem inRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(last_labObjChem, currentPointIn_WORLD, out fWaterDistance);

        // Moving over a target other than the last drop's replaces a live hint with a null
        // message.
        if (GmeTmpYiqi != null && _go != GmeTmpYiqi && Tishi != null && time_TiShi > 0)
        {
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
            time_TiShi = 0;
        }

        // In this scene a hint is replaced only when the dropper is above the target's cut plane
        // and at least maxHeightQD - 0.02 above its bottom; the other checks are skipped.
        if (Lab3D.currentSceneName == "实验二")
        {
            if (currentPointIn_WORLD.y > to_labObjChem.gmeObj.transform.TransformPoint(to_labObjChem.labRongQi.cutPlanePosition).y
                && currentPointIn_WORLD.y - to_HR >= to_labObjChem.labRongQi.maxHeightQD - 0.02f)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                time_TiShi = 0;
            }
            return;
        }

        // Elsewhere, a live hint is replaced once the dropper is outside the target and holds more
        // than 0.01 liquid volume, the same conditions under which OnDianDi spawns a drop.
        if (inRongQi == to_labObjChem) return;
        if (last_labObjChem.chemContainer.all_yeti_tiji <= 0.01f) return;

        if (Tishi != null && time_TiShi > 0)
        {
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
            time_TiShi = 0;
        }

    }

    public void OnPointDown()
    {
        startTime = Time.time;
        _InDianDi = true;
        Lab3D.isMouseCtrlButton = true;
    }
    /// <summary>
    /// Ends the hold and always fires one drop, so a quick click still drips once.
    /// </summary>
    public void OnPointUp()
    {
        _InDianDi = false;
        OnDianDi();
        
    }

    /// <summary>
    /// Returns without a drop while a dialog shows, when nothing is selected, or when the ray finds
    /// nothing within 0.5 units.
    /// </summary>
    void OnDianDi()
    {
        if (Lab3D.isShowingDialog)
            return;

        Lab3D.isMouseCtrlButton = true;

        LabObjectChem last_labObjChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (last_labObjChem == null)
            return;

        Vector3 startPosition = last_labObjChem.gmeObj.transform.position;

        Ray ray = new Ray(startPosition, Vector3.down);
        int mask1 = 1 << LayerMask.NameToLayer("Tilt");
        int mask2 = 1 << LayerMask.NameToLayer("Drop");
        int mask = mask1 | mask2;
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 0.5f, mask)) return;

        GameObject _go = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        LabObjectChem to_labObjChem = Lab3D.FindLabObjectByGameObject(_go) as LabObjectChem;

        if (_go.name.StartsWith("NamePrefixC_") && to_labObjChem.chemContainer.isMiFeng)
            return;
        if (to_labObjChem == null)
            return;

        float to_HR = _go.transform.TransformPoint(0, to_labObjChem.labRongQi.yBottomQD, 0).y;
        // Stored before any branch, so Update can tell when the pointer moves to another target.
        GmeTmpYiqi = _go;

        Vector3 currentPointIn_WORLD = startPosition;
        float fWaterDistance;
        // inRongQi is the container the dropper tip lies in according to the HRStep table; when it
        // equals the target, no free-fall drop is spawned outside the named scene.
        LabObjectChem inRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(last_labObjChem, currentPointIn_WORLD, out fWaterDistance);

        float cutPlaneY = to_labObjChem.gmeObj.transform.TransformPoint(to_labObjChem.labRongQi.cutPlanePosition).y;
        // Tilted targets with this prefix, and all PfxC_ targets, take the drop at the ray hit
        // point instead of at cut-plane height.
        bool dropOnHit = (to_labObjChem.name.StartsWith("PrefixA") && to_labObjChem.gmeObj.transform.eulerAngles.z != 0)
            || to_labObjChem.name.StartsWith("PfxC_");

        // The height test compares against the last HRStep height scaled by the cosine of the
        // target's z tilt. For example, a top of 0.1 at 60° gives 0.05.
        if (Lab3D.currentSceneName == "实验二" && startPosition.y > cutPlaneY
            && startPosition.y - to_HR >= to_labObjChem.labRongQi.HRStep[to_labObjChem.labRongQi.HRCount - 1, 0] * Mathf.Cos(to_labObjChem.gmeObj.transform.eulerAngles.z * Mathf.Deg2Rad))
        {
            if (last_labObjChem.chemContainer.all_yeti_tiji <= 0.01f) return;

            // Each drop is a new PMBShuidi instance tinted with the source liquid colour at alpha
            // 0.5; its _ShuiDi_S gets the path and both objects.
            GameObject dropTmpGme1 = (GameObject)Instantiate(
                Resources.Load(
                    "Prefab/Chemistry/Generation/PMBShuidi")
                    , startPosition, Quaternion.identity);


            dropTmpGme1.GetComponent<MeshRenderer>().material.color =
                      new Color(last_labObjChem.labRongQi.liquidColor.r, last_labObjChem.labRongQi.liquidColor.g, last_labObjChem.labRongQi.liquidColor.b, 0.5f);

            _ShuiDi_S shuidiScript1 = dropTmpGme1.GetComponent<_ShuiDi_S>();


            shuidiScript1.startPosition = startPosition;
            shuidiScript1.endPosition = dropOnHit ? hit.point : new Vector3(hit.point.x, cutPlaneY, hit.point.z);
            shuidiScript1.from = last_labObjChem;
            shuidiScript1.to = to_labObjChem;

            // Here the hint is replaced with a 5 s argument even when time_TiShi is 0.
            if (Tishi != null)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 5f);
                time_TiShi = 0;
            }
            return;
        }

        // In other scenes, a dropper outside the target drips down to cut-plane height unless a
        // case below moves the end point.
        if (inRongQi != to_labObjChem && Lab3D.currentSceneName != "实验二")
        {
            if (last_labObjChem.chemContainer.all_yeti_tiji <= 0.01f) return;

            GameObject dropTmpGme2 = (GameObject)Instantiate(
                Resources.Load(
                    "Prefab/Chemistry/Generation/PMBShuidi")
                    , startPosition, Quaternion.identity);


            dropTmpGme2.GetComponent<MeshRenderer>().material.color =
                      new Color(last_labObjChem.labRongQi.liquidColor.r, last_labObjChem.labRongQi.liquidColor.g, last_labObjChem.labRongQi.liquidColor.b, 0.5f);

            _ShuiDi_S shuidiScript2 = dropTmpGme2.GetComponent<_ShuiDi_S>();

            shuidiScript2.startPosition = startPosition;

            Vector3 endPosition = new Vector3(hit.point.x, cutPlaneY, hit.point.z);
            if (dropOnHit)
            {
                endPosition = hit.point;
            }
            else if (_go.name.StartsWith("NamePrefixD_"))
            {
                // For NamePrefixD_ targets the end height rises with sideways offset. An offset of
                // 0.0433 gives dis 0.0413 and local height 0.083 + 0.063 = 0.146, converted to
                // world y at the cut plane's x and z. Offsets up to 0.002 keep the cut-plane
                // height.
                float dis = Mathf.Abs(startPosition.x - _go.transform.position.x) - 0.002f;
                if (dis > 0)
                {
                    float height = 0.083f + dis / 0.0413f * 0.063f;
                    Vector3 cutPlane = to_labObjChem.labRongQi.cutPlanePosition;
                    endPosition = new Vector3(hit.point.x,
                        to_labObjChem.gmeObj.transform.TransformPoint(new Vector3(cutPlane.x, height, cutPlane.z)).y,
                        hit.point.z);
                }
            }
            shuidiScript2.endPosition = endPosition;
            shuidiScript2.from = last_labObjChem;
            shuidiScript2.to = to_labObjChem;

            if (Tishi != null && time_TiShi > 0)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 5f);
                time_TiShi = 0;
            }
            return;
        }

        // Reached when the dropper is inside the target, or in the named scene without passing its
        // height test. MESSAGE_1 is shown and held for shijian seconds before the name checks
        // below run.
        time_TiShi = shijian;
        Tishi.GetComponent<_Message_S>().ShowMessage("MESSAGE_1", 0, 4f);

        string hitName = hit.transform.name;

        //定滴
        if (hitName.Length > 14 && (hitName.Substring(0, 14) == "LabObjectChem_" || hitName.Substring(0, 14) == "Prefix14_ABCD_"))
        {
            // Because time_TiShi was just set, MESSAGE_1 is replaced at once for hits with either
            // 14-character prefix. A drop to cut-plane height follows if the source holds more
            // than 0.01 volume.
            if (Tishi != null && time_TiShi > 0)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                time_TiShi = 0;
            }

            if (last_labObjChem.chemContainer.all_yeti_tiji > 0.01f)
            {
                GameObject dropTmpGme1 = (GameObject)Instantiate(
            Resources.Load(
                "Prefab/Chemistry/Generation/PMBShuidi")
                , startPosition, Quaternion.identity);


                dropTmpGme1.GetComponent<MeshRenderer>().material.color =
                          new Color(last_labObjChem.labRongQi.liquidColor.r, last_labObjChem.labRongQi.liquidColor.g, last_labObjChem.labRongQi.liquidColor.b, 0.5f);

                _ShuiDi_S shuidiScript1 = dropTmpGme1.GetComponent<_ShuiDi_S>();


                shuidiScript1.startPosition = startPosition;
                shuidiScript1.endPosition = new Vector3(hit.point.x, cutPlaneY, hit.point.z);
                shuidiScript1.from = last_labObjChem;
                shuidiScript1.to = to_labObjChem;
            }
        }

        // PfxC_ targets also replace MESSAGE_1 at once, but their drop height follows the slope of
        // the target's HRStep table.
        if (hitName.Length > 5 && _go.name.Substring(0, 6).StartsWith("PfxC_"))
        {
            if (Tishi != null && time_TiShi > 0)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                time_TiShi = 0;
            }

            if (last_labObjChem.chemContainer.all_yeti_tiji > 0.01f)
            {
                LabObjectChem to_labObjChem2 = to_labObjChem;

                GameObject dropTmpGme = (GameObject)Instantiate(
                    Resources.Load(
                        "Prefab/Chemistry/Generation/PMBShuidi")
                        , startPosition, Quaternion.identity);


                dropTmpGme.GetComponent<MeshRenderer>().material.color =
                          new Color(last_labObjChem.labRongQi.liquidColor.r, last_labObjChem.labRongQi.liquidColor.g, last_labObjChem.labRongQi.liquidColor.b, 0.5f);

                _ShuiDi_S shuidiScript = dropTmpGme.GetComponent<_ShuiDi_S>();


                shuidiScript.startPosition = startPosition;

                // The slope is the first-column range over the second-column range between the
                // first and last HRStep rows. For example, rows (0,0) and (0.1,0.05) give 2.
                float speed =
                    (to_labObjChem2.labRongQi.HRStep[to_labObjChem2.labRongQi.HRCount - 1, 0]
                    - to_labObjChem2.labRongQi.HRStep[0, 0]) /
                    ((to_labObjChem2.labRongQi.HRStep[to_labObjChem2.labRongQi.HRCount - 1, 1] -
                      to_labObjChem2.labRongQi.HRStep[0, 1]));

                // The local end height is the slope times the absolute local x of the hit: a hit
                // at local x -0.01 with slope 2 ends at local y 0.02, which is then converted back
                // to world space.
                float endY = Mathf.Abs(
                     _go.transform.InverseTransformPoint(hit.point).x) * speed;

                Vector3 end = new Vector3(_go.transform.InverseTransformPoint(hit.point).x, endY,
                    _go.transform.InverseTransformPoint(hit.point).z);

                shuidiScript.endPosition = _go.transform.TransformPoint(end);
                shuidiScript.from = last_labObjChem;
                shuidiScript.to = to_labObjChem;
            }
        }

        // The remaining prefixes only show a hint and hold it for shijian seconds; a PrefixB hit
        // returns right away.
        if (hitName.Length > 12 && hitName.Substring(0, 12) == "LabObjectRQ_")
        {
            time_TiShi = shijian;
            Tishi.GetComponent<_Message_S>().ShowMessage("你没有选择量筒,或者量筒中没液体", 0, 4f);
        }

        if (hitName.Length > 9 && hitName.Substring(0, 9) == "Prefix9_A")
        {
            time_TiShi = shijian;
            Tishi.GetComponent<_Message_S>().ShowMessage("MESSAGE_2", 0, 4f);
        }

        if (hitName.Length > 7)
        {
            string hitPrefix = hitName.Substring(0, 7);
            if (hitPrefix == "PrefixB")
            {
                time_TiShi = shijian;
                Tishi.GetComponent<_Message_S>().ShowMessage("MESSAGE_3", 0, 4f);
                return;
            }
            if (hitPrefix == "PrefixA")
            {
                time_TiShi = shijian;
                Tishi.GetComponent<_Message_S>().ShowMessage("MESSAGE_4", 0, 4f);
            }
        }
    }

    /// <summary>
    /// Seconds the current hint stays before Update or OnDianDi may replace it; 0 means no live
    /// hint.
    /// </summary>
    float time_TiShi;
    /// <summary>
    /// Hold time, in seconds, given to each hint OnDianDi shows with text.
    /// </summary>
    int shijian = 2;
}
