namespace Share
{
    /// <summary>
    /// Trạng thái gửi lịch sử gửi tin nhắn của zalo
    /// </summary>
    public class SendMessageStatus
    {
        //Chưa gửi
        public const string NotSend = "Chưa gửi";

        //Đã gửi
        public const string Sent = "Đã gửi";

        //Gửi lỗi
        public const string SendError = "Gửi lỗi";
    }
}
