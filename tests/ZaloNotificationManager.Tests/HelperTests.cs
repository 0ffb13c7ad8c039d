/*
 * These tests check the static helpers: contact validation against a template, the param text
 * format and its parsers, error translation, phone normalizing, the machine id, network time and
 * the date strings. The Template fixes three params with type and length limits. Contact builds
 * its Params with GetParams, so ValidateContact reads the same text format the program stores.
 */
using Share;
using ShareCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using Top.Facebook.Data.MapperHelpers;
using Xunit;
using ZaloNotificationManager.SendMessager;

namespace ZaloNotificationManager.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Limits: name is a STRING of 2–5 characters, amount a NUMBER of 1–10, and date a DATE of
        /// 1–20.
        /// </summary>
        private static readonly ZaloTemplate Template = new ZaloTemplate
        {
            listParams = new List<ZaloTemplateParam>
            {
                new ZaloTemplateParam { name = "name", type = "STRING", minLength = 2, maxLength = 5 },
                new ZaloTemplateParam { name = "amount", type = "NUMBER", minLength = 1, maxLength = 10 },
                new ZaloTemplateParam { name = "date", type = "DATE", minLength = 1, maxLength = 20 }
            }
        };

        /// <summary>
        /// Each (name, value) pair becomes a ZaloTemplateParam, and GetParams turns the list into
        /// the contact's Params text.
        /// </summary>
        private static ZaloContact Contact(string phone, params (string name, string value)[] values)
        {
            return new ZaloContact(phone, "g", "a")
            {
                Params = Helper.GetParams(values.Select(v => new ZaloTemplateParam { name = v.name, value = v.value }).ToList())
            };
        }

        [Fact]
        public void ValidateContact_accepts_a_contact_that_fits_the_template()
        {
            // These are accepted: a number without its leading 0, "Bình" at 4 characters, and a
            // date with a time of day in front.
            Assert.True(Helper.ValidateContact(Template, Contact("0912345678", ("name", "An"), ("amount", "150000"), ("date", "13/12/2026"))).Ok);
            Assert.True(Helper.ValidateContact(Template, Contact("912345678", ("name", "Bình"), ("amount", "1"), ("date", "08:30:00 13/12/2026"))).Ok);
        }

        [Fact]
        public void ValidateContact_lists_every_fault()
        {
            // Each fault adds its own message followed by "; ". The faults here are the
            // 84-prefixed phone, "Nguyễn" at 6 characters, "1.5", the ISO date, and a param the
            // template does not have.
            var result = Helper.ValidateContact(Template, Contact("84912345678", ("name", "Nguyễn"), ("amount", "1.5"), ("date", "2026-12-13"), ("extra", "x")));
            // "A" is below the minimum of 2, and the date param, which the template requires, is
            // missing.
            var missing = Helper.ValidateContact(Template, Contact("0912345678", ("name", "A"), ("amount", "1")));

            Assert.False(result.Ok);
            Assert.Equal("Liên lạc không hợp lệ; Liên lạc có tham số name dài hơn 5; Liên lạc có tham số amount không phải số; "
                + "Liên lạc có tham số date không phải định dạng ngày tháng; Liên lạc có tham số extra không có trong mẫu tin nhắn; ", result.Message);
            Assert.Equal("Liên lạc có tham số name ngắn hơn 2; Liên lạc không có tham số date; ", missing.Message);
            // A null contact or a null template gives a single message with no trailing separator.
            Assert.Equal("Liên lạc không tồn tại", Helper.ValidateContact(Template, null).Message);
            Assert.Equal("Mẫu tin nhắn không tồn tại", Helper.ValidateContact(null, Contact("0912345678")).Message);
        }

        [Fact]
        public void Param_text_round_trips_through_GetParams_DeserializeParam_and_BuildTemplateParam()
        {
            // GetParams strips angle brackets ("<otp>" becomes "otp", "12<3>4" becomes "1234"),
            // drops the param whose name is blank, and writes a null value as empty. It puts one
            // var element per param, separated by Environment.NewLine.
            var text = Helper.GetParams(new List<ZaloTemplateParam>
            {
                new ZaloTemplateParam { name = "<otp>", value = "12<3>4" },
                new ZaloTemplateParam { name = " ", value = "dropped" },
                new ZaloTemplateParam { name = "note", value = null }
            });

            Assert.Equal("<var><name>otp</name><value>1234</value></var>" + Environment.NewLine + "<var><name>note</name><value></value></var>", text);
            Assert.Equal(new Dictionary<string, object> { { "otp", "1234" }, { "note", "" } }, Helper.DeserializeParam(text));
            var built = Helper.BuildTemplateParam(text);
            Assert.Equal(new[] { "otp:1234", "note:" }, built.ConvertAll(p => p.name + ":" + p.value));
            // Text that is only whitespace parses to an empty dictionary.
            Assert.Empty(Helper.DeserializeParam(" "));
        }

        [Fact]
        public void Other_helpers_translate_numbers_ids_and_dates()
        {
            // Creates the main window and a fresh database before the helpers run.
            using var main = TestApp.NewMainForm();
            // The known phrase is matched inside longer text ("error: ..."); text with no known
            // phrase comes back unchanged.
            Assert.Equal("Refresh token đã hết hạn", Helper.TranslateToVN("error: Refresh token expired"));
            Assert.Equal("Access token không hợp lệ", SendZnsProcessor.TranslateToVN("Access token invalid"));
            Assert.Equal("unknown", Helper.TranslateToVN("unknown"));
            // A leading 0 becomes 84, and a number already starting with 84 is kept as it is.
            Assert.Equal("84912345678", Helper.GetPhoneNumberFull("0912345678"));
            Assert.Equal("84912345678", Helper.GetPhoneNumberFull("84912345678"));

            var id = Helper.GetMachineId();
            Assert.StartsWith("TOPZALO_", id);
            // A second call returns the same id.
            Assert.Equal(id, Helper.GetMachineId());
            Assert.False(Helper.IsVC2015Installed());
            Assert.InRange(Helper.GetDateTimeNowOnInternet(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            // ExpireDate is stored as a Unix timestamp. 13:05 shows as "01:05", so the hour is
            // printed on a 12-hour clock with no AM/PM; an unset CreatedDate shows as "".
            var user = new User { ExpireDate = new DateTime(2026, 12, 13, 13, 5, 0).DateTimeToUnixTimestamp() };
            Assert.Equal("13-12-2026 01:05", user.ExpireDateStr);
            Assert.Equal("", user.CreatedDateStr);
            Assert.NotNull(AutoMapperHelper.AutoMapper);
        }
    }
}
