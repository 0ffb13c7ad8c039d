using LiteDB;

namespace Share
{
    /// <summary>
    /// Per-recipient result row of a send job, linked to the job through HistoryId.
    /// </summary>
    public class SendMessageHistoryDetail : ItemBase
    {
        /// <summary>
        /// Id lịch sử gửi tin nhắn
        /// </summary>
        public string HistoryId { get; set; }

        /// <summary>
        /// Id người nhận
        /// </summary>
        public string ContactId { get; set; }

        /// <summary>
        /// Số điện thoại người nhận
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Các tham số của tin nhắn dưới dạng xml. 
        /// Ví dụ:
        /// <var>
        //<name>hello</name > 
        //<value>zalo</value >
        //</ var >
        /// </summary>
        public string Params { get; set; }

        /// <summary>
        /// Trạng thái gửi tin nhắn
        /// </summary>
        public string SendStatus { get; set; }

        /// <summary>
        /// Kết quả gửi tin nhắn
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Id tài khoản gửi
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// Id mầu tin nhắn
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// Message ID
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// Pause between two sends; the unit is set where it is used, not here.
        /// </summary>
        public int DelayBetween2TimesSendMessage { get; set; }

        /// <summary>
        /// Ngày gửi dưới dạng chuỗi
        /// </summary>
        public string SentDate { get; set; }

        /// <summary>
        /// Ngày gửi (zalo trả về)
        /// </summary>
        public string sent_time { get; set; }

        /// <summary>
        /// Trạng thái của tin nhắn lấy từ zalo
        /// </summary>
        public string MessageStatus { get; set; }

        /// <summary>
        /// Đã gửi tin nhắn hay chưa? Hoặc tin nhắn đã gửi thành công hay chưa?
        /// </summary>
        public bool Completed { get; set; }

        /// <summary>
        /// Display text for the returned send time; it is not saved.
        /// </summary>
        [BsonIgnore]
        public string DisplaySendTime
        {
            get
            {
                try
                {
                    // sent_time is read as milliseconds and cut to whole seconds, e.g.
                    // "1688697632859" becomes 1688697632 and is shown in local time.
                    var dt = (long.Parse(sent_time) / 1000).UnixTimeStampToDateTime();
                    return dt.ToString("dd/MM/yyyy HH:mm:ss");
                }
                catch
                {
                    // Null, empty or non-numeric sent_time shows as blank instead of throwing from
                    // the getter.
                    return null;
                }
            }
        }
    }
}
