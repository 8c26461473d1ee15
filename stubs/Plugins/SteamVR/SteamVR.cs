// Stands in for the SteamVR Unity plug-in and the OpenVR API (Valve, namespace Valve.VR): written from
// the callers in src/. No device and no input: actions fire only when a test sets them with the
// stand-in-only SetStandInState, axes read zero, and the system answers every device property with an
// invalid-device error.
using System.Text;
using UnityEngine;

namespace Valve.VR
{
    public enum SteamVR_Input_Sources { Any, LeftHand, RightHand }

    public class SteamVR_Action_Boolean
    {
        bool m_Pressed;
        int m_ChangeFrame = -1;

        /// <summary>
        /// Stand-in only: presses or releases the button as a controller would; the next frame sees
        /// the change as a down or up edge, and the state holds until changed again.
        /// </summary>
        public void SetStandInState(bool pressed)
        {
            if (pressed == m_Pressed) return;
            m_Pressed = pressed;
            m_ChangeFrame = Time.frameCount + 1;
        }

        public bool GetStateDown(SteamVR_Input_Sources inputSource) { return m_Pressed && Time.frameCount == m_ChangeFrame; }
        public bool GetStateUp(SteamVR_Input_Sources inputSource) { return !m_Pressed && Time.frameCount == m_ChangeFrame; }
        public bool GetState(SteamVR_Input_Sources inputSource) { return m_Pressed; }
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
