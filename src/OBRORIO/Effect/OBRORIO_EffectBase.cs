/*
 * Base class for the typewriter effects, derived from OBRORIO_OBRORIO; its Start and Update bodies
 * are empty.
 */
using System.Runtime.CompilerServices;

namespace OBRORIO.Effect
{
    public class OBRORIO_EffectBase : OBRORIO_OBRORIO
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
        {
            
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
        
        }
    }
}
