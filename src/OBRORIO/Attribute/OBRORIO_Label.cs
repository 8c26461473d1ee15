using System;
using OBRORIO.EditorSpace;

namespace OBRORIO.Attribute
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class OBRORIO_Label : OBRORIO_Attribute
    {
        /// <summary>
        /// Optional label text, shown in edit mode, play mode, or both.
        /// </summary>
        public OBRORIO_Label(string label = null, bool editMode = true, bool playMode = true)
        {

        }
    }
}
