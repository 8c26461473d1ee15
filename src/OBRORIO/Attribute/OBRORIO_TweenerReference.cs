/*
 * Declares an internal sealed property attribute, usable once per property, carrying no data
 * beyond its base.
 */
using System;
using OBRORIO.EditorSpace;

namespace OBRORIO.Attribute
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    internal sealed class OBRORIO_TweenerReference : OBRORIO_Attribute
    {
        public OBRORIO_TweenerReference()
        {

        }
    }
}
