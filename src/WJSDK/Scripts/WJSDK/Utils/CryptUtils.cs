/*
 * Hashes files with MD5 and handles .lzma files. The header check reads 13 bytes (5 property
 * bytes, then an 8-byte uncompressed size) and tests each field's range. Decompression reads the
 * same header and hands the rest of the stream to SharpCompress's LzmaStream, either inline or on
 * a background thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using SharpCompress.Compressors.LZMA;

/**
* 文件校验与压缩工具
* MD5: 资源包对比用
* LZMA: 资源包用LZMA(.lzma格式)压缩, 头部为 5字节属性 + 8字节解压后大小, 解压交给 SharpCompress
*/
public static class CryptUtils
{
	private const int LZMA_HEADER_SIZE = 13;

	public delegate void EventDecompressFinish(string key);

	/// <summary>
	/// 文件的MD5, 小写16进制串
	/// </summary>
	public static string Md5FromFile(string filePath)
	{
		using (FileStream fs = File.OpenRead(filePath))
		{
			return Convert.ToHexStringLower(MD5.HashData(fs));
		}
	}

	/// <summary>
	/// 是否LZMA压缩的文件: 看头部的属性字节, 字典大小和解压后大小是否合理
	/// </summary>
	public static bool IsLZMACompressFile(string filePath)
	{
		if (!File.Exists(filePath))
		{
			return false;
		}

		byte[] header = new byte[LZMA_HEADER_SIZE];
		using (FileStream fs = File.OpenRead(filePath))
		{
			if (fs.Read(header, 0, LZMA_HEADER_SIZE) != LZMA_HEADER_SIZE)
			{
				return false;
			}
		}

		// lc, lp, pb: (pb * 5 + lp) * 9 + lc
		if (header[0] >= 9 * 5 * 5)
		{
			return false;
		}
		uint dictionarySize = BitConverter.ToUInt32(header, 1);
		// The dictionary size must lie between 4096 bytes (1 << 12) and 1 GiB (1 << 30).
		if (dictionarySize < (1 << 12) || dictionarySize > (1 << 30))
		{
			return false;
		}
		long size = BitConverter.ToInt64(header, 5);
		// In this format, -1 marks an unknown size; otherwise sizes below 2^40 bytes pass.
		return size == -1 || (size >= 0 && size < (1L << 40));
	}

	/// <summary>
	/// 解压LZMA文件到outFile
	/// </summary>
	public static void DecompressFileLZMA(string inFile, string outFile)
	{
		using (FileStream input = File.OpenRead(inFile))
		using (FileStream output = File.Create(outFile))
		{
			byte[] properties = new byte[5];
			byte[] sizeBytes = new byte[8];
			input.ReadExactly(properties, 0, 5);
			input.ReadExactly(sizeBytes, 0, 8);
			long outSize = BitConverter.ToInt64(sizeBytes, 0);

			// The compressed length is the file length minus the 13 header bytes already read.
			// File.Create above truncates any existing output file.
			using (LzmaStream lzma = new LzmaStream(properties, input, input.Length - LZMA_HEADER_SIZE, outSize))
			{
				lzma.CopyTo(output);
			}
		}
	}

	/// <summary>
	/// 在线程中解压, 完成后(在该线程中)回调 onFinished(key); 出错时记录日志, 不回调
	/// </summary>
	public static void DecompressFileLZMAAsyn(string inFile, string outFile, string key, EventDecompressFinish onFinished)
	{
		Thread thread = new Thread(() =>
		{
			try
			{
				DecompressFileLZMA(inFile, outFile);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogException(e);
				return;
			}
			// The callback runs on the worker thread, not on Unity's main thread.
			if (onFinished != null)
			{
				onFinished(key);
			}
		});
		// A background thread does not keep the process alive when it exits.
		thread.IsBackground = true;
		thread.Start();
	}
}
