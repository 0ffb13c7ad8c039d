namespace Share
{
    /// <summary>
    /// A recipient group for one account with its chosen template.
    /// </summary>
    public class ZaloContactGroup : ItemBase
    {
        public ZaloContactGroup() { }

        /// <summary>
        /// Copies the Checked flag too, unlike other copy constructors, so selection survives the
        /// copy.
        /// </summary>
        public ZaloContactGroup(ZaloContactGroup zaloContactGroup)
        {
            Id = zaloContactGroup.Id;
            Name = zaloContactGroup.Name;
            AccountId = zaloContactGroup.AccountId;
            Checked = zaloContactGroup.Checked;
            TemplateId = zaloContactGroup.TemplateId;
        }

        /// <summary>
        /// Tên nhóm
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Id tài khoản
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// Đã được chọn
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Id mẫu tin nhắn
        /// </summary>
        public long TemplateId { get; set; }

        /// <summary>
        /// Display-only name; looked up from TemplateId and not saved.
        /// </summary>
        [LiteDB.BsonIgnore]
        /// <summary>
        /// Tên mẫu tin nhắn
        /// </summary>
        public string TemplateName { get; set; }

        [LiteDB.BsonIgnore]
        public string HistoryStatus { get; set; }
    }
}
