/*
 * Deletes, reads and copies map figure rows in mdb databases through the OleDb connection m_Con,
 * picking rows either by FLGDRAW equal to a city code or by LINKCODE found in a layer's attribute
 * table in another mdb. The copy methods insert into TargetFullPath's database from within one
 * statement, adding caller-given offsets to LINKCODE or CODE. Point tables and group element
 * tables are shifted by the same offsets as their parent rows, so CODE still matches the parent's
 * LINKCODE after the copy. Table names come from the two GetTableName overloads, by layer number
 * and figure type, and GetInstallFigure lists which figure types a layer holds.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Data.OleDb;
using System.Collections;
using System.Text;
using ActiveMap.Map.MapObject;

namespace AppCity
{

	public class CDBULayer
	{
		public StringBuilder m_LogBuffer;	// ログ出力用バッファへの参照
		/// <summary>
		/// Every query and command here is built on this connection, and the SELECT part of each
		/// copy statement reads its unprefixed table names from this database.
		/// </summary>
		public OleDbConnection m_Con;		// mdbファイルへの接続
		/// <summary>
		/// Destination mdb path, placed in the [;DATABASE=...] prefix of each INSERT target, so a
		/// copy runs as a single statement on m_Con with no second connection.
		/// </summary>
		public string TargetFullPath;

		/// <summary>
		/// ULayerPath is not stored and no field is set here, so the caller must assign m_Con and
		/// TargetFullPath before calling any other method.
		/// </summary>
		public CDBULayer(string ULayerPath)
		{
		}

		/// <summary>
		/// Removes every row of the table whose FLGDRAW equals CityCode; the table name goes into
		/// the SQL exactly as given.
		/// </summary>
		public void ULayerDelete(string strTbl, int CityCode)
		{
			OleDbCommand cmd = m_Con.CreateCommand();

			cmd.CommandText = "DELETE FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		public void ULayerDeletePT(string strTbl1, string strTbl2, int CityCode)
		{
			OleDbCommand cmd = m_Con.CreateCommand();

			// Point rows are deleted first because they are found through the parent rows'
			// LINKCODE; deleting the parents first would leave this subquery empty and the points
			// would stay.
			cmd.CommandText = "DELETE FROM " + strTbl2  +
				" WHERE CODE IN (SELECT LINKCODE FROM " + strTbl1 + " WHERE FLGDRAW=" +
				CityCode.ToString() + ")";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "DELETE FROM " + strTbl1 + " WHERE FLGDRAW=" + CityCode.ToString();
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		/// <summary>
		/// Takes the highest LINKCODE across the whole table, with no city filter. MAX yields NULL
		/// on an empty table, and the IsDBNull check turns that into 0.
		/// </summary>
		public int GetMaxLinkCode(string strTbl)
		{
			int nLCode = 0;
			OleDbCommand cmd = m_Con.CreateCommand();
			
			cmd.CommandText = "SELECT MAX(LINKCODE) FROM " + strTbl + ";";  
			OleDbDataReader rs = cmd.ExecuteReader();
			try 
			{
				if (rs.Read() && !rs.IsDBNull(0)) {
					nLCode = Convert.ToInt32(rs[0]);				
				}
			}
			finally 
			{
				rs.Close();
				cmd.Dispose();
			}
			return nLCode;
		}

		/// <summary>
		/// Takes the lowest LINKCODE among one city's rows, or 0 when that city has none.
		/// </summary>
		public int GetMinLinkCode(string strTbl, int CityCode)
		{
			int nLCode = 0;
			OleDbCommand cmd = m_Con.CreateCommand();
			
			cmd.CommandText = "SELECT MIN(LINKCODE) FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();  
			OleDbDataReader rs = cmd.ExecuteReader();
			try 
			{
				if (rs.Read() && !rs.IsDBNull(0)) {
					nLCode = Convert.ToInt32(rs[0]);				
				}
			}
			finally 
			{
				rs.Close();
				cmd.Dispose();
			}
			return nLCode;
		}

		/// <summary>
		/// Loads the city's rows into a new DataTable named after the source table.
		/// </summary>
		public DataTable GetDataTable(string strTbl, int CityCode)
		{
			string strSQL = "SELECT * FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
			OleDbDataAdapter ada = new OleDbDataAdapter(strSQL, m_Con);
			DataTable myDataTable = new DataTable(strTbl);

			ada.Fill(myDataTable);
			ada.Dispose();
			return myDataTable;
		}

		/// <summary>
		/// Loads the point rows whose CODE equals the LINKCODE of one of the city's parent rows;
		/// the DataTable takes the point table's name.
		/// </summary>
		public DataTable GetDataTablePT(string strTbl1, string strTbl2, int CityCode)
		{
			string strSQL = "SELECT * FROM " + strTbl2  +
				" WHERE CODE IN (SELECT LINKCODE FROM " + strTbl1 +
				" WHERE FLGDRAW=" + CityCode.ToString() + ")";
			OleDbDataAdapter ada = new OleDbDataAdapter(strSQL, m_Con);
			DataTable myDataTable = new DataTable(strTbl2);

			ada.Fill(myDataTable);
			ada.Dispose();
			return myDataTable;
		}

		public DataTable GetDataTableGroup(int LayerNo, string strTbl, string sSourceDB)
		{
			// Jet's bracket prefix names another mdb, so the subquery reads the layer's attribute
			// table in sSourceDB while strTbl is read through m_Con; LayerNo 14, for example,
			// reads M_ROSEN.
			string Path = "[;DATABASE=" + sSourceDB + "]";
			string TblName = GetTableName(LayerNo);

			string strSQL = "SELECT * FROM " + strTbl +
							" WHERE LINKCODE IN (SELECT LINKCODE FROM " +
							Path + ".[" + TblName + "]" + ")";
			OleDbDataAdapter ada = new OleDbDataAdapter(strSQL, m_Con);
			DataTable myDataTable = new DataTable(strTbl);
			
			ada.Fill(myDataTable);
			ada.Dispose();
			return myDataTable;

		}

		/// <summary>
		/// Copies the city's rows of one figure table into the table of the same name in
		/// TargetFullPath, adding nAdd to LINKCODE; with nAdd 1000, a row with LINKCODE 5 arrives
		/// as 1005. Type picks the column list, and every other listed column, FLGDRAW included, is
		/// copied unchanged.
		/// </summary>
		public void ULayerInsert(string strTbl, UFigureType Type, int CityCode, int nAdd, CDBULayer DestDB)
		{
			string Path =	"[;DATABASE=" + TargetFullPath + "]";

			OleDbCommand cmd = m_Con.CreateCommand();
			string strSQL = "";
			switch (Type)
			{
				case UFigureType.Line:
					strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
						"(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, PENCOLOR, NPENSTYLE, NPENWIDTH, " +
						"NARROWTYPE1, NARROWTYPE2, NARROWSIZE, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME) " +
						" SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, PTCOUNT, " +
						"PENCOLOR, NPENSTYLE, NPENWIDTH, NARROWTYPE1, NARROWTYPE2, NARROWSIZE, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME " +
						" FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
					break;

				case UFigureType.Polygon:
					strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
						"(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, PTCOUNT, HATCHCOLOR, NHATCHSTYLE, " +
						"NPENSTYLE, NPENWIDTH, PENCOLOR, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME) " +
						" SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, PTCOUNT, " +
						"HATCHCOLOR, NHATCHSTYLE, NPENSTYLE, NPENWIDTH, PENCOLOR, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME " +
						" FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
					break;

				case UFigureType.Text:
					strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
						"(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, FORECOLOR, BACKCOLOR, " +
						"PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, " +
						"NSIZE, BFONTBOLD, BFONTITALIC, BFONTSTRIKETHRU, BFONTUNDERLINE, NORIENTATION, " +
						"STRFONTNAME, STRTEXT, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME) " +
						" SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, " +
						"FORECOLOR, BACKCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, " +
						"NSIZE, BFONTBOLD, BFONTITALIC, BFONTSTRIKETHRU, BFONTUNDERLINE, NORIENTATION, " +
						"STRFONTNAME, STRTEXT, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, NAME " +
						" FROM " + strTbl + 
						" WHERE FLGDRAW=" + CityCode.ToString();
					break;

				case UFigureType.Symbol:
					strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
						"(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, NSYMBOL, NORIENTATION, NSIZE, " +
						"NPENWIDTH, PENCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3, " +
						"FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, AVALUE, NAME) " +
						" SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, " +
						"NSYMBOL, NORIENTATION, NSIZE, NPENWIDTH, PENCOLOR, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, " +
						"PTX3, PTY3, FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, AVALUE, NAME " +
						" FROM " + strTbl + 
						" WHERE FLGDRAW=" + CityCode.ToString();
					break;

				case UFigureType.Bitmap:
					strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
						"(RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, LINKCODE, " +
						"BIWIDTH, BIHEIGHT, NORIENTATION, STRFILENAME, " +
						"FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, TRANSPARENTCOLOR, TRANSPARENTFLG, " +
						"AVALUE, NAME) " +
						" SELECT RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, [LINKCODE]+" + nAdd.ToString() + " AS ADDCODE, " +
						"BIWIDTH, BIHEIGHT, NORIENTATION, STRFILENAME, " +
						"FLGDRAW, SELLSECOND, SELLTHIRD, SELLFOUR, TRANSPARENTCOLOR, TRANSPARENTFLG, " +
						"AVALUE, NAME " +
						" FROM " + strTbl + " WHERE FLGDRAW=" + CityCode.ToString();
					break;
			}

			cmd.CommandText = strSQL;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		/// <summary>
		/// Copies the point rows of the city's figures and adds nAdd to CODE. Using the same nAdd
		/// that ULayerInsert used for strTbl1 keeps each CODE equal to its copied parent's
		/// LINKCODE.
		/// </summary>
		public void ULayerInsertPT(string strTbl1, string strTbl2, int CityCode, int nAdd, CDBULayer DestDB)
		{
			string Path =	"[;DATABASE=" + TargetFullPath + "]";
			OleDbCommand cmd = m_Con.CreateCommand();
			string strSQL = "";

			strSQL = "INSERT INTO " + Path + ".[" + 
				strTbl2 + "]" +
				"(CODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3" +
				", PTX4, PTY4, PTX5, PTY5, PTX6, PTY6, PTX7, PTY7, PTX8, PTY8, PTX9, PTY9" +
				") " +
				" SELECT [CODE]+" + nAdd.ToString() + 
				" AS ADDCODE, SUBCODE, PTX0, PTY0, PTX1, PTY1, PTX2, PTY2, PTX3, PTY3" +
				", PTX4, PTY4, PTX5, PTY5, PTX6, PTY6, PTX7, PTY7, PTX8, PTY8, PTX9, PTY9 " +
				" FROM " + strTbl2 + 
				" WHERE CODE IN (SELECT LINKCODE FROM " + strTbl1 + 
				" WHERE FLGDRAW=" + CityCode.ToString() + ")";
			
			cmd.CommandText = strSQL;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		/// <summary>
		/// Copies the group rows whose LINKCODE appears in the layer's attribute table in
		/// sSourceAttrDB, with no city filter, and adds nAdd to LINKCODE.
		/// </summary>
		public void ULayerInsertGroup(int LayerNo, string strTbl, int nAdd, CDBULayer DestDB, string sSourceAttrDB)
		{
			string Path =	"[;DATABASE=" + TargetFullPath + "]";
			string AttrPath = "[;DATABASE=" + sSourceAttrDB + "]";

			OleDbCommand cmd = m_Con.CreateCommand();
			string strSQL = "";
			string TblName = GetTableName(LayerNo);

			strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
				"(LINKCODE, PARENTCODE, RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, FLGDRAW, NAME) " +
				" SELECT " +
				"[LINKCODE]+" + nAdd.ToString() + 
				" AS ADDCODE, PARENTCODE, RCLEFT, RCTOP, RCRIGHT, RCBOTTOM, FLGDRAW, NAME " +
				" FROM " + strTbl +
				" WHERE LINKCODE IN (SELECT LINKCODE FROM " +
				AttrPath + ".[" + TblName + "]" + ")";
			
			cmd.CommandText = strSQL;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		/// <summary>
		/// ConvertList maps each UFigureType to the offset its table was copied with. The Group
		/// entry shifts LINKCODE, and each member type's entry shifts CODE, so element rows still
		/// point at the copied group and the copied member figure. ConvertList must hold an int for
		/// Group and for every type the loop visits.
		/// </summary>
		public void ULayerInsertGroupEL(int LayerNo, string strTbl, 
			IDictionary ConvertList, CDBULayer DestDB, string sSourceAttrDB)
		{
			string Path =	"[;DATABASE=" + TargetFullPath + "]";
			string AttrPath = "[;DATABASE=" + sSourceAttrDB + "]";
			OleDbCommand cmd = m_Con.CreateCommand();
			string strSQL = "";
			int InstallCode, AddCode = 0;
			string TblName = GetTableName(LayerNo);
			InstallCode = (int)ConvertList[UFigureType.Group];
			AddCode = 0;

			// LayerNo must be one that GetInstallFigure knows, or Types is null. The loop stops
			// before the last entry, which is Group on the grouped layers. For layer 15, Types is
			// Symbol, Text, Group, so only Symbol and Text element rows are copied.
			UFigureType[] Types = GetInstallFigure(LayerNo);
			for (int i = 0; i < Types.Length - 1; i++)
			{
				UFigureType Type = Types[i];

				AddCode = (int)ConvertList[Type];

				// The TYPE filter uses the enum's byte value, so each pass copies only one figure
				// type's element rows, using that type's offset.
				strSQL = "INSERT INTO " + Path + ".[" + strTbl + "]" +
					"(LINKCODE, TYPE, CODE, CELLSIZE, CELLNO, FLGDRAW) " +
					" SELECT " +
					"[LINKCODE]+" + InstallCode.ToString() +
					" AS ADDCODE, TYPE, " +
					" [CODE]+" + AddCode.ToString() +
					" AS ADDCODE2," +
					" CELLSIZE, CELLNO, FLGDRAW " +
					" FROM " + strTbl + " WHERE TYPE=" + 
					((byte)Type).ToString() +
					" AND LINKCODE IN (SELECT LINKCODE FROM " +
					AttrPath + ".[" + TblName + "]" + ")" ;
			
				cmd.CommandText = strSQL;
				cmd.ExecuteNonQuery();
			}
			cmd.Dispose();
		}

		/// <summary>
		/// Works on the GROUPn and GROUPn_EL tables. Element rows of groups whose FLGDRAW is 1 are
		/// set to 1, and then any 0 left in either table becomes 2. For example, a group at 1 with
		/// elements at 0 ends with its elements at 1, while a group at 0 ends at 2, as does every
		/// element still at 0.
		/// </summary>
		public void UpdateHjnFlg(int LayerNo)
		{
			string strTbl;
			string strTbl2;

			GetTableName(LayerNo, UFigureType.Group, out strTbl, out strTbl2);

			OleDbCommand cmd = m_Con.CreateCommand();
			cmd.CommandText = "UPDATE " + strTbl2 + " SET FLGDRAW = 1 WHERE LINKCODE IN (" +
				"SELECT LINKCODE FROM " + strTbl + " WHERE FLGDRAW=1)";
			cmd.ExecuteNonQuery();

			cmd.CommandText = "UPDATE " + strTbl + " SET FLGDRAW = 2 WHERE FLGDRAW=0";
			cmd.ExecuteNonQuery();

			cmd.CommandText = "UPDATE " + strTbl2 + " SET FLGDRAW = 2 WHERE FLGDRAW=0";
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		/// <summary>
		/// Builds figure table names from the type and the layer; Line on layer 14 gives LINE14 and
		/// LINE14_PT. Only Line, Polygon and Group have a second table. For the other listed types
		/// strTbl2 stays empty, and any type not listed leaves both names empty.
		/// </summary>
		public void GetTableName(int LayerNo, UFigureType Type, out string strTbl1, out string strTbl2)
		{
			strTbl1 = "";
			strTbl2 = "";
			switch (Type)
			{
				case UFigureType.Line:
					strTbl1 = "LINE" + LayerNo.ToString();
					strTbl2 = "LINE" + LayerNo.ToString() + "_PT";
					break;
				case UFigureType.Polygon:
					strTbl1 = "POLY" + LayerNo.ToString();
					strTbl2 = "POLY" + LayerNo.ToString() + "_PT";
					break;
				case UFigureType.Symbol:
					strTbl1 = "SYMBOL" + LayerNo.ToString();
					break;
				case UFigureType.Bitmap:
					strTbl1 = "BITMAP" + LayerNo.ToString();
					break;
				case UFigureType.Text:
					strTbl1 = "TEXT" + LayerNo.ToString();
					break;
				case UFigureType.Group:
					strTbl1 = "GROUP" + LayerNo.ToString();
					strTbl2 = "GROUP" + LayerNo.ToString() + "_EL";
					break;
			}
		}

		/// <summary>
		/// Maps a layer number to its attribute table name; any number not listed returns an empty
		/// string.
		/// </summary>
		public string GetTableName(int LayerNo)
		{
			string strTbl = "";
			switch (LayerNo)
			{
				case 14:
					strTbl = "M_ROSEN";
					break;
				case 15:
					strTbl = "M_HYOJN";
					break;
				case 16:
					strTbl = "M_RUIJI";
					break;
				case 17:
					strTbl = "M_CHOSA";
					break;
				case 18:
					strTbl = "M_KOUJI1";
					break;
				case 19:
					strTbl = "M_KOUJI2";
					break;
				case 20:
					strTbl = "M_KOUJI3";
					break;
				case 30:
					strTbl = "M_SOUZOKU";
					break;
			}
			return strTbl;
		}

		/// <summary>
		/// Lists the figure types a layer holds. On every layer that has Group, Group is the last
		/// element, and ULayerInsertGroupEL relies on this by skipping the last entry. Layers not
		/// listed return null.
		/// </summary>
		public UFigureType[] GetInstallFigure(int LayerNo)
		{
			UFigureType[] Types = null;
			switch (LayerNo)
			{
				case 10:
					Types = new UFigureType[3];
					Types[0] = UFigureType.Line;
					Types[1] = UFigureType.Polygon;
					Types[2] = UFigureType.Text;
					break;
				case 14:
					Types = new UFigureType[3];
					Types[0] = UFigureType.Line;
					Types[1] = UFigureType.Text;
					Types[2] = UFigureType.Group;
					break;
				case 16:
					Types = new UFigureType[3];
					Types[0] = UFigureType.Polygon;
					Types[1] = UFigureType.Text;
					Types[2] = UFigureType.Group;
					break;
				case 15:
				case 17:
				case 18:
				case 19:
				case 20:
					Types = new UFigureType[3];
					Types[0] = UFigureType.Symbol;
					Types[1] = UFigureType.Text;
					Types[2] = UFigureType.Group;
					break;
				case 30:
					Types = new UFigureType[4];
					Types[0] = UFigureType.Line;
					Types[1] = UFigureType.Text;
					Types[2] = UFigureType.Bitmap;
					Types[3] = UFigureType.Group;
					break;
				case 31:
					Types = new UFigureType[1];
					Types[0] = UFigureType.Text;
					break;
			}
			return Types;
		}

	}
}
