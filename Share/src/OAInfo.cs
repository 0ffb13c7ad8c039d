namespace Share
{
    /// <summary>
    /// Reply from the profile request; data is null when the call fails.
    /// </summary>
    public class OAInfo : ZaloRequestResult
    {
        public OaInfoData data { get; set; }
    }

    /// <summary>
    /// Field names match the service JSON keys exactly, so renaming them breaks parsing.
    /// </summary>
    public class OaInfoData
    {
        /// <summary>
        /// Đường dẫn hình đại diện
        /// Ví dụ: "https://stc.oa.zaloapp.com/static/zoa/avatars/112.jpg"
        /// </summary>
        public string avatar { get; set; }

        /// <summary>
        /// Tên của OA
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// id của OA
        /// </summary>
        public string oa_id { get; set; }

        /// <summary>
        /// Đã xác thực OA chưa?
        /// </summary>
        public bool is_verified { get; set; }

        /// <summary>
        /// Loại OA
        /// </summary>
        public int oa_type { get; set; }

        /// <summary>
        /// Danh mục
        /// </summary>
        public string cate_name { get; set; }

        /// <summary>
        /// Số người theo dõi
        /// </summary>
        public string num_follower { get; set; }

        /// <summary>
        /// Loại gói
        /// </summary>
        public string package_name { get; set; }
    }
}
