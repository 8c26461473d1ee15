/*
 * Base attribute deriving from Unity's PropertyAttribute, so property drawers can target its
 * subclasses.
 */
using UnityEngine;

namespace OBRORIO.EditorSpace
{
    public class OBRORIO_Attribute : PropertyAttribute
    {
        public OBRORIO_Attribute()
        {
        }
    }
}
