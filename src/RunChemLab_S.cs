/*
 * Runs the chemistry simulation of every chemistry lab object and handles scene play state,
 * clearing, and binary save and load. LateUpdate advances at most once every 0.1 s while
 * Lab3D.iPlayStation is 1. In each step, a free object with a parent container first takes matter
 * from the parent, runs the kernel, then hands its iType 0 substances back. Play, Pause and Stop
 * only change the shared Lab3D.iPlayStation value, which LateUpdate reads. LoadFromFile reads
 * fields in exactly the order SaveToFileKernel writes them, so any change to one must be made to
 * the other.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

using System.Net.Sockets;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Scene-level driver that works on the shared static lists and flags in Lab3D rather than on its
/// own objects.
/// </summary>
public class RunChemLab_S : MonoBehaviour
{
    /// <summary>
    /// When true, the next Update forces play mode, refreshes every chemistry container with a zero
    /// time step, and resets this flag.
    /// </summary>
    bool isFirstUpdate;

    /// <summary>
    /// Sets up the shared chemistry tables before any Start or LateUpdate can run a container.
    /// </summary>
    private void Awake()
    {
        ChemCommon.Init();
        H2O_Pa_T.Init();
    }

    private void Start()
    {
        // Flags every chemistry container so that its reactions are worked out again on the first
        // simulated step.
        foreach (LabObject iter in Lab3D.labObjs)
        {
            LabObjectChem chemObject = iter as LabObjectChem;
            if (chemObject != null)
            {
                chemObject.chemContainer.isAutoFanYingNeedUpdate = true;
            }
        }
    }

    /// <summary>
    /// Path of the scene file last loaded or saved; it is set to "" by ClearAll and by a cancelled
    /// load.
    /// </summary>
    string strCurrentFileName;

    /// <summary>
    /// Real time covered by the current simulation step, passed to the kernel and container
    /// updates.
    /// </summary>
    float fStepTime;
    float fLastTime;

    private void LateUpdate()
    {
        // Throttles the simulation to steps of at least 0.1 s. fLastTime starts at 0, so the first
        // step runs once Time.time reaches 0.1. For example, with fLastTime 0.30 and frames at
        // 0.35 and 0.42, the first frame returns and the second steps with fStepTime 0.12.
        if (Time.time - fLastTime < 0.1f)
            return;
        fStepTime = Time.time - fLastTime;
        fLastTime = Time.time;

        // The value 1 means playing. Any other state only refreshes the containers below without
        // running reactions.
        if (Lab3D.iPlayStation == 1)
        {
            foreach (LabObject iter in Lab3D.labObjs)
            {
                LabObjectChem chemObject = iter as LabObjectChem;
                if (chemObject == null)
                    continue;
                // Objects whose name starts with "_NoChem" are skipped entirely and are neither
                // run nor refreshed.
                if (chemObject.name.StartsWith("_NoChem"))
                    continue;

                LabObjectChem parentLabObj = null;
                if (chemObject.isFreeObject)
                {
                    if (chemObject.chemContainer.parentLabObj == null)
                    {
                        // A free object without a parent container is handled by FreeObjGsaDX
                        // before its reactions run.
                        LabRongQi.FreeObjGsaDX(chemObject.chemContainer);
                    }
                    else
                    {
                        parentLabObj = chemObject.chemContainer.parentLabObj;
                        // A child inside the parent's liquid takes every non-"气体" entry, and any
                        // other child takes only the "气体" entries. Whichever way it goes, the
                        // parent's amounts for those entries are zeroed, so the matter lives in
                        // the child while the kernel runs.
                        for (int i = 0; i < parentLabObj.chemContainer.yp.Count; i++)
                        {
                            if (chemObject.chemContainer.isInParentLiquid)
                            {
                                if (parentLabObj.chemContainer.yp[i].wutai == "气体")
                                    continue;
                            }
                            else
                            if (parentLabObj.chemContainer.yp[i].wutai != "气体")
                                continue;

                            int j = chemObject.chemContainer.GetYPIndex(parentLabObj.chemContainer.yp[i].symbol);
                            if (j == -1)
                            {
                                // A substance the child lacks is sent over by SendYPBySymbol with
                                // a very large cap, which asks for the whole parent amount.
                                LabRongQi.SendYPBySymbol(parentLabObj.chemContainer.yp[i].symbol, parentLabObj.chemContainer, chemObject.chemContainer, 100000000, false);
                            }
                            else
                            if (chemObject.chemContainer.iType[j] != 1)
                            {
                                chemObject.chemContainer.yp_mol[j] = parentLabObj.chemContainer.yp_mol[i];
                                chemObject.chemContainer.smoke_mol[j] = parentLabObj.chemContainer.smoke_mol[i];
                            }
                            parentLabObj.chemContainer.yp_mol[i] = 0;
                            parentLabObj.chemContainer.smoke_mol[i] = 0;
                        }
                    }
                }

                // Runs this container's reactions over the elapsed step.
                ChemKernel.Run(chemObject.chemContainer, fStepTime);

                if (chemObject.isFreeObject)
                {
                    if (parentLabObj != null)
                    {
                        // Moves every iType 0 substance back into the parent, either appending it
                        // as a new entry or adding its amounts to the matching symbol.
                        for (int i = 0; i < chemObject.chemContainer.yp.Count; i++)
                        {
                            if (chemObject.chemContainer.iType[i] != 0)
                                continue;
                            int j = parentLabObj.chemContainer.GetYPIndex(chemObject.chemContainer.yp[i].symbol);
                            if (j == -1)
                            {
                                parentLabObj.chemContainer.yp.Add(chemObject.chemContainer.yp[i]);
                                // After the Add, yp.Count - 1 is the index of the newly appended
                                // entry, so its amounts are written into that slot.
                                parentLabObj.chemContainer.yp_mol[parentLabObj.chemContainer.yp.Count - 1] = chemObject.chemContainer.yp_mol[i];
                                parentLabObj.chemContainer.smoke_mol[parentLabObj.chemContainer.yp.Count - 1] = chemObject.chemContainer.smoke_mol[i];
                            }
                            else
                            {
                                parentLabObj.chemContainer.yp_mol[j] += chemObject.chemContainer.yp_mol[i];
                                parentLabObj.chemContainer.smoke_mol[j] += chemObject.chemContainer.smoke_mol[i];
                            }
                        }
                        // Done as a separate pass after the hand-back, so the child keeps none of
                        // the iType 0 amounts it has just given to the parent.
                        for (int i = 0; i < chemObject.chemContainer.yp.Count; i++)
                        {
                            if (chemObject.chemContainer.iType[i] == 0)
                            {
                                chemObject.chemContainer.yp_mol[i] = 0;
                                chemObject.chemContainer.smoke_mol[i] = 0;
                            }
                        }
                        // Copies each fcs entry's fLastMol onto the parent's entry of the same
                        // name, or adds a copy when the parent has none.
                        for (int i = 0; i < chemObject.chemContainer.fcs.Count; i++)
                        {
                            int j = parentLabObj.chemContainer.GetFCSIndex(chemObject.chemContainer.fcs[i].name);
                            if (j != -1)
                                parentLabObj.chemContainer.fcs[j].fLastMol = chemObject.chemContainer.fcs[i].fLastMol;
                            else
                            {
                                ChemFCS fcs = new ChemFCS();
                                fcs.Copy(chemObject.chemContainer.fcs[i]);
                                parentLabObj.chemContainer.fcs.Add(fcs);
                            }
                        }
                        // The parent has just gained matter, so it is refreshed in the same step.
                        LabRongQi.UpdateChemContainer(parentLabObj.chemContainer, fStepTime);
                    }
                    else
                    {
                        // A parentless free object discards its iType 0 amounts after each run.
                        for (int i = 0; i < chemObject.chemContainer.yp.Count; i++)
                        {
                            if (chemObject.chemContainer.iType[i] == 0)
                            {
                                chemObject.chemContainer.yp_mol[i] = 0;
                                chemObject.chemContainer.smoke_mol[i] = 0;
                            }
                        }
                    }
                }

                LabRongQi.UpdateChemContainer(chemObject.chemContainer, fStepTime);

                // Smoke decays by 0.0001 times the frame's Time.deltaTime at each step and is
                // clamped at 0. For example, a deltaTime of 0.02 removes 0.000002 per step.
                for (int i = 0; i < chemObject.chemContainer.yp.Count; i++)
                {
                    if (chemObject.chemContainer.smoke_mol[i] > 0)
                    {
                        chemObject.chemContainer.smoke_mol[i] -= 0.0001f * Time.deltaTime;
                        if (chemObject.chemContainer.smoke_mol[i] < 0)
                            chemObject.chemContainer.smoke_mol[i] = 0;
                    }
                }
            }
        }
        else
        {
            // When not playing, containers are still refreshed, but ChemKernel.Run is not called.
            foreach (LabObject iter in Lab3D.labObjs)
            {
                LabObjectChem chemObject = iter as LabObjectChem;
                if (chemObject != null)
                {
                    LabRongQi.UpdateChemContainer(chemObject.chemContainer, fStepTime);
                }
            }
        }

        // Logic pipes are updated and gas is passed through them whenever iEditStation is 1,
        // whatever the play state.
        if (Lab3D.iEditStation == 1)
        {
            ChemKernel.UpdateLogicDaoGuans();
            ChemKernel.SendQTByLogicDaoGuan(fStepTime);
        }
    }

    private void Update()
    {
        if (isFirstUpdate)
        {
            Lab3D.iPlayStation = 1;
            isFirstUpdate = false;

            foreach (LabObject iter in Lab3D.labObjs)
            {
                LabObjectChem chemObject = iter as LabObjectChem;
                if (chemObject != null)
                {
                    LabRongQi.UpdateChemContainer(chemObject.chemContainer, 0);
                }
            }
        }
    }

    /// <summary>
    /// Sets play mode and asks every container to recompute its reactions on the next step.
    /// </summary>
    public void Play()
    {
        Lab3D.iPlayStation = 1;
        foreach (LabObject iter in Lab3D.labObjs)
        {
            LabObjectChem chemObject = iter as LabObjectChem;
            if (chemObject != null)
            {
                chemObject.chemContainer.isAutoFanYingNeedUpdate = true;
            }
        }
    }

    /// <summary>
    /// Toggles between playing (1) and paused (2). From stopped (0) it does nothing, so Play is
    /// needed first.
    /// </summary>
    public void Pause()
    {
        if (Lab3D.iPlayStation == 1)
        {
            Lab3D.iPlayStation = 2;
        }
        else if (Lab3D.iPlayStation == 2)
        {
            Lab3D.iPlayStation = 1;
        }
    }

    public void Stop()
    {
        Lab3D.iPlayStation = 0;
    }

    /// <summary>
    /// With type 0, it also recreates the TCBoxA box when the scene asks for one. LoadFromFile
    /// passes 1, because the loaded file brings its own box.
    /// </summary>
    public void ClearAll(int type = 0)
    {
        strCurrentFileName = "";
        GameObject.Find("_GMESystemFrame").transform.SetParent(null);
        ChemCommon.chemDiscoveryNotes.Init();

        // Each pass destroys one object found under each of the fixed names, so these are cleared
        // once per lab object. The per-object part uses ToString(), which for these classes gives
        // the type name that also tags them in saved files.
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            DestroyImmediate(GameObject.Find("_S3DSurface"));
            DestroyImmediate(GameObject.Find("_PSWorld"));
            DestroyImmediate(GameObject.Find("_GMEChem"));
            if (Lab3D.labObjs[i].ToString() == "LabObjectChem")
            {
                DestroyImmediate(((LabObjectChem)Lab3D.labObjs[i]).gmeLiuShui);
            }
            if (Lab3D.labObjs[i].gmeObj != null)
            {
                DestroyImmediate(Lab3D.labObjs[i].gmeObj);
            }
        }

        // The lists are emptied and ObjNameNO is reset to 0 only after the GameObjects are gone.
        Lab3D.labObjs.Clear();
        Lab3D.tranCtrls.Clear();
        Lab3D.psWorlds.Clear();
        Lab3D.ObjNameNO = 0;

        if (type == 0)
        {
            GameObject gmeTCBoxA = null;
            // A box is only created when the scene wants one and none is already listed. Otherwise
            // gmeTCBoxA stays null and the "TCBoxA not found" branch below logs an error.
            if (Lab3D.labScene.isTCBoxA && Lab3D.FindLabObjectByNameSW("_TCBoxA") == null)
            {
                gmeTCBoxA = Instantiate(Resources.Load("Chem/TCBoxA/_TCBoxA"), new Vector3(0f, -0.0004f, 0f), Quaternion.identity) as GameObject;
            }

            GameObject mainCamera = GameObject.Find("_MCamera");
            if (mainCamera == null)
            {
                Debug.LogError("Main camera not found.");
            }
            else if (gmeTCBoxA == null)
            {
                Debug.LogError("TCBoxA not found.");
            }
            else
            {
                mainCamera.GetComponent<CameraMain_S>().gmeTCBoxA = gmeTCBoxA;
            }
        }

        Lab3D.UpdatePlayerAndPlayerControl();

        GameObject rootObject1 = GameObject.Find("_HelpDiscoveryNotes");
        if (rootObject1 != null)
        {
            rootObject1.GetComponent<_PlaneBlackboard_Discovery_S>().Refresh();
        }
    }
    /// <summary>
    /// Asks for a file, clears the scene, and rebuilds it from the binary layout written by
    /// SaveToFileKernel. If the dialog is cancelled, nothing is cleared, but strCurrentFileName
    /// becomes "".
    /// </summary>
    public void LoadFromFile()
    {
        Lab3D.isLoading = true;
        // Parks the shared mouse position far outside any screen area while loading.
        Lab3D.mouseX = -3000000f;
        Lab3D.mouseY = -3000000f;

        string tempPathName = "";
        GameObject gmeTCBoxA = null;

        OpenFileName openFileName = FileDialog("Open");
        if (WinDll.GetOpenFileName(openFileName))
        {
            tempPathName = openFileName.file;
        }

        if (tempPathName != "")
        {
            FileStream fs;
            BinaryReader br;
            // The scene is cleared before the stream is opened and read. If reading then fails,
            // the catch rethrows and leaves the scene empty or partly built.
            ClearAll(1);
            fs = new FileStream(tempPathName, FileMode.Open);
            br = new BinaryReader(fs);
            try
            {

            // Skips the "ChemLab" tag and the int that SaveToFileKernel writes first.
            br.ReadString();
            br.ReadInt32();
            ChemCommon.chemDiscoveryNotes.Load(br);
            Lab3D.currentSceneName = br.ReadString();
            Lab3D.currentSceneTitleName = br.ReadString();
            Lab3D.currentSceneNotesName = br.ReadString();
            Lab3D.currentSceneType = br.ReadString();
            Lab3D.standardAP = br.ReadSingle();
            Lab3D.standardT = br.ReadSingle();
            Lab3D.standardV = br.ReadSingle();
            Lab3D.standardR = br.ReadSingle();
            Lab3D.environmentT = br.ReadSingle();
            Lab3D.environmentQiTi = br.ReadString();
            Lab3D.strNumberRule = br.ReadString();
            Lab3D.iPlayStation = br.ReadInt32();
            Lab3D.iEditStation = br.ReadInt32();
            Lab3D.labScene.Load(br);
            // standardR and environmentQiTi are stored twice in the file, and these second reads
            // overwrite the earlier values.
            Lab3D.standardR = br.ReadSingle();
            Lab3D.environmentQiTi = br.ReadString();

            // Held back and applied only after every object is read.
            int objNameNO = br.ReadInt32();
            int LabObjectCount = br.ReadInt32();

            for (int i = 0; i < LabObjectCount; i++)
            {
                // Each object is preceded by its ToString() tag from SaveToFileKernel. Only
                // "LabObject" and "LabObjectChem" have a branch here.
                string strType = br.ReadString();

                if (strType == "LabObject")
                {
                    LabObject labObject = new LabObject();
                    labObject.Load(br);
                    if (labObject.prefabName != "")
                    {
                        GameObject tempObject = Instantiate(Resources.Load(labObject.prefabName), labObject.position0, Quaternion.identity) as GameObject;

                        tempObject.transform.Rotate(labObject.eulerAngles0);
                        tempObject.transform.localScale = labObject.scale0;
                        // When there is a prefab, the loaded data is copied onto the current last
                        // entry of Lab3D.labObjs rather than added. The list itself grows only in
                        // the else branch.
                        Lab3D.labObjs[Lab3D.labObjs.Count - 1].Copy(labObject);
                        tempObject.name = labObject.name;

                        if (tempObject.name.StartsWith("_TCBoxA"))
                        {
                            gmeTCBoxA = tempObject;
                        }
                    }
                    else
                    {
                        Lab3D.labObjs.Add(labObject);
                    }
                }
                else
                if (strType == "LabObjectChem")
                {
                    LabObjectChem chemObject = new LabObjectChem();
                    chemObject.Load(br);
                    // Marks the object as changed after loading.
                    chemObject.isChanged = true;
                    if (chemObject.prefabName != "")
                    {
                        GameObject tempObject = Instantiate(Resources.Load(chemObject.prefabName), chemObject.position0, Quaternion.identity) as GameObject;
                        // A prefab that fails to load ends the method here. The stream is closed
                        // and isLoading cleared, but strCurrentFileName is not updated.
                        if (tempObject == null)
                        {
                            br.Close();
                            fs.Close();
                            Lab3D.isLoading = false;
                            return;
                        }

                        tempObject.transform.Rotate(chemObject.eulerAngles0);
                        tempObject.transform.localScale = chemObject.scale0;
                        if (chemObject.textString != "")
                        {
                            // A non-empty textString is appended to "Materials/Texture" to find
                            // the texture for the child "_TCBoxA_Base".
                            tempObject.transform.Find("_TCBoxA_Base").GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("Materials/Texture" + chemObject.textString) as Texture;
                        }
                        Lab3D.labObjs[Lab3D.labObjs.Count - 1].Copy(chemObject);
                        tempObject.name = chemObject.name;
                    }
                    else
                    {
                        Lab3D.labObjs.Add(chemObject);
                    }
                }
            }

            br.Close();
            fs.Close();

            Lab3D.ObjNameNO = objNameNO;
            }
            catch
            {
                // Closes the streams and clears the loading flag before passing the exception on
                // to the caller.
                br.Close();
                fs.Close();
                Lab3D.isLoading = false;
                throw;
            }

            // gmeTCBoxA is set only if a loaded plain LabObject's name starts with "_TCBoxA".
            // Otherwise the error is logged.
            GameObject mainCamera = GameObject.Find("_MCamera");
            if (mainCamera == null)
            {
                Debug.LogError("Main camera not found.");
            }
            else if (gmeTCBoxA == null)
            {
                Debug.LogError("TCBoxA not found.");
            }
            else
            {
                mainCamera.GetComponent<CameraMain_S>().gmeTCBoxA = gmeTCBoxA;
            }

            GameObject rootObject = GameObject.Find("_HelpDiscoveryNotes");
            if (rootObject != null)
            {
                rootObject.GetComponent<_PlaneBlackboard_Discovery_S>().Refresh();
            }

            Lab3D.UpdatePlayerAndPlayerControl();
            // Links are rebuilt from scratch: all are removed, then each object's links are added
            // and positioned in list order.
            Lab3D.RemoveAllLinkeds();
            for (int i = 0; i < Lab3D.labObjs.Count; i++)
            {
                Lab3D.AddLinkTos(Lab3D.labObjs[i]);
                Lab3D.FixLinkTosPosition(Lab3D.labObjs[i]);
            }
        }

        // Reached both after a successful load and after a cancelled dialog.
        Lab3D.isLoading = false;
        strCurrentFileName = tempPathName;
    }
    public void SaveAsToFile()
    {
        // Only shows the notice; SaveToFile asks for the file and saves it.
        Lab3D.ShowMessageBox("提示", "请注意，你保存某个名称的新文件后，当前场景文件将会被更改为这个新文件。", 0, null);
    }
    public void SaveToFile()
    {
        Lab3D.ShowMessageBox("提示", "请注意，你保存某个名称的新文件后，当前场景文件将会被更改为这个新文件。", 0, null);

        // The chosen file is written by SaveToFileKernel and becomes the current scene file.
        OpenFileName saveFileName = FileDialog("Save");
        if (WinDll.GetSaveFileName(saveFileName))
        {
            SaveToFileKernel(saveFileName.file);
            strCurrentFileName = saveFileName.file;
        }
    }

    /// <summary>The file dialog of LoadFromFile and SaveToFile, under the given title.</summary>
    static OpenFileName FileDialog(string title)
    {
        OpenFileName fileName = new OpenFileName();
        // The dialog structure must carry its own marshalled size.
        fileName.structSize = Marshal.SizeOf(fileName);
        // Pairs of name and pattern separated by \0, ended by a double \0, as the Windows dialog
        // expects.
        fileName.filter = "All Files\0*.*\0\0";
        // Preallocates 1024 characters as the buffer the dialog fills with the chosen path.
        // maxFile tells it that length.
        fileName.file = new string(new char[1024]);
        fileName.maxFile = fileName.file.Length;
        fileName.fileTitle = new string(new char[256]);
        fileName.maxFileTitle = fileName.fileTitle.Length;
        fileName.initialDir = Application.dataPath;
        fileName.title = title;
        fileName.defExt = "";
        // These are OFN flag bits that change how the dialog behaves.
        fileName.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        return fileName;
    }

    /// <summary>
    /// Writes the scene in the order LoadFromFile reads it. FileMode.Create replaces any existing
    /// file of that name.
    /// </summary>
    void SaveToFileKernel(string fileName)
    {
        if (fileName == "")
            return;

        FileStream fs;
        BinaryWriter bw;
        int com_num = 1;
        fs = new FileStream(fileName, FileMode.Create);
        bw = new BinaryWriter(fs);
        // Header tag and count that LoadFromFile reads and then ignores.
        bw.Write("ChemLab");
        bw.Write(com_num);
        ChemCommon.chemDiscoveryNotes.Save(bw);
        bw.Write(Lab3D.currentSceneName);
        bw.Write(Lab3D.currentSceneTitleName);
        bw.Write(Lab3D.currentSceneNotesName);
        bw.Write(Lab3D.currentSceneType);
        bw.Write(Lab3D.standardAP);
        bw.Write(Lab3D.standardT);
        bw.Write(Lab3D.standardV);
        bw.Write(Lab3D.standardR);
        bw.Write(Lab3D.environmentT);
        bw.Write(Lab3D.environmentQiTi);
        bw.Write(Lab3D.strNumberRule);
        bw.Write(Lab3D.iPlayStation);
        bw.Write(Lab3D.iEditStation);
        Lab3D.labScene.Save(bw);
        // These two fields are written again after labScene so that the layout matches the second
        // reads in LoadFromFile.
        bw.Write(Lab3D.standardR);
        bw.Write(Lab3D.environmentQiTi);

        bw.Write(Lab3D.ObjNameNO);
        bw.Write(Lab3D.labObjs.Count);

        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            // The type name written here is the tag LoadFromFile uses to pick which class to
            // construct.
            bw.Write(Lab3D.labObjs[i].ToString());
            Lab3D.labObjs[i].Save(bw);
        }

        bw.Flush();
        bw.Close();
        fs.Close();
    }
}
