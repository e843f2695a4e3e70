/*
 * Imports a Shift-JIS text file, comma-separated for .csv and tab-separated for .txt, into the
 * edit city's database and overwrites matching rows of table M_ROSEN (DataKind.Rsn) or M_HYOJN
 * (DataKind.Hjn). It then updates the matching map figures. InportDialog picks the file and asks
 * for confirmation. Inport counts the lines and dispatches on m_Kind. Each WriteInport method
 * checks the header, loads the whole table through an OleDbDataAdapter, validates each data line
 * with ErrRsnCheck or ErrHjnCheck, applies it with UpdateRsnRow or UpdateHjnRow, and writes the
 * changed rows back keyed by EL. Renames and flag changes are also queued as map objects by
 * ChangeText and sent through MapCtrl1.UpdateItem. CheckExt must run before any line is split,
 * because it sets the separator that every Split uses.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Text;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	/// <summary>
	/// Holds per-run state that the import methods share: the reader, the separator, the lookup
	/// tables, the counters and the pending map objects. Inport, GetFileGyou and the WriteInport
	/// methods reset or reload these at the start of each import.
	/// </summary>
	public class CRsnWriteInport
	{
        /// <summary>
        /// The filter entries match the cases in CheckExt: .txt files are read tab-separated and
        /// .csv files comma-separated. Any other extension typed into the dialog is rejected after
        /// the dialog closes.
        /// </summary>
        private const string m_Filter = "txtファイル (*.txt)|*.txt|csvファイル (*.csv)|*.csv";
		/// <summary>
		/// Reader for the data pass. Inport opens it after the counting pass, and the WriteInport
		/// methods read the header and each data line from it.
		/// </summary>
		StreamReader m_fr;
		CRsnCommon m_RsnCommon;
		/// <summary>
		/// Separator set by CheckExt: ',' for .csv and tab for .txt. Until CheckExt succeeds it
		/// holds the default char value, so every Split depends on CheckExt having run first.
		/// </summary>
		char m_CharSepaStr;
		/// <summary>
		/// JkoNo values loaded from M_RUIJI by each WriteInport method; m_JkoView sorts them by
		/// JkoNo so that Find can be used on them.
		/// </summary>
		DataTable m_JkoNotbl;
		DataView m_JkoView;
		/// <summary>
		/// GetFileGyou fills this with every non-empty second column of the file, header line
		/// included, and a successful dialog import clears it again.
		/// </summary>
		ArrayList m_NewNoList=new ArrayList();
		/// <summary>
		/// Every current row of the target table, loaded by the adapter. The Update...Row methods
		/// edit these rows in place, and changed rows are copied into the write batch.
		/// </summary>
		DataTable m_NoList;
		DataView m_NoListView;
		/// <summary>
		/// Map objects queued by ChangeText and sent to MapCtrl1.UpdateItem in blocks.
		/// </summary>
		CAMObjects m_ChangeAmObjects=new CAMObjects();
		/// <summary>
		/// Chooses which importer Inport runs; it is set by the two-argument constructor or by
		/// InportDialog.
		/// </summary>
		DataKind m_Kind;
		public CRsnWriteInport(CRsnCommon com)
		{
			m_RsnCommon=com;
		}
		/// <summary>
		/// Sets m_Kind so that Inport can be called directly. The one-argument constructor leaves
		/// m_Kind at its default value, and Inport dispatches on it.
		/// </summary>
		public CRsnWriteInport(CRsnCommon com,DataKind kind):
		this(com)
		{
			m_Kind=kind;
		}
		Form m_owner;
		/// <summary>
		/// Runs the whole interactive import and returns true only when Inport returns 1. It
		/// returns false for an unknown kind, a cancelled dialog, an unsupported extension, a
		/// declined overwrite prompt or a failed import. A header rejected by the importer still
		/// makes Inport return 1, so that case shows the summary with one error and the log path.
		/// </summary>
		public bool InportDialog(Form owner,DataKind kind)
		{
			OpenFileDialog d=new OpenFileDialog();
			d.Filter=m_Filter;
			d.CheckFileExists=true;
			d.CheckPathExists=true;
			const string RosenTitle="路線価線データ読み込み";
			const string HyojunTitle="標準宅地データ読み込み";
			m_Kind=kind;
			m_owner=owner;
			switch(m_Kind)
			{
				case DataKind.Rsn:
					d.Title=RosenTitle;
					break;
				case DataKind.Hjn:
					d.Title=HyojunTitle;
					break;
				default:
					return false;
			}
			// Only OK goes on. Any other dialog result resets the map redraw flag, invalidates the
			// map control and returns false.
			if(DialogResult.OK==d.ShowDialog(owner))
			{
                // CheckExt both rejects the file early and sets the separator; Inport calls it
                // again on the same file.
                if (!CheckExt(d.FileName))
                {
                    MessageBox.Show("対象外の拡張子です。", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
				if(DialogResult.No==MessageBox.Show("実データに上書きしますがよろしいですか？","上書き確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question))

				{
					return false;
				}
				// Processes pending window messages before the long import blocks the UI thread.
				Application.DoEvents();
				owner.Cursor=Cursors.WaitCursor;
				m_RsnCommon.SetMainText("データ読み込み中。しばらくお待ち下さい。");
				// The start and end times use the long time pattern "T" and appear only in the
				// summary message.
				m_StartTime=string.Format("{0:T}",System.DateTime.Now);
				m_RsnCommon.CloseConnction();
				// Map redraw stays suspended from here until the import ends. Both the success
				// path and the failure path set NotInvalidate back to false and call
				// InvalidateCtrl.
				m_RsnCommon.MapCtrl1.NotInvalidate=true;
				// Inport catches the importers' exceptions itself, so this branch sees only its 1
				// or 0 result.
				if(1==Inport(d.FileName))
				{
					m_EndTime=string.Format("{0:T}",System.DateTime.Now);
					string meg="データ読み込みを終了しました。\n開始時間 "+m_StartTime+"\n終了時間 "+m_EndTime + string.Format("\n更新件数:{0} エラー件数:{1}",m_UpdateCnt,m_ErrCnt);
					if(0<m_ErrCnt)
					{
						meg+="\nログ保存先:"+m_ErrLogName;
					}
					MessageBox.Show(meg,d.Title,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					m_RsnCommon.ClearDispText();
					// Only on success: after the summary is closed, the code list for the edited
					// city is reloaded.
					m_RsnCommon.ReadCodeList(m_RsnCommon.EditCityCode,false);
				}
				else
				{
					MessageBox.Show("読み込みに失敗しました。\n※空白改行､項目数違い、別データなど、読み込みデータを確認してください。",
						d.Title,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);		
					m_RsnCommon.SetMainText("");
					owner.Cursor=Cursors.Default;
					m_RsnCommon.MapCtrl1.NotInvalidate=false;
					m_RsnCommon.MapCtrl1.InvalidateCtrl();
					return false;
				}
			}
			else
			{
				m_RsnCommon.MapCtrl1.NotInvalidate=false;
				m_RsnCommon.MapCtrl1.InvalidateCtrl();
				return false;
			}
			// Cleanup for the success path. The failure branch above repeats the cursor and redraw
			// resets inline before it returns.
			m_RsnCommon.SetMainText("");
			owner.Cursor=Cursors.Default;
			m_NewNoList.Clear();
			m_RsnCommon.MapCtrl1.NotInvalidate=false;
			m_RsnCommon.MapCtrl1.InvalidateCtrl();
			// Runs last, so a log that received no lines is removed. A log holding any error stays
			// at the path shown in the summary.
			ErrLogDelete();
			return true;
		}
		/// <summary>
		/// Deletes this run's log only if the file exists and its length is 0. Any file-system
		/// exception is swallowed, so this cleanup cannot change the dialog's result.
		/// </summary>
		void ErrLogDelete()
		{
			try
			{
				if(File.Exists(m_ErrLogName))
				{
					FileInfo info=new FileInfo(m_ErrLogName);
					if(0==info.Length)
					{
						info.Delete();
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Maps the lower-cased extension to a separator. Example: "Data.CSV" gives ".csv" and sets
		/// ','. ".txt" sets tab. Any other extension, or none, returns false and leaves the
		/// separator unchanged.
		/// </summary>
		bool CheckExt(string filename)
		{
			string ext=Path.GetExtension(filename).ToLower();
			switch(ext)
			{
				case ".csv":
				m_CharSepaStr=',';
				break;
				case ".txt":
				m_CharSepaStr='\t';
				break;
				default:
				return false;
			}
			return true;
		}
		/// <summary>
		/// First pass over the file. It counts every line, header included, to give the total for
		/// the progress text, and it collects the second column of each line. A line with no
		/// separator, such as a blank line, splits into one element, so buf[1] throws; Inport turns
		/// that into a 0 result.
		/// </summary>
		int GetFileGyou(string filename)
		{
			int gyo=0;
			// Both passes decode as Shift-JIS, so the header titles compared later match only when
			// the file is in that encoding.
			StreamReader sr=new StreamReader(filename,Encoding.GetEncoding("shift-jis"));
			m_NewNoList.Clear();
			while(-1!=sr.Peek())
			{
				string[] buf=sr.ReadLine().Split(m_CharSepaStr);
				if(0<buf[1].Length)
				{
					m_NewNoList.Add(buf[1]);
				}
				gyo++;
			}
			sr.Close();
			return gyo;
		}
		/// <summary>
		/// Total from GetFileGyou, shown as the denominator of the progress text.
		/// </summary>
		int m_FileGyo=0;
		/// <summary>
		/// Counts rejected lines, a rejected header and, for Hjn, failed writes. Inport resets it
		/// and the summary shows it.
		/// </summary>
		int m_ErrCnt=0;
		/// <summary>
		/// Counts rows that had at least one change: queued for writing in the Rsn importer,
		/// successfully written in the Hjn importer.
		/// </summary>
		int m_UpdateCnt;
		/// <summary>
		/// Full path of this run's log. The importer builds it; InportDialog shows it and
		/// ErrLogDelete checks it.
		/// </summary>
		string m_ErrLogName;
		string m_StartTime;
		string m_EndTime;
		/// <summary>
		/// Returns 1 when the selected importer returned, including when it stopped at the header
		/// check. Returns 0 for an unsupported extension, an unreadable file, a kind that is
		/// neither Rsn nor Hjn, or any exception thrown by the importer. The counters are reset
		/// before dispatch, so they describe only this call.
		/// </summary>
		public int Inport(string filename)
		{
			if(!CheckExt(filename))
			{
				return 0;
			}
			try
			{
				// The counting pass reads to the end and closes its own reader before the second
				// reader is opened for the data pass.
				m_FileGyo=GetFileGyou(filename);
				m_fr=new StreamReader(filename,Encoding.GetEncoding("shift-jis"));
			}
			catch
			{
				return 0;
			}
			try
			{
				m_ErrCnt=0;
				m_UpdateCnt=0;
				switch(m_Kind)
				{
					case DataKind.Rsn:
						WriteInportRsn(m_fr,"M_ROSEN");
						break;
					case DataKind.Hjn:
						WriteInportHjn(m_fr,"M_HYOJN");
						break;
					default:
						m_fr.Close();
						return 0;
				}
			}
			catch(Exception )
			{
				// Any exception from the importer ends the import with 0, including a connection
				// Open failure that the importer rethrows.
				return 0;
			}
			// The data reader is closed here only after the importer has returned normally.
			m_fr.Close();
			return 1;
		}
		//路線価取り込み
		int WriteInportRsn(StreamReader fr,string tblname)
		{
			// Imports DataKind.Rsn data into tblname. The header must have exactly MAX_COLUMNS
			// fields with the expected first and last titles, but data lines may have 7 to 15
			// fields. Changed rows are written in batches and map objects are sent in blocks.
			// Returns 1 when the header is rejected and 0 otherwise.
			const int MAX_COLUMNS=15;
			string ruiji="M_RUIJI";
			string rsnTbl=tblname;
			//'数と項目数のチェック
			m_ChangeAmObjects.Clear();
			CRsnErrLogFileIO ErrLog=new CRsnErrLogFileIO();
			// The log path is the error-log directory plus "RsnErr" and the name from GetFileName.
			// The file is created before the header check, so a header failure is logged too.
			m_ErrLogName=CRsnCommon.GetErrLogPath()+Path.DirectorySeparatorChar+"RsnErr"+ ErrLog.GetFileName();
			ErrLog.CreateFile(m_ErrLogName);
			//空ファイルチェック
			string[] buf=fr.ReadLine().Split(this.m_CharSepaStr);
			// The header must split into exactly 15 fields with the separator chosen from the
			// extension, so a .csv file whose fields are separated by tabs fails here.
			if(MAX_COLUMNS!=buf.Length)
			{
				m_ErrCnt++;
				ErrLog.Write("路線価線データではありません。");
				ErrLog.Close();
				return 1;
			}
			//データ書式チェック
			if((buf[0]!="路線価番号")||(buf[14]!="状況類似地域番号"))
			{
				m_ErrCnt++;
				ErrLog.Write("路線価線データではありません。");
				ErrLog.Close();
				return 1;
			}
			// The connection is opened once and stays open for Fill, FillSchema and every Update
			// until the end of the method. An Open failure is rethrown to Inport.
			string conStr=CRsnCommon.GetConStr(m_RsnCommon.EditCityCode,false);
			OleDbConnection myConnection=new OleDbConnection(conStr);
			try
			{
				myConnection.Open();
			}
			catch
			{
				throw;
			}
			// The JkoNo list is read through CRsnCommon.GetDataTable, not through myConnection.
			m_JkoNotbl=CRsnCommon.GetDataTable("SELECT JkoNo FROM "+ruiji,this.m_RsnCommon.EditCityCode);
			m_JkoView=new DataView(m_JkoNotbl);
			m_JkoView.Sort="JkoNo";
			//属性テーブルへ書き込み
			OleDbDataAdapter RsnAdapter=new OleDbDataAdapter();
			// inDt holds copies of changed rows waiting to be written. FillSchema gives it the
			// table's schema, and it is flushed once it holds more than 100 rows.
			DataTable inDt=new DataTable(tblname);
			m_NoList=new DataTable(tblname);
			// These are the columns UpdateRsnRow reads and writes. EL is the key in the UPDATE's
			// WHERE clause and the link code passed to ChangeText.
			RsnAdapter.SelectCommand=new OleDbCommand("SELECT EL,路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号 FROM "+rsnTbl,myConnection);
			// The parameters are positional '?' markers, so the order of the Parameters.Add calls
			// below must follow the SET list and then EL. Each parameter takes its value from the
			// DataRow column of the same name.
			RsnAdapter.UpdateCommand=new OleDbCommand("UPDATE "+rsnTbl+" SET 路線番号"+" = ?,主要街路FLG = ?,路線価格 = ?,用途区分=?,時点修正率FLG=?,時点修正率1=?,時点修正1価格=?,時点修正率2=?,時点修正2価格=?,時点修正率3=?,時点修正3価格=?,状況類似番号=? WHERE EL"+" = ?",myConnection);
			RsnAdapter.UpdateCommand.Parameters.Add("路線番号",OleDbType.VarChar,25,"路線番号");
			RsnAdapter.UpdateCommand.Parameters.Add("主要街路FLG",OleDbType.VarChar,1,"主要街路FLG");
			RsnAdapter.UpdateCommand.Parameters.Add("路線価格",OleDbType.Integer,4,"路線価格");
			RsnAdapter.UpdateCommand.Parameters.Add("用途区分",OleDbType.VarChar,3,"用途区分");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正率FLG",OleDbType.VarChar,1,"時点修正率FLG");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正率1",OleDbType.VarChar,5,"時点修正率1");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正1価格",OleDbType.Integer,4,"時点修正1価格");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正率2",OleDbType.VarChar,5,"時点修正率2");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正2価格",OleDbType.Integer,4,"時点修正2価格");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正率3",OleDbType.VarChar,5,"時点修正率3");
			RsnAdapter.UpdateCommand.Parameters.Add("時点修正3価格",OleDbType.Integer,4,"時点修正3価格");
			RsnAdapter.UpdateCommand.Parameters.Add("状況類似番号",OleDbType.VarChar,25,"状況類似番号");
			RsnAdapter.UpdateCommand.Parameters.Add("EL",OleDbType.VarChar,31,"EL");
			// Fill loads every row of the table into memory; all number lookups and edits in the
			// loop work on this copy.
			RsnAdapter.Fill(m_NoList);
			m_NoListView=new DataView(m_NoList);
			m_NoListView.Sort="路線番号";
			RsnAdapter.FillSchema(inDt,SchemaType.Mapped);
			int fileLine=2;
			while(-1!=fr.Peek())//行数
			{
				int flg;
				buf=fr.ReadLine().Split(this.m_CharSepaStr);
				// A line is applied only when its check logged no problems. Otherwise the line is
				// skipped and counted as an error, and its messages are already in the log.
				if(0==ErrRsnCheck(buf,ErrLog,fileLine))
				{
					DataRow[] rsnRows;
					// The number is embedded in a filter expression, so single quotes are doubled:
					// O'NE becomes 'O''NE'. A row is updated only when exactly one row matches.
					rsnRows=m_NoList.Select("路線番号 = '"+buf[0].Replace("'","''")+"'");
					if(1==rsnRows.Length)
					{
						// flg carries two values. The hundreds part records a rename (100) and a
						// change of the flag column to "1" (200) or "2" (400). The remainder
						// counts the other changed fields, at most 10 of them. Any positive value
						// means the row changed.
						flg=UpdateRsnRow(rsnRows[0],buf);
						if(0<flg)
						{
							// ImportRow copies the row together with its Modified state, so Update
							// runs the UpdateCommand for it. The row in m_NoList stays edited.
							inDt.ImportRow(rsnRows[0]);
							m_UpdateCnt++;
						}
						// Example: a rename plus the flag set to "1" gives 100+200=300, so case 3
						// runs and the map text and group flag are updated. A change to fields
						// only, such as a score of 3, gives 0 and leaves the map alone. If column
						// 1 is empty, only the group flag changes.
						switch(flg/100)
						{
							case 1:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 2:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 3:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 4:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 5:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
						}
					}
				}
				else
				{
					m_ErrCnt++;
				}
				fileLine++;
				// The batch is written once it holds more than 100 rows and is then emptied. Rows
				// left over are written after the loop.
				if(100<inDt.Rows.Count)
				{
					RsnAdapter.Update(inDt);
					inDt.Clear();
				}
				// fileLine has already been incremented, so the text is refreshed when fileLine is
				// 3, 6, 9 and so on.
				if(0==fileLine%3)
				{
					m_RsnCommon.SetMainText(string.Format("読み込み中{0}/{1}",fileLine,m_FileGyo));
				}
				// Queued map objects are sent once more than 1000 are pending, using the map
				// client ID of the edit city.
				if(1000<m_ChangeAmObjects.Count)
				{
					m_RsnCommon.SetMainText("図形更新中");
					int id=m_RsnCommon.GetMapClientID(m_RsnCommon.EditCityCode);
					m_RsnCommon.MapCtrl1.UpdateItem(id,m_ChangeAmObjects);
					m_ChangeAmObjects.Clear();
				}
			}
			// Forces the final progress text to total/total, whichever multiple of three the loop
			// last showed.
			m_RsnCommon.SetMainText(string.Format("読み込み中{0}/{1}",m_FileGyo,m_FileGyo));
			if(0<inDt.Rows.Count)
			{
				RsnAdapter.Update(inDt);
			}
			if(0<m_ChangeAmObjects.Count)
			{
				//図形更新
				m_RsnCommon.SetMainText("図形更新中");
				int id=m_RsnCommon.GetMapClientID(m_RsnCommon.EditCityCode);
				m_RsnCommon.MapCtrl1.UpdateItem(id,m_ChangeAmObjects);
				m_ChangeAmObjects.Clear();
			}
			//テーブル解放
			RsnAdapter.Dispose();
			myConnection.Close();
			myConnection.Dispose();
			ErrLog.Close();
			m_JkoView.Dispose();
			m_JkoNotbl.Dispose();
			m_NoList.Dispose();
			m_NoListView.Dispose();
			return 0;
		}
		/// <summary>
		/// Finds the PATHUNION map object whose link code is linkCode and takes element 1 of the
		/// result as a CUGroup. It sets the group's Flag to 1 when flg is "1" and to 2 for any
		/// other value. When txt is not empty, it replaces the text of each TEXT child with txt
		/// upper-cased. The object is queued in m_ChangeAmObjects. When no object or no group is
		/// found, it returns null and queues nothing.
		/// </summary>
		CAMObject ChangeText(string linkCode,string txt,string flg)
		{
			CAMObject retVal=new CAMObject();
			retVal.MapClientID=m_RsnCommon.GetMapClientID(m_RsnCommon.EditCityCode);
			retVal.LinkCode=linkCode;
			retVal.Type=FigureType.PATHUNION;
			// The search object carries only the client ID, the link code and the type; it is then
			// replaced by the object that was found.
			CAMObjects ame=m_RsnCommon.MapCtrl1.GetItem(retVal);
			if(ame.Count<1)
			{
				return null;
			}
			retVal=ame[1];
			CUGroup Group=retVal.ULayerObject as CUGroup;
			if(null==Group)
			{
				return null;
			}
			if("1"==flg)
			{
				Group.Flag=1;
			}
			else
			{
				Group.Flag=2;
			}
			foreach(CAMObject obj in Group.ULayerObjects)
			{
				if((obj.Type==FigureType.TEXT)&&(0<txt.Length))
				{
					CUText utxt=obj.ULayerObject as CUText;
					if(null!=utxt)
					{
						// Example: a new number "a-12" is shown as "A-12", matching the
						// upper-casing applied to the stored number.
						utxt.Text=txt.ToUpper();
					}
				}
			}
			m_ChangeAmObjects.Add(retVal);
			return retVal;
		}
		/// <summary>
		/// Validates one data line and returns how many problems it logged, each message prefixed
		/// with LineCont; 0 means the line may be applied. A line with fewer than 7 or more than 15
		/// fields returns 1 at once. Otherwise the fields are checked in order, and checking stops
		/// without error at the first column the line does not have.
		/// </summary>
		int ErrRsnCheck(string[] recBuff,CRsnErrLogFileIO ErrLog,int LineCont)
		{
			int cnt=0;
			if(0>=recBuff.Length)
			{
				//空
				ErrLog.Write(LineCont.ToString()+"行目列がありません。");
				return 1;
			}
			// From here on, columns 0 to 6 are present, so they need no length guard.
			if((7>recBuff.Length)||(15<recBuff.Length))
			{
				//空
				ErrLog.Write(LineCont.ToString()+"行目項目が不正です。");
				return 1;
			}
			// Column 0 must be non-empty and must name a number that exists in the loaded table.
			if(0==recBuff[0].Length)
			{
				//空
				ErrLog.Write(LineCont.ToString()+"行目 路線価番号がありません。");
				cnt++;
			}
			else
			{
				//一致する路線番号がない
				if(-1==m_NoListView.Find(recBuff[0]))
				{
					ErrLog.Write(LineCont.ToString()+"行目 路線価番号が一致しません。番号:"+recBuff[0]);
					cnt++;
				}
			}
			// A non-empty new number in column 1 must not already exist in the table. This also
			// rejects a new number equal to the line's own current number. An empty column 1 means
			// no rename.
			if((0<recBuff[1].Length)&&(0 <= m_NoListView.Find(recBuff[1])))
			{
				//すでに使用されている(現在の路線番号もチェックされる)
				ErrLog.Write(LineCont.ToString()+"行目 （新）路線価番号コードはすでに使用されています置き換えできません。番号:"+recBuff[1]);
				cnt++;
			}
			if(25<recBuff[1].Length)
			{
				ErrLog.Write(LineCont.ToString()+"行目 路線価番号(新)不正(25文字以内) 番号:"+recBuff[1]);
				cnt++;
			}
			// Column 2 must be exactly "1" or "2", so it is never empty when it reaches
			// UpdateRsnRow.
			if(0==recBuff[2].Length)
			{
				//不正
				ErrLog.Write(LineCont.ToString()+"行目 街路種別コードが不正(1 or 2) コード:"+recBuff[2]);
				cnt++;
			}
			else
			{
				switch(recBuff[2])
				{
					case "1":
						break;
					case "2":
						break;
					default:
						ErrLog.Write(LineCont.ToString()+"行目 街路種別コードが不正(1 or 2) コード:"+recBuff[2]);
						cnt++;
						break;
				}
			}
			// An empty price is allowed and is later stored as DBNull. A non-empty price must
			// parse as a long, so "1200.5" fails.
			try
			{
				if(0 < recBuff[4].Length)
				{
					long lVal=long.Parse(recBuff[4]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 路線価格が不正 価格:"+recBuff[4]);
				cnt++;
			}
			// Column 5 may be empty; otherwise it must be an integer from 400 to 419 inclusive.
			// Example: 400 and 419 pass, 420 fails.
			try
			{
				if(0 < recBuff[5].Length)
				{
					long cod=long.Parse(recBuff[5]);
					if((400 > cod)||(419 < cod))
					{
						ErrLog.Write(LineCont.ToString()+"行目 用途地区区分コードが不正(400～419) コード:"+recBuff[5]);
						cnt++;
					}
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 用途地区区分コードが不正(400～419) コード:"+recBuff[5]);
				cnt++;
			}
			// Each later check first tests the field count. A 7-field line stops here, an 8-field
			// line stops after column 7, and so on, so missing trailing columns are not errors.
			if(7>=recBuff.Length)
			{
				return cnt;
			}
			// Column 7 is trimmed before the comparison; an empty value is allowed.
			if(0<recBuff[7].Length)
			{
				switch(recBuff[7].Trim())
				{
					case "1":
						break;
					case "2":
						break;
					case "3":
						break;
					case "4":
						break;
					case "5":
						break;
					default:
						ErrLog.Write(LineCont.ToString()+"行目 時点修正率フラグが不正(1～5)フラグ:"+recBuff[7]);
						cnt++;
						break;
				}
			}
			if(8>=recBuff.Length)
			{
				return cnt;
			}
			//時点修正率1Float
			//5桁以下の少数
			try
			{
				// A rate must parse as a double and be at most 5 characters after trimming.
				// Example: "0.985" passes and "0.9855" fails; an empty value passes. Columns 10
				// and 12 follow the same rule.
				if(0<recBuff[8].Length)
				{
					double dval=double.Parse(recBuff[8]);
				}
				string val=recBuff[8].Trim();
				if(5<val.Length)
				{
					ErrLog.Write(LineCont.ToString()+"行目 時点修正率1が不正です。(5桁までの少数):"+recBuff[8]);
					cnt++;
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正率1が不正です。(5桁までの少数):"+recBuff[8]);
				cnt++;
			}
			if(9>=recBuff.Length)
			{
				return cnt;
			}
			// The price after each rate must be empty or a long; columns 11 and 13 follow the same
			// rule.
			try
			{
				if(0<recBuff[9].Length)
				{
					long i=long.Parse(recBuff[9]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正1価格が不正 価格:"+recBuff[9]);
				cnt++;
			}
			if(10>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[10].Length)
				{
					double dval=double.Parse(recBuff[10]);
				}
				string val=recBuff[10].Trim();
				if(5<val.Length)
				{
					ErrLog.Write(LineCont.ToString()+"行目 時点修正率2が不正です。(5桁までの少数):"+recBuff[10]);
					cnt++;
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正率2が不正です。(5桁までの少数):"+recBuff[10]);
				cnt++;
			}
			if(11>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[11].Length)
				{
					long i=long.Parse(recBuff[11]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正2価格が不正 価格:"+recBuff[11]);
				cnt++;
			}
			if(12>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[12].Length)
				{
					double dval=double.Parse(recBuff[12]);
				}
				string val=recBuff[12].Trim();
				if(5<val.Length)
				{
					ErrLog.Write(LineCont.ToString()+"行目 時点修正率3が不正です。(5桁までの少数):"+recBuff[12]);
					cnt++;
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正率3が不正です。(5桁までの少数):"+recBuff[12]);
				cnt++;
			}
			if(13>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[13].Length)
				{
					long i=long.Parse(recBuff[13]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正3価格が不正 価格:"+recBuff[13]);
				cnt++;
			}
			if(14>=recBuff.Length)
			{
				return cnt;
			}
			if(0<recBuff[14].Length)
			{
				int index=0;
				index = m_JkoView.Find(recBuff[14]);
			}
			return cnt;
		}
		/// <summary>
		/// Copies the line's values into row, comparing each one with the text form of the row's
		/// current value, and returns a change score. The score is 100 for a rename, plus 200 or
		/// 400 when the flag changes to "1" or "2", plus 1 for each other field that changed. A
		/// line with fewer columns clears every later field to DBNull and adds 1 for each field
		/// that held a value. Any exception returns 0.
		/// </summary>
		int UpdateRsnRow(DataRow row,string[] recBuff)
		{
			//1正常に変更
			//0Recordsetに変更なし
			int cnt=0;
			try
			{
				if(0==recBuff.Length)
				{
					return 0;
				}
				// A rename happens only when column 1 is non-empty and differs from column 0 after
				// trimming; the stored number is upper-cased.
				if((0<recBuff[1].Length)&&(recBuff[0].Trim()!=recBuff[1].Trim()))
				{
					row["路線番号"]=recBuff[1].ToUpper();
					cnt=100;
				}
				// Example: the row holds "1" and the line has "2", so the flag becomes "2" and 400
				// is added.
				if(row["主要街路FLG"].ToString()!=recBuff[2])
				{
					row["主要街路FLG"]=recBuff[2].ToLower();
					if(recBuff[2]=="1")
					{
						cnt += 200;
					}
					if(recBuff[2]=="2")
					{
						cnt += 400;
					}
				}
				// The comparison is on text form. A stored 12000 equals "12000" but not "012000".
				// DBNull reads as "" and therefore matches an empty column, so no change is
				// counted. An empty column that differs from the stored value writes DBNull.
				string flg=row["路線価格"].ToString();
				if(recBuff[4]!=flg)
				{
					if(0 < recBuff[4].Length)
					{
						row["路線価格"]=long.Parse(recBuff[4]);
					}
					else
					{
						row["路線価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				flg=row["用途区分"].ToString();
				if(flg!=recBuff[5])
				{
					if(0 < recBuff[5].Length)
					{
						row["用途区分"]=long.Parse(recBuff[5]);
					}
					else
					{
						row["用途区分"]=System.DBNull.Value;
					}
					cnt++;
				}
				// A 7-field line has no column 7 or later, so each later field that held a value
				// adds 1, and all of them are cleared. Example: a row whose only later values are
				// flag "1" and rate 1 "0.98" adds 2.
				if(7>=recBuff.Length)
				{
					//時点修正率FLG
					if(0<row["時点修正率FLG"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率1"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率FLG"]=System.DBNull.Value;
					row["時点修正率1"]=System.DBNull.Value;
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["時点修正率FLG"].ToString();
				// The flag is stored only when the column is exactly one character long. Any other
				// non-matching value, including an empty one, is stored as DBNull.
				if(flg!=recBuff[7])
				{
					if(1==recBuff[7].Length)
					{
						row["時点修正率FLG"]=recBuff[7].ToString();
					}
					else
					{
						row["時点修正率FLG"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(8>=recBuff.Length)
				{
					if(0<row["時点修正率1"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率1"]=System.DBNull.Value;
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				// Rates are compared and stored trimmed, so " 0.98" matches a stored "0.98".
				flg=row["時点修正率1"].ToString();
				if(recBuff[8].Trim()!=flg)
				{
					if(0<recBuff[8].Length)
					{
						row["時点修正率1"]=recBuff[8].Trim();
					}
					else
					{
						row["時点修正率1"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(9>=recBuff.Length)
				{
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["時点修正1価格"].ToString();
				if(recBuff[9]!=flg)
				{
					if(0 < recBuff[9].Length)
					{
						row["時点修正1価格"]=long.Parse(recBuff[9]);
					}
					else
					{
						row["時点修正1価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(10>=recBuff.Length)
				{
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["時点修正率2"].ToString();
				if(recBuff[10].Trim()!=flg)
				{
					if(0<recBuff[10].Length)
					{
						row["時点修正率2"]=recBuff[10].Trim();
					}
					else
					{
						row["時点修正率2"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(11>=recBuff.Length)
				{
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["時点修正2価格"].ToString();
				if(recBuff[11]!=flg)
				{
					if(0 < recBuff[11].Length)
					{
						row["時点修正2価格"]=long.Parse(recBuff[11]);
					}
					else
					{
						row["時点修正2価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(12>=recBuff.Length)
				{
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["時点修正率3"].ToString();
				if(recBuff[12].Trim()!=flg)
				{
					if(0<recBuff[12].Length)
					{
						row["時点修正率3"]=recBuff[12].Trim();
					}
					else
					{
						row["時点修正率3"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(13>=recBuff.Length)
				{
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["時点修正3価格"].ToString();
				if(recBuff[13]!=flg)
				{
					if(0 < recBuff[13].Length)
					{
						row["時点修正3価格"]=long.Parse(recBuff[13]);
					}
					else
					{
						row["時点修正3価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(14>=recBuff.Length)
				{
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=row["状況類似番号"].ToString();
				if(recBuff[14]!=flg)
				{
					if(0 < recBuff[14].Length)
					{
						row["状況類似番号"]=recBuff[14];
					}
					else
					{
						row["状況類似番号"]=System.DBNull.Value;
					}
					cnt++;
				}
			}
			catch
			{
				// A parse or column failure resets the score, so the caller neither writes nor
				// counts this line and leaves the map alone.
				cnt=0;
			}
			return cnt;
		}
		//標準宅地
		int WriteInportHjn(StreamReader fr,string HjnTbl)
		{
			//'数と項目数のチェック
			const int MAX_COLUMNS=16;
			// Same flow as WriteInportRsn, but for DataKind.Hjn: the header has 16 fields, and
			// column 0 and column 15 must carry the expected titles. Each changed row is written
			// at once in its own Update inside a try. A database error is therefore logged against
			// its file line and counted, the line is left out of the map update, and the loop goes
			// on. All map objects are sent after the loop.
			string ruiji="M_RUIJI";
			m_ChangeAmObjects.Clear();
			CRsnErrLogFileIO ErrLog=new CRsnErrLogFileIO();
			// The log file name uses the prefix "HjnErr" and is otherwise built as in
			// WriteInportRsn.
			m_ErrLogName=CRsnCommon.GetErrLogPath()+Path.DirectorySeparatorChar+"HjnErr" + ErrLog.GetFileName();
			ErrLog.CreateFile(m_ErrLogName);
			//空ファイルチェック
			string[] buf=fr.ReadLine().Split(this.m_CharSepaStr);
			if(MAX_COLUMNS!=buf.Length)
			{
				m_ErrCnt++;
				ErrLog.Write("標準宅地データではありません。");
				ErrLog.Close();
				return 1;
			}
			//データ書式チェック
			if((buf[0]!="標準宅地番号")||(buf[15]!="状況類似地域番号"))
			{
				m_ErrCnt++;
				ErrLog.Write("標準宅地データではありません。");
				ErrLog.Close();
				return 1;
			}
			string conStr=CRsnCommon.GetConStr(m_RsnCommon.EditCityCode,false);
			OleDbConnection myConnection=new OleDbConnection(conStr);
			try
			{
				myConnection.Open();
			}
			catch
			{
				throw;
			}
			m_JkoNotbl=CRsnCommon.GetDataTable("SELECT JkoNo FROM "+ruiji,this.m_RsnCommon.EditCityCode);
			m_JkoView=new DataView(m_JkoNotbl);
			m_JkoView.Sort="JkoNo";
			//属性テーブルへ書き込み
			OleDbDataAdapter HjnAdapter=new OleDbDataAdapter();
			DataTable inDt=new DataTable(HjnTbl);
			m_NoList=new DataTable(HjnTbl);
			// The SELECT lists the 13 columns set by the UPDATE, plus EL, which keys the WHERE
			// clause and ChangeText. The parameter order below must follow the '?' markers.
			HjnAdapter.SelectCommand=new OleDbCommand("SELECT 標準宅地番号,基準宅地FLG,住所,価格,地区区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号,EL FROM "+HjnTbl,myConnection);
			HjnAdapter.UpdateCommand=new OleDbCommand("UPDATE "+HjnTbl+" SET 標準宅地番号" +" = ?,基準宅地FLG = ?,住所 = ?,価格=?,地区区分=?,時点修正率FLG=?,時点修正率1=?,時点修正1価格=?,時点修正率2=?,時点修正2価格=?,時点修正率3=?,時点修正3価格=?,状況類似番号=? WHERE EL"+" = ?",myConnection);
			HjnAdapter.UpdateCommand.Parameters.Add("標準宅地番号",OleDbType.VarChar,25,"標準宅地番号");
			HjnAdapter.UpdateCommand.Parameters.Add("基準宅地FLG",OleDbType.VarChar,1,"基準宅地FLG");
			HjnAdapter.UpdateCommand.Parameters.Add("住所",OleDbType.VarChar,254,"住所");
			HjnAdapter.UpdateCommand.Parameters.Add("価格",OleDbType.Integer,4,"価格");
			HjnAdapter.UpdateCommand.Parameters.Add("地区区分",OleDbType.VarChar,3,"地区区分");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正率FLG",OleDbType.VarChar,1,"時点修正率FLG");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正率1",OleDbType.VarChar,5,"時点修正率1");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正1価格",OleDbType.Integer,4,"時点修正1価格");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正率2",OleDbType.VarChar,5,"時点修正率2");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正2価格",OleDbType.Integer,4,"時点修正2価格");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正率3",OleDbType.VarChar,5,"時点修正率3");
			HjnAdapter.UpdateCommand.Parameters.Add("時点修正3価格",OleDbType.Integer,4,"時点修正3価格");
			HjnAdapter.UpdateCommand.Parameters.Add("状況類似番号",OleDbType.VarChar,25,"状況類似番号");
			HjnAdapter.UpdateCommand.Parameters.Add("EL",OleDbType.VarChar,31,"EL");
			HjnAdapter.Fill(m_NoList);
			m_NoListView=new DataView(m_NoList);
			m_NoListView.Sort="標準宅地番号";
			HjnAdapter.FillSchema(inDt,SchemaType.Mapped);
			int fileLine=2;
			while(-1!=fr.Peek())//行数
			{
				buf=fr.ReadLine().Split(this.m_CharSepaStr);
				if(0==ErrHjnCheck(buf,ErrLog,fileLine))
				{
					DataRow[] rsnRows;
					// Quotes are doubled as in WriteInportRsn, and the line is applied only when
					// exactly one row matches.
					rsnRows=m_NoList.Select("標準宅地番号 = '"+buf[0].Replace("'","''")+"'");
					if(1==rsnRows.Length)
					{
						int flg;
						flg=UpdateHjnRow(rsnRows[0],buf);
						if(0<flg)
						{
							try
							{
								// The one-row batch is written at once and cleared, both on
								// success and in the catch.
								inDt.ImportRow(rsnRows[0]);
								HjnAdapter.Update(inDt);
								inDt.Clear();
								m_UpdateCnt++;
							}
							catch(Exception e)
							{
								// The exception message goes to the log with the file line number.
								// flg is then set to 0 so that no map update follows for a row the
								// database did not accept.
								ErrLog.Write(fileLine.ToString()+"行目"+e.Message);
								inDt.Clear();
								flg=0;
								m_ErrCnt++;
							}
						}
						// Same score split as in WriteInportRsn: flg/100 is 1 to 5 only for a
						// rename, a change of column 2 to "1" or "2", or both.
						switch(flg/100)
						{
							case 1:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 2:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 3:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 4:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
							case 5:
								ChangeText(rsnRows[0]["EL"].ToString(),buf[1],buf[2]);
								break;
						}
					}
				}
				else
				{
					m_ErrCnt++;
				}
				fileLine++;
				if(0==fileLine%3)
				{
					m_RsnCommon.SetMainText(string.Format("読み込み中{0}/{1}",fileLine,m_FileGyo));
				}
			}
			m_RsnCommon.SetMainText(string.Format("読み込み中{0}/{1}",m_FileGyo,m_FileGyo));
			// Unlike WriteInportRsn, this importer sends all queued map objects in a single
			// UpdateItem call.
			if(0<m_ChangeAmObjects.Count)
			{
				//図形更新
				m_RsnCommon.SetMainText("図形更新中");
				int id=m_RsnCommon.GetMapClientID(m_RsnCommon.EditCityCode);
				m_RsnCommon.MapCtrl1.UpdateItem(id,m_ChangeAmObjects);
				m_ChangeAmObjects.Clear();
			}
			//テーブル解放
			HjnAdapter.Dispose();
			myConnection.Close();
			myConnection.Dispose();
			ErrLog.Close();
			m_JkoView.Dispose();
			m_JkoNotbl.Dispose();
			m_NoList.Dispose();
			m_NoListView.Dispose();
			return 0;
		}
		/// <summary>
		/// Validates one Hjn line of 7 to 16 fields and returns the number of problems it logged.
		/// The columns are shifted compared with ErrRsnCheck: address in column 4 (at most 254
		/// characters), district code in column 5, price in column 7, rate flag in column 8, rates
		/// in columns 9, 11 and 13, and their prices in columns 10, 12 and 14.
		/// </summary>
		int ErrHjnCheck(string[] recBuff,CRsnErrLogFileIO ErrLog,int LineCont)
		{
			int cnt=0;
			if(0 >= recBuff.Length)
			{
				//空
				ErrLog.Write(LineCont.ToString()+"行目列がありません。");
				return 1;
			}
			if((7>recBuff.Length)||(16<recBuff.Length))
			{
				//空
				ErrLog.Write(LineCont.ToString()+"行目項目が不正です。");
				return 1;
			}
			// The number must be 1 to 25 characters long and must exist in the loaded table. A
			// number that is too long gets the same message as a missing one.
			if((0==recBuff[0].Length)||(25<recBuff[0].Length))
			{
				//空
				ErrLog.Write(LineCont.ToString()+"行目 標準宅地番号がありません。");
				cnt++;
			}
			else
			{
				if(-1==m_NoListView.Find(recBuff[0]))
				//一致する標準宅地番号がない
				{
					ErrLog.Write(LineCont.ToString()+"行目 標準宅地番号一致しません。番号:"+recBuff[0]);
					cnt++;
				}
			}
			if((0<recBuff[1].Length)&&(0 <= m_NoListView.Find(recBuff[1])))
			{
				//すでに使用されている(現在の路線番号もチェック)
				ErrLog.Write(LineCont.ToString()+"行目 （新）標準宅地番号コードはすでに使用されています置き換えできません。番号:"+recBuff[1]);
				cnt++;
			}
			// Column 2 is parsed as a long and must equal 1 or 2; an empty or non-numeric value
			// fails through the catch.
			try
			{
				long flg=long.Parse(recBuff[2]);
				switch(flg)
				{
					case 1:
						break;
					case 2:
						break;
					default:
						ErrLog.Write(LineCont.ToString()+"行目 宅地フラグが不正です。(1 or 2) 宅地フラグ:"+recBuff[2]);
						cnt++;
						break;
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 宅地フラグが不正です。(1 or 2)宅地フラグ:"+recBuff[2]);
				cnt++;
			}
			if(254<recBuff[4].Length)
			{
				ErrLog.Write(LineCont.ToString()+"行目 住所は２５４文字までです。"+recBuff[4]);
				cnt++;
			}
			// The district code is optional; when given, it must be from 400 to 419.
			if(0<recBuff[5].Length)
			{
				try
				{
					long i=long.Parse(recBuff[5]);
					if((400>i)||(419<i))
					{
						ErrLog.Write(LineCont.ToString()+"行目 用途地区区分コードが不正です。(400～419) コード:"+recBuff[5]);
						cnt++;
					}
				}
				catch
				{
					ErrLog.Write(LineCont.ToString()+"行目 用途地区区分コードが不正です。(400～419) コード:"+recBuff[5]);
					cnt++;
				}
			}
			if(7>=recBuff.Length)
			{
				return cnt;
			}
			if(0<recBuff[7].Length)
			{
				try
				{
					long l=long.Parse(recBuff[7]);
				}
				catch
				{
					ErrLog.Write(LineCont.ToString()+"行目 価格が不正です。整数値をいれてください！ 価格:"+recBuff[7]);
					cnt++;
				}
			}
			if(8>=recBuff.Length)
			{
				return cnt;
			}
			if(0<recBuff[8].Length)
			{
				switch(recBuff[8].Trim())
				{
					case "1":
						break;
					case "2":
						break;
					case "3":
						break;
					case "4":
						break;
					case "5":
						break;
					default:
						ErrLog.Write(LineCont.ToString()+"行目 時点修正率フラグが不正です。(1～5) フラグ:"+recBuff[8]);
						cnt++;
						break;
				}
			}
			if(9>=recBuff.Length)
			{
				return cnt;
			}
			//時点修正率1Float
			//5桁以下の少数
			{
				// Here the length is checked before parsing. An empty value passes. More than 5
				// trimmed characters fails without parsing; otherwise double.Parse must succeed.
				// Example: "0.975" passes, and "1.0000" fails on length.
				string val=recBuff[9].Trim();
				if(0<val.Length)
				{
					if(5>=val.Length)
					{
						try
						{
							double d=double.Parse(val);
						}
						catch
						{
							ErrLog.Write(LineCont.ToString()+"行目 時点修正率1が不正です。(5桁までの少数)"+recBuff[9]);
							cnt++;
						}
					}
					else
					{
						ErrLog.Write(LineCont.ToString()+"行目 時点修正率1が不正です。(5桁までの少数)"+recBuff[9]);
						cnt++;
					}
				}
			}
			if(10>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[10].Length)
				{
					long l=long.Parse(recBuff[10]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正1価格が不正です。価格:"+recBuff[10]);
				cnt++;
			}
			if(11>=recBuff.Length)
			{
				return cnt;
			}
			//時点修正率2Float
			//5桁以下の少数
			{
				string val=recBuff[11].Trim();
				if(0<val.Length)
				{
					if(5>=val.Length)
					{
						try
						{
							double d=double.Parse(val);
						}
						catch
						{
							ErrLog.Write(LineCont.ToString()+"行目 時点修正率2が不正です。(5桁までの少数)"+recBuff[11]);
							cnt++;
						}
					}
					else
					{
						ErrLog.Write(LineCont.ToString()+"行目 時点修正率2が不正です。(5桁までの少数)"+recBuff[11]);
						cnt++;
					}
				}
			}
			if(12>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[12].Length)
				{
					long l=long.Parse(recBuff[12]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正2価格が不正です。価格:"+recBuff[12]);
				cnt++;
			}
			if(13>=recBuff.Length)
			{
				return cnt;
			}
			//時点修正率3Float
			//5桁以下の少数
			{
				string val=recBuff[13].Trim();
				if(0<val.Length)
				{
					if(5>=val.Length)
					{
						try
						{
							double d=double.Parse(val);
						}
						catch
						{
							ErrLog.Write(LineCont.ToString()+"行目 時点修正率3が不正です。(5桁までの少数)"+recBuff[13]);
							cnt++;
						}
					}
					else
					{
						ErrLog.Write(LineCont.ToString()+"行目 時点修正率3が不正です。(5桁までの少数)"+recBuff[13]);
						cnt++;
					}
				}
			}
			if(14>=recBuff.Length)
			{
				return cnt;
			}
			try
			{
				if(0<recBuff[14].Length)
				{
					long l=long.Parse(recBuff[14]);
				}
			}
			catch
			{
				ErrLog.Write(LineCont.ToString()+"行目 時点修正3価格が不正です。価格:"+recBuff[14]);
				cnt++;
			}
			if(15>=recBuff.Length)
			{
				return cnt;
			}
			if(0<recBuff[15].Length)
			{
				int index=0;
				index = m_JkoView.Find(recBuff[15]);
			}
			return cnt;
		}
		/// <summary>
		/// Same score scheme as UpdateRsnRow: 100 for a rename, plus 200 or 400 for the flag, plus
		/// 1 per other field, and 0 on an exception. Here the address and district code are stored
		/// as the text given, the price comes from column 7, and a rate longer than 5 characters
		/// becomes DBNull. A 7-field line clears the price along with every later field.
		/// </summary>
		int UpdateHjnRow(DataRow row,string[] recBuff)
		{
			int cnt=0;
			string flg;
			try
			{
				if(0 == recBuff.Length)
				{
					return cnt;
				}
				if((0<recBuff[1].Length)&&(recBuff[0].Trim()!=recBuff[1].Trim()))
				{
					row["標準宅地番号"]=recBuff[1].ToUpper();
					cnt=100;
				}
				if(row["基準宅地FLG"].ToString()!=recBuff[2])
				{
					// The flag is stored as given, without the lower-casing that UpdateRsnRow
					// applies.
					row["基準宅地FLG"]=recBuff[2];
					if(recBuff[2]=="1")
					{
						cnt += 200;
					}
					if(recBuff[2]=="2")
					{
						cnt += 400;
					}
				}
				if(row["住所"].ToString()!=recBuff[4])
				{
					if(0 < recBuff[4].Length)
					{
						row["住所"]=recBuff[4];
					}
					else
					{
						row["住所"]=System.DBNull.Value;
					}
					cnt++;
				}
				flg=row["地区区分"].ToString();
				if(row["地区区分"].ToString()!=recBuff[5])
				{
					if(0 < recBuff[5].Length)
					{
						row["地区区分"]=recBuff[5];
					}
					else
					{
						row["地区区分"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(7>=recBuff.Length)
				{
					if(0<row["価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率FLG"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率1"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["価格"]=System.DBNull.Value;
					row["時点修正率FLG"]=System.DBNull.Value;
					row["時点修正率1"]=System.DBNull.Value;
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				// The price is compared as text with column 7 and stored as a long; an empty
				// column stores DBNull.
				if(row["価格"].ToString()!=recBuff[7])
				{
					if(0<recBuff[7].Length)
					{
						row["価格"]=long.Parse(recBuff[7]);
					}
					else
					{
						row["価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(8>=recBuff.Length)
				{
					if(0<row["時点修正率FLG"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率1"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率FLG"]=System.DBNull.Value;
					row["時点修正率1"]=System.DBNull.Value;
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				if(row["時点修正率FLG"].ToString()!=recBuff[8])
				{
					if(0<recBuff[8].Length)
					{
						row["時点修正率FLG"]=recBuff[8];
					}
					else
					{
						row["時点修正率FLG"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(9>=recBuff.Length)
				{
					if(0<row["時点修正率1"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率1"]=System.DBNull.Value;
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				// The trimmed rate is compared and stored; a trimmed value longer than 5
				// characters is stored as DBNull instead.
				flg=recBuff[9].Trim();
				if(row["時点修正率1"].ToString()!=flg)
				{
					if(5>=flg.Length)
					{
						row["時点修正率1"]=flg;
					}
					else
					{
						row["時点修正率1"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(10>=recBuff.Length)
				{
					if(0<row["時点修正1価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正1価格"]=System.DBNull.Value;
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				if(row["時点修正1価格"].ToString()!=recBuff[10])
				{
					if(0<recBuff[10].Length)
					{
						row["時点修正1価格"]=long.Parse(recBuff[10]);
					}
					else
					{
						row["時点修正1価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(11>=recBuff.Length)
				{
					if(0<row["時点修正率2"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率2"]=System.DBNull.Value;
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=recBuff[11].Trim();
				if(row["時点修正率2"].ToString()!=flg)
				{
					if(5>=flg.Length)
					{
						row["時点修正率2"]=flg;
					}
					else
					{
						row["時点修正率2"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(12>=recBuff.Length)
				{
					if(0<row["時点修正2価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正2価格"]=System.DBNull.Value;
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				if(row["時点修正2価格"].ToString()!=recBuff[12])
				{
					if(0<recBuff[12].Length)
					{
						row["時点修正2価格"]=long.Parse(recBuff[12]);
					}
					else
					{
						row["時点修正2価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(13>=recBuff.Length)
				{
					if(0<row["時点修正率3"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正率3"]=System.DBNull.Value;
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				flg=recBuff[13].Trim();
				if(row["時点修正率3"].ToString()!=flg)
				{
					if(5>=flg.Length)
					{
						row["時点修正率3"]=flg;
					}
					else
					{
						row["時点修正率3"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(14>=recBuff.Length)
				{
					if(0<row["時点修正3価格"].ToString().Length)
					{
						cnt++;
					}
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["時点修正3価格"]=System.DBNull.Value;
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				if(row["時点修正3価格"].ToString()!=recBuff[14])
				{
					if(0<recBuff[14].Length)
					{
						row["時点修正3価格"]=long.Parse(recBuff[14]);
					}
					else
					{
						row["時点修正3価格"]=System.DBNull.Value;
					}
					cnt++;
				}
				if(15>=recBuff.Length)
				{
					if(0<row["状況類似番号"].ToString().Length)
					{
						cnt++;
					}
					row["状況類似番号"]=System.DBNull.Value;
					return cnt;
				}
				// Last column: it is compared untrimmed with the stored value, and an empty column
				// writes DBNull.
				flg=row["状況類似番号"].ToString();
				if(recBuff[15]!=flg)
				{
					if(0 < recBuff[15].Length)
					{
						row["状況類似番号"]=recBuff[15];
					}
					else
					{
						row["状況類似番号"]=System.DBNull.Value;
					}
					cnt++;
				}
			}
			catch
			{
				cnt=0;
			}
			return cnt;
		}
	}
}
