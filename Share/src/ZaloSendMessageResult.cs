/*
 * Reply to a send call that adds the message id and send time to the shared error fields.
 */
namespace Share
{
    public class ZaloSendMessageResultData
    {
        public string msg_id { get; set; }
        public string sent_time { get; set; }
    }

    public class ZaloSendMessageResult : ZaloRequestResult
    {
        public ZaloSendMessageResultData data { get; set; }
    }
}
