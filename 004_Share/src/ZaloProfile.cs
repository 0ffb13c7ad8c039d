namespace Share
{
    /// <summary>
    /// Profile reply envelope.
    /// </summary>
    public class ZaloProfile : ZaloRequestResult
    {
        public ZaloProfileData data { get; set; }
    }
}
