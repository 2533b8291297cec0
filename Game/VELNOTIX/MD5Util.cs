using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VELNOTIX
{
    public static class MD5Util
    {
        /// <summary>
        /// The MD5 of a file as 32 hex digits, lower case unless upperCase (the manifests hold
        /// lower case).
        /// </summary>
        public static string GetFileMD5(string path, bool upperCase)
        {
            byte[] hash;
            using (FileStream fs = File.OpenRead(path))
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(fs);
            }

            string format = upperCase ? "X2" : "x2";
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString(format));
            }
            return sb.ToString();
        }
    }
}
