/*
 * Drives a flame on a lab object from the amount of one reagent in its container. Awake builds a
 * LabObjectChem record and adds it to the shared Lab3D list, and Start loads 0.02 of the reagent
 * and stops both particle effects. Each frame, Update lights the flame once the container's wendu
 * passes 300. It then rescales the body and moves the tip and fire to match the remaining amount.
 * It also checks whether the fire point sits inside another chem object's tube cylinder, and the
 * gas share found there sets the flame size or puts the flame out.
 */
using UnityEngine;

public class _MuTiaoDuan_S : MonoBehaviour
{
    public GameObject gmeHuoXin;

    public GameObject gmeBodyCube;

    public GameObject gmeFire;

    GameObject gmeSmoke;
    GameObject gmeHuoChaiTou;

    public LabObjectChem labObj;
    private void Awake()
    {
        // The post-increment uses the current counter for this name and then advances the shared
        // counter, so ObjNameNO - 1 in showName gives the same number.
        this.gameObject.name = "医用胶布" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.parentName = "";

        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isRigidbody = false;

        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;

        labObj.isFreeObject = true;

        Lab3D.AddTCBoxA(labObj, "医用胶布");

        labObj.isCastShadows = true;

        // Movement is clamped to the desktop box, with the minimum y raised 0.04 above the desktop
        // bottom.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.0f, Lab3D.labScene.desktopMin.y + 0.04f, Lab3D.labScene.desktopMin.z + 0.0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.0f);

        labObj.showName = "医用胶布" + (Lab3D.ObjNameNO - 1);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Adding the record in Awake puts it in the list that every instance's Update loop scans,
        // this one's included.
        Lab3D.labObjs.Add(labObj);

    }
    // Start is called before the first frame update
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;

        // 0.02 is the full amount; Update divides the current amount by it to scale the body and
        // place the tip.
        labObj.chemContainer.AddYP("1#除污消毒剂", 0.02f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("1#除污消毒剂")] = 1;

        // Type 0 is the unlit state that Update watches for ignition, and 3 marks burning.
        labObj.chemContainer.iHeatingType = 0;

        gmeHuoXin.SetActive(false);

        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "煤油烟_s");

        // This prefixed child is optional: it is kept and shown only if found, and ignition hides
        // it later.
        if (Lab3D.GetChildGameObjectStartsWith(this.gameObject, "火柴头_s") != null)
        {
            gmeHuoChaiTou = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "火柴头_s");
            gmeHuoChaiTou.SetActive(true);
        }

        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        gmeFire.GetComponent<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        float ypMol;

        Vector3 mtPos;

        // Ignition starts only from state 0, so the colour change and Play run once per lighting
        // rather than every frame.
        if (labObj.chemContainer.iHeatingType == 0)
        {
            if (labObj.chemContainer.wendu > 300.00f)
            {
                labObj.chemContainer.iHeatingType = 3;

                gmeHuoXin.SetActive(true);

                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(1.000f, 0.15294118f, 0.09411765f, 1.000f);

                gmeFire.GetComponent<ParticleSystem>().Play();

                if (gmeHuoChaiTou != null)
                {
                    gmeHuoChaiTou.SetActive(false);
                }
            }
        }

        ypMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("1#除污消毒剂")];

        // At 0.01 the ratio is 0.5, so the body's y scale is 0.1 and the tip's local y is
        // -0.04*0.5+0.0025 = -0.0175.
        gmeBodyCube.transform.localScale = new Vector3(1, 0.2f * ypMol / 0.02f, 1);

        gmeHuoXin.transform.localPosition = new Vector3(0, -0.04f * (ypMol / 0.02f) + 0.0025f, 0);

        gmeFire.transform.position = gmeHuoXin.transform.position;

        Vector3 firePos = gmeFire.transform.position;

        LabObjectChem TbFab = null;
        // Each other chem object gets a cylinder test on the fire position in its local space. The
        // y value must lie between daoGuanAxisMin.y and 0.02 below daoGuanAxisMax.y, and the point
        // must be within daoGuanAxisR of the y axis. The first match sets TbFab and parentName and
        // ends the loop, and a failed test clears both.
        foreach (LabObject staObj in Lab3D.labObjs)
        {
            if (staObj.name != labObj.name)
            {
                TbFab = staObj as LabObjectChem;
                if (TbFab != null)
                {
                    mtPos = TbFab.gmeObj.transform.InverseTransformPoint(firePos);

                    if (mtPos.y >= TbFab.labRongQi.daoGuanAxisMin.y && mtPos.y <= TbFab.labRongQi.daoGuanAxisMax.y - 0.02f)
                    {
                        if (mtPos.x * mtPos.x + mtPos.z * mtPos.z <= TbFab.labRongQi.daoGuanAxisR * TbFab.labRongQi.daoGuanAxisR)
                        {
                            //放到一个试管中
                            labObj.parentName = TbFab.name;
                            break;
                        }
                        else
                        {
                            labObj.parentName = "";
                            TbFab = null;
                        }
                    }
                    else
                    {
                        labObj.parentName = "";
                        TbFab = null;
                    }
                }
            }
        }

        float huoxinW = 0f;

        if (TbFab == null)
        {
            // Open air counts as a share of 0.21, which falls in the steady 0.03 band. Only here
            // does burning use up the reagent, at 0.002 per second while the amount is above
            // 0.0002.
            huoxinW = 0.21f;

            if (labObj.chemContainer.iHeatingType == 3)
            {
                int ypNoIndex = labObj.chemContainer.GetYPIndex("1#除污消毒剂");

                if (labObj.chemContainer.yp_mol[ypNoIndex] > 0.0002f)
                {
                    labObj.chemContainer.yp_mol[ypNoIndex] -= 0.002f * Time.deltaTime;
                }
            }
        }
        else
        {
            float qitiMol = 0f;

            int ypLL = TbFab.chemContainer.GetYPIndex("制作医用胶布的流体");

            if (ypLL != -1)
            {
                qitiMol = TbFab.chemContainer.yp_mol[ypLL];
            }

            // A near-zero gas total gives a share of 0, which puts the flame out below, instead of
            // being used as a divisor.
            if (TbFab.chemContainer.all_qiti_mol < 0.0000000001)
            {
                huoxinW = 0f;
            }
            else
            {
                huoxinW = qitiMol / TbFab.chemContainer.all_qiti_mol;
            }
        }

        // Above 0.22 the flame grows in a straight line: a share of 1.0 gives 0.05*0.79+0.03 =
        // 0.0695. From 0.15 up to 0.22 the size stays 0.03. At 0.15 or below the flame goes out,
        // with smoke only if it was burning.
        if (huoxinW > 0.22)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (huoxinW - 0.21f) + 0.03f;
        }
        else if (huoxinW > 0.15)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = 0.03f;
        }
        else
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }

            labObj.chemContainer.iHeatingType = 0;

            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.100f, 0.100f, 0.100f, 1.000f);

            gmeFire.GetComponent<ParticleSystem>().Stop();
        }

        int ypIndex = labObj.chemContainer.GetYPIndex("1#除污消毒剂");

        // The amount is pinned at 0.0002 so the body scale never reaches zero. At that floor,
        // burning ends with smoke and the fire object is deactivated.
        if (labObj.chemContainer.yp_mol[ypIndex] <= 0.0002f)
        {
            labObj.chemContainer.yp_mol[ypIndex] = 0.0002f;

            if (labObj.chemContainer.iHeatingType == 3)
            {
                labObj.chemContainer.iHeatingType = 0;

                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }

            gmeFire.SetActive(false);

            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.100f, 0.100f, 0.100f, 1.000f);
        }
    }

    public void UpdateTransFormForLink()
    {
    }
}
