namespace OBRORIO.NetWork
{
    using Assets.MessageLib;


    using OBRORIO.NetWork;

    /// <summary>
    /// Base for message receivers: subclasses register a protocol key and override OBRORIO_access.
    /// </summary>
    public class OBRORIO_Service : OBRORIO_OBRORIO, Assets.NetService.ServiceCall
    {
        /// <summary>
        /// 注册接受方法!
        /// </summary>
        protected void OBRORIO_Register(string _protocol, OBRORIO_Service obj)
        {
            Assets.NetService.NetSDKManager.registCall(_protocol, obj);
        }

        public JSONObject access(Message msg)
        {
            OBRORIO_Data data = new OBRORIO_Data(msg.parameter);
            // A null reply from the handler sends back a null JSONObject.
            OBRORIO_Data reply = OBRORIO_access(data);
            if (reply != null)
                return reply.GetData();
            else
                return null;
        }

        /// <summary>
        /// 覆盖重写该API
        /// </summary>
        protected virtual OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            // The default handles nothing and replies null.
            return null;
        }
    }
}
