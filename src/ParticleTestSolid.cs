using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Solid counterpart of ParticleTestLiquid on a filter body: the impurity (杂质) pieces caught on
/// it, which are put back under the body when the solid stream stops.
/// </summary>
public class ParticleTestSolid : MonoBehaviour
{
    public List<GameObject> gZaZhis = new List<GameObject>();
}
