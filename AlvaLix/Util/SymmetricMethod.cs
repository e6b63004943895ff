using System;
using System.Security.Cryptography;
using System.Text;

namespace AlvaLix.Util
{
    /// <summary>
    /// 对称加密（保存在本地的密码）
    /// </summary>
    public static class SymmetricMethod
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("AlvaLix.Util.SymmetricMethod.Key");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("AlvaLix.Local.IV");

        public static string Encrypto(string source)
        {
            byte[] data = Encoding.UTF8.GetBytes(source);
            using (Aes aes = Aes.Create())
                return Convert.ToBase64String(aes.CreateEncryptor(Key, IV).TransformFinalBlock(data, 0, data.Length));
        }

        public static string Decrypto(string source)
        {
            byte[] data = Convert.FromBase64String(source);
            using (Aes aes = Aes.Create())
                return Encoding.UTF8.GetString(aes.CreateDecryptor(Key, IV).TransformFinalBlock(data, 0, data.Length));
        }
    }
}
