namespace Assets.NetService
{
    /// <summary>
    /// A receiver registered with NetSDKManager.registCall: gets each message sent under its key
    /// and returns the reply payload (null for none).
    /// </summary>
    public interface ServiceCall
    {
        JSONObject access(Assets.MessageLib.Message msg);
    }
}
