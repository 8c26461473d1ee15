/*
 * Drives one Unity lab scene. Start fills in the shared Lab3D scene data and camera, finds the lab
 * objects that belong to this scene's GameObjects, fills their containers and trims their menus.
 * Update runs every frame: it removes emptied slice objects after a delay, advances stepNum from
 * the state of the two lvzhi objects and their contents, and rewrites the message box to match.
 * Step_2 and Step_3 are public entry points that pick one usable lvzhi object, reset it and the
 * scene around it, and set stepNum to 1 or 3. stepNum is the state all of these methods share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_058_S : MonoBehaviour
{
    public GameObject gmeGuangKouPing_1;
    
    public GameObject gmeGuangKouPing_2;
    
    public GameObject gmeGuangKouPing_3;
    
    public GameObject gmeShoaBei;
    public GameObject gmeShiJiPing;
    public GameObject gmeYanBo;
    public GameObject tiejiaTai;

    /// <summary>
    /// Start fills these by comparing each Lab3D.labObjs entry's gmeObj with the public GameObjects
    /// above. A field stays null when no entry matches.
    /// </summary>
    private LabObjectChem labGuangKouPing_1;
    private LabObjectChem labGuangKouPing_2;
    private LabObjectChem labGuangKouPing_3;
    private LabObjectChem labShiJiPing;
    private LabObjectChem labYanBo;
    private LabObjectChem labShaoBei;

    public GameObject lvzhi_1;
    public GameObject lvzhi_2;
    public GameObject smallQuan;
    public GameObject meiTiao;
    public GameObject gmeJianDao;

    private LabObjectChem lablvzhi_1;
    private LabObjectChem lablvzhi_2;

    /// <summary>
    /// Only the values 0 to 3 show a message; any other value hides the message box. Update moves 0
    /// to 1 to 2, Step_2 sets 1, and Step_3 sets 3.
    /// </summary>
    public int stepNum;

    public GameObject messageBox;
    private Text TextMessage;
    private Text TextNum;

    public GameObject lvzhiPian_1;
    public GameObject lvzhiPian_2;
    public GameObject lvzhiPian_3;

    /// <summary>
    /// Index 0, 1 and 2 hold the lab objects of lvzhiPian_1, lvzhiPian_2 and lvzhiPian_3.
    /// </summary>
    private LabObjectChem[] lablvzhiPian = new LabObjectChem[3];

    /// <summary>
    /// One flag per slice, set while it holds solid content, so Update schedules its deletion only
    /// once after it empties.
    /// </summary>
    private bool[] isQinDao = new bool[3];

    public Text ceshi;


    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // These statics are set before any lab object is touched, so the Lab3D code that reads
        // them sees this scene's values.
        Lab3D.currentSceneName = "garvetec_zenvano_058_1";//当前场景名称
        Lab3D.currentSceneTitleName = "《探究性学习手册》高中化学\n\n五年级分册\n\n实验一：实验镁带的燃烧实验";//当前场景标题
        Lab3D.currentSceneNotesName = "实验目的\n\n用镁条练习金属的燃烧实验操作，增强安全意识。\n\n实验要求\n\n在教师的指导下，加强安全意识。用镁条进行金属的燃烧实验，仪器操作要规范，观察时要注意防止强光刺伤眼睛。";//当前场景注释
        Lab3D.titleNamePY = "镁带的燃烧实验";

        Lab3D.labScene.initfieldOfView1 = 60;//设置视野
        //设置摄像头初始位置、角度等
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);

        Lab3D.labScene.backGroundColor1 = new Color(80/255f, 80/255f, 80/255f, 1f);//设置背景颜色

        // The camera settings above only take effect through this call, so they must be assigned
        // before it runs.
        Lab3D.labScene.initCamrea(GameObject.Find("CenterEyeAnchor").GetComponent<Camera>(), 1);

        Lab3D.mouseState = MouseState.UP;
        foreach(LabObject child in Lab3D.labObjs)
        {
            if(child.gmeObj == gmeGuangKouPing_1){
                labGuangKouPing_1 = child as LabObjectChem;
                // The string passed to AddYP identifies a chemical item, and the float is its
                // amount. Removing the menu leaves the user no way to change the bottle's
                // contents.
                labGuangKouPing_1.chemContainer.AddYP("93660", 1.5f);//向光口瓶中添加化学用品
                labGuangKouPing_1.isMenuEnable = false;
            }else if(child.gmeObj == gmeGuangKouPing_2){
                labGuangKouPing_2 = child as LabObjectChem;
                labGuangKouPing_2.chemContainer.AddYP("49364", 5f);//向光口瓶中添加化学用品
                labGuangKouPing_2.isMenuEnable = false;
            }else if(child.gmeObj == gmeGuangKouPing_3){
                labGuangKouPing_3 = child as LabObjectChem;
                labGuangKouPing_3.chemContainer.AddYP("85118", 1f);//向光口瓶中添加化学用品
                labGuangKouPing_3.isMenuEnable = false;
            }else if(child.gmeObj.name.StartsWith("lvzhi_")){
                child.isMenuEnable = false;
            }else if(child.gmeObj == gmeShiJiPing){
                labShiJiPing = child as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("32780", 2.5f);
            }else if(child.gmeObj == gmeYanBo){
                labYanBo = child as LabObjectChem;
                labYanBo.chemContainer.AddYP_By_g("110678", 270f);
                labYanBo.isMenuEnable = false;
            }else if(child.gmeObj == gmeShoaBei){
                labShaoBei = child as LabObjectChem;
                // Menu entries from index 2 to the end are set to 0, and the first two are left as
                // they were. With iCount 5, entries 2, 3 and 4 change.
                for(int i = 2; i < labShaoBei.labMenu.iCount; i++)
                {
                    labShaoBei.labMenu.iMenuState[i] = 0;
                }
            }else if(child.gmeObj == tiejiaTai){
                child.intDates[0] = 0;
                child.intDates[1] = 1;
                child.intDates[2] = 0;
                // Entry 1 of this object's link properties accepts at most two linked objects.
                child.linkByPropertys[1].maxLinkCount = 2;
                child.isMenuEnable = false;
            }else if(child.gmeObj == lvzhi_1){
                lablvzhi_1 = child as LabObjectChem;
            }else if(child.gmeObj == lvzhi_2){
                lablvzhi_2 = child as LabObjectChem;
            }else if(child.gmeObj == lvzhiPian_1){
                lablvzhiPian[0] = child as LabObjectChem;
                for(int i = 2; i < lablvzhiPian[0].labMenu.iCount; i++)
                {
                    lablvzhiPian[0].labMenu.iMenuState[i] = 0;
                }
            }
            else if(child.gmeObj == lvzhiPian_2){
                lablvzhiPian[1] = child as LabObjectChem;
                for(int i = 2; i < lablvzhiPian[1].labMenu.iCount; i++)
                {
                    lablvzhiPian[1].labMenu.iMenuState[i] = 0;
                }
            }
            else if(child.gmeObj == lvzhiPian_3){
                lablvzhiPian[2] = child as LabObjectChem;
                for(int i = 2; i < lablvzhiPian[2].labMenu.iCount; i++)
                {
                    lablvzhiPian[2].labMenu.iMenuState[i] = 0;
                }
            }
        }

        for(int i = 0; i < isQinDao.Length; i++)
        {
            isQinDao[i] = false;
        }

        // Both Text components are looked up by child name, so the message box must contain
        // children named "text" and "num".
        TextMessage = Lab3D.GetChildGameObjectByName(messageBox, "text").GetComponent<Text>();
        TextNum = Lab3D.GetChildGameObjectByName(messageBox, "num").GetComponent<Text>();
    }

    

    // Update is called once per frame
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // A slice's flag is set while it holds solid volume. Once the volume is back to 0 and the
        // object is on layer "646", deletion is scheduled and the flag cleared. Example: frame A
        // with volume 0.5 sets the flag. Frame B with volume 0 on that layer starts deleteObj and
        // clears the flag. Frame C does nothing.
        for (int i = 0; i < lablvzhiPian.Length; i++)
        {
            if(lablvzhiPian[i].chemContainer.all_guti_tiji > 0){
                isQinDao[i] = true;
            }else if(isQinDao[i] && lablvzhiPian[i].gmeObj.layer == LayerMask.NameToLayer("646")){
                StartCoroutine(deleteObj(lablvzhiPian[i].name));
                isQinDao[i] = false;
            }
        }
        // These checks are separate ifs, not else-ifs, so one frame can move stepNum from 0 to 1
        // and then to 2. The message below shows the last value.
        if(stepNum == 0){
            if(lvzhi_1.transform.GetChild(0).gameObject.activeSelf
                && lvzhi_2.transform.GetChild(0).gameObject.activeSelf
                && lablvzhi_2.linkedBys.Count > 0){
                stepNum = 1;
            }
        }
        if(stepNum == 1){
            if(lablvzhi_2.linkedBys.Count > 0){
                // A destroyed Unity object compares equal to null. When lvzhi_1 is gone or cut,
                // lablvzhi_2's container is checked. Otherwise lablvzhi_1's is checked.
                if(lvzhi_1 == null || lvzhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                    int iYP_Index_lab = lablvzhi_2.chemContainer.GetYPIndex("49364");
                    int iYP_Index_scroll = lablvzhi_2.chemContainer.GetYPIndex("93660");
                    if(iYP_Index_scroll > -1 && iYP_Index_lab > -1){
                        float fYP_ZhiLiang_lab = lablvzhi_2.chemContainer.yp_zhiliang[iYP_Index_lab];
                        float fYP_ZhiLiang_scroll = lablvzhi_2.chemContainer.yp_zhiliang[iYP_Index_scroll];
                        // Both chemicals must be present with a positive amount. If either index
                        // is -1 or either amount is 0, stepNum stays 1.
                        if(fYP_ZhiLiang_lab > 0 && fYP_ZhiLiang_scroll > 0){
                            stepNum = 2;
                        }
                    }
                }else{
                    int iYP_Index_lab = lablvzhi_1.chemContainer.GetYPIndex("49364");
                    int iYP_Index_scroll = lablvzhi_1.chemContainer.GetYPIndex("93660");
                    if(iYP_Index_scroll > -1 && iYP_Index_lab > -1){
                        float fYP_ZhiLiang_lab = lablvzhi_1.chemContainer.yp_zhiliang[iYP_Index_lab];
                        float fYP_ZhiLiang_scroll = lablvzhi_1.chemContainer.yp_zhiliang[iYP_Index_scroll];
                        if(fYP_ZhiLiang_lab > 0 && fYP_ZhiLiang_scroll > 0){
                            stepNum = 2;
                        }
                    }
                }
            }
        }

        if(stepNum == 0){
            TextMessage.text = "点击倾倒，将过氧化氢注射至锥形瓶中";
            TextNum.text = "2/4";

            // A message taller than 20 units is raised to y 30, and a shorter one is placed at y
            // 10. For example, a preferredHeight of 18 gives y 10.
            if(TextMessage.preferredHeight > 20){
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
            }else{
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
            }
            
        }else if(stepNum == 1){
            TextMessage.text = "将光口瓶固定在铁架台上";
            TextNum.text = "3/4";

            if(TextMessage.preferredHeight > 20){
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
            }else{
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
            }

        }else if(stepNum == 2){
            TextMessage.text = "实验完成";
            TextNum.text = "4/4";
            
            if(TextMessage.preferredHeight > 20){
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
            }else{
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
            }

        }else if(stepNum == 3){
            TextMessage.text = "将光口瓶从铁架台取下，放到实验桌面上";
            TextNum.text = "1/4";

            if(TextMessage.preferredHeight > 20){
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
            }else{
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
            }
            
        }else{
            messageBox.SetActive(false);

            if(TextMessage.preferredHeight > 20){
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
            }else{
                messageBox.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
            }
        }
    }

    //跳转到化学虚拟实验室
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CSXY(){
        // Links are removed and Lab3D is reset before the new scene loads, so no state from this
        // scene carries into "HuaxueShiyan".
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("HuaxueShiyan");
    }


    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Step_1(){

    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Step_2(){
        // Picks the lvzhi object to keep. If lvzhi_1 is cut, lvzhi_2 is used only if it exists and
        // is uncut, and lvzhi_1 is deleted. If lvzhi_1 is uncut, it is kept, lvzhi_2 is deleted,
        // and links to lvzhi_1 are removed. If only lvzhi_2 exists, it is used when uncut. Every
        // other case returns with nothing changed.
        LabObjectChem labTiePan = null;
        if(lvzhi_1 != null){
            if(lvzhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                if(lvzhi_2 == null || lvzhi_2.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                    return;
                }
                labTiePan = lablvzhi_2;
                Lab3D.DeleteLabObject(lablvzhi_1.name);
            }else{
                labTiePan = lablvzhi_1;
                Lab3D.DeleteLabObject(lablvzhi_2.name);
                Lab3D.RemoveLinkTos(labTiePan, true);
            }
        }else if(lvzhi_2 != null){
            if(lvzhi_2.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                return;
            }
            labTiePan = lablvzhi_2;
        }else{
            return;
        }
        
        // The container is the lab object of the kept object's first child whose name starts with
        // "smallquan". Both it and the kept object are emptied next.
        LabObjectChem labSmallQuan = Lab3D.FindLabObjectByGameObject(Lab3D.GetChildGameObjectStartsWith(labTiePan.gmeObj, "smallquan")) as LabObjectChem;

        labTiePan.chemContainer.ClearYP();
        labSmallQuan.chemContainer.ClearYP();
        labTiePan.gmeObj.transform.GetChild(0).gameObject.SetActive(true);
        labTiePan.gmeObj.transform.Find("pan/fireplace").gameObject.SetActive(false);
        // The kept object is placed at a fixed offset from smallQuan: 0.08 along x and 0.02 lower
        // in y.
        labTiePan.gmeObj.transform.position = smallQuan.transform.position + new Vector3(0.08f, -0.02f, 0);

        // The loop runs from the end, so deleting an item does not shift items still to be
        // checked.
        for(int i = Lab3D.labObjs.Count - 1; i >= 0; i--)
        {
            if(Lab3D.labObjs[i].name.StartsWith("Coco")){
                Lab3D.DeleteLabObject(Lab3D.labObjs[i].name);
            }
        }

        // The scissors are unlinked and then moved far away from the table rather than deleted.
        Lab3D.RemoveLinkTos(Lab3D.FindLabObjectByGameObject(gmeJianDao), true);
        gmeJianDao.transform.position = new Vector3(1000, 100, 10);
        DestroyImmediate(GameObject.Find("maobao"));

        stepNum = 1;
    }
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Step_3(){
        LabObjectChem labTiePan = null;
        if(lvzhi_1 != null){
            if(lvzhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                if(lvzhi_2 == null || lvzhi_2.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                    return;
                }
                labTiePan = lablvzhi_2;
                Lab3D.DeleteLabObject(lablvzhi_1.name);
            }else{
                labTiePan = lablvzhi_1;
                Lab3D.DeleteLabObject(lablvzhi_2.name);
                Lab3D.RemoveLinkTos(labTiePan, true);
            }
        }else if(lvzhi_2 != null){
            if(lvzhi_2.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian){
                return;
            }
            labTiePan = lablvzhi_2;
        }else{
            return;
        }

        LabObjectChem labSmallQuan = Lab3D.FindLabObjectByGameObject(Lab3D.GetChildGameObjectStartsWith(labTiePan.gmeObj, "smallquan")) as LabObjectChem;

        labTiePan.chemContainer.ClearYP();
        labSmallQuan.chemContainer.ClearYP();
        // Unlike Step_2, the cleared containers are refilled: 4 g and 10 g of two items in the
        // kept object, and 3.4 ml in its small ring.
        labTiePan.chemContainer.AddYP_By_g("49364", 4);
        labTiePan.chemContainer.AddYP_By_g("93660", 10);

        labSmallQuan.chemContainer.AddYP_By_ml("85118", 3.4f);

        labTiePan.gmeObj.transform.GetChild(0).gameObject.SetActive(true);
        labTiePan.gmeObj.transform.Find("pan/fireplace").gameObject.SetActive(false);
        labTiePan.gmeObj.transform.position = smallQuan.transform.position + new Vector3(0.08f, -0.02f, 0);

        for(int i = Lab3D.labObjs.Count - 1; i >= 0; i--)
        {
            if(Lab3D.labObjs[i].name.StartsWith("Coco")){
                Lab3D.DeleteLabObject(Lab3D.labObjs[i].name);
            }
        }

        // A new meiTiao copy is placed 0.03 along x from the kept object.
        Instantiate(meiTiao, labTiePan.gmeObj.transform.position + new Vector3(0.03f, 0), new Quaternion(0, 0, 180, 1));
        Lab3D.RemoveLinkTos(Lab3D.FindLabObjectByGameObject(gmeJianDao), true);
        gmeJianDao.transform.position = new Vector3(1000, 100, 10);
        // This is called after the new object is created, so the player and player control are
        // refreshed with it in place.
        Lab3D.UpdatePlayerAndPlayerControl();
        DestroyImmediate(GameObject.Find("maobao"));

        stepNum = 3;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator deleteObj(string name)
    {
        yield return new WaitForSeconds(1);

        Lab3D.DeleteLabObject(name);
    }
}
