/*
 * Lets the user pick one of eleven options for the chemistry object from the lab menu and refills
 * that object's container to match. Awake reads Lab3D.menuLabObject once and clears every toggle.
 * Each OnToggleNChanged handler keeps the choice exclusive by turning the other toggles off when
 * its own toggle turns on. OnOk then empties the container, adds 100 of the substance tied to the
 * selected toggle, and pushes the result through LabRongQi.UpdateChemContainer.
 */
using UnityEngine;
using UnityEngine.UI;

public class _GanZaoGuan_Setting_S : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake; OnOk reads and rewrites its chemContainer.
    /// </summary>
    private LabObjectChem labObj;

    public Toggle toggle1;
    public Toggle toggle2;
    public Toggle toggle3;
    public Toggle toggle4;

    public Toggle toggle5;
    public Toggle toggle6;
    public Toggle toggle7;
    public Toggle toggle8;

    public Toggle toggle9;
    public Toggle toggle10;
    public Toggle toggle11;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // The as-cast yields null when the menu object is not a LabObjectChem, and the toggles are
        // then left in their current state.
        labObj = Lab3D.menuLabObject as LabObjectChem;
        if (labObj != null)
        {
            // Index 0 matches no toggle, so every toggle is switched off and nothing starts
            // selected.
            SetAllToggleFalse(0);
        }
    }

    // Set all toggles false except iExcept
    void SetAllToggleFalse (int iExcept)
    {
        // Every toggle whose number differs from iExcept is set off, and the excepted one keeps
        // its state; for example iExcept 4 clears toggles 1 to 3 and 5 to 11.
        if (iExcept != 1) { toggle1.isOn = false; }
        if (iExcept != 2) { toggle2.isOn = false; }
        if (iExcept != 3) { toggle3.isOn = false; }
        if (iExcept != 4) { toggle4.isOn = false; }
        if (iExcept != 5) { toggle5.isOn = false; }
        if (iExcept != 6) { toggle6.isOn = false; }
        if (iExcept != 7) { toggle7.isOn = false; }
        if (iExcept != 8) { toggle8.isOn = false; }
        if (iExcept != 9) { toggle9.isOn = false; }
        if (iExcept != 10) { toggle10.isOn = false; }
        if (iExcept != 11) { toggle11.isOn = false; }
    }

    // 切换选项1的内容
    public void OnToggle1Changed()
    {
        // Acts only when this toggle is now on; a call while it is off changes nothing.
        if (toggle1.isOn)
        {
            SetAllToggleFalse(1);
        }
    }

    // 切换选项2的内容
    public void OnToggle2Changed()
    {
        if (toggle2.isOn)
        {
            SetAllToggleFalse(2);
        }
    }

    // 切换选项3的内容
    public void OnToggle3Changed()
    {
        if (toggle3.isOn)
        {
            SetAllToggleFalse(3);
        }
    }

    // 切换选项4的内容
    public void OnToggle4Changed()
    {
        if (toggle4.isOn)
        {
            SetAllToggleFalse(4);
        }
    }

    // 切换选项5的内容
    public void OnToggle5Changed()
    {
        if (toggle5.isOn)
        {
            SetAllToggleFalse(5);
        }
    }

    // 切换选项6的内容
    public void OnToggle6Changed()
    {
        if (toggle6.isOn)
        {
            SetAllToggleFalse(6);
        }
    }

    // 切换选项7的内容
    public void OnToggle7Changed()
    {
        if (toggle7.isOn)
        {
            SetAllToggleFalse(7);
        }
    }

    // 切换选项8的内容
    public void OnToggle8Changed()
    {
        if (toggle8.isOn)
        {
            SetAllToggleFalse(8);
        }
    }

    // 切换选项9的内容
    public void OnToggle9Changed()
    {
        if (toggle9.isOn)
        {
            SetAllToggleFalse(9);
        }
    }

    // 切换选项10的内容
    public void OnToggle10Changed()
    {
        if (toggle10.isOn)
        {
            SetAllToggleFalse(10);
        }
    }

    // 切换选项11的内容
    public void OnToggle11Changed()
    {
        if (toggle11.isOn)
        {
            SetAllToggleFalse(11);
        }
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnOk()
    {
        // Emptying both solid and liquid first means the container ends up holding only the
        // substance added below.
        labObj.chemContainer.ClearSolid();
        labObj.chemContainer.ClearLiquid();

        // The first toggle found on, checked from 1 to 11, wins; if none is on, the container
        // stays empty. Several toggles share a key, for example 5, 6, 7 and 9 all add "S2-".
        if (toggle1.isOn)
        {
            labObj.chemContainer.AddYP_By_g("SO4_2-", 100);
        }
        else if (toggle2.isOn)
        {
            labObj.chemContainer.AddYP_By_g("MnO4_-", 100);
        }
        else if (toggle3.isOn)
        {
            labObj.chemContainer.AddYP_By_g("NH4_+", 100);
        }
        else if (toggle4.isOn)
        {
            labObj.chemContainer.AddYP_By_g("SO4_2-", 100);
        }
        else if (toggle5.isOn)
        {
            labObj.chemContainer.AddYP_By_g("S2-", 100);
        }
        else if (toggle6.isOn)
        {
            labObj.chemContainer.AddYP_By_g("S2-", 100);
        }
        else if (toggle7.isOn)
        {
            labObj.chemContainer.AddYP_By_g("S2-", 100);
        }
        else if (toggle8.isOn)
        {
            labObj.chemContainer.AddYP_By_g("H2O", 100);
        }
        else if (toggle9.isOn)
        {
            labObj.chemContainer.AddYP_By_g("S2-", 100);
        }
        else if (toggle10.isOn)
        {
            labObj.chemContainer.AddYP_By_g("H2O2", 100);
        }
        else if (toggle11.isOn)
        {
            labObj.chemContainer.AddYP_By_g("SO4_2-", 100);
        }

        // Runs after the container is refilled and before isChanged is raised, whichever branch
        // was taken.
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0);
        labObj.isChanged = true;
    }

}
