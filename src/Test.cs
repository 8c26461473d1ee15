/*
 * A networked behaviour whose serialization writes nothing and returns false, and whose
 * deserialization reads nothing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Test : NetworkBehaviour
{
    void UNetVersion()
    {
    }


    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool wroteSyncVar = false;

        return wroteSyncVar;
    }


    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
 
    }
    
}
