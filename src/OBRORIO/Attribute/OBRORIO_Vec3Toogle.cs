/*
 * Declares a property attribute that may be stacked several times on one property and keeps no
 * fields.
 */
using System;
using OBRORIO.EditorSpace;

namespace OBRORIO.Attribute
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class OBRORIO_Vec3Toogle : OBRORIO_Attribute
    {
        public OBRORIO_Vec3Toogle(string _name, float _offset = 40f, float _textwidth = 12f)
        {
        }
    }
}
