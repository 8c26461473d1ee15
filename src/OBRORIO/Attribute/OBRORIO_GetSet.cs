using System;
using OBRORIO.EditorSpace;
using UnityEngine;

namespace OBRORIO.Attribute
{
    /// <summary>
    /// Marks a property for inspector get and set access; several may be stacked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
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
