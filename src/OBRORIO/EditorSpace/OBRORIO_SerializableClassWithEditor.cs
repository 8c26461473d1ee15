/*
 * Empty class marked Serializable so Unity can store its instances as serialized field values.
 */
using System;


namespace OBRORIO.EditorSpace
{
    [Serializable]
    public class OBRORIO_SerializableClassWithEditor
    {
        public OBRORIO_SerializableClassWithEditor()
        {
        }
    }
}
