/*
 * Static helpers for a Zalo messaging client: HTTP calls to the Zalo Open API and OAuth endpoints,
 * a process-wide request throttle, template and contact-parameter handling, and local machine
 * checks. Template list, template info and sample-data GETs all go through GetFromUrl, which first
 * passes CheckExceedRequestMaxCount, so every caller and thread shares one request counter.
 * GetTemplates fetches the template list and then, in parallel for each template, fills in its
 * parameters and sample JSON through GetTemplateInfo and GetTemplateSampleData. Contact parameters
 * are held as tagged text: DeserializeParam and BuildTemplateParam read it, GetParams writes a
 * list through Config.DataFormat, and ValidateContact checks parsed parameters against a template.
 * Progress and errors are reported through MainForm.Instance.Log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DataAccess.Interfaces;
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using Share;
using ML.Common.Extensions.Linq;

namespace ZaloNotificationManager
{
    public class Helper
    {
        /// <summary>
        /// NLog logger; in this class it is only used by GetOAInfo to record exceptions.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Start of the current throttle window; it is only read and reset inside the lock in
        /// CheckExceedRequestMaxCount.
        /// </summary>
        private static DateTime startRequestCheckpoint = DateTime.Now;

        /// <summary>
        /// Requests counted in the current window. It is zero only before the first request of the
        /// process, because afterwards the code resets it to 1, never to 0.
        /// </summary>
        private static int CurrentZaloRequestCount = 0;

        /// <summary>
        /// Guards both throttle fields so the check-and-increment in CheckExceedRequestMaxCount
        /// happens as one step.
        /// </summary>
        private static readonly object requestCountLock = new object();

        /// <summary>
        /// Reads the HTTP Date header returned by Config.TimeUrl and parses it in RFC 1123 GMT
        /// form. With AssumeUniversal and no AdjustToUniversal the parsed value comes back
        /// converted to local time. A WebException falls back to the local clock; other failures,
        /// such as a missing or malformed header, propagate to the caller.
        /// </summary>
        public static DateTime GetDateTimeNowOnInternet()
        {
            try
            {
                using (var response = WebRequest.Create(Config.TimeUrl).GetResponse())
                    return DateTime.ParseExact(response.Headers["date"],
                        "ddd, dd MMM yyyy HH:mm:ss 'GMT'",
                        CultureInfo.InvariantCulture.DateTimeFormat,
                        DateTimeStyles.AssumeUniversal);
            }
            catch (WebException)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Throttles every call that goes through GetFromUrl. The window is 55 seconds and the cap
        /// is 3999 requests per window. State is static and shared by every account and thread that
        /// calls in, one at a time.
        /// </summary>
        private static void CheckExceedRequestMaxCount()
        {
            int maxRequestPerMinute = 3999;
            lock (requestCountLock)
            {
                // First counted request of the process: open the window and count this request.
                if (CurrentZaloRequestCount == 0)
                {
                    startRequestCheckpoint = DateTime.Now;
                    CurrentZaloRequestCount++;
                }
                else if (startRequestCheckpoint.AddSeconds(55) > DateTime.Now && CurrentZaloRequestCount < maxRequestPerMinute)
                {
                    // Inside the 55-second window and under the cap: just count.
                    CurrentZaloRequestCount++;
                }
                else if (CurrentZaloRequestCount >= maxRequestPerMinute)
                {
                    // Cap reached, whether or not the window has run out. The 4000th call after a
                    // window start lands here, e.g. after 3999 requests in 10 seconds. It blocks
                    // for 61 seconds while still holding the lock, so every other caller waits
                    // too, then opens a new window with this request as its first.
                    MainForm.Instance.Log($"Đã vượt quá 4000 request api trong 1 phút. đang đợi 1 phút ...");
                    Task.Delay(61000).Wait();
                    startRequestCheckpoint = DateTime.Now;
                    CurrentZaloRequestCount = 1;
                }
                else if (startRequestCheckpoint.AddSeconds(55) < DateTime.Now && CurrentZaloRequestCount < maxRequestPerMinute)
                {
                    // Window older than 55 seconds and under the cap: start a new window that
                    // counts this request.
                    startRequestCheckpoint = DateTime.Now;
                    CurrentZaloRequestCount = 1;
                }
            }
        }

        /// <summary>
        /// Synchronous GET of domain + path?param after one throttle check. A success status
        /// returns the body and any other status returns an empty string. Any exception returns a
        /// JSON object with error -1 and the exception message, so callers that deserialize the
        /// result get an error object instead of an exception. A new HttpClient is built for each
        /// call, and the given headers become its default headers.
        /// </summary>
        public static string GetFromUrl(string domain, string path, string param, Dictionary<string, string> headers = null)
        {
            try
            {
                CheckExceedRequestMaxCount();
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(domain);
                client.DefaultRequestHeaders.Accept.Clear();
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                    }
                }

                // Blocking on .Result wraps async failures in an AggregateException, and its
                // message is what ends up in the error JSON.
                HttpResponseMessage response = client.GetAsync($"{path}?{param}").Result;
                if (response.IsSuccessStatusCode)
                {
                    return response.Content.ReadAsStringAsync().Result;
                }
                // Callers pass this straight to JsonConvert.DeserializeObject, which yields null
                // for an empty string.
                return string.Empty;
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new { error = -1, message = ex.Message });
            }
        }

        /// <summary>
        /// Loads up to 100 templates with status=1 from offset 0, sending the token as both a query
        /// parameter and a header. On success each template is enriched and the list is returned.
        /// On failure msg gets the localized API message and an empty list is returned. When the
        /// message contains "Access token invalid" and tryRefreshToken is above zero, the method
        /// calls itself with the count lowered by one, so the default of 1 allows at most two
        /// attempts.
        /// </summary>
        public static List<ZaloTemplate> GetTemplates(ZaloAccount zaloAccount, out string msg, bool refreshToken = false, int tryRefreshToken = 1)
        {
            msg = "";
            try
            {
                MainForm.Instance.Log($"{zaloAccount.AccountName} tải danh sách template");
                List<string> param = new List<string>()
                {
                    $"access_token={zaloAccount.AccessToken}",
                    "offset=0",
                    "limit=100",
                    "status=1"
                };
                var headers = new Dictionary<string, string>
                {
                    { "access_token", zaloAccount.AccessToken }
                };
                ZaloTemplateResult zaloTemplateResult = JsonConvert.DeserializeObject<ZaloTemplateResult>(GetFromUrl(Config.BusinessOpenApiUrl, Config.Zalo_get_templates_Url, string.Join("&", param), headers));
                if (zaloTemplateResult != null && zaloTemplateResult.error == 0 && zaloTemplateResult.data != null)
                {
                    var result = zaloTemplateResult.data;
                    // For each template, two tasks run at once: one fetches info (params and
                    // status) and one fetches sample data. They write different fields of the same
                    // template. Every call passes the shared throttle, so a list of N templates
                    // costs 1 + 2N counted requests; for example, 100 templates cost 201.
                    Parallel.ForEach(result, (ZaloTemplate template) =>
                    {
                        Task.WaitAll(new List<Task>
                        {
                            Task.Factory.StartNew(() =>
                            {
                                ZaloTemplate newTemplateInfo = GetTemplateInfo(zaloAccount, template.templateId);
                                if (newTemplateInfo != null)
                                {
                                    template.listParams = newTemplateInfo.listParams;
                                    template.status = newTemplateInfo.status;
                                }

                                // Ensures listParams is never null, even when the info call
                                // failed, so ValidateContact can iterate it.
                                if (template.listParams == null)
                                {
                                    template.listParams = new List<ZaloTemplateParam>();
                                }
                            }),
                            Task.Factory.StartNew(() =>
                            {
                                object sampleData = GetTemplateSampleData(zaloAccount, template.templateId);
                                if (sampleData != null)
                                {
                                    // Stored as indented JSON text, not as the raw object.
                                    template.SampleData = JsonConvert.SerializeObject(sampleData, Formatting.Indented);
                                }
                            })
                        }.ToArray());
                    });
                    // Reached only after every template's two tasks have finished, because each
                    // loop body waits on its tasks and Parallel.ForEach waits for all bodies.
                    return result;
                }
                if (ML.Common.std.ToStr(zaloTemplateResult.message, "").Contains("Access token invalid"))
                {
                    if (tryRefreshToken > 0)
                    {
                        MainForm.Instance.Log($"{zaloAccount.AccountName} tải danh sách template lỗi {zaloTemplateResult.error} {TranslateToVN(zaloTemplateResult.message)}");
                        // The retry uses whatever AccessToken the account holds at that moment and
                        // passes refreshToken as true.
                        return GetTemplates(zaloAccount, out msg, refreshToken: true, tryRefreshToken - 1);
                    }
                    msg = TranslateToVN(zaloTemplateResult.message);
                    MainForm.Instance.Log($"{zaloAccount.AccountName} tải danh sách template lỗi {zaloTemplateResult.error} {TranslateToVN(zaloTemplateResult.message)}");
                }
                else
                {
                    msg = TranslateToVN(zaloTemplateResult.message);
                    MainForm.Instance.Log($"{zaloAccount.AccountName} tải danh sách template lỗi {zaloTemplateResult.error} {TranslateToVN(zaloTemplateResult.message)}");
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                MainForm.Instance.Log(zaloAccount.AccountName + " tải danh sách template lỗi " + ex.Message);
            }
            // Every failure path, including a caught exception, ends with an empty list rather
            // than null.
            return new List<ZaloTemplate>();
        }

        /// <summary>
        /// Maps known English error fragments in an API message to fixed localized text by
        /// substring match, and returns unknown text unchanged. Checks run in order and the first
        /// match wins, which decides the result when a message contains more than one fragment.
        /// </summary>
        public static string TranslateToVN(string text)
        {
            if (text.Contains("OA does not have permission"))
            {
                return "Tài khoản OA không có quyền sử dụng tính năng này";
            }
            if (text.Contains("template not approved"))
            {
                return "Mẫu ZNS chưa được duyệt";
            }
            if (text.Contains("Access token invalid"))
            {
                return "Access token không hợp lệ";
            }
            if (text.Contains("Refresh token expired"))
            {
                return "Refresh token đã hết hạn";
            }
            if (text.Contains("Invalid refresh token"))
            {
                return "Refresh token không hợp lệ";
            }
            if (text.Contains("Zalo account not existed"))
            {
                return "Tài khoản Zalo không tồn tại";
            }
            if (text.Contains("ZNS template not approved."))
            {
                return "Mẫu ZNS chưa được duyệt";
            }
            return text;
        }

        /// <summary>
        /// Fetches official-account info from /v2.0/oa/getoa on Config.OpenApiUrl, with the token
        /// in a header and cookies turned off. The body is deserialized whatever the HTTP status.
        /// This call does not go through GetFromUrl, so the throttle does not count it. Exceptions
        /// are written to the NLog logger and give null.
        /// </summary>
        public static OAInfo GetOAInfo(ZaloAccount zaloAccount)
        {
            try
            {
                MainForm.Instance.Log(zaloAccount.AccountName + " lấy thông tin OA");
                HttpClient client = new HttpClient(new HttpClientHandler
                {
                    UseCookies = false
                });
                client.BaseAddress = new Uri(Config.OpenApiUrl);
                string requestUri = "/v2.0/oa/getoa";
                client.DefaultRequestHeaders.Add("access_token", zaloAccount.AccessToken);
                string responseBody = ML.Common.std.ToStr(client.GetAsync(requestUri).Result.Content.ReadAsStringAsync().Result, "");
                return JsonConvert.DeserializeObject<OAInfo>(responseBody);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Exchanges an OAuth authorization code for tokens. It POSTs a form body with code,
        /// app_id, grant_type=authorization_code and the PKCE code_verifier to /v4/oa/access_token
        /// on Config.oauthUrl, with the app secret in a secret_key header. The parsed result is
        /// returned only for HTTP 200 with a non-blank access_token; every other outcome is logged
        /// and gives null.
        /// </summary>
        public static RefreshTokenResult GetNewAccessToken(string accName, string secretKey, string appId, string code, string code_verifier)
        {
            try
            {
                MainForm.Instance.Log(accName + " lấy token mới");
                HttpClientHandler httpClientHandler = new HttpClientHandler
                {
                    UseCookies = false
                };
                HttpClient httpClient = new HttpClient(httpClientHandler);
                httpClient.BaseAddress = new Uri(Config.oauthUrl);
                string requestUri = "/v4/oa/access_token";
                httpClient.DefaultRequestHeaders.Add("secret_key", secretKey);
                // Values are joined into the form body without URL encoding, so they must already
                // contain no characters that are special in form data.
                StringContent content = new StringContent("code=" + code + "&app_id=" + appId + "&grant_type=authorization_code&code_verifier=" + code_verifier, Encoding.UTF8, "application/x-www-form-urlencoded");
                HttpResponseMessage result = httpClient.PostAsync(requestUri, content).Result;
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    string responseBody = ML.Common.std.ToStr(result.Content.ReadAsStringAsync().Result, "");
                    RefreshTokenResult refreshTokenResult = JsonConvert.DeserializeObject<RefreshTokenResult>(responseBody);
                    if (refreshTokenResult != null && !string.IsNullOrWhiteSpace(refreshTokenResult.access_token))
                    {
                        return refreshTokenResult;
                    }
                    MainForm.Instance.Log(accName + " lấy token mới lỗi");
                }
                else
                {
                    MainForm.Instance.Log($"{accName} lấy token mới lỗi {result.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(accName + " lấy token mới lỗi " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Fetches one template's details through the throttled GetFromUrl; GetTemplates copies
        /// listParams and status from the result. Data is returned only when error is 0 and data is
        /// present; otherwise the localized message is logged and null is returned.
        /// </summary>
        public static ZaloTemplate GetTemplateInfo(ZaloAccount zaloAccount, long templateId)
        {
            try
            {
                MainForm.Instance.Log($"{zaloAccount.AccountName} lấy thông tin template {templateId}");
                List<string> param = new List<string>
                {
                    "access_token=" + zaloAccount.AccessToken,
                    $"template_id={templateId}"
                };
                var headers = new Dictionary<string, string>
                {
                    { "access_token", zaloAccount.AccessToken }
                };
                ZaloTemplateInfoResult zaloTemplateInfoResult = JsonConvert.DeserializeObject<ZaloTemplateInfoResult>(GetFromUrl(Config.BusinessOpenApiUrl, Config.Zalo_get_template_info, string.Join("&", param), headers));
                if (zaloTemplateInfoResult != null && zaloTemplateInfoResult.error == 0 && zaloTemplateInfoResult.data != null)
                {
                    return zaloTemplateInfoResult.data;
                }
                MainForm.Instance.Log($"{zaloAccount.AccountName} lấy thông tin template {templateId} lỗi {TranslateToVN(zaloTemplateInfoResult.message)}");
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log($"{zaloAccount.AccountName} lấy thông tin template {templateId} lỗi {ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Same request shape as GetTemplateInfo but against Config.Zalo_get_template_sample_data.
        /// Data comes back as an untyped object, which GetTemplates re-serializes to indented JSON.
        /// </summary>
        public static object GetTemplateSampleData(ZaloAccount zaloAccount, long templateId)
        {
            try
            {
                MainForm.Instance.Log($"{zaloAccount.AccountName} lấy dữ liệu mẫu {templateId}");
                List<string> param = new List<string>
                {
                    "access_token=" + zaloAccount.AccessToken,
                    $"template_id={templateId}"
                };
                var headers = new Dictionary<string, string>
                {
                    { "access_token", zaloAccount.AccessToken }
                };
                ZaloTemplateSampleDataResult zaloTemplateSampleDataResult = JsonConvert.DeserializeObject<ZaloTemplateSampleDataResult>(GetFromUrl(Config.BusinessOpenApiUrl, Config.Zalo_get_template_sample_data, string.Join("&", param), headers));
                if (zaloTemplateSampleDataResult != null && zaloTemplateSampleDataResult.error == 0 && zaloTemplateSampleDataResult.data != null)
                {
                    return zaloTemplateSampleDataResult.data;
                }
                MainForm.Instance.Log($"{zaloAccount.AccountName} lấy dữ liệu mẫu {templateId} lỗi {TranslateToVN(zaloTemplateSampleDataResult.message)}");
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log($"{zaloAccount.AccountName} lấy dữ liệu mẫu {templateId} lỗi {ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Checks a contact against a template and collects every problem into one message instead
        /// of stopping at the first. A null contact or template returns at once with a single
        /// message. After that, each failed check appends a note ending in "; " and sets Ok to
        /// false. Ok is never set to true here, so a passing result keeps the value a new
        /// ValidateContactResult starts with.
        /// </summary>
        public static ValidateContactResult ValidateContact(ZaloTemplate zaloTemplate, ZaloContact zaloContact)
        {
            ValidateContactResult res = new ValidateContactResult();
            if (zaloContact == null)
            {
                res.Ok = false;
                res.Message = "Liên lạc không tồn tại";
                return res;
            }

            if (zaloTemplate == null)
            {
                res.Ok = false;
                res.Message = "Mẫu tin nhắn không tồn tại";
                return res;
            }

            // The phone must be 0 followed by 9 or 10 digits. For example, 0123456789 passes, but
            // the same number in 84 form (84123456789) fails. GetPhoneNumberFull later converts
            // the leading 0 to 84.
            if (!Regex.IsMatch(zaloContact.PhoneNumber, @"^0\d{9,10}$"))
            {
                res.Message += $"Liên lạc không hợp lệ; ";
                res.Ok = false;
            }
            Dictionary<string, object> listParam = DeserializeParam(zaloContact.Params);
            // Each template parameter must be present, non-blank, between minLength and maxLength
            // characters, and match its type. For example, with maxLength 30 a 31-character value
            // gets the "longer" note. NUMBER accepts digits only. DATE accepts the shapes
            // dd/dd/dddd or dd:dd:dd dd/dd/dddd; only the digit layout is checked, not whether the
            // date is real.
            zaloTemplate.listParams.ForEach(delegate (ZaloTemplateParam param)
            {
                object value = null;
                if (!listParam.TryGetValue(param.name, out value))
                {
                    res.Message = res.Message + "Liên lạc không có tham số " + param.name + "; ";
                    res.Ok = false;
                }
                else
                {
                    if (value != null && string.IsNullOrWhiteSpace(ML.Common.std.ToStr(value, "")))
                    {
                        res.Message = res.Message + "Liên lạc có tham số " + param.name + " rỗng; ";
                        res.Ok = false;
                    }
                    if (value.ToString().Length > param.maxLength)
                    {
                        res.Message = res.Message + "Liên lạc có tham số " + param.name + $" dài hơn {param.maxLength}; ";
                        res.Ok = false;
                    }
                    if (value.ToString().Length < param.minLength)
                    {
                        res.Message = res.Message + "Liên lạc có tham số " + param.name + $" ngắn hơn {param.minLength}; ";
                        res.Ok = false;
                    }
                    if (param.type == "NUMBER" && !Regex.IsMatch(ML.Common.std.ToStr(value, ""), "^\\d+$"))
                    {
                        res.Message = res.Message + "Liên lạc có tham số " + param.name + " không phải số; ";
                        res.Ok = false;
                    }
                    if (param.type == "DATE" && !Regex.IsMatch(ML.Common.std.ToStr(value, ""), "^\\d{2}/\\d{2}/\\d{4}$") && !Regex.IsMatch(ML.Common.std.ToStr(value, ""), "^\\d{2}:\\d{2}:\\d{2}\\s\\d{2}/\\d{2}/\\d{4}$"))
                    {
                        res.Message = res.Message + "Liên lạc có tham số " + param.name + " không phải định dạng ngày tháng; ";
                        res.Ok = false;
                    }
                }
            });
            // Reverse check: any contact parameter whose name is not in the template also fails
            // validation.
            listParam.ForEach((KeyValuePair<string, object> x) =>
            {
                if (!zaloTemplate.listParams.Any((ZaloTemplateParam i) => i.name == x.Key))
                {
                    res.Message = res.Message + "Liên lạc có tham số " + x.Key + " không có trong mẫu tin nhắn; ";
                    res.Ok = false;
                }
            });
            return res;
        }

        /// <summary>
        /// Splits the text on &lt;var&gt; and &lt;/var&gt;, then takes the first &lt;name&gt; and
        /// &lt;value&gt; contents from each piece with non-greedy regexes. For example,
        /// &lt;var&gt;&lt;name&gt;code&lt;/name&gt;&lt;value&gt;123&lt;/value&gt;&lt;/var&gt; gives
        /// {code: "123"}. Values are always strings even though the dictionary holds object.
        /// Because . does not match a newline, a name or value that spans lines is not captured.
        /// Blank or null input gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, object> DeserializeParam(string param)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if (string.IsNullOrWhiteSpace(param))
            {
                return dic;
            }
            param.Split(new string[]
            {
                "<var>",
                "</var>"
            }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(delegate (string variable)
            {
                // Pieces made only of whitespace, such as line breaks left between blocks, are
                // skipped.
                if (!string.IsNullOrWhiteSpace(variable))
                {
                    Regex nameRegex = new Regex("<name>(.*?)</name>");
                    // A missing tag gives an empty string, not null. A name repeated across
                    // entries keeps its last value.
                    string key = nameRegex.Match(variable).Groups[1].Value;
                    Regex valueRegex = new Regex("<value>(.*?)</value>");
                    string value = valueRegex.Match(variable).Groups[1].Value;
                    dic[key] = value;
                }
            });
            return dic;
        }

        /// <summary>
        /// Writes each detail back one at a time through the data provider on MainForm. An empty
        /// list returns before MainForm is touched.
        /// </summary>
        public static void UpdateSendMessageHistoryDetails(List<SendMessageHistoryDetail> list)
        {
            if (!list.Any())
            {
                return;
            }
            ISendMessageHistoryDetailDataProvider sendMessageHistoryDetailDataProvider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
            foreach (SendMessageHistoryDetail item in list)
            {
                sendMessageHistoryDetailDataProvider.Update(item);
            }
        }

        public static void UpdateSendMessageHistory(SendMessageHistory history)
        {
            MainForm.Instance.SendMessageHistoryDataProvider.Update(history);
        }

        /// <summary>
        /// Converts a leading 0 to the 84 prefix, e.g. 0123456789 becomes 84123456789. Any other
        /// input is returned unchanged.
        /// </summary>
        public static string GetPhoneNumberFull(string phoneNumber)
        {
            if (phoneNumber.StartsWith("0"))
            {
                return "84" + phoneNumber.Remove(0, 1);
            }
            return phoneNumber;
        }

        /// <summary>
        /// Writes the parameters one per line through Config.DataFormat, with the name as argument
        /// 0 and the value as argument 1. Angle brackets are removed from both so a value cannot
        /// add or break the tags that DeserializeParam and BuildTemplateParam split on. Items with
        /// a blank name are dropped. A null or empty list gives an empty string.
        /// </summary>
        public static string GetParams(List<ZaloTemplateParam> list)
        {
            if (list == null || !list.Any())
            {
                return string.Empty;
            }
            List<string> listVar = new List<string>();
            string name = "";
            string value = "";
            list.ForEach(delegate (ZaloTemplateParam item)
            {
                if (!string.IsNullOrWhiteSpace(item.name))
                {
                    name = item.name.Replace("<", "").Replace(">", "");
                    value = ML.Common.std.ToStr(item.value, "").Replace("<", "").Replace(">", "");
                    listVar.Add(string.Format(Config.DataFormat, name, value));
                }
            });
            return string.Join(Environment.NewLine, listVar);
        }
        /// <summary>
        /// Parses the same var text as DeserializeParam, but by string splitting and into an
        /// ordered list that keeps duplicate names. Each entry must start with its name tag,
        /// followed by its value tag. Example:
        /// &lt;name&gt;code&lt;/name&gt;&lt;value&gt;123&lt;/value&gt; splits into names ["code",
        /// "&lt;value&gt;123&lt;/value&gt;"] and values ["&lt;name&gt;code&lt;/name&gt;", "123"],
        /// giving name "code" and value "123".
        /// </summary>
        public static List<ZaloTemplateParam> BuildTemplateParam(string param)
        {
            List<ZaloTemplateParam> list = new List<ZaloTemplateParam>();
            if (string.IsNullOrWhiteSpace(param))
            {
                return list;
            }
            param.Split(new string[]
            {
                "<var>",
                "</var>"
            }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(delegate (string variable)
            {
                if (!string.IsNullOrWhiteSpace(variable))
                {
                    List<string> names = variable.Split(new string[]
                    {
                        "<name>",
                        "</name>"
                    }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    List<string> values = variable.Split(new string[]
                    {
                        "<value>",
                        "</value>"
                    }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    ZaloTemplateParam item = new ZaloTemplateParam
                    {
                        name = names[0],
                        value = values.Count <= 1 ? string.Empty : values[1]
                    };
                    list.Add(item);
                }
            });
            return list;
        }


        /// <summary>
        /// Scans the HKLM installer dependency keys, skipping names that contain "dotnet" or
        /// "microsoft" in any case, for a DisplayName containing "C++ 2015" followed by an
        /// architecture in brackets. On a 64-bit OS either x64 or x86 counts; on a 32-bit OS only
        /// x86 does. Returns false when the dependencies key is absent or no entry matches.
        /// </summary>
        public static bool IsVC2015Installed()
        {
            string dependenciesPath = "SOFTWARE\\Classes\\Installer\\Dependencies";
            using (RegistryKey dependenciesKey = Registry.LocalMachine.OpenSubKey(dependenciesPath))
            {
                if (dependenciesKey == null)
                {
                    return false;
                }
                foreach (string item in from n in dependenciesKey.GetSubKeyNames()
                                         where !n.ToLower().Contains("dotnet") && !n.ToLower().Contains("microsoft")
                                         select n)
                {
                    using (RegistryKey dependencyKey = Registry.LocalMachine.OpenSubKey(dependenciesPath + "\\" + item))
                    {
                        string displayName = dependencyKey.GetValue("DisplayName")?.ToString();
                        // Entries without a DisplayName cannot be identified, so they are skipped.
                        if (string.IsNullOrEmpty(displayName))
                        {
                            continue;
                        }
                        if (Environment.Is64BitOperatingSystem)
                        {
                            if (Regex.IsMatch(displayName, "C\\+\\+ 2015.*\\((x64|x86)\\)"))
                            {
                                return true;
                            }
                        }
                        else if (Regex.IsMatch(displayName, "C\\+\\+ 2015.*\\(x86\\)"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a persistent per-user id stored in mid.txt in its own folder under
        /// ApplicationData. A new id is created as a fixed prefix plus a new GUID and saved
        /// whenever the file is missing or blank, or lacks the prefix. Otherwise the stored text is
        /// returned as is. Any IO or permission failure returns an empty string.
        /// </summary>
        public static string GetMachineId()
        {
            try
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                folderPath = Path.Combine(folderPath, "zoatemp1");
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                string text = Path.Combine(folderPath, "mid.txt");
                string text2 = string.Empty;
                string text3 = "TOPZALO_";
                if (!File.Exists(text) || string.IsNullOrWhiteSpace(File.ReadAllText(text)) || !File.ReadAllText(text).Contains(text3))
                {
                    text2 = text3 + Guid.NewGuid().ToString();
                    File.WriteAllText(text, text2);
                    return text2;
                }
                return File.ReadAllText(text);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
