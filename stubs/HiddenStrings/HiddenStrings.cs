// STAND-IN, not the product's code: the hidden-string accessors that Pronounce (StringTable) and the
// activation tool (CallerValidator) call. The real ones read an obfuscator's string table that is not
// in the repository. Nothing is decoded: each id comes back as its decimal text.
// Two ids of the activation tool need a usable form: the default culture is
// the invariant one (""), and the licence-verification public key is that of an RSA key pair made in
// memory here, whose private half is never kept, so no licence can ever verify.
using System;
using System.Globalization;
using System.Security.Cryptography;

public static class StringTable
{
    public static string lc(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string GetString(int id)
    {
        return lc(id);
    }
}

public static class CallerValidator
{
    const int DefaultCultureId = 394623290;
    const int PublicKeyId = 394621336;
    static string publicKey;

    public static string al(int id)
    {
        if (id == DefaultCultureId)
        {
            return string.Empty;
        }
        if (id == PublicKeyId)
        {
            return publicKey ?? (publicKey = MakePublicKey());
        }
        return id.ToString(CultureInfo.InvariantCulture);
    }

    static string MakePublicKey()
    {
        using (var rsa = new RSACryptoServiceProvider(2048))
        {
            rsa.PersistKeyInCsp = false;
            return Convert.ToBase64String(rsa.ExportCspBlob(false));
        }
    }
}
