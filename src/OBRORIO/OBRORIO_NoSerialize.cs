/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace OBRORIO
{
    public class OBRORIO_NoSerialize : MonoBehaviour
    {

    }
}
