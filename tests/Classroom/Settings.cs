using System.IO;
using OBRORIO;
using UnityEngine;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: the program's configuration, permission and XML stores.
    /// </summary>
    public static class Settings
    {
        /// <summary>The shipped classroom configuration, read as OBRORIO_Utility reads it.</summary>
        public static string ReadShipped()
        {
            OBRORIO_Config config = OBRORIO_Config.Inl;
            bool loaded = config.LoadSave();
            // The fields are joined with "|" in this fixed order, and the test compares the whole
            // line, so reordering them breaks the expected string.
            return loaded + "|" + config.GetInfo_String("") + "|" + config.GetInfo_Bool("rTeb0FY2H")
                + "|" + config.GetInfo_Float("iFQVGd1Dc5Yo8uABc3") + "|" + config.GetInfo_String("0SMENK8ZnWtnUE_5G5I")
                + "|" + config.CheckProperty("missing");
        }

        /// <summary>Writes a configuration and returns the file it wrote.</summary>
        public static string Write()
        {
            OBRORIO_Config config = OBRORIO_Config.Inl;
            config.StartSave();
            config.AddInfo("", "Client");
            config.AddInfo("rTeb0FY2H", "True");
            config.EndSave();
            // This reads back from this device's own data path, so every Side writes to its own
            // folder.
            return File.ReadAllText(Application.dataPath + "/Resources/OBRORIO_Config.txt");
        }

        public static string Permissions(long _word)
        {
            JurisdictionOBRORIOTxT.SaveJurisdiction(new[] { _word });
            return string.Join(",", JurisdictionOBRORIOTxT.LoadJurisdiction());
        }

        public static string Xml()
        {
            string dir = Application.dataPath + "/Xml";
            string file = dir + "/Lesson.xml";
            DalsaLia.OBRORIO_XML.Ins.OBRORIO_XMLStart(dir, file);
            DalsaLia.OBRORIO_XML.Ins.OBRORIO_SetData("Teacher", "t1");
            // A second value for the same name replaces the first, leaving one element per name.
            DalsaLia.OBRORIO_XML.Ins.OBRORIO_SetData("Teacher", "t2");
            DalsaLia.OBRORIO_XML.Ins.OBRORIO_SetData("Lesson", "l1");
            // This is written under "Other" instead of the default, and the test expects it to be
            // absent from this file.
            DalsaLia.OBRORIO_XML.Ins.OBRORIO_SetData("Ignored", "x", "Other");
            DalsaLia.OBRORIO_XML.Ins.OBRORIO_XMLEnd();
            return File.ReadAllText(file);
        }
    }
}
