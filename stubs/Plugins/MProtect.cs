// Stand-in for the MProtect security plug-in: file and network encryption, done for real with AES
// (CBC, random IV) and an HMAC-SHA256 tag, under fixed keys derived from a built-in constant.
// Layout of an encrypted block: IV (16 bytes) + cipher text + tag (32 bytes).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public enum NetworkSecurityResType
{
	NETWORK_SECURITY_NO_ERROR,
	NETWORK_SECURITY_INVALID_PARAM,
	NETWORK_SECURITY_ENCRYPT_FAIL,
	NETWORK_SECURITY_DECRYPT_FAIL
}

public enum FileSecurityResType
{
	Success,
	InvalidParam,
	FileNotFound,
	FileIOError,
	EncryptFail,
	DecryptFail
}

public static class MProtect
{
	private const string KEY_SEED = "ChocoDozer/MProtect stand-in key";
	private const int IV_SIZE = 16;
	private const int TAG_SIZE = 32;

	private static readonly byte[] s_AesKey = SHA256.HashData(Encoding.UTF8.GetBytes(KEY_SEED + "/aes"));
	private static readonly byte[] s_MacKey = SHA256.HashData(Encoding.UTF8.GetBytes(KEY_SEED + "/mac"));

	public static NetworkSecurityResType NetworkEncrypt(byte[] plain, out byte[] encrypted)
	{
		encrypted = null;
		if (plain == null)
		{
			return NetworkSecurityResType.NETWORK_SECURITY_INVALID_PARAM;
		}
		try
		{
			encrypted = Seal(plain);
			return NetworkSecurityResType.NETWORK_SECURITY_NO_ERROR;
		}
		catch (CryptographicException)
		{
			return NetworkSecurityResType.NETWORK_SECURITY_ENCRYPT_FAIL;
		}
	}

	public static NetworkSecurityResType NetworkDecrypt(byte[] encrypted, out byte[] plain)
	{
		plain = null;
		if (encrypted == null)
		{
			return NetworkSecurityResType.NETWORK_SECURITY_INVALID_PARAM;
		}
		plain = Open(encrypted);
		return (plain != null) ? NetworkSecurityResType.NETWORK_SECURITY_NO_ERROR : NetworkSecurityResType.NETWORK_SECURITY_DECRYPT_FAIL;
	}

	public static FileSecurityResType FileEncrypt(byte[] data, string path, string name)
	{
		if (data == null || string.IsNullOrEmpty(name))
		{
			return FileSecurityResType.InvalidParam;
		}
		byte[] sealedData;
		try
		{
			sealedData = Seal(data);
		}
		catch (CryptographicException)
		{
			return FileSecurityResType.EncryptFail;
		}
		try
		{
			string file = Path.Combine(path ?? string.Empty, name);
			string dir = Path.GetDirectoryName(file);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(file, sealedData);
			return FileSecurityResType.Success;
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
		{
			return FileSecurityResType.FileIOError;
		}
	}

	public static FileSecurityResType FileDecrypt(out byte[] data, string path, string name)
	{
		data = null;
		if (string.IsNullOrEmpty(name))
		{
			return FileSecurityResType.InvalidParam;
		}
		byte[] sealedData;
		try
		{
			string file = Path.Combine(path ?? string.Empty, name);
			if (!File.Exists(file))
			{
				return FileSecurityResType.FileNotFound;
			}
			sealedData = File.ReadAllBytes(file);
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
		{
			return FileSecurityResType.FileIOError;
		}
		data = Open(sealedData);
		return (data != null) ? FileSecurityResType.Success : FileSecurityResType.DecryptFail;
	}

	private static byte[] Seal(byte[] plain)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = s_AesKey;
			aes.GenerateIV();
			byte[] cipher = aes.EncryptCbc(plain, aes.IV);
			byte[] result = new byte[IV_SIZE + cipher.Length + TAG_SIZE];
			Buffer.BlockCopy(aes.IV, 0, result, 0, IV_SIZE);
			Buffer.BlockCopy(cipher, 0, result, IV_SIZE, cipher.Length);
			byte[] tag = HMACSHA256.HashData(s_MacKey, new ReadOnlySpan<byte>(result, 0, IV_SIZE + cipher.Length));
			Buffer.BlockCopy(tag, 0, result, IV_SIZE + cipher.Length, TAG_SIZE);
			return result;
		}
	}

	private static byte[] Open(byte[] sealedData)
	{
		int cipherLength = sealedData.Length - IV_SIZE - TAG_SIZE;
		if (cipherLength <= 0 || cipherLength % IV_SIZE != 0)
		{
			return null;
		}
		byte[] tag = HMACSHA256.HashData(s_MacKey, new ReadOnlySpan<byte>(sealedData, 0, IV_SIZE + cipherLength));
		if (!CryptographicOperations.FixedTimeEquals(tag, new ReadOnlySpan<byte>(sealedData, IV_SIZE + cipherLength, TAG_SIZE)))
		{
			return null;
		}
		try
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = s_AesKey;
				return aes.DecryptCbc(new ReadOnlySpan<byte>(sealedData, IV_SIZE, cipherLength), new ReadOnlySpan<byte>(sealedData, 0, IV_SIZE));
			}
		}
		catch (CryptographicException)
		{
			return null;
		}
	}
}
