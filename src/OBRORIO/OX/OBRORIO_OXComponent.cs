/*
 * Base class for components attached to an interactive instance. OXInit stores the owning
 * instance, and subclasses override the empty lifecycle methods.
 */
namespace OBRORIO.OX
{
    public class OBRORIO_OXComponent
    {
        public OBRORIO_OX OX;  //交互实例

        //初始化
        public void OXInit(OBRORIO_OX _instence)
        {
            OX = _instence;
        }

        public virtual void Awake() { }

        public virtual void Start() { }

        public virtual void Update() { }

        public virtual void OnDestroy() { }
    }
}
