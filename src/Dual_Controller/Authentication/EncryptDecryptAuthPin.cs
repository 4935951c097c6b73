/*
 * Turns a string into Base64 AES ciphertext and back, deriving key and IV each time from one fixed
 * passphrase and a fixed 13-byte salt via PBKDF2. Output of EncryptString can therefore be read by
 * DecryptString as long as both keep the same constants.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Dual_Controller.Authentication
{
    class EncryptDecryptAuthPin
    {
        public string EncryptString(string strStringToBeEncrypted)
        {
            string strEncryptionkey = "ENCRYPTION_KEY_PLACEHOLDER";
            byte[] bytesForEncryption = Encoding.Unicode.GetBytes(strStringToBeEncrypted);			

            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes derivedPassKey = new Rfc2898DeriveBytes(strEncryptionkey,
                    new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C });

                // Key and then IV come from one derived byte stream: the first 32 bytes give an
                // AES-256 key and the next 16 the IV, so swapping these two lines would change
                // both.
                encryptor.Key = derivedPassKey.GetBytes(32);
                encryptor.IV = derivedPassKey.GetBytes(16);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesForEncryption, 0, bytesForEncryption.Length);
                        // Closing flushes the final padded block into ms before ToArray. For
                        // example, "1234" is 8 UTF-16 bytes, padded to 16, giving 24 Base64
                        // characters.
                        cs.Close();
                    }
                    strStringToBeEncrypted = System.Convert.ToBase64String(ms.ToArray());
                }
            }
            return strStringToBeEncrypted;
        }

        public string DecryptString(string strCipherText)
        {
            string strEncryptionkey = "ENCRYPTION_KEY_PLACEHOLDER";
            // Invalid Base64 throws FormatException here; a wrong key or damaged ciphertext throws
            // CryptographicException when the stream closes.
            byte[] bytesForDecryption = System.Convert.FromBase64String(strCipherText);

            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes derivedPassKey = new Rfc2898DeriveBytes(strEncryptionkey,
                    new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C });
                encryptor.Key = derivedPassKey.GetBytes(32);
                encryptor.IV = derivedPassKey.GetBytes(16);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesForDecryption, 0, bytesForDecryption.Length);
                        cs.Close();
                    }
                    strCipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return strCipherText;
        }
    }
}
