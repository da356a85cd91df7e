/*
 * Encrypts strings with DES under a password-derived key and decrypts them back, storing the
 * random IV in front of the ciphertext so TryDecrypt can rebuild the key. Both directions derive
 * the 8-byte key with Rfc2898DeriveBytes, using the IV as salt and 1000 iterations, so one
 * password yields a different key per message. GenerateMD5 is a separate helper that returns an
 * uppercase hex digest.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESEncryption : IEncryption
{
    private const int Iterations = 1000;

    public string Encrypt (string plainText, string password)
    {
        if ( plainText == null )
        {
            throw new ArgumentNullException ("plainText");
        }

        if ( string.IsNullOrEmpty (password) )
        {
            throw new ArgumentNullException ("password");
        }

        var cipher = new DESCryptoServiceProvider ();
        cipher.GenerateIV ();

        // Deriving after GenerateIV matters, because the salt must be the same IV that gets
        // written out.
        var derivedBytes = new Rfc2898DeriveBytes (password, cipher.IV, Iterations);

        //Generates a DES sized key.
        var key = derivedBytes.GetBytes (8);

        using ( var memoryStream = new MemoryStream () )
        {
            using ( var cryptoStream = new CryptoStream (memoryStream, cipher.CreateEncryptor (key, cipher.IV), CryptoStreamMode.Write) )
            {
                // The IV goes straight to the underlying stream before any encrypted bytes, giving
                // the layout IV then ciphertext; a 5-byte text becomes 8 + 8 padded bytes, or 24
                // Base64 characters.
                memoryStream.Write (cipher.IV, 0, cipher.IV.Length);

                var plainTextBytes = Encoding.UTF8.GetBytes (plainText);

                cryptoStream.Write (plainTextBytes, 0, plainTextBytes.Length);

                // Flushing writes the final padded block, and reading the buffer before this would
                // leave it out.
                cryptoStream.FlushFinalBlock ();

                return Convert.ToBase64String (memoryStream.ToArray ());
            }
        }
    }

    public bool TryDecrypt (string cipherText, string password, out string plainText)
    {
        // Empty input or password fails without throwing, matching the catch path below.
        if ( string.IsNullOrEmpty (cipherText) || string.IsNullOrEmpty (password) )
        {
            plainText = string.Empty;
            return false;
        }

        try
        {
            var cipherBytes = Convert.FromBase64String (cipherText);

            using ( var memoryStream = new MemoryStream (cipherBytes) )
            {
                var cipher = new DESCryptoServiceProvider ();

                var IV = new byte[8];

                // Reads the 8-byte IV prefix, leaving the stream at the ciphertext for the
                // decryptor.
                memoryStream.Read (IV, 0, IV.Length);

                var derivedBytes = new Rfc2898DeriveBytes (password, IV, Iterations);

                //Generates a DES sized key.
                var key = derivedBytes.GetBytes (8);

                using ( var cryptoStream = new CryptoStream (memoryStream, cipher.CreateDecryptor (key, IV), CryptoStreamMode.Read) )
                {
                    using ( var streamReader = new StreamReader (cryptoStream) )
                    {
                        plainText = streamReader.ReadToEnd ();
                        return true;
                    }
                }
            }
        }

        catch ( Exception e )
        {
            // Any failure, such as malformed Base64 or a padding error, is logged and returned as
            // false with an empty result.
            Console.WriteLine (e);
            plainText = string.Empty;
            return false;
        }
    }

    public static string GenerateMD5 (string text)
    {
        var md5 = MD5.Create ();
        var inputBytes = Encoding.UTF8.GetBytes (text);
        var hash = md5.ComputeHash (inputBytes);

        var sb = new StringBuilder ();
        for (int i = 0; i < hash.Length; i++)
        {
            // X2 gives two uppercase hex digits per byte, so the 16-byte hash becomes 32
            // characters.
            sb.Append (hash[i].ToString ("X2"));
        }

        return sb.ToString ();
    }
}
