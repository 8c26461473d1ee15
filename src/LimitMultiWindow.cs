/*
 * Awake compares a name cut from Application.dataPath with exeName and quits on a mismatch, then
 * counts running processes of that name: with two, it kills the first; with more, it quits.
 */
using System.Diagnostics;
using UnityEngine;

public class LimitMultiWindow : MonoBehaviour
{
    public string exeName;//注意修改
    private void Awake()
    {
        Virfy();
    }

    private void Virfy()
    {
        string str = Application.dataPath;
        // If the delimiter is absent, n2 is -1 and str1 becomes the whole path.
        int n2 = str.LastIndexOf(new string(new char[] {
            (char)(0x000051dcU ^ 020573U)
        }));
        string str1 = str.Substring(n2 + 1, str.Length - n2 - 1);
        // str1 must contain this character, or LastIndexOf returns -1 and Substring throws.
        string str2 = str1.Substring(0, str1.LastIndexOf(new string(new char[] {
            (char)(0x00005362U ^ 12905U)
        })));

        if (this.exeName != str2)
        {
            Application.Quit();
        }

        Process[] pes = System.Diagnostics.Process.GetProcessesByName(exeName);

        if (pes.Length == 0x0002)
        {
            pes[0x0000].Kill();
            return;
        }

        if (pes.Length > 0x0002)
        {
            Application.Quit();
        }
    }
}
