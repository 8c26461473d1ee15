using System;
using OBRORIO.EditorSpace;
using UnityEngine;

namespace OBRORIO.Attribute
{
    /// <summary>
    /// Marks a serialized field whose inspector edits go through the named property; several may
    /// be stacked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class OBRORIO_GetSet : OBRORIO_Attribute
    {
        public OBRORIO_GetSet(string propertyName)
        {
        }
        public OBRORIO_GetSet(string propertyName, float rangeMin = 0f, float rangeMax = 0f)
        {

        }
    }
}
