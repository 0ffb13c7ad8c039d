namespace Share
{
    /// <summary>
    /// One template parameter, in the template-info JSON field names; value is the contact's text.
    /// </summary>
    public class ZaloTemplateParam
    {
        public string name { get; set; }
        public string value { get; set; }
        public string type { get; set; }
        public int minLength { get; set; }
        public int maxLength { get; set; }
    }
}
