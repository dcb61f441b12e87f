using System;
using System.Security.Cryptography;
using System.Text;

namespace VALREREL.ZenneLor.Common.Security.Encryption
{
    /// <summary>
    /// Decrypts what Encryptor made with the same algorithm, key and IV back to text.
    /// </summary>
    public class Decryptor
    {
        private EncryptionAlgorithm _Algorithm;

        public Decryptor(EncryptionAlgorithm algorithm)
        {
            _Algorithm = algorithm;
        }

        public string DecryptToString(byte[] encryptedBytes, byte[] key, byte[] iv)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor(key, iv))
            {
                byte[] plainBytes = decryptor.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
                return Encoding.UTF8.GetString(plainBytes);
            }
        }

        public string DecryptBase64ToString(string base64Text, byte[] key, byte[] iv)
        {
            return DecryptToString(Convert.FromBase64String(base64Text), key, iv);
        }

        private SymmetricAlgorithm CreateAlgorithm()
        {
            switch (_Algorithm)
            {
                case EncryptionAlgorithm.Rijndael:
                    return Rijndael.Create();
                case EncryptionAlgorithm.TripleDes:
                    return TripleDES.Create();
                default:
                    throw new ArgumentException("Unknown encryption algorithm: " + _Algorithm);
            }
        }
    }
}
