/*
 * Reads one worksheet of an .xls file through the ODBC Excel driver into a DataTable. It then
 * copies the column names and the cell text into an MExcelDataChunk, which MBinarySecurityData can
 * write out.
 */
using UnityEngine;
using System.Data.Odbc;
using System.Data;

public class MExcelDataChunk
{
	public string[,] arrData;
	public string[] arrColumnName;

	public int nColumns;
	public int nRows;

	public MExcelDataChunk()
	{

	}

	/// <summary>
	/// arrData is [row, column]. The counts are stored separately and must match its bounds.
	/// </summary>
	public MExcelDataChunk(string[,] data, string[] columns, int columnCount, int rowCount)
	{
			arrData = data;
			arrColumnName = columns;

			nColumns = columnCount;
			nRows = rowCount;
	}
}

public class MExcelParser
{
	public static MExcelDataChunk ReadXLS(string sPathData, string sSheetName)
	{
		string xlsConnString = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + sPathData + ";";

		// A ']' in the name would end the bracketed table name early, so the method returns null
		// instead.
		if(sSheetName != null && sSheetName.IndexOf(']') >= 0)
			return null;

		string sAllSelectQueryString = "SELECT * FROM [" + sSheetName + "$]";

		using OdbcConnection oconn = new OdbcConnection(xlsConnString);
		using OdbcCommand ocmd = new OdbcCommand(sAllSelectQueryString, oconn);

		DataTable dataTable = new DataTable("YourData");

		oconn.Open();
		using OdbcDataReader odataReader = ocmd.ExecuteReader();
		dataTable.Load(odataReader);
		odataReader.Close();
		oconn.Close();

		string[,] arrData = new string[dataTable.Rows.Count, dataTable.Columns.Count];
		string[] arrColumnName = new string[dataTable.Columns.Count];

		// A sheet with no rows also yields null, so callers must check the result.
		if(dataTable.Rows.Count <= 0)
			return null;

		for (int i = 0; i < dataTable.Columns.Count; i++)
		{
			arrColumnName[i] = dataTable.Columns[i].ColumnName;
		}

		for (int i = 0; i < dataTable.Rows.Count; i++)
		{
			for (int j = 0; j < dataTable.Columns.Count; j++)
			{
				// Cells are looked up by column name and converted to text. A DBNull value becomes
				// an empty string.
				arrData[i, j] = dataTable.Rows[i][dataTable.Columns[j].ColumnName].ToString();
			}
		}

		return new MExcelDataChunk(arrData, arrColumnName, dataTable.Columns.Count, dataTable.Rows.Count);
	}
}
