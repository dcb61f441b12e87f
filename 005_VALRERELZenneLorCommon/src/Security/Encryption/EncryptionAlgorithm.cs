namespace VALREREL.ZenneLor.Common.Security.Encryption
{
    /// <summary>
    /// The symmetric algorithms Encryptor and Decryptor use. Rijndael takes a 16, 24 or 32 byte
    /// key and a 16 byte IV; TripleDes a 16 or 24 byte key and an 8 byte IV.
    /// </summary>
    public enum EncryptionAlgorithm
    {
        Rijndael,
        TripleDes
    }
}
