/*
 * Reply listing templates, with the shared error code and message.
 */
using System.Collections.Generic;

namespace Share
{
    public class ZaloTemplateResult : ZaloRequestResult
    {
        public List<ZaloTemplate> data { get; set; }
    }
}
