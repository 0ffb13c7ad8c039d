/*
 * Sample-data reply whose data is held as an untyped object next to the shared error fields.
 */
namespace Share
{
    public class ZaloTemplateSampleDataResult : ZaloRequestResult
    {
        public object data { get; set; }
    }
}
