/*
 * Makes a random Base64 salt and the lowercase hex SHA-256 digest of a value with its salt
 * appended, so the same value and salt always give the same digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuabeLor.Utils
{
    /// <summary>Hashing of passwords and PINs: SHA-256 of the value followed by a random salt.</summary>
    public static partial class Validacao
    {
        public static string GenerateSalt()
        {
            // 16 random bytes give a 24-character Base64 salt.
            byte[] b = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(b);
            return Convert.ToBase64String(b);
        }

        public static string CalculateSha256(string valor, string salt)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // A null value or salt counts as empty text.
                byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes((valor ?? "") + (salt ?? "")));
                StringBuilder sb = new StringBuilder();
                // Each of the 32 hash bytes becomes two hex digits, giving 64 characters.
                foreach (byte x in h) sb.Append(x.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
