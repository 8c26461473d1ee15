namespace Assets.MessageLib
{
    /// <summary>
    /// What the classroom transport hands to a handler or a callback: the JSON payload (null when
    /// the other side sent none) and the connection it came through.
    /// </summary>
    public class Message
    {
        public JSONObject parameter;
        public LogickWeb.Session.StudentSession session;

        public Message(JSONObject _parameter, LogickWeb.Session.StudentSession _session)
        {
            parameter = _parameter;
            session = _session;
        }
    }
}
