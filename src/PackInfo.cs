using System;

namespace BririZo
{
    /// <summary>
    /// Reads the pack's version, user id and password from an odpack://VER/UID/PASSWORD link.
    /// </summary>
    class PackInfo
    {
        public static int ver;
        public static UInt32 uid;
        public static string Password;

        /// <summary>
        /// 解析协议链接，成功时返回true
        /// </summary>
        public static bool GetInfo(string link)
        {
            const string scheme = "odpack://";
            if (!link.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // Browsers may add a trailing '/' to the link.
            string[] parts = link.Substring(scheme.Length).TrimEnd('/').Split('/');
            int v;
            UInt32 u;
            if (parts.Length != 3 || parts[2] == "" || !int.TryParse(parts[0], out v) || !UInt32.TryParse(parts[1], out u))
            {
                return false;
            }
            ver = v;
            uid = u;
            Password = Uri.UnescapeDataString(parts[2]);
            return true;
        }
    }
}
