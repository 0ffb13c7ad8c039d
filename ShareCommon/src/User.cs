/*
 * Holds a user's settable fields and derives two display strings from the long timestamp fields
 * ExpireDate and CreatedDate.
 */
using System;
using Share;

namespace ShareCommon
{
    public class User
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Note { get; set; }
        public int ZaloAccountLimit { get; set; }
        public string PackageName { get; set; }
        public string CKCLGUID { get; set; }
        public bool Active { get; set; }
        public long ExpireDate { get; set; }
        public string ExpireDateStr {
            get {
                // A value of zero or below skips conversion and returns an empty string. The "hh"
                // format is 12-hour with no AM/PM marker, so 01:00 and 13:00 both print as 01:00.
                if (ExpireDate > 0)
                {
                    // Any exception from conversion or formatting is swallowed, falling through to
                    // the empty string.
                    try
                    {
                        DateTime dt = ExpireDate.UnixTimeStampToDateTime();
                        return dt.ToString("dd-MM-yyyy hh:mm");
                    }
                    catch { }
                }
                return "";
            }
        }

        public long CreatedDate { get; set; }

        public string CreatedDateStr {
            get {
                // Same rules as ExpireDateStr, applied to CreatedDate.
                if (CreatedDate > 0)
                {
                    try
                    {
                        DateTime dt = CreatedDate.UnixTimeStampToDateTime();
                        return dt.ToString("dd-MM-yyyy hh:mm");
                    }
                    catch { }
                }
                return "";
            }
        }
        public object DocumentSnapshot { get; set; }
    }
}
