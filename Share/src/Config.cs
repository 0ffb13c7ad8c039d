/*
 * Holds the endpoint paths, base addresses and parameter format used to talk to the remote
 * messaging API. The static readonly base addresses are read from appSettings when the class is
 * first used and fall back to built-in defaults; the const paths are fixed when the program is
 * compiled.
 */
using System.Configuration;

namespace Share
{
    public static class Config
    {
        public const string BrowserFileName = "ZaloOABrowser";

        public const string Zalo_get_template_sample_data = "template/sample-data";

        public const string Zalo_get_template_info = "template/info/v2";

        public const string Zalo_get_templates_Url = "template/all";

        /// <summary>
        /// https://docs.zalo.me/docs/af6c7e2c3a98930f27ecd989c4cce923#8-l%E1%BA%A5y-th%C3%B4ng-tin-t%C3%A0i-kho%E1%BA%A3n-zalo-official-account
        /// </summary>
        public const string Zalo_getprofile_Url = "v2.0/oa/getprofile";

        public const string Zalo_get_message_status = "message/status";


        /// <summary>
        /// Tài liệu: https://docs.zalo.me/docs/af6c7e2c3a98930f27ecd989c4cce923#1-g%E1%BB%ADi-tin-nh%E1%BA%AFn-theo-m%E1%BA%ABu
        /// </summary>
        public const string Zalo_SendMessage_Url = "message/template";

        /// <summary>
        /// Read once when the type is initialized, through AppSetting, so later edits to the config
        /// file take effect only after a restart.
        /// </summary>
        public static readonly string OpenApiUrl = AppSetting("OpenApiUrl", "https://openapi.zalo.me");
        
        //https://docs.zalo.me/docs/official-account/message/template-message
        public static readonly string BusinessOpenApiUrl = AppSetting("BusinessOpenApiUrl", "https://business.openapi.zalo.me");

        /// <summary>
        /// Unlike the base addresses around it, this one is a const and cannot be overridden
        /// through appSettings.
        /// </summary>
        public const string ApiUrl = "http://127.0.0.1:5849";
        public static readonly string oauthUrl = AppSetting("oauthUrl", "https://oauth.zaloapp.com");

        /// <summary>
        /// Address whose Date header gives the time on the internet.
        /// </summary>
        public static readonly string TimeUrl = AppSetting("TimeUrl", "http://www.google.com");
        public const string refreshToken = "/v4/access_token";

        /// <summary>
        /// Composite format for one parameter, with {0} as the name and {1} as the value; for
        /// example, hello and zalo give a var element whose name is hello and value is zalo.
        /// </summary>
        public const string DataFormat = "<var><name>{0}</name><value>{1}</value></var>";

        /// <summary>
        /// The program's appSettings value under key, or defaultValue when it has none.
        /// </summary>
        public static string AppSetting(string key, string defaultValue) => ConfigurationManager.AppSettings[key] ?? defaultValue;
    }
}
