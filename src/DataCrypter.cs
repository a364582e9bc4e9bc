/*
 * Encryption of the .dat file format: AES with the program's own key, a fresh IV in front of each
 * cipher text, all written as Base64 so that the result can stand as text inside an XML element.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MM_Diff
{
    public static class DataCrypter
    {
        private static readonly byte[] chiave = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("MM_Diff money management"));

        public static string EncryptString(string testo)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = chiave;
                aes.GenerateIV();
                byte[] dati = Encoding.UTF8.GetBytes(testo);
                byte[] cifrati = aes.CreateEncryptor().TransformFinalBlock(dati, 0, dati.Length);
                byte[] uscita = new byte[aes.IV.Length + cifrati.Length];
                aes.IV.CopyTo(uscita, 0);
                cifrati.CopyTo(uscita, aes.IV.Length);
                return Convert.ToBase64String(uscita);
            }
        }

        public static string DecryptString(string testo)
        {
            byte[] ingresso = Convert.FromBase64String(testo);
            using (Aes aes = Aes.Create())
            {
                aes.Key = chiave;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(ingresso, iv, iv.Length);
                aes.IV = iv;
                byte[] dati = aes.CreateDecryptor().TransformFinalBlock(ingresso, iv.Length, ingresso.Length - iv.Length);
                return Encoding.UTF8.GetString(dati);
            }
        }
    }
}
