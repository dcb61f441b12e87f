using System;
using System.Security.Cryptography;
using System.Text;

namespace VALREREL.ZenneLor.Common.Security.Encryption
{
    /// <summary>
    /// Encrypts UTF-8 text with a symmetric algorithm (CBC, PKCS7 padding). Decryptor with the
    /// same algorithm, key and IV gives the text back.
    /// </summary>
    public class Encryptor
    {
        private EncryptionAlgorithm _Algorithm;

        public Encryptor(EncryptionAlgorithm algorithm)
        {
            _Algorithm = algorithm;
        }

        public byte[] EncryptString(string text, byte[] key, byte[] iv)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(text);

            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor(key, iv))
            {
                return encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
            }
        }

        public string EncryptStringToBase64(string text, byte[] key, byte[] iv)
        {
            return Convert.ToBase64String(EncryptString(text, key, iv));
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
