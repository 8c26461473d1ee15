/*
 * Event system input module that, on each Process call from the event system, lets every VRPointer
 * component on the same GameObject do its own processing.
 */
using UnityEngine;
using UnityEngine.EventSystems;



//继承UIBaseInputModule 封装事件
//VR中使用到的输入模块，它继承至BaseInputModule
public class VRInputModule : BaseInputModule
{
    private VRPointer[] _Controllers;
    private VRPointer[] m_Controllers
    {
        get
        {
            // The pointer list is fetched once on first use, so pointers added later are not
            // picked up.
            if (_Controllers == null)
            {
                _Controllers = GetComponents<VRPointer>();
            }
            return _Controllers;
        }
    }
    //在Update中被调用
    public override void Process()
    {
        var controllers = m_Controllers;
        //处理input，它是在unity UI中有的
        for (int i = 0, length = controllers.Length; i < length; i++)
        {
            controllers[i].Process();
        }
    }
}
