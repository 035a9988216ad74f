using System;

namespace Nova.Systems
{
    /// <summary>
    /// 字节数组与不带空格的十六进制字符串之间的转换
    /// </summary>
    public static class Converts
    {
        /// <summary>
        /// 字节数组转为十六进制字符串，如{0x1A, 0x02}为"1A02"
        /// </summary>
        public static string ByteArrayToHexStringWithoutBlank(byte[] bytes)
        {
            // BitConverter writes "1A-02" and removing the dashes gives "1A02"; letters come out
            // upper-case, and an empty array gives "".
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        /// <summary>
        /// 十六进制字符串转为字节数组
        /// </summary>
        public static byte[] HexStringWithoutBlankToByteArray(string hex)
        {
            // An odd length drops the last character, e.g. "1A0" gives {0x1A}; a non-hex pair
            // throws FormatException.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
