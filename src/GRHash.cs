/*
 * Returns the MD5 of a string's UTF-8 bytes as lowercase hex, two digits per byte, giving 32
 * characters; the save file uses it to name keys and tag values.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class GRHash
{
    static protected MD5 md5;


	public static string GetHash( string str )
	{
        UTF8Encoding enc = new UTF8Encoding();
        byte[] buff = enc.GetBytes( str );

        MD5CryptoServiceProvider descriptor = new MD5CryptoServiceProvider();
        byte[] raw = descriptor.ComputeHash(buff);

        string hashString = string.Empty;
        for (int i = 0; i < raw.Length; i++) 
		{
            hashString += Convert.ToString(raw[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
	}
}
