using System.Collections.Generic;

namespace Share
{
    /// <summary>
    /// Template description in the service's JSON field names.
    /// </summary>
    public class ZaloTemplate
    {
        /// <summary>
        /// Mã mẫu tin
        /// </summary>
        public long templateId { get; set; }

        /// <summary>
        /// Tên mẫu tin
        /// </summary>
        public string templateName { get; set; }

        /// <summary>
        /// Thời gian tạo mẫu tin
        /// </summary>
        public long createdTime { get; set; }

        /// <summary>
        /// Trạng thái mẫu tin
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Các tham số của mẫu tin
        /// </summary>
        public List<ZaloTemplateParam> listParams { get; set; }

        /// <summary>
        /// Not in the service reply; filled in here, so it may be empty.
        /// </summary>
        public string SampleData { get; set; }
    }
}
