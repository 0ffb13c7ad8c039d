namespace Share
{
    /// <summary>
    /// One send job: which account, template and group, when, and its overall state.
    /// </summary>
    public class SendMessageHistory : ItemBase
    {
        public SendMessageHistory() { }

        /// <summary>
        /// Copies only the saved fields. MessageStatus is not copied, so the copy starts with it
        /// null. Id is copied, so saving the copy overwrites the original record.
        /// </summary>
        public SendMessageHistory(SendMessageHistory sendMessageHistory)
        {
            Id = sendMessageHistory.Id;
            // SendDate and SendDateStr are stored separately; nothing here keeps them in step, so
            // set both together.
            SendDate = sendMessageHistory.SendDate;
            SendType = sendMessageHistory.SendType;
            Status = sendMessageHistory.Status;
            AccountId = sendMessageHistory.AccountId;
            TemplateId = sendMessageHistory.TemplateId;
            TemplateName = sendMessageHistory.TemplateName;
            SendDateStr = sendMessageHistory.SendDateStr;
            Completed = sendMessageHistory.Completed;
            GroupId = sendMessageHistory.GroupId;
            GroupName = sendMessageHistory.GroupName;
        }

        /// <summary>
        /// Ngày gửi
        /// </summary>
        public long SendDate { get; set; }

        /// <summary>
        /// Kiểu gửi tin nhắn
        /// </summary>
        public string SendType { get; set; }

        /// <summary>
        /// Trạng thái gửi tin nhắn
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Trạng thái gửi tin nhắn
        /// </summary>
        [LiteDB.BsonIgnore]
        public string MessageStatus { get; set; }

        /// <summary>
        /// Id tài khoản
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// Id mẫu tin nhắn
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// Tên mẫu tin nhắn
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// ngày gửi dưới dạng string
        /// </summary>
        public string SendDateStr { get; set; }

        /// <summary>
        /// Đã hoàn thành
        /// </summary>
        public bool Completed { get; set; }

        /// <summary>
        /// Id nhóm người nhận
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Tên nhóm người nhận
        /// </summary>
        public string GroupName { get; set; }
    }
}
