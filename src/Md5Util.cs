using System.Security.Cryptography;
using System.Text;


/// <summary>
/// Provides Md5 utility methods.
/// </summary>
public static class Md5Util
{
    /// <summary>
    /// One shared hasher is reused for every call.
    /// </summary>
    private static readonly MD5 _md5 = MD5.Create();

    /// <summary>
    /// Gets the MD5 hash for the specified input.
    /// </summary>
    /// <param name="input">The input string.</param>
    /// <returns>The MD5 hash.</returns>
    public static string GetMd5Hash(string input)
    {
        // ASCII encoding turns every non-ASCII character into '?', so such inputs can produce
        // equal hashes.
        byte[] hash = _md5.ComputeHash(Encoding.ASCII.GetBytes(input));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; ++i)
        {
            // "x2" gives two lowercase hex digits per byte, so the result is always 32 characters.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
