namespace Share
{
    /// <summary>
    /// A recipient phone number in a group, with its message parameters.
    /// </summary>
    public class ZaloContact : ItemBase
    {
        public ZaloContact() { }

        /// <summary>
        /// Adds a leading 0 to a non-blank number, then derives the 84 form. E.g. "912345678"
        /// becomes "0912345678", then "84912345678". A number already starting with 0 is kept as
        /// is.
        /// </summary>
        public ZaloContact(string phoneNumber, string groupId, string AcountId)
        {
            AccountId = AcountId;
            GroupId = groupId;
            PhoneNumber = phoneNumber;
            if (!string.IsNullOrWhiteSpace(PhoneNumber) && !PhoneNumber.StartsWith("0"))
            {
                PhoneNumber = "0" + PhoneNumber;
            }

            // Throws on a null number, since GetPhoneNumberFull calls StartsWith on it.
            PhoneNumberFull = HelperCommon.GetPhoneNumberFull(PhoneNumber);
        }

        /// <summary>
        /// Copies saved fields and Id, so the copy maps to the same record. StatusSumary and
        /// TemplateName are not copied.
        /// </summary>
        public ZaloContact(ZaloContact contact)
        {
            Id = contact.Id;
            AccountId = contact.AccountId;
            GroupId = contact.GroupId;
            PhoneNumber = contact.PhoneNumber;
            PhoneNumberFull = contact.PhoneNumberFull;
            Params = contact.Params;
            GroupName = contact.GroupName;
            Completed = contact.Completed;
        }

        [LiteDB.BsonIgnore]
        /// <summary>
        /// Tổng trạng thái
        /// </summary>
        public string StatusSumary { get; set; }

        public string AccountId { get; set; }

        /// <summary>
        /// Ref Id
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Số điện thoại
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Số điện thoại đầy đủ
        /// </summary>
        public string PhoneNumberFull { get; set; }

        /// <summary>
        /// Tham số tin nhắn
        /// </summary>
        public string Params { get; set; }

        /// <summary>
        /// Stored with the contact, so renaming a group does not update contacts already saved.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Trạng thái (đã gửi tin nhắn xong chưa?)
        /// </summary>
        public bool Completed { get; set; }

        [LiteDB.BsonIgnore]
        /// <summary>
        /// Tên mẫu tin nhắn
        /// </summary>
        public string TemplateName { get; set; }
    }
}
