// Stand-in for the outside AESCryptTool library, which no package registry serves. It has only
// the member that ModuleDataFileReader calls and does real AES decryption in its own format:
// a 16-byte salt, then the 16-byte IV, then the AES-256-CBC (PKCS7) ciphertext of the UTF-8 text;
// the key is derived from the password with Rfc2898DeriveBytes (SHA-1, 10000 iterations, 32 bytes).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AESCryptTool
{
    /// <summary>
    /// AES で暗号化されたファイルを復号する機能を提供します。
    /// </summary>
    public static class AESCryptTool
    {
        /// <summary>
        /// ファイルを復号して、UTF-8 のテキストとして返します。
        /// </summary>
        /// <param name="filePath">暗号化されたファイルのファイルパスです。</param>
        /// <param name="password">鍵を導出するパスワードです。</param>
        /// <param name="text">復号したテキストです。失敗した場合は、null です。</param>
        /// <returns>復号に成功した場合は、true です。</returns>
        public static bool AES_DecryptToString(string filePath, string password, out string text)
        {
            text = null;
            try
            {
                byte[] data = File.ReadAllBytes(filePath);
                if (data.Length < 48)
                {
                    return false;
                }
                byte[] salt = new byte[16];
                byte[] iv = new byte[16];
                Array.Copy(data, 0, salt, 0, 16);
                Array.Copy(data, 16, iv, 0, 16);

                using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(password, salt, 10000))
                using (Aes aes = Aes.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Key = keyBytes.GetBytes(32);
                    aes.IV = iv;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(data, 32, data.Length - 32);
                        text = new UTF8Encoding(false, true).GetString(plain);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                text = null;
                return false;
            }
        }
    }
}
