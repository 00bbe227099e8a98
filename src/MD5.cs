using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class MD5 : MonoBehaviour {

	public MD5 () {}

	public static string Md5Sum(string strToEncrypt)
	{
		// First we need to convert the string into bytes, which
        // means using a text encoder.
        UTF8Encoding utf8encoder = new UTF8Encoding();
        // The string is hashed by its UTF-8 bytes.
        byte[] inputBytes = utf8encoder.GetBytes(strToEncrypt);

        // Hash the bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hash = md5.ComputeHash(inputBytes);

        // Convert the hashed bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hash.Length; i++)
           {
             // Each byte becomes two lowercase hex digits, so 0x0a gives "0a". Sixteen bytes give
             // 32 characters.
             hashString += System.Convert.ToString(hash[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
	}

}
