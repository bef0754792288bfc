// Stand-in for UnityMemoryProtector (the memory half of the MProtect kit): keeps a value masked in a
// byte buffer so it is not held in plain form. Encrypt makes a new buffer with random padding and sets
// the index where the value starts: [length (4 bytes)][random mask][value xor mask]. Decrypt leaves the
// value untouched when the buffer was never written (null) or does not hold a value at that index.
using System;
using System.Text;

public static class UnityMemoryProtector
{
	private const int MAX_PADDING = 16;

	public static void Encrypt(int value, ref byte[] buffer, ref int index)
	{
		Store(BitConverter.GetBytes(value), ref buffer, ref index);
	}

	public static void Encrypt(float value, ref byte[] buffer, ref int index)
	{
		Store(BitConverter.GetBytes(value), ref buffer, ref index);
	}

	public static void Encrypt(bool value, ref byte[] buffer, ref int index)
	{
		Store(new byte[] { (byte)(value ? 1 : 0) }, ref buffer, ref index);
	}

	public static void Encrypt(string value, ref byte[] buffer, ref int index)
	{
		Store(Encoding.UTF8.GetBytes(value ?? string.Empty), ref buffer, ref index);
	}

	public static void Decrypt(ref int value, byte[] buffer, int index)
	{
		byte[] data = Load(buffer, index);
		if (data != null && data.Length == 4)
		{
			value = BitConverter.ToInt32(data, 0);
		}
	}

	public static void Decrypt(ref float value, byte[] buffer, int index)
	{
		byte[] data = Load(buffer, index);
		if (data != null && data.Length == 4)
		{
			value = BitConverter.ToSingle(data, 0);
		}
	}

	public static void Decrypt(ref bool value, byte[] buffer, int index)
	{
		byte[] data = Load(buffer, index);
		if (data != null && data.Length == 1)
		{
			value = data[0] != 0;
		}
	}

	public static void Decrypt(ref string value, byte[] buffer, int index)
	{
		byte[] data = Load(buffer, index);
		if (data != null)
		{
			value = Encoding.UTF8.GetString(data);
		}
	}

	private static void Store(byte[] data, ref byte[] buffer, ref int index)
	{
		int start = Random.Shared.Next(MAX_PADDING);
		byte[] result = new byte[start + 4 + data.Length * 2 + Random.Shared.Next(MAX_PADDING)];
		Random.Shared.NextBytes(result);
		BitConverter.GetBytes(data.Length).CopyTo(result, start);
		int maskAt = start + 4;
		int valueAt = maskAt + data.Length;
		for (int i = 0; i < data.Length; i++)
		{
			result[valueAt + i] = (byte)(data[i] ^ result[maskAt + i]);
		}
		buffer = result;
		index = start;
	}

	private static byte[] Load(byte[] buffer, int index)
	{
		if (buffer == null || index < 0 || index + 4 > buffer.Length)
		{
			return null;
		}
		int length = BitConverter.ToInt32(buffer, index);
		int maskAt = index + 4;
		if (length < 0 || length > (buffer.Length - maskAt) / 2)
		{
			return null;
		}
		int valueAt = maskAt + length;
		byte[] data = new byte[length];
		for (int i = 0; i < length; i++)
		{
			data[i] = (byte)(buffer[valueAt + i] ^ buffer[maskAt + i]);
		}
		return data;
	}
}
