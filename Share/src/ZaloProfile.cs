/*
 * Profile reply that adds account details in data to the shared error fields.
 */
namespace Share
{
    public class ZaloProfile : ZaloRequestResult
    {
        public OaInfoData data { get; set; }
    }
}
