using System;
using System.Text;

static class KeyFactory
{
    /// <summary>
    /// key is the stored Base64 key; a key that is not Base64 throws FormatException.
    /// </summary>
    public static LicenseValidator kd(string key)
    {
        return new LicenseValidator(Convert.FromBase64String(key));
    }
}

public sealed class LicenseValidator
{
    private byte[] _key;

    public LicenseValidator(byte[] key)
    {
        this._key = key;
    }

    /// <summary>
    /// Decodes the Base64 registration text through ByteCipher with the key and returns it as
    /// UTF-8. ByteCipher needs a key of at least 3 bytes.
    /// </summary>
    public string ea(string text)
    {
        return Encoding.UTF8.GetString(ByteCipher.ApplyCipher(this._key, Convert.FromBase64String(text)));
    }
}
