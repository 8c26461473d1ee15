// Stands in for the SteamVR Unity plug-in and the OpenVR API (Valve, namespace Valve.VR): written from
// the callers in src/. No device and no input: actions never fire, axes read zero, and the system
// answers every device property with an invalid-device error.
using System.Text;
using UnityEngine;

namespace Valve.VR
{
    public enum SteamVR_Input_Sources { Any, LeftHand, RightHand }

    public class SteamVR_Action_Boolean
    {
        public bool GetStateDown(SteamVR_Input_Sources inputSource) { return false; }
        public bool GetStateUp(SteamVR_Input_Sources inputSource) { return false; }
        public bool GetState(SteamVR_Input_Sources inputSource) { return false; }
    }

    public class SteamVR_Action_Vector2
    {
        public Vector2 GetAxis(SteamVR_Input_Sources inputSource) { return Vector2.zero; }
    }

    public enum ETrackedDeviceProperty { Prop_TrackingSystemName_String }

    public enum ETrackedPropertyError { TrackedProp_Success, TrackedProp_InvalidDevice }

    public class CVRSystem
    {
        /// <summary>No device is present: returns 0 (no characters) and reports TrackedProp_InvalidDevice.</summary>
        public uint GetStringTrackedDeviceProperty(uint unDeviceIndex, ETrackedDeviceProperty prop, StringBuilder pchValue, uint unBufferSize, ref ETrackedPropertyError pError)
        {
            pError = ETrackedPropertyError.TrackedProp_InvalidDevice;
            return 0;
        }
    }

    public static class OpenVR
    {
        public const uint k_unTrackedDeviceIndex_Hmd = 0;
        static readonly CVRSystem system = new CVRSystem();
        /// <summary>A system with no device attached (the caller uses it without a null check).</summary>
        public static CVRSystem System { get { return system; } }
    }
}
