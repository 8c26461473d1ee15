using UnityEngine;

namespace OBRORIO.OX.NetWork
{
    public partial class OBRORIO_OXData
    {
        /// <summary>
        /// The mirrored transform values (world position, world euler angles, local scale).
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale;
    }
}
