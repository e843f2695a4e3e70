using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RosenInstall
{
	/// <summary>
	///  市区町村の合併情報を元に、インストール対象の市区町村とマップの状態を更新する処理のコードです
	/// </summary>
	public class CTownReNewal
	{
		private const string PROVIDER   = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
		private const string TB_MERGETOWN= "MergeTown";
		private const string TB_INSTTOWN = "InstTown";

		// プロパティ
		private	string m_FileName;							// ファイル名
		private	string m_DataGroupIdentity;
		private	string m_MapIdentity;
		private CSetupItems m_InstallItems;
		private string m_SourcePath;
		private string m_TargetPath;
		private ArrayList m_InstallCityCodeList;
		private ArrayList m_UnInstallCityCodeList;
		private DBCommon  m_DBCommon ;
		private Hashtable m_InstalledTownList;
		private bool	m_ReNewalCancel = false;

		public bool ReNewalCancel
		{
			set { m_ReNewalCancel = value; }
			get { return m_ReNewalCancel; }
		}
		public ArrayList InstallCityCodeList
		{
			set{ m_InstallCityCodeList = value; }
			get{ return m_InstallCityCodeList; }
		}
		
		public ArrayList UnInstallCityCodeList
		{
			set{ m_UnInstallCityCodeList = value; }
			get{ return m_UnInstallCityCodeList; }
		}

		public bool IsInstall
		{
			get
			{
				if(0 < m_InstallCityCodeList.Count)
					return true;
				return false;
			}
		}

		public bool IsUnInstall
		{
			get
			{
				if(0 < m_UnInstallCityCodeList.Count)
					return true;
				return false;
			}
		}



		public string TargetPath
		{
			set{m_TargetPath = value;}
			get{return m_TargetPath;}
		}

		public string SourcePath
		{
			set{ m_SourcePath = value; }
			get{ return m_SourcePath; }
		}

		public string DataGroupIdentity
		{
			set{ m_DataGroupIdentity = value; }
			get{ return m_DataGroupIdentity; }
		}

		public string MapIdentity
		{
			set{ m_MapIdentity = value; }
			get{ return m_MapIdentity; }
		}

		public string FileName
		{
			set{m_FileName = value;}
			get{return m_FileName;}
		}

		public CTownReNewal()
		{
			m_DBCommon = new DBCommon();
			m_InstallItems = new CSetupItems();
			m_InstalledTownList = new Hashtable();

			m_InstallCityCodeList = new ArrayList();
			m_UnInstallCityCodeList = new ArrayList();

			m_InstalledTownList.Clear();
			m_InstallItems.Clear();

			m_InstallCityCodeList.Clear();
			m_UnInstallCityCodeList.Clear();
			m_ReNewalCancel = false;
		}

		// SQLの文字列リテラル用にエスケープする
		private static string SqlText(string value)
		{
			if(value == null)
				return value;
			return value.Replace("'", "''");
		}

		// SQLの数値として埋め込める値にする
		private static string SqlNumber(string value)
		{
			long number;
			if(long.TryParse(value, out number))
				return number.ToString();
			return "NULL";
		}

		#region Mdb関連メソッド群
		
		//----------------------------------------------------------------------
		//	[図].[ファイル名]制約インデックス作成処理
		//
		//	引数：mapinfo				MapInfoRのフルパス
		//  処理：MapInfoRの[図テーブル].[ファイル名]に
		//        制約付インデックスを作成する。
		//		  コンパイル後、MapInfoRは、パフォーマンス向上のためコンパクトします。
		//        そのとき、制約付インデックスは削除されるので、再作成する
		//	備考：プロバイダーが、4.0　（Excel,JetOLEDB,Text)で実行可能		
		//----------------------------------------------------------------------		
		public void CreateIndexMapInfoR( string mapinfo )
		{
			string spTbname, spIndex;
			System.Data.OleDb.OleDbConnection conObj = null ;

			System.Data.OleDb.OleDbCommand cmd = null;
			if( !File.Exists( mapinfo ) )
				return;
			try
			{
				conObj = new OleDbConnection( m_DBCommon.GetCatMdb_Provider(mapinfo) );
				conObj.Open();
				System.Data.DataTable schemaTableI = conObj.GetOleDbSchemaTable(
					System.Data.OleDb.OleDbSchemaGuid.Indexes,
					new object[] {null,null,null,null});
				
				if( 0< schemaTableI.Rows.Count)
				{
					foreach(DataRow row in schemaTableI.Rows)
					{
						spTbname = row["TABLE_NAME"].ToString();
						spIndex	= row["INDEX_NAME"].ToString();
						#if DEBUG
						System.Diagnostics.Debug.WriteLine(spTbname);
						System.Diagnostics.Debug.WriteLine(spIndex);
						#endif
						//	すでに制約付インデックスがあれば、作成しない。
						if( spTbname == "図" && spIndex == "ファイル名" )
						{
							return;
						}
					}
					cmd = conObj.CreateCommand();
					cmd.CommandText = "create index ファイル名 on 図(ファイル名)";
					cmd.ExecuteNonQuery();
				}
			}
			catch(System.Exception err )
			{
				MessageBox.Show( err.Message, "[図].[ファイル名]index作成に失敗");
				return;
			}
			finally
			{
				if(cmd != null)
				{
					cmd.Dispose();  
				}
				if( conObj != null )
				{
					conObj.Close();
					conObj.Dispose();
				}
			}
		}

		#endregion

		public bool CheckMapIdentity()
		{
			bool ret = true;
			return ret;
		}

		//----------------------------------------------------------------------
		//	InstTownを更新する
		//----------------------------------------------------------------------
		public bool Write_InstTown()
		{
			if(m_ReNewalCancel)
				return false;

			if(!CheckMapIdentity())
				return false;

			ArrayList cmdlist = new ArrayList();
			string conStr = m_DBCommon.GetRsnKConStr();

			ArrayList arr;
			arr = m_InstallItems.GetWriteInstTownList();

			foreach(string item in arr)
			{
				cmdlist.Add("DELETE FROM InstTown WHERE Map = " +
					SqlNumber(m_MapIdentity) + " AND 市区町村コード = '" + SqlText(item) + "'");
				cmdlist.Add("INSERT INTO InstTown([Map],[Identity],[市区町村コード]) VALUES(" +
					SqlNumber(m_MapIdentity) + "," + SqlNumber(m_DataGroupIdentity) + ",'" + SqlText(item) + "')" );
			}
			return m_DBCommon.CommdExecuteNonQuery(cmdlist,conStr);
		}

		public bool RewNewalTown(System.Collections.ArrayList InstallList)
		{		
			CSetupItem item;
			string prefcode = "0";

			m_InstallItems.Clear();
			m_InstallCityCodeList.Clear();
			m_UnInstallCityCodeList.Clear();

			foreach(CSetUpInfo Info in InstallList)
			{
				if(Info.InstallFlg && (Info.strTopoCityCode != "AREA2"))
				{
					prefcode = Info.strTopoCode;
					// 既に同じ新コードが登録されたらば、
					// 対象Townコードに追加する。
					item = m_InstallItems[Info.strNewCode];
					if(item != null)
					{
						item.AddDefCityCode(Info.strTopoCityCode);
					}
					else
					{
						item = new CSetupItem(Info);
						item.MapIdentity = m_MapIdentity;
						item.DataGroupIdentity = m_DataGroupIdentity;
						m_InstallItems.Add(item);
					}
				}
			}
			MakeInstallTownList(System.Convert.ToInt32(prefcode));
			if(!TownUpdate())
			{
				m_ReNewalCancel = true;
				return false;
			}
			m_InstallCityCodeList = m_InstallItems.GetInstallList();
			m_UnInstallCityCodeList = m_InstallItems.GetUnInstallList();
			return true;
		}

		//----------------------------------------------------------------------
		//	インストール対象毎にマップの状態を更新する
		//----------------------------------------------------------------------
		public bool MapStateUpDate_MDB_MapView()
		{
			// キャンセルされたら、何もしない
			if(m_ReNewalCancel)
				return false;

			if(!CheckMapIdentity())
				return false;

			// 更新すべきマップアップデート毎
			foreach(CSetupItem item in m_InstallItems)
			{
				UpDate_MapState(item);
			}
			return true;
		}

		private bool UpDate_MapState(CSetupItem SetupItem)
		{
			CMergeRecords mergerecords = null;
			OleDbConnection conObj = null;
			OleDbCommand cmd = null;
			int counter,cnt;
			CUpDate_MapState UpDate_MapState = new CUpDate_MapState(SetupItem);
			UpDate_MapState.SourcePath = m_SourcePath;
			UpDate_MapState.MapPath = m_TargetPath;
			
			try
			{
				conObj = new System.Data.OleDb.OleDbConnection(m_DBCommon.GetRsnKConStr());
				conObj.Open();
				cmd = conObj.CreateCommand();

				cmd.CommandText = "SELECT * FROM MergeTown WHERE Map = "
					+ SqlNumber(SetupItem.MapIdentity)
					+ " And 合併前コード Like '%" + SqlText(SetupItem.DefSerchCityCode) + "%'"
					+ " ORDER BY 合併後Identity DESC";

				mergerecords = GetMergeRecord( cmd );

				// 対象レコードがない
				if(mergerecords.Count == 0 )
				{
					return false;
				}
				
				foreach(CMergeRecord record in mergerecords)
				{
					counter = 0;
					foreach(string citycode in record.AfterCityCode)
					{
						cmd.CommandText = "SELECT COUNT(*) FROM [InstTown] WHERE [Map] = "
							+ record.Map + " And [Identity] = " + record.AfterIdentity +
							" And 市区町村コード = '" + SqlText(citycode) + "'";

						cnt = System.Convert.ToInt32(cmd.ExecuteScalar());
						#if DEBUG
						System.Diagnostics.Debug.WriteLine(cmd.CommandText);
						System.Diagnostics.Debug.WriteLine(cnt);
						#endif
						counter = counter + cnt;
					}
					if( 0 < counter)
					{
						UpDate_MapState.AfterCityCode = record.AfterCityCode;
						UpDate_MapState.BeforeCityCode = record.BeforeCityCode;
						
#if DEBUG
System.Diagnostics.Debug.WriteLine("********************CityCode**************************************");
foreach(string item in record.AfterCityCode)
{
System.Diagnostics.Debug.WriteLine(" " + item);
}
System.Diagnostics.Debug.WriteLine( " " + record.AfterIdentity );
System.Diagnostics.Debug.WriteLine("********************************************************************");
System.Diagnostics.Debug.WriteLine("********************BeforeCityCode**************************************");
foreach(string item in record.BeforeCityCode)
{
	System.Diagnostics.Debug.WriteLine(" " + item);
}
System.Diagnostics.Debug.WriteLine(" " + record.BeforeIdentity );
System.Diagnostics.Debug.WriteLine("********************************************************************");
#endif


						UpDate_MapState.Update(UpDateMdbMode.NEW);
						return true;
					}
				}


				UpDate_MapState.AfterCityCode = mergerecords[0].AfterCityCode;
				UpDate_MapState.BeforeCityCode = mergerecords[0].BeforeCityCode;
				UpDate_MapState.Update(UpDateMdbMode.RESTORE);

			}
			catch(System.Exception e)
			{
				throw e;
			}
			finally
			{
				if(cmd != null)
					cmd.Dispose();
				if(conObj != null)
				{
					conObj.Close();
					conObj.Dispose();
				}
			}
			return true;
		}

		/// <summary>
		/// マップインストールされた市区町村コード
		/// </summary>
		private void MakeInstallTownList(int PrefCode)
		{
			try
			{
				string MdbFile = Path.Combine(m_TargetPath,"TOWN.MDB");
				if(!System.IO.File.Exists(MdbFile))
					return;

				DataTable dt;
				string citycode;
				string sqlcmd = "SELECT 市区町村コード FROM 市区町村" 
					+ " WHERE 都道府県コード = " + PrefCode
					+ " ORDER BY 市区町村コード";
				dt = m_DBCommon.GetDataTable(sqlcmd, m_DBCommon.GetCatMdb_Provider(MdbFile));

				foreach(DataRow row in dt.Rows)
				{
					citycode = PrefCode.ToString("00") + row["市区町村コード"].ToString();
					if(!m_InstalledTownList.ContainsKey(citycode))
							m_InstalledTownList.Add(citycode,citycode);
				}
				dt.Dispose();	
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("MakeInstallTownListメソッド\n" + e.Message);
				throw e;
			}
		}

		//----------------------------------------------------------------------
		//	Townの市区町村を選択しているマップの更新を行う
		//
		//	Argument		:なし
		//	Return			:成功ならTrue　失敗False
		//----------------------------------------------------------------------
		private bool TownUpdate()
		{
			OleDbConnection conObj = new OleDbConnection();
			OleDbCommand cmd = null;
			try
			{
				string OriginDb = Path.Combine(Application.StartupPath,"RsnK.MDB");
				conObj.ConnectionString = PROVIDER+ OriginDb;
				conObj.Open();
				cmd = conObj.CreateCommand();
				cmd.CommandTimeout = 0; //TimeOut無し
               
				// テーブルの生存チェック

				if (! CheckTable(conObj,TB_MERGETOWN)) return false;
				if (! CheckTable(conObj,TB_INSTTOWN)) return false;

				bool flg;
				foreach(CSetupItem item in m_InstallItems)
				{
					flg = false;
					SetInstallData( cmd, item, m_MapIdentity, m_DataGroupIdentity );
					bool bl =CheckMergeTown1(cmd, item.DefSerchCityCode, m_MapIdentity, m_DataGroupIdentity);
					
					if(bl)
					{
						flg = true;			// あとで上書きで使用するために設定
						if( InstalledMergeTown(cmd, item, m_MapIdentity, m_DataGroupIdentity ) )
						{
                            item.MapInstType = MapInstType.Nothing;
							item.DataInstType = (int)DataInstCode.Normal;
							continue;
						}
					}
					if( CheckMergeTown2(cmd, item.DefSerchCityCode, m_MapIdentity, m_DataGroupIdentity)  )
					{
						if(item.IsInstTown)
						{
							if(CheckUnInstallMap(cmd, item, m_MapIdentity, m_DataGroupIdentity ) )
							{
								item.MapInstType = MapInstType.RemoveSubstitute;
                            }
							else
							{
								item.MapInstType = MapInstType.Substitute;
							}
							flg = true;			// あとで上書きで使用するために設定
							item.DataInstType = (int)(DataInstCode.BuildingChange);
						}
						else
						{
							item.MapInstType = MapInstType.Nothing;
							item.DataInstType = (int)DataInstCode.Normal;
						}
					}
					else
					{
						item.MapInstType = MapInstType.Normal;
                        item.DataInstType = (int)DataInstCode.None;
					}
					if(flg&&item.IsInstTown)			// マップインストールの有無に限らず、街市をインストールするタウンの時
						item.DataInstType = item.DataInstType |(int)DataInstCode.TownInstall;
				}
			}
			catch(Exception e)
			{
 				throw e;
			}
			finally
			{
				if(cmd != null)
					cmd.Dispose();
				conObj.Close();
				conObj.Dispose();
			}
			return true;
		}

		private void SetInstallData(OleDbCommand cmd,CSetupItem item,string Map, string Identity)
		{
			item.UnInstCityCodes.Clear();
			item.InstCityCodes.Clear();

			cmd.CommandText = "SELECT * FROM MergeTown WHERE 合併後Identity = " + SqlNumber(Identity) 
				+ " And Map = " + SqlNumber(Map) 
				+ " And 合併前コード Like '%" + SqlText(item.DefSerchCityCode) + "%'";

			CMergeRecords mergeitems = GetMergeRecord(cmd);
			if(0 < mergeitems.Count)
			{
				CMergeRecord mergeitem = mergeitems[0];
				item.InstCityCodes = (ArrayList)mergeitem.AfterCityCode.Clone();
				item.UnInstCityCodes = (ArrayList)mergeitem.BeforeCityCode.Clone();
			}
            else
			{
				item.InstCityCodes = (ArrayList)item.DefCityCodes.Clone();
			}
			item.IsInstTown = IsTownCD(item.InstCityCodes);
		}

		// 合併レコードを取得する
		private CMergeRecords GetMergeRecord(OleDbCommand cmd)
		{
			string[] citycodes;
			CMergeRecords ret = new CMergeRecords();
			CMergeRecord item = null;

			DataTable dt = new DataTable("[MergeTown]");
			OleDbDataAdapter adp = new OleDbDataAdapter();
			adp.SelectCommand = cmd;
			try
			{
				adp.Fill(dt);
				foreach(DataRow row in dt.Rows)
				{
					item = new CMergeRecord();
					citycodes = row["合併後コード"].ToString().Split(new char[]{','});
					foreach(string code in citycodes)
						item.AfterCityCode.Add(code);

					citycodes = row["合併前コード"].ToString().Split(new char[]{','});
					foreach(string code in citycodes)
						item.BeforeCityCode.Add(code);

					item.AfterIdentity = System.Convert.ToInt32(row["合併後Identity"]);
					item.BeforeIdentity = System.Convert.ToInt32(row["合併前Identity"]);
					item.Map = System.Convert.ToInt32(row["Map"]);
					ret.Add(item);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				adp.Dispose();
				dt.Dispose();
			}
			return ret;
		}

		// 街市CDですか？
		private bool IsTownCD(ArrayList citycodelist)
		{
			//--------------------------------
			#region test
			//--------------------------------
			// 受け取った市区町村は全て街市がセットアップされていますか
			// 千代田区の時:13101=true　 1310?=false    13+00+00ー13+02+29の６件
			//--------------------------------
			#endregion
			string mapmdb;
			int cnt = 0;
			foreach(string citycode in citycodelist)
			{
				mapmdb = System.IO.Path.Combine( System.IO.Path.Combine(m_SourcePath,citycode), "MAPINFOR.MDB" );
				if( System.IO.File.Exists(mapmdb) )
					cnt++;
			}

			if( cnt == citycodelist.Count)
				return true;

			return false;
		}

		// インストール済みの街市ですか？
		private bool IsTownHDD(ArrayList citycodelist)
		{
			foreach(string citycode in citycodelist)
			{
				if( m_InstalledTownList.ContainsKey(citycode) )
					return true;
			}

			return false;
		}

		// 合併後コードがInstTownに登録されているか
		private bool InstalledMergeTown(OleDbCommand cmd,CSetupItem item,string Map, string Identity)
		{
			CMergeRecords records;
			int cnt;
			int counter = 0;
			cnt = 0;
			cmd.CommandText = "SELECT * FROM MergeTown WHERE Map = " + SqlNumber(Map) +
							" And 合併前コード Like '%" + SqlText(item.DefSerchCityCode) + "%'";

			records = GetMergeRecord(cmd);
			if(records.Count == 0)
				return false;
			
			foreach(CMergeRecord record in records)
			{
				cnt = 0;
				foreach(string citycode in record.AfterCityCode)
				{
					cmd.CommandText = "SELECT COUNT(*) FROM [InstTown] WHERE [Map] = "
						+ record.Map + " And [Identity] = " + record.AfterIdentity +
						" And 市区町村コード = '" + SqlText(citycode) + "'";

					counter = System.Convert.ToInt32(cmd.ExecuteScalar());
					cnt = cnt + counter;
					if( 0 < cnt)
					{
						item.InstCityCodes = (ArrayList)record.AfterCityCode.Clone();
						return true;
					}
				}
			}
			return false;
		}
		private bool CheckUnInstallMap(OleDbCommand cmd,CSetupItem item,string Map, string Identity)
		{
			CMergeRecords records;
			int cnt;
			int counter = 0;
			cnt = 0;
			int idt = System.Convert.ToInt32(Identity);
			cmd.CommandText = "SELECT * FROM MergeTown WHERE Map = " + SqlNumber(Map) +
							" And 合併後Identity <= " + SqlNumber(Identity) + 
							" And 合併前コード Like '%" + SqlText(item.DefSerchCityCode) + "%'" +
							" ORDER BY 合併後Identity DESC";
			records = GetMergeRecord(cmd);
			if(records.Count == 0)
				return false;
			foreach(CMergeRecord record in records)
			{
				counter = 0;
				cnt = 0;
				foreach(string citycode in record.AfterCityCode)
				{
					cmd.CommandText = "SELECT COUNT(*) FROM [InstTown] WHERE [Map] = "
						+ record.Map + " And [Identity] = " + record.AfterIdentity +
						" And 市区町村コード = '" + SqlText(citycode) + "'";

					counter = System.Convert.ToInt32(cmd.ExecuteScalar());
					cnt = cnt + counter;
				}
				if( 0 < cnt)
				{
					if(record.AfterIdentity == idt)
						return false;
					return true;
				}
			}
			// アップデートレコードがない場合は復元しない）
			if( IsTownHDD( item.UnInstCityCodes ) )
				return true;

			return false;
		}

		private bool CheckMergeTown1(OleDbCommand cmd,string citycode,string Map, string Identity)
		{
			cmd.CommandText = "SELECT * FROM MergeTown WHERE Map = " + SqlNumber(Map) +
							" And 合併後Identity > " + SqlNumber(Identity) + 
							" And 合併前コード Like '%" + SqlText(citycode) + "%'";
			CMergeRecords records = GetMergeRecord(cmd);
			if( 0 < records.Count)
				return true;
			return false;
		}

		private bool CheckMergeTown2(OleDbCommand cmd,string citycode,string Map, string Identity)
		{
			CMergeRecords records = null;
			cmd.CommandText = "SELECT * FROM MergeTown WHERE Map = " + SqlNumber(Map) +
							" And 合併後Identity <= " + SqlNumber(Identity) + 
							" And 合併前コード Like '%" + SqlText(citycode) + "%' ORDER BY 合併後Identity DESC";
			records = GetMergeRecord(cmd);
			if( 0 < records.Count)
				return true;
			return false;
		}

		
		
		#region テーブル生存チェック
		/*************************************************/
		// テーブル生存チェック
		/**************************************************/
		public bool CheckTable(OleDbConnection con,string name)
		{
			DataTable schema = null;
			bool ret = false;
			try
			{
				ret = false;
				schema = con.GetOleDbSchemaTable(
					System.Data.OleDb.OleDbSchemaGuid.Tables,
					new object[] {null,null,null,"TABLE"});

				foreach (DataRow row in schema.Rows)
				{
					// row[2] -> TABLE_NAME
					if (row["TABLE_NAME"].ToString() == name)
					{
						ret = true;
					}
				}
				schema.Dispose();
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			return ret;
		}
		#endregion
	}

	/// <summary>
	/// cShell の概要の説明です。
	/// </summary>
	public class Shell
	{
		[DllImport("Shell32.dll",CharSet=CharSet.Unicode)]
		public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

		public Shell()
		{
		}

		//-------------------------------
		//フラグ
		//-------------------------------
		public enum FOFlags : ushort
		{
			FOF_MULTIDESTFILES = 0x0001,
			FOF_CONFIRMMOUSE = 0x0002,
			FOF_SILENT = 0x0004,  // don't create progress/report
			FOF_RENAMEONCOLLISION = 0x0008,
			FOF_NOCONFIRMATION = 0x0010,
			FOF_WANTMAPPINGHANDLE = 0x0020,// Fill in SHFILEOPSTRUCT.hNameMappings
			// Must use SHFreeNameMappings
			FOF_ALLOWUNDO = 0x0040,
			FOF_FILESONLY = 0x0080,  // on *.*, do only files
			FOF_SIMPLEPROGRESS = 0x0100,  // means don't show names of files
			FOF_NOCONFIRMMKDIR = 0x0200,  // don't confirm making any needed dirs
			FOF_NOERRORUI = 0x0400,  // don't put up error UI
			FOF_NOCOPYSECURITYATTRIBS = 0x0800,  // dont copy NT file Security Attributes
			FOF_NORECURSION = 0x1000,
			FOF_NO_CONNECTED_ELEMENTS = 0x2000,
			FOF_WANTNUKEWARNING = 0x4000,
			FOF_NORECURSEREPARSE = 0x8000
		}

		//----------------------------
		//コマンド
		//----------------------------
		public enum FOFunc : uint
		{
			FO_MOVE  = 0x0001,
			FO_COPY  = 0x0002,
			FO_DELETE= 0x0003,
			FO_RENAME= 0x0004
		}
	
		//--------------------------------------
		//	SHFILEOPSTRUCT構造体
		//--------------------------------------
		public struct SHFILEOPSTRUCT
		{
			public IntPtr hwnd;
			public FOFunc wFunc;
			[MarshalAs(UnmanagedType.LPWStr)]//ピン止めは不要
			public string pFrom;
			[MarshalAs(UnmanagedType.LPWStr)]//ピン止めは不要
			public string pTo;
			public FOFlags fFlags;
			public bool fAnyOperationsAborted;
			public IntPtr hNameMappings;
			[MarshalAs(UnmanagedType.LPWStr)] 
			public string lpszProgressTitle; 
		}
		
	}
}
