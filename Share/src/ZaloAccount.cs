/*
 * Stored record for one messaging account, holding its credentials, token expiry times and profile
 * details. OaUserInfo is stored embedded inside the account document.
 */
using LiteDB;
using System.Drawing;

namespace Share
{
    public class ZaloAccount : ItemBase
    {
        public string AccountName { get; set; }
        /// <summary>
        /// AccessToken
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// RefreshToken
        /// </summary>
        public string RefreshToken { get; set; }

        /// <summary>
        /// AppSecret
        /// </summary>
        public string SecretKey { get; set; }

        /// <summary>
        /// AppId
        /// </summary>
        public string AppId { get; set; }

        public string ImageUrl { get; set; }

        /// <summary>
        /// Not persisted, so it is empty after the account is loaded from storage.
        /// </summary>
        [BsonIgnore]
        public Image Avatar { get; set; }

        public OaInfoData OaUserInfo { get; set; }

        public long AccessTokenExpiredTime { get; set; }

        public long RefreshTokenExpiredTime { get; set; }
    }
}
