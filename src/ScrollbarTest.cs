/*
 * Each frame, sets the float pair Valeft and Varight from whichever of three keys
 * LordeTia_Labs.currentNode matches, leaving the pair unchanged when none matches.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class ScrollbarTest : MonoBehaviour
{
    public Scrollbar tmpScrollbar;
    public GameObject gmePanelQJXButtons;
    float scrollCurrentValueQJX;
    float Valeft;
    float Varight;
    // Start is called before the first frame update
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        
    }


    // Update is called once per frame
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The three keys are checked in order and at most one branch runs; before any match both
        // fields keep the default 0.
        if (LordeTia_Labs.currentNode == KX0HrYNeb(6746))
        {


            // This pair spans 15122.8 - 7814 = 7308.8.
            Valeft = 7814;
            Varight = 15122.8f;

        }

        else if (LordeTia_Labs.currentNode == KX0HrYNeb(6754))
        {


            Valeft = 1542;
            Varight = 2578.8f;

        }
        else if (LordeTia_Labs.currentNode == KX0HrYNeb(6764))
        {
            Valeft = 6274;
            Varight = 12042.8f;
        }
    }
}
