/*
 * Runs once when the form loads. It reads a folder path from ROSEN.INI, opens CITYRECT.mdb beside
 * the executable and RsnK.MDB in that folder, and picks the AttMdb entries whose BaseIdentity is
 * one of four codes. For each chosen MAP_VIEW table, it copies the registered map rectangle from
 * 市区町村範囲 into every row whose CODE matches. Each updated view and code pair, or a placeholder, is
 * collected in one list, which is written to Checked.txt in the destination folder. The form then
 * closes itself, and any exception is shown in a message box.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.OleDb;

namespace UpdateCityRect
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private const string ROSEN_FILE = "ROSEN.INI";
		private const string RSNK_MDB = "RsnK.MDB";
		private const string CITYRECT_MDB = "CITYRECT.mdb";
		/// <summary>
		/// Prefixed to a full file path to form a Jet OLE DB connection string, so the path becomes
		/// the Data Source.
		/// </summary>
		private const string PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private const string CHECK_FILE = "Checked.txt";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(292, 62);
			this.Name = "Form1";
			this.Text = "市区町村範囲更新";

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The form has no controls, and all the work happens in OnLoad.
			Application.Run(new Form1());
		}
		#region 独自関数

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			try
			{
				string SrcDir = Application.StartupPath;
				// The INI name is passed with no folder, so the Win32 call looks for it in the
				// Windows directory rather than in SrcDir. An empty result means the file, section
				// or key was missing, because "" is the default.
				string DestDir = this.GetPrivateProfileString("SET","Path",ROSEN_FILE);
				if (DestDir == "") 
				{
					MessageBox.Show(ROSEN_FILE + " が見つかりません。","市区町村範囲更新",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				UpdateCityRect(SrcDir,DestDir);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally 
			{
				// Closing in finally ends the program after success, after the not-found message,
				// and after an error alike.
				this.Close();
			}
		}

		/// <summary>
		/// DestDir下の市区町村の範囲を更新する
		/// </summary>
		/// <param name="SrcDir">CITYRECT.mdbのあるフォルダ</param>
		private void UpdateCityRect(string SrcDir,string DestDir)
		{
			// ファイル文字列とかプロバイダ部分を作る
			string sCityMdb = Path.Combine(SrcDir,CITYRECT_MDB);
			string sRsnKMdb = Path.Combine(DestDir,RSNK_MDB);
			ArrayList List = new ArrayList();
			ArrayList HomotList = new ArrayList();
			// If either database is missing, the method returns without a message and without
			// writing Checked.txt.
			if (! System.IO.File.Exists(sCityMdb) || ! System.IO.File.Exists(sRsnKMdb)) return;
			sCityMdb = PROVIDER + sCityMdb;
			sRsnKMdb = PROVIDER + sRsnKMdb;
			// 登録市区町村ビューからベースコードだけを取る
			OleDbConnection conCity = new OleDbConnection(sCityMdb);
			OleDbConnection conRsnK = new OleDbConnection(sRsnKMdb);
			conCity.Open();
			conRsnK.Open();
			OleDbCommand cmd = conRsnK.CreateCommand();
			cmd.CommandText = "SELECT Identity,BaseIdentity FROM AttMdb";
			try
			{
				// Matching Identity values are gathered first, and this reader is closed before
				// any per-view work runs on the same connection.
				OleDbDataReader dr = cmd.ExecuteReader();
				try
				{
					while (dr.Read()) 
					{
						switch (dr["BaseIdentity"].ToString().Trim()) 
						{
							case "2005":
							case "0052":
							case "2601":
							case "2602":
								// The cast throws if Identity is null or not text; OnLoad then
								// reports the exception.
								HomotList.Add((string) dr["Identity"]);
								break;
						}
					}
				}
				finally
				{
					dr.Close();
				}
				foreach (string oHomot in HomotList)
				{
					UpdateCityRect(conCity,conRsnK,oHomot,List);
				}				
				// A missing view table already adds a "_00000" entry. The list is therefore empty
				// only when no view qualified or no CODE matched, and "00000" keeps Checked.txt
				// from being empty.
				if (List.Count < 1) List.Add("00000");
				WriteCheckedFile(DestDir,List);
			}
			finally
			{
				cmd.Dispose();
				conCity.Close();
				conCity.Dispose();
				conRsnK.Close();
				conRsnK.Dispose();
			}
		}

		/// <summary>
		/// 指定IDの地図ビューの市区町村範囲を更新する
		/// </summary>
		private void UpdateCityRect(OleDbConnection conCity,OleDbConnection conRsnK,string sName,ArrayList List)
		{
			// For example, Identity "12" gives the table MAP_VIEW12.
			string sTableName = "MAP_VIEW" + sName;
			string sSQL = "SELECT * FROM " + sTableName;

			OleDbDataAdapter adp = new OleDbDataAdapter(sSQL,conRsnK);
			DataTable dt = new DataTable(sTableName);

			OleDbCommand cmd = conCity.CreateCommand();
			try
			{
				if (! CheckTableExist(conRsnK,sTableName))
				{
					List.Add(sName + "_00000");
					return;
				}

				string sCode = null;
				OleDbDataReader dr = null;

				// The UPDATE is prepared before Fill. Update then sends only the rows changed in
				// memory, so rows with no CODE or no matching city stay untouched in the database.
				adp.UpdateCommand = conRsnK.CreateCommand();
				SetUpdateParam(adp.UpdateCommand,sTableName);
				adp.Fill(dt);

				foreach (DataRow dtRow in dt.Rows) 
				{
					if (! dtRow.IsNull("CODE")) 
					{
						sCode = (string)dtRow["CODE"];
						// OleDb binds "?" placeholders by position, so the parameter name here is
						// only a label.
						cmd.CommandText = "SELECT * FROM 市区町村範囲 WHERE 都道府県市区町村コード=?";
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("都道府県市区町村コード",sCode);
						dr = cmd.ExecuteReader();
						try
						{
							if (dr.Read()) 
							{
								dtRow["登録範囲LEFT"]   = dr["登録地図範囲LEFT"];
								dtRow["登録範囲TOP"]    = dr["登録地図範囲TOP"];
								dtRow["登録範囲RIGHT"]  = dr["登録地図範囲RIGHT"];
								dtRow["登録範囲BOTTOM"] = dr["登録地図範囲BOTTOM"];
								// For example, view "12" and code "13101" record "12_13101".
								List.Add(sName + "_" + sCode);
							}
						}
						finally
						{
							dr.Close();
						}
					}
				}
				adp.Update(dt);
			}
			finally
			{
				dt.Dispose();
				adp.Dispose();
				cmd.Dispose();
			}
		}

		/// <summary>
		/// アップデートコマンド作成
		/// </summary>
		private void SetUpdateParam(OleDbCommand cmd,string sTable)
		{
			string sSQL = null;
			sSQL = "UPDATE " + sTable + " SET 登録範囲LEFT=?,登録範囲TOP=?,登録範囲RIGHT=?,登録範囲BOTTOM=? WHERE CODE=?";
			cmd.CommandText = sSQL;
			// The parameters must be added in the order of the "?" marks: the four rectangle
			// columns first, then CODE. Each one reads its value from the same-named column of the
			// row being updated.
			cmd.Parameters.Add("登録範囲LEFT",OleDbType.Integer,4,"登録範囲LEFT");
			cmd.Parameters.Add("登録範囲TOP",OleDbType.Integer,4,"登録範囲TOP");
			cmd.Parameters.Add("登録範囲RIGHT",OleDbType.Integer,4,"登録範囲RIGHT");
			cmd.Parameters.Add("登録範囲BOTTOM",OleDbType.Integer,4,"登録範囲BOTTOM");
			cmd.Parameters.Add("CODE",OleDbType.VarWChar,5,"CODE");
									  
		}

        private bool CheckTableExist(OleDbConnection con,string strTable)
        {
            bool flag = false;
            DataTable schemaTable = null;
            if (con == null || strTable == null)
            {
                return false;
            }
            // The restriction array stands for catalog, schema, table name and type. Only the type
            // is set, to "TABLE", which lists user tables and leaves out views and system tables.
            schemaTable = con.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,new object[] {null,null,null,"TABLE"});
            flag = CheckTableExist(strTable,schemaTable);
            return flag;
        }

        private bool CheckTableExist(string strTable,DataTable schemaTable)
        {
            bool flag = false;
            if (schemaTable == null || strTable == null)
            {
                return false;
            }
            foreach (DataRow dr in schemaTable.Rows)
            {
                // The match is an exact, case-sensitive string comparison against the built table
                // name.
                if (((string)dr["TABLE_NAME"]) == strTable)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

		private void WriteCheckedFile(string sDir,ArrayList List)
		{
			string sFileName = GetCheckedFileName(sDir);
			// Passing false overwrites any earlier Checked.txt instead of appending to it.
			StreamWriter sw = new StreamWriter(sFileName,false);
			try
			{
				foreach (string oWork in List)
				{
					sw.WriteLine(oWork);
				}
			}
			finally
			{
				sw.Close();
			}
		}

		private string GetCheckedFileName(string sDir)
		{
			return Path.Combine(sDir,CHECK_FILE);
		}

		[DllImport("kernel32.dll",CharSet=CharSet.Auto)]
		private static extern int GetPrivateProfileString(
			string lpAppName, // セクション名
			string lpKeyName, // キー名
			string lpDefault, // デフォルト文字列
			IntPtr lpReturnedString, 
			// 返されるバッファへのポインタ
			int nSize,        // 返される文字列の最大値
			string lpFileName // iniファイル名
			);

		[DllImport("kernel32.dll",CharSet=CharSet.Auto)]
		private static extern bool WritePrivateProfileString(
			string lpAppName, // セクション名
			string lpKeyName, // キー名
			string lpString,  // セット文字列
			string lpFileName // iniファイル名
			);

		private string GetPrivateProfileString(string AppName,string KeyName,string FileName)
		{
			// The buffer holds 256 characters and is sized in bytes for the platform character
			// width, so a longer value is cut to 255 characters.
			IntPtr p = Marshal.AllocHGlobal(256 * Marshal.SystemDefaultCharSize);
			GetPrivateProfileString(AppName,KeyName,"",p,256,FileName);
			string s = Marshal.PtrToStringAuto(p);
			Marshal.FreeHGlobal(p);
			return s;
		}
		#endregion
	}
}
