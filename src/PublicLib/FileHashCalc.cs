/*
 * Hashes a file's contents with MD5 and returns the digest as lowercase hex text.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
namespace PublicLib
{
    public class FileHashCalc
    {
        public string MD5CalcFile(string filepath)
        {
            using (FileStream file = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    return ByteArrayToString(md5.ComputeHash(file));
                }
            }
        }

        //미리 짜놓은 함수들(배열값)
        private string ByteArrayToString(byte[] input)
        {
            // Two characters per byte: X2 renders 0x0A as "0A", then the whole string is
            // lowercased, so a 16-byte digest becomes 32 lowercase digits.
            StringBuilder sb = new StringBuilder(input.Length * 2);
            for (int i = 0; i < input.Length; i++) //byte[] 값을 변환해서 배열에 넣기
                sb.Append(input[i].ToString("X2"));

            return sb.ToString().ToLower();
        }
    }
}
