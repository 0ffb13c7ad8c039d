namespace Share
{
    /// <summary>
    /// Class trả về kết quả kiểm tra người nhận có hợp lệ hay không?
    /// </summary>
    public class ValidateContactResult
    {
        /// <summary>
        /// True nếu người nhận hợp lệ
        /// </summary>
        public bool Ok { get; set; } = true;

        /// <summary>
        /// Một chuỗi message nếu người nhận không hợp lệ
        /// </summary>
        public string Message { get; set; }
    }
}
