namespace Share
{
    /// <summary>
    /// Kiểu gửi tin nhắn
    /// </summary>
    public class SendMessageType
    {
        //Gửi ngay
        public const string SendNow = "Gửi ngay";

        //Hẹn giờ gửi
        public const string DelaySend = "Hẹn giờ gửi";
    }
}
