/*
 * Compares a version number stored in a header with this program's own version.
 */
using System;
using System.Windows.Forms;

namespace SecretHolder
{
    public static class NetAPI
    {
        /// <summary>
        /// ヘッダに記録されたバージョン番号(1000a+100b+10c+d)が、このプログラムより新しいかどうか返します。
        /// </summary>
        public static bool VersionNewCheck(ushort BuildVer)
        {
            int OwnVer = 1000 * Convert.ToInt32(Application.ProductVersion.Substring(0, 1))
                + 100 * Convert.ToInt32(Application.ProductVersion.Substring(2, 1))
                + 10 * Convert.ToInt32(Application.ProductVersion.Substring(4, 1))
                + Convert.ToInt32(Application.ProductVersion.Substring(6, 1));
            return BuildVer > OwnVer;
        }
    }
}
