/*
 * Declares a field attribute, allowed once per field, whose only state is IsHide, set with
 * named-argument syntax.
 */
using System;
using OBRORIO.EditorSpace;

namespace OBRORIO.Attribute
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class OBRORIO_Label : OBRORIO_Attribute
    {
        /// <summary>
        /// Hides the field in the inspector.
        /// </summary>
        public bool IsHide { get; set; }

        public OBRORIO_Label(string label = null, bool editMode = true, bool playMode = true)
        {

        }
    }
}
