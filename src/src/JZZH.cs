/*
 * Converts between byte arrays, hex text and decimal digits for command data.
 */
using System;
using System.Text;

namespace 金回中控服务系统.src
{
    /// <summary>
    /// 进制转换
    /// </summary>
    public class JZZH
    {
        /// <summary>
        /// 字节转大写十六进制，每个字节之间一个空格，如 "FB 0D 07 12 34"
        /// </summary>
        public static string ToHexStrFromByte(byte[] bytes, int count)
        {
            StringBuilder sb = new StringBuilder();
            // Only the first count bytes are formatted; a count beyond the array length throws.
            for (int i = 0; i < count; i++)
            {
                sb.Append(i == 0 ? "" : " ").Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 十六进制字节（可带空格）转十进制数字，如 "12 34" 得 "4660"
        /// </summary>
        public static string getDecimalString(string hex)
        {
            // Spaces are removed first, so "12 34" parses as 0x1234, which is 4660. More than 16
            // hex digits overflow ulong and throw.
            return Convert.ToUInt64(hex.Replace(" ", ""), 16).ToString();
        }

        /// <summary>
        /// 字节转大写十六进制，不带空格
        /// </summary>
        public static string getStringFromBytes(byte[] bytes)
        {
            // BitConverter gives "FB-0D", and dropping the dashes leaves "FB0D".
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
