namespace Classroom
{
    public static class Dbg
    {
        public static void On() { Assets.NetService.NetSDKManager.SetDebugerStatus(true); }
        public static string OX()
        {
            return "mode=" + OBRORIO.OBRORIO_Utility.L_SceneMode + " role=" + OBRORIO.OBRORIO_Utility.L_UseType + " data=" + OBRORIO.OX.NetWork.OBRORIO_OXManager.GetData().GetData()
              + " monC=" + OBRORIO.OBRORIO_Client.ClientInfo.IsMonitor + " monS=" + OBRORIO.OBRORIO_Server.ServerInfo.IsMonitor
              + " powMon=" + OBRORIO.OX.NetWork.OBRORIO_OXManager.CheckPower(OBRORIO.FuncRange.OnMonitor) + " tpos=" + Lesson.Position("Beaker") + " n=" + UnityEngine.Object.FindObjectsOfType<OBRORIO.OX.OBRORIO_OX>().Length + " srv=" + UnityEngine.Object.FindObjectsOfType<OBRORIO.OX.NetWork.OBRORIO_OServer>().Length;
        }
    }
}
