/*
 * Saves and loads tables as a binary resource in which every title and cell is AES-encrypted text.
 * WriteSecurityData writes a header, then the column titles, then the cells row by row.
 * ReadSecurityData reads them back in the same order into MSecurityData, whose accessors slice
 * rows and columns. The password for the cells is recovered by decrypting the header's sPW with
 * its sKey.
 */
using UnityEngine;

using System.IO;
using System.Text;

using System;
using System.Security;
using System.Security.Cryptography;

/// <summary>
/// Fields in the order the writer and reader process them.
/// </summary>
public class MSecurityHeader
{
	public string sKey = string.Empty;
	public string sPW = string.Empty;

	public int nVersion;
	public int nSize;
	public int nOffBits;
	public int nRows;
	public int nColumns;

	public MSecurityHeader()
	{

	}
}

/// <summary>
/// Decrypted table indexed [row, column]. headerData must be set before the accessors run because
/// it supplies the bounds.
/// </summary>
public class MSecurityData
{
	public string[] sTitles;
	public string[,] sDatas;
	public MSecurityHeader headerData;

	public MSecurityData()
	{

	}

	/// <summary>
	/// Copies row index across every column. An index outside 0 to nRows-1 throws.
	/// </summary>
	public string[] GetTuple(int index)
	{
		string[] sTuple = new string[headerData.nColumns];
		for(int i=0; i<headerData.nColumns; ++i)
		{
			sTuple[i] = sDatas[index, i];
		}
		return sTuple;
	}

	public string[] GetAttribute()
	{
		return sTitles;
	}

	/// <summary>
	/// Copies column index down every row. For a 3-row table, index 2 yields the three values in
	/// column 2.
	/// </summary>
	public string[] GetAttributeData(int index)
	{
		string[] sAttributeData = new string[headerData.nRows];
		for(int i=0; i<headerData.nRows; ++i)
		{
			sAttributeData[i] = sDatas[i, index];
		}
		return sAttributeData;
	}
}

public class MBinarySecurityData
{
	public static MSecurityData ReadSecurityData(string sPath)
	{
		MSecurityHeader securityHeader;
		MSecurityData securityData = new MSecurityData();

		// sPath is a Resources path without extension. The writer saves under Assets/Resources
		// with a .txt extension so that it loads as a TextAsset.
		TextAsset bindata = Resources.Load(sPath) as TextAsset;

		securityHeader = new MSecurityHeader();
		MemoryStream ms = new MemoryStream(bindata.bytes);
		BinaryReader oReader = new BinaryReader(ms, System.Text.Encoding.UTF8);

		// Reads must mirror the writer exactly: two length-prefixed strings, then five Int32
		// values.
		securityHeader.sKey = oReader.ReadString();
		securityHeader.sPW = oReader.ReadString();
		securityHeader.nVersion = oReader.ReadInt32();
		securityHeader.nSize = oReader.ReadInt32();
		securityHeader.nOffBits = oReader.ReadInt32();
		securityHeader.nRows = oReader.ReadInt32();
		securityHeader.nColumns = oReader.ReadInt32();

		securityData.headerData = securityHeader;
		securityData.sTitles = new string[securityHeader.nColumns];
		securityData.sDatas = new string[securityHeader.nRows, securityHeader.nColumns];

		for (int column = 0; column < securityHeader.nColumns; ++column)
		{
			// The inner call recovers the cell password from the header, and the outer call
			// decrypts the stored title with it. This is repeated for every value.
			securityData.sTitles[column] = MAESAlgorithmData.AESDecrypt256(MAESAlgorithmData.AESDecrypt256(securityHeader.sKey, securityHeader.sPW), oReader.ReadString());
		}

		for (int row = 0; row < securityHeader.nRows; ++row)
		{
			for (int column = 0; column < securityHeader.nColumns; ++column)
			{
				securityData.sDatas[row,column] = MAESAlgorithmData.AESDecrypt256(MAESAlgorithmData.AESDecrypt256(securityHeader.sKey, securityHeader.sPW), oReader.ReadString());
			}
		}
		return securityData;
	}

	// 데이터 쓰기
	public static void WriteSecurityData(string sPath, MExcelDataChunk chunk )
	{
		MSecurityHeader securityHeader = new MSecurityHeader();

		string sResourcePath = Application.dataPath + "/Resources/";
		string sCombinePath = sResourcePath + sPath;

		// FileMode.Create overwrites any existing file at this path.
		FileStream binOut = new FileStream(sCombinePath + ".txt", FileMode.Create, FileAccess.Write, FileShare.None, 4);
		BinaryWriter oWriter = new BinaryWriter(binOut, System.Text.Encoding.UTF8);

		// sKey is an eight-digit year-month-day string. sPW encrypts that string followed by six
		// digits of hour, minute and second under sKey, so the cell password changes with each
		// write.
		string sKey = System.DateTime.Now.ToString("yyyy") + System.DateTime.Now.ToString("MM") + System.DateTime.Now.ToString("dd");
		securityHeader.sKey = sKey;
		securityHeader.sPW = MAESAlgorithmData.AESEncrypt256(securityHeader.sKey, sKey + System.DateTime.Now.ToString("HH") + System.DateTime.Now.ToString("mm") + System.DateTime.Now.ToString("ss"));

		securityHeader.nVersion = 1;
		securityHeader.nSize = 24;
		securityHeader.nOffBits = 24;
		securityHeader.nRows = chunk.nRows;
		securityHeader.nColumns = chunk.nColumns;

		oWriter.Write(securityHeader.sKey);
		oWriter.Write(securityHeader.sPW);
		oWriter.Write(securityHeader.nVersion);
		oWriter.Write(securityHeader.nSize);
		oWriter.Write(securityHeader.nOffBits);
		oWriter.Write(securityHeader.nRows);
		oWriter.Write(securityHeader.nColumns);

		for(int i=0; i<chunk.nColumns; ++i)
		{
			// Encrypts with the password obtained by decrypting sPW, which matches what
			// ReadSecurityData does.
			oWriter.Write(MAESAlgorithmData.AESEncrypt256(MAESAlgorithmData.AESDecrypt256(securityHeader.sKey, securityHeader.sPW), chunk.arrColumnName[i]));
		}

		for(int j=0; j<chunk.nRows; ++j)
		{ 
			for(int t=0; t<chunk.nColumns; ++t )
			{
				oWriter.Write(MAESAlgorithmData.AESEncrypt256(MAESAlgorithmData.AESDecrypt256(securityHeader.sKey, securityHeader.sPW), chunk.arrData[j, t]));
			}
		}

		oWriter.Close();
		binOut.Close();
	}
}
