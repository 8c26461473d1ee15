/*
 * Holds static byte and string transforms: a reversible XOR-and-rotate scrambler, DES and AES
 * string ciphers that return Base64, and an MD5 hex digest. The component also raises
 * evt_CreateDialog once, on the first Update after a handler is attached.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Linq;

public class SNClient_S : MonoBehaviour {

	public delegate void Fun();
	public event SNClient_S.Fun evt_CreateDialog;

    bool isCanCheckFromServerInBackgound = false;
	public GameObject gmeSNUserTCPClient;
	bool isFirstUpdate = false;


    
	void Start()
	{


	}
	
	



	void Update()
	{

		// The flag makes the event fire only once, and the null check delays it until a handler is
		// attached.
		if(evt_CreateDialog != null && isFirstUpdate == false)
		{
			isFirstUpdate = true;
			evt_CreateDialog();
		}
	}



    /// <summary>
    /// Each byte is XORed with the password, restarting at index 0 after _pwLen bytes. Each full
    /// triple (a,b,c) then becomes (b,c,a), and one or two trailing bytes stay in place.
    /// </summary>
    public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int i = 0;
		byte _tmpNext = 0;
		int k = 0;
		int t = 0;
		
		for (; k < _len; k++) 
		{
			_data[k] ^= _pw[i++];
			if (i >= _pwLen) 
			{
				i = 0;
			}
		}
		
		for (k = 0, t = 0; k < _len-2; k+=3,t+=3) 
		{
			_tmpNext = _data[t];
			_data[t] = _data[t + 1];
			_data[t+1] = _data[k+2];
			_data[t + 2] = _tmpNext;
		}
    }
	/// <summary>
	/// Reverses BytesLock in the opposite order: each triple (b,c,a) is rotated back to (a,b,c),
	/// then the same repeating XOR is applied again.
	/// </summary>
	public static void BytesUNLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        byte _tmpNext;
		int i = 0;
		int k = 0;
		for (k = 0; k < _len - 2; k += 3)
		{
			_tmpNext = _data[k];
			_data[k] = _data[k+2];
			_data[k + 2] = _data[k + 1];
			_data[k + 1] = _tmpNext;
		}
		for (k = 0; k < _len; k++)
		{
			_data[k] ^= _pw[i];
			i++;
			if(i >= _pwLen) i=0;
		}
    }
	public static string DESEncrypt(string sourceString, string key)
	{
		try
		{
			// The key is Base64-decoded, and the DES key is its first 8 bytes. The IV is its last
			// 8 bytes, in reverse order.
			var sKey = Convert.FromBase64String(key).Take(8).ToArray();
			var sIv = Convert.FromBase64String(key).Reverse().Take(8).ToArray();
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			using (MemoryStream ms = new MemoryStream())    //使用内存流实例化des对象.des加密后的数据存储在内存中
			{
				byte[] inData = Encoding.UTF8.GetBytes(sourceString);   //把字符串放到byte数组中 原始数据(明文数据)
				try
				{
					using (var encryptStream = new CryptoStream(ms, des.CreateEncryptor(sKey, sIv), CryptoStreamMode.Write))
					{
						encryptStream.Write(inData, 0, inData.Length);  //把流写到加密流中,存储在内存中
						encryptStream.FlushFinalBlock();
					}
					return Convert.ToBase64String(ms.ToArray());
				}
				catch
				{
					// If encryption fails, the plaintext is returned unchanged. If the key cannot
					// be decoded, the outer catch returns null.
					return sourceString;
				}
			}
		}
		catch
		{
			return null;
		}
	}
	public static string DESDecrypt(string encryptedString, string key)
	{
		// The Base64 decodes of the key and ciphertext happen outside the try, so their exceptions
		// reach the caller.
		if (encryptedString == null || key == null)
			return null;
		var sKey = Convert.FromBase64String(key).Take(8).ToArray();
		var sIv = Convert.FromBase64String(key).Reverse().Take(8).ToArray();
		using (var ms = new MemoryStream())
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();

			byte[] inData = Convert.FromBase64String(encryptedString);
			try
			{
				using (var encryptStream = new CryptoStream(ms, des.CreateDecryptor(sKey, sIv), CryptoStreamMode.Write))
				{
					encryptStream.Write(inData, 0, inData.Length);
					encryptStream.FlushFinalBlock();
				}

				var encryptedString2 = Encoding.UTF8.GetString(ms.ToArray());
				return encryptedString2;
			}
			catch
			{
				// If decryption fails, the input string is returned unchanged.
				var encryptedString2 = encryptedString;
				return encryptedString2;
			}
		
		}

	}
	
	#region AES加解密
	/// <summary>  
	/// AES加密  
	/// </summary>  
	/// <param name="key">32位</param>  
	/// <param name="iv">16位</param>  
	public static string AESEncrypt(string text, string key, string iv = "1234523589356780")
	{
		// The UTF-8 bytes of key and iv are used directly, so their byte counts must be valid AES
		// key and block sizes, for example 32 ASCII characters for a 256-bit key.
		byte[] keyBytes = Encoding.UTF8.GetBytes(key);
		byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
		byte[] textBytes = Encoding.UTF8.GetBytes(text);
		
		var aes = new RijndaelManaged();
		aes.Key = keyBytes;
		aes.IV = ivBytes;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		byte[] iResult = aes.CreateEncryptor().TransformFinalBlock(textBytes, 0, textBytes.Length);
		return Convert.ToBase64String(iResult, 0, iResult.Length);
	}
	

	/// <summary>  
	/// AES解密  
	/// </summary>  
	/// <param name="key">32位</param>  
	/// <param name="iv">16位</param>  
	public static string AESDecrypt(string text, string key, string iv = "1234523589356780")
	{
		byte[] KeyBytes = Encoding.UTF8.GetBytes(key);
		byte[] byteByte = Encoding.UTF8.GetBytes(iv);
		byte[] strByte = Convert.FromBase64String(text);
		
		var aes = new RijndaelManaged();
		aes.Key = KeyBytes;
		aes.IV = byteByte;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		byte[] iResult = aes.CreateDecryptor().TransformFinalBlock(strByte, 0, strByte.Length);
		
		return Encoding.UTF8.GetString(iResult);
	}
	
	#endregion
	
	#region MD5加密
	
	public static string MD5(string code)
	{
		byte[] result = Encoding.UTF8.GetBytes(code);
		
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] output = md5.ComputeHash(result);
		
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < output.Length; i++)
		{
			// Each byte uses format "x" with no padding, so a byte below 16 adds a single digit.
			sb.Append(output[i].ToString("x"));
		}
		return sb.ToString();
	}
	
	#endregion
	
}
