/*
 * Reply holding one template's details alongside the shared error fields.
 */
namespace Share
{
    public class ZaloTemplateInfoResult:ZaloRequestResult
    {
        public ZaloTemplate data { get; set; } 
    }
}
