/*
 * Holds the monitor, blank-screen and screenshot title prompt texts as editable static strings.
 */
using UnityEngine;

public static class OBRORIO_Info
{
    public static string UI_TitlePrompt_Monitor     = "Hand to Head.Without.Lefy Button.";
    public static string UI_TitlePrompt_BlankScreen = "Blank Screen";
    public static string UI_TitlePrompt_Screenshot  = " We are supposed to give pictures after photo taken.";
}
