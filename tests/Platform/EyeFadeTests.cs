using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Platform
{
    public class EyeFadeTests
    {
        [Fact]
        public void OpeningTheBlankedEyesStartsBothFadesAndKeepsTheCallbackForTheirEnd()
        {
            TestLab.Reset();
            var rig = new GameObject("Rig");
            var vrMain = new GameObject("VRMain");
            vrMain.transform.SetParent(rig.transform);
            Camera left = new GameObject("LeftEye").AddComponent<Camera>();
            Camera right = new GameObject("RightEye").AddComponent<Camera>();
            left.transform.SetParent(vrMain.transform);
            right.transform.SetParent(vrMain.transform);
            var manager = rig.AddComponent<DA_CameraManager>();
            // The cameras and vrmain are assigned before Initiate and before the first frame.
            manager.vrmain = vrMain;
            manager.leftCamera = left;
            manager.rightCamera = right;
            bool initiated = false;
            DA_CameraManager.Initiate(rig, () => initiated = true);
            PlayerLoop.Tick(0.02f);

            // The callback has run within the first frame, and both eye states start at close.
            Assert.True(initiated);
            Assert.Equal(EyeType.close, left.GetComponent<DA_GLEye>().GetEyeType);
            Assert.Equal(EyeType.close, DeviceAdaption.DA_GL.eyeType);

            // The request is accepted and both eyes move from close to run.
            Assert.True(manager.SetBlackScreen(() => { }, false, 2f));

            Assert.Equal(EyeType.run, left.GetComponent<DA_GLEye>().GetEyeType);
            Assert.Equal(EyeType.run, right.GetComponent<DA_GLEye>().GetEyeType);
            // While a fade runs, another request is refused.
            Assert.False(manager.SetBlackScreen(() => { }, true));
        }
    }
}
