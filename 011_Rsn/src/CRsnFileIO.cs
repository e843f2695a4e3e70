/*
 * Imports and exports land-value records between delimited text files and database tables, for the
 * data kind fixed at construction. InportDialog and ExportDialog pick a file, and CheckExt sets
 * the field separator from its extension: a comma for .csv, a tab for .txt. On import, InPutText
 * opens the file and an error log, then hands the reader to InPortRsn, InPortHjn or InPortSzk.
 * Each importer checks the header, validates every line through its CheckSetRow method, reuses an
 * EL from the existing table when exactly one record matches, and writes accepted rows in batches
 * of 100. On export, OutText opens a Shift-JIS writer and one of four writers dumps a table under
 * a header line.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Data.OleDb;

using System.Windows.Forms;

namespace Rsn
{
	/// <summary>
	/// One instance serves one data kind. The dialog methods are the entry points; they store the
	/// owner form, the separator and the error state in fields that the private methods read later.
	/// </summary>
	public class CRsnFileIO
	{
		#region メンバー変数
		/// <summary>
		/// Only these two extensions pass CheckExt, so this filter and CheckExt must list the same
		/// file types.
		/// </summary>
		private const string m_Filter = "txtファイル (*.txt)|*.txt|csvファイル (*.csv)|*.csv";
		/// <summary>
		/// Maximum length accepted for a standard land number and for a similar-area number. It is
		/// also the parameter size of the matching M_ROSEN columns.
		/// </summary>
		private const int m_plngAttMaxNo = 25; //files.add「""」で絶対150字以内に。「,」まとめて「""」でない限り。とりあえず25でいってみます
		/// <summary>
		/// Prefixes of the per-kind error log file names; InPutText appends the name returned by
		/// CRsnErrLogFileIO.GetFileName() to one of them.
		/// </summary>
		private const string RSNERRLOG = "RsnReadErr";
		private const string HJNERRLOG = "HjnReadErr";
		private const string SZKERRLOG = "SzkReadErr";

		/// <summary>
		/// Chooses the dialog titles, the importer and the export writer.
		/// </summary>
		private DataKind m_Kind;
		/// <summary>
		/// Set by CheckExt. The string form is used when writing lines and the char form when
		/// splitting read lines.
		/// </summary>
		private string m_SepaStr;
		private char m_CharSepaStr;

		/// <summary>
		/// Set only after a successful import, to the chosen file's name without its directory.
		/// </summary>
		public string m_FileName;

		/// <summary>
		/// Three period labels that GetSyuseiKikan fills before export; they are placed in the rate
		/// and price column headers.
		/// </summary>
		string m_SyuseiKikan1;
		string m_SyuseiKikan2;
		string m_SyuseiKikan3;

		/// <summary>
		/// Number of rejected data lines in the current import. Any value above zero makes
		/// InPutText return false and keep the log.
		/// </summary>
		private int m_ErrCount = 0;
		/// <summary>
		/// Full path of the error log. It is cleared when the import throws, so InportDialog then
		/// shows the generic failure message instead of a path.
		/// </summary>
		private string m_ErrLogPath = "";
		private CRsnErrLogFileIO m_ErrLogFile;

		private CRsnCommon m_RsnCommon = null;

		/// <summary>
		/// Export writer, opened and closed by OutText and used by every export writer.
		/// </summary>
		private StreamWriter m_fs;
		/// <summary>
		/// Import reader and its underlying stream, both opened and closed inside InPutText.
		/// </summary>
		private StreamReader m_fr;
		private FileStream m_filemem;

		/// <summary>
		/// Start and end times in long-time format, shown in the completion message.
		/// </summary>
		private string m_StartTime;
		private string m_EndTime;
		/// <summary>
		/// Set by InportDialog. The importers set this form's cursor back to the wait cursor after
		/// pumping messages, so they need InportDialog to have stored it.
		/// </summary>
		private Form m_owner = null;
		#endregion

		#region function

		/// <summary>
		/// Stores the kind and the shared helper. The separator stays unset until CheckExt runs.
		/// </summary>
		public CRsnFileIO( DataKind kind, CRsnCommon common )
		{
			m_RsnCommon = common;

			m_Kind = kind;
		}
		/// <summary>
		/// Reads the three period labels for the edit city into the three fields through out
		/// parameters.
		/// </summary>
		private void GetSyuseiKikan()
		{
			m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode, out m_SyuseiKikan1, out m_SyuseiKikan2, out m_SyuseiKikan3);
		}

		//IN-PUT/OUT-PUT
		public bool InportDialog( Form owner, string filename )
		{
			// The filename argument is the database file the importers write into; the text file
			// to read comes from this dialog.
			OpenFileDialog d = new OpenFileDialog();
			d.Filter = m_Filter;
			d.CheckFileExists = true;
			d.CheckPathExists = true;
			// Stored before the import so the importers can restore the wait cursor after
			// Application.DoEvents.
			m_owner = owner;
			// A kind without a title here ends the method before the dialog opens.
			switch( m_Kind )
			{
				case DataKind.Rsn:
					d.Title = "路線価線データ読み込み";
					break;
				case DataKind.Hjn:
					d.Title = "標準宅地データ読み込み";
					break;
				case DataKind.Szk:
					d.Title = "相続税路線価データ読み込み";
					break;
				case DataKind.Tika:
					d.Title = "地価公示・地価調査データ読み込み";
					break;
				default:
					return false;
			}

			if( d.ShowDialog( owner ) == DialogResult.OK )
			{
				// CheckExt also sets the separator, so it must pass before InPutText splits any
				// line.
				if( !CheckExt( d.FileName ) ) {
					MessageBox.Show( "対象外の拡張子です。", "", MessageBoxButtons.OK, MessageBoxIcon.Information );
					return false;
				}
				// Pumps pending messages so the closed dialog is repainted away before the long
				// import starts.
				Application.DoEvents();
				owner.Cursor = Cursors.WaitCursor;
				m_RsnCommon.SetMainText( "データ読み込み中。しばらくお待ち下さい。");
				m_StartTime = string.Format( "{0:T}", DateTime.Now );
				if( InPutText( d.FileName , filename ) )
				{
					m_FileName = Path.GetFileName( d.FileName );
					m_EndTime = string.Format( "{0:T}", DateTime.Now );
					MessageBox.Show( "データ読み込みを終了しました。\n開始時間 " + m_StartTime +
						"\n終了時間 " + m_EndTime, d.Title, MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
				else
				{
					// A positive count with a path means rejected lines were logged. Otherwise the
					// failure came from too few lines, an I/O error or an exception. A header
					// mismatch also lands in the generic message, because it is logged without
					// counting and the log is then deleted.
					if( 0 < m_ErrCount && 0 < m_ErrLogPath.Length )
					{
						MessageBox.Show( "読み込みに失敗しました。\n読み込みエラーログ保存先:" + m_ErrLogPath,
							d.Title, MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
					else
						MessageBox.Show( "読み込みに失敗しました。\n不正なデータ可能性があります。確認してください。",
							d.Title, MessageBoxButtons.OK, MessageBoxIcon.Information );
					// Status text and cursor are reset here because this branch returns before the
					// common reset below.
					m_RsnCommon.SetMainText( "" );
					owner.Cursor = Cursors.Default;
					return false;
				}
			}
			else
				return false;
			m_RsnCommon.SetMainText( "" );
			owner.Cursor = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Asks for a save path and writes the current kind's table to it. Returns true whenever a
		/// path was chosen and its extension accepted, even when OutText fails; only the success
		/// message depends on OutText.
		/// </summary>
		public bool ExportDialog( Form owner )
		{
			SaveFileDialog d = new SaveFileDialog();
			d.Filter = m_Filter;
			// A name typed without an extension gets .csv, which CheckExt accepts.
			d.DefaultExt = "csv";
			d.OverwritePrompt = true;
			switch( m_Kind )
			{
				case DataKind.Rsn:
					d.Title = "路線価線データ出力";
					break;
				case DataKind.Hjn:
					d.Title = "標準宅地データ出力";
					break;
				case DataKind.Szk:
					d.Title = "相続税路線価データ出力";
					break;
				case DataKind.Tika:
					d.Title = "地価公示・地価調査データ出力";
					break;
				default:
					return false;
			}

			if( d.ShowDialog( owner ) == DialogResult.OK )
			{
				Application.DoEvents();
				if( !CheckExt( d.FileName ) ) {
					MessageBox.Show( "対象外の拡張子です。", "", MessageBoxButtons.OK, MessageBoxIcon.Information );
					return false;
				}
				owner.Cursor = Cursors.WaitCursor;
				// An existing file is removed first. OutText's writer is opened without append, so
				// it would overwrite the file in any case.
				if( File.Exists( d.FileName ) ) {
					File.Delete( d.FileName );
				}
				m_RsnCommon.SetMainText( "データ出力中。しばらくお待ち下さい。" );
				if( OutText( d.FileName ) )
					MessageBox.Show( "データ出力終了しました。", d.Title, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			else
			{
				owner.Cursor = Cursors.Default;
				return false;
			}
			owner.Cursor = Cursors.Default;
			m_RsnCommon.SetMainText( "" );
			return true;
		}

		/// <summary>
		/// The check is case-insensitive: "DATA.CSV" gives ".csv" after ToLower and selects the
		/// comma. Any other extension, or none, returns false and leaves the separator from the
		/// previous call unchanged.
		/// </summary>
		private bool CheckExt( string filename ) {
			string ext = Path.GetExtension( filename ).ToLower();
			switch( ext ) {
				default:
					return false;
				case ".csv":
					m_SepaStr = ",";
					m_CharSepaStr = ',';
					break;
				case ".txt":
					m_SepaStr = "\t";
					m_CharSepaStr = '\t';
					break;
			}
			return true;
		}

		/// <summary>
		/// Opens the text file, creates the error log for the kind and runs the matching importer.
		/// Returns true only when the importer returns true and no line was rejected. The log file
		/// is deleted whenever nothing was counted as rejected.
		/// </summary>
		private bool InPutText( string filename, string mdbfilename )
		{
			bool ret = false;

			int linecount = 0;
			m_ErrCount = 0;
			m_ErrLogPath = "";
			try {
				StreamReader sr;
				// This first pass only counts lines. A file with fewer than two lines, meaning
				// empty or a header alone, is refused before any log is created.
				sr = new StreamReader( filename, Encoding.Default );
				while( sr.Peek() != -1 )
				{
					string tempbuff = sr.ReadLine();
					linecount++;
				}
				sr.Close();

				if( linecount < 2 ) {
					return false;
				}

				// Reopened for the real read. FileShare.ReadWrite lets another process keep the
				// file open for writing meanwhile.
				m_filemem = new FileStream( filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
				// Read as Shift-JIS so the header names in the file compare equal to the string
				// literals in the importers.
				m_fr = new StreamReader( m_filemem, Encoding.GetEncoding( "shift-jis" ) );
			}
			catch {
				return ret;
			}

			try {
				//μlog open
				m_ErrLogFile = new CRsnErrLogFileIO();
				// DataKind.Tika has no case here, so ret stays false and no log file is created
				// for it.
				switch( m_Kind )
				{
					case DataKind.Rsn:
						m_ErrLogPath = CRsnCommon.GetErrLogPath()+Path.DirectorySeparatorChar+RSNERRLOG+m_ErrLogFile.GetFileName();
						m_ErrLogFile.CreateFile( m_ErrLogPath );
						ret = InPortRsn( m_fr, mdbfilename );
						break;
					case DataKind.Hjn:
						m_ErrLogPath = CRsnCommon.GetErrLogPath()+Path.DirectorySeparatorChar+HJNERRLOG+m_ErrLogFile.GetFileName();
						m_ErrLogFile.CreateFile( m_ErrLogPath );
						ret = InPortHjn( m_fr, mdbfilename );
						break;
					case DataKind.Szk:
						m_ErrLogPath = CRsnCommon.GetErrLogPath()+Path.DirectorySeparatorChar+SZKERRLOG+m_ErrLogFile.GetFileName();
						m_ErrLogFile.CreateFile( m_ErrLogPath );
						ret = InPortSzk( m_fr, mdbfilename );
						break;
				}
				// 読み込み結果がfalseでもトランザクション処理の関係上、常にデータの書込と編集ログ出力が行なわれる。
				// よって、ErrLogが出力された場合は保存先のパスを返す
				m_fr.Close();
				m_filemem.Close();
				m_ErrLogFile.Close();
				// A false importer result with no counted errors, such as a header mismatch, also
				// deletes the log.
				if( 0 < m_ErrCount ) {
					ret = false;
				}
				else {
					m_ErrLogFile.DeleteFile();
				}
			}
			catch {
				// エラー時はエラー件数とパスを初期化
				m_ErrCount = 0;
				m_ErrLogPath = "";
				return false;
			}

			return ret;
		}

		/// <summary>
		/// Imports standard-land rows into M_HYOJN through the adapter for mdbfile. Expects a
		/// 16-field header whose first and last names match, and 7 to 16 fields on each later line.
		/// </summary>
		bool InPortHjn( StreamReader fr, string mdbfile )
		{
			string tempbuff;
			string[] recBuff;
			string layername = "M_HYOJN";
			OleDbDataAdapter adp = null;
			DataTable tbl = new DataTable( layername );
			DataRow row;
			DataTable mcache = null;
			int lin = 1;
			// elid counts accepted rows. It supplies new EL values and drives batch flushing.
			int elid = 0;
			//ヘッダーがあるか確認
			tempbuff = fr.ReadLine();
			recBuff = tempbuff.Split( m_CharSepaStr );
			try {
				if( recBuff.Length != 16 ) {
					m_ErrLogFile.Write( "1行目ヘッダーが違います。" );
					return false;
				}
				if( recBuff[0] != "標準宅地番号" || recBuff[15] != "状況類似地域番号" ) {
					m_ErrLogFile.Write( "1行目ヘッダーが違います。" );
					return false;
				}
				// Existing EL and number pairs from the edit city's table, searched for each row
				// so an existing EL can be kept.
				mcache = CRsnCommon.GetDataTable( "SELECT EL,標準宅地番号 FROM M_HYOJN", m_RsnCommon.EditCityCode );
				adp = CRsnCommon.GetDataAdapter( "SELECT * FROM " + layername, CRsnCommon.GetCatFileMdbConStr( mdbfile ) );
				// FillSchema gives tbl the target table's columns and types, so NewRow has every
				// field HjnCheckSetRow sets.
				adp.FillSchema( tbl, SchemaType.Mapped );
				while( fr.Peek() != -1 ) {
					tempbuff = fr.ReadLine();
					recBuff = tempbuff.Split( m_CharSepaStr );
					// HjnCheckSetRow reads indexes up to 6 without a length check, so shorter
					// lines are rejected here. Longer lines are rejected as well.
					if( 7 <= recBuff.Length && recBuff.Length <= 16 )
					{
						row = tbl.NewRow();
						if( HjnCheckSetRow( row, recBuff ) ) {
							// Single quotes are doubled so the number forms a valid string literal
							// in the DataTable filter; for example, A'1 becomes 'A''1'.
							DataRow[] hitrows = mcache.Select( "標準宅地番号 = '" + recBuff[0].Replace( "'", "''" ) + "'" );
							// Only a unique match reuses its EL. No match or several matches give
							// the running count as text: the third accepted row gets "2".
							if( hitrows.Length == 1 ) {
								row["EL"] = hitrows[0]["EL"];
							}
							else {
								row["EL"] = elid.ToString();
							}
							tbl.Rows.Add( row );
							//トランザクション処理を利用し、SQL処理は時点修正値の確認処理が全てOKの場合のみ実行
							elid++;
						}
						else {
							m_ErrLogFile.Write( (lin+1) + "行目に不備があります確認してください。" );
							m_ErrCount++;
						}
					}
					else {
						m_ErrLogFile.Write( (lin+1) + "行目に不備があります確認してください。" );
						m_ErrCount++;
					}
					lin++;
					// Checked after every line, so rows 0 to 99 are sent and cleared when elid
					// reaches 100. The check also fires while elid stays on a multiple after
					// rejected lines, including before the first accepted row; an empty table then
					// has nothing to send.
					if( elid % 100 == 0 ) {
						m_RsnCommon.SetMainText( "データ読み込み中。しばらくお待ち下さい。" + elid.ToString() );
						adp.Update( tbl );
						tbl.Rows.Clear();
					}
					// Every tenth accepted row the UI is pumped, and the wait cursor is set again
					// afterwards.
					if( elid % 10 == 0 ) {
						Application.DoEvents();
						m_owner.Cursor = Cursors.WaitCursor;
					}
				}
				// Sends the last partial batch, for example the final 37 rows of 237.
				if( 0 < tbl.Rows.Count ) {
					adp.Update( tbl );
				}
				mcache.Dispose();
				tbl.Dispose();
				adp.Dispose();
			}
			catch {
				// Any exception ends the import with false. Rows from batches already sent stay
				// written.
				if( mcache != null ) {
					mcache.Dispose();
				}
				tbl.Dispose();
				if( adp != null ) {
					adp.Dispose();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Validates one standard-land line and copies its fields into row. It returns false when
		/// any checked field is bad but keeps filling later fields, stopping early only when the
		/// line runs out. Field 0 must be 1 to 25 characters, or nothing is set.
		/// </summary>
		bool HjnCheckSetRow( DataRow row, string[] recBuff )
		{
			bool ret = true;
			if( recBuff[0].Length == 0 || m_plngAttMaxNo < recBuff[0].Length ) {
				return false;
			}
			// Every row that passes the number check gets the period flag "2", which is not read
			// from the file.
			row["時点修正率FLG"] = "2";
			if( 0 < recBuff[0].Length ) {
				row["標準宅地番号"] = recBuff[0];
			}
			else {
				ret = false;
			}
			try {
				// Field 2 must parse as a whole number. A value outside 1..2 is not stored, but
				// the row stays valid.
				long i = long.Parse( recBuff[2] );
				if( 1 <= i && i <= 2 ) {
					row["基準宅地FLG"] = i.ToString();
				}
			}
			catch {
				row["基準宅地FLG"] = DBNull.Value;
				ret = false;
			}
			// An address longer than 254 characters is cut to its first 253.
			if( 254 < recBuff[4].Length ) {
				row["住所"] = recBuff[4].Substring( 0, 253 );
			}
			else {
				row["住所"] = recBuff[4];
			}
			// A field 5 value outside 400..419 is stored as null without rejecting the row; only a
			// non-numeric value rejects it.
			try {
				row["地区区分"] = DBNull.Value;
				if( 0 < recBuff[5].Length ) {
					long i = long.Parse( recBuff[5] );
					if( 400 <= i && i <= 419 ) {
						row["地区区分"] = i.ToString();
					}
				}
			}
			catch {
				ret = false;
			}
			//recBuff[6] = 標準価格順位
			if( recBuff.Length <= 7 ) {
				return ret;
			}
			try {
				row["価格"] = DBNull.Value;
				if( 0 < recBuff[7].Length ) {
					long p = long.Parse( recBuff[7] );
					row["価格"] = p.ToString();
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 9 ) {
				return ret;
			}
			// A rate must parse as a number and be at most five characters, and the text itself is
			// stored. So "0.985" is kept as written, while "0.9850" rejects the row.
			try {
				if( 0 < recBuff[9].Length ) {
					double p = double.Parse( recBuff[9] );
					if( 5 < recBuff[9].Length ) {
						ret = false;
					}
					else {
						row["時点修正率1"] = recBuff[9];
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 10 ) {
				return ret;
			}
			try {
				// Prices are whole numbers stored as long; an empty field leaves null.
				row["時点修正1価格"] = DBNull.Value;
				if( 0 < recBuff[10].Length ) {
					long p = long.Parse( recBuff[10] );
					row["時点修正1価格"] = p;
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 11 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[11].Length ) {
					double p = double.Parse( recBuff[11] );
					if( 5 < recBuff[11].Length ) {
						ret = false;
					}
					else {
						row["時点修正率2"] = recBuff[11];
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 12 ) {
				return ret;
			}
			try {
				row["時点修正2価格"] = DBNull.Value;
				if( 0 < recBuff[12].Length ) {
					long p = long.Parse( recBuff[12] );
					row["時点修正2価格"] = p;
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 13 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[13].Length ) {
					double p = double.Parse( recBuff[13] );
					if( 5 < recBuff[13].Length ) {
						ret = false;
					}
					else {
						row["時点修正率3"] = recBuff[13];
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 14 ) {
				return ret;
			}
			try {
				row["時点修正3価格"] = DBNull.Value;
				if( 0 < recBuff[14].Length ) {
					long p = long.Parse( recBuff[14] );
					row["時点修正3価格"] = p;
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 15 ) {
				return ret;
			}
			// The similar-area number in field 15 has the same 25-character limit as field 0.
			if( m_plngAttMaxNo < recBuff[15].Length ) {
				ret = false;
			}
			else {
				row["状況類似番号"] = recBuff[15];
			}
			return ret;
		}

		/// <summary>
		/// Imports inheritance-tax route rows into M_SOUZOKU with the same flow as InPortHjn. Here
		/// the 10-field header check sits inside the try, each line needs at least 9 fields, and
		/// existing EL values are matched by LINKNO.
		/// </summary>
		bool InPortSzk( StreamReader fr, string mdbfile )
		{
			//ヘッダーがあるか確認
			string layername = "M_SOUZOKU";
			string tempbuff;
			string[] recBuff;
			OleDbDataAdapter adp = null;
			DataTable tbl = new DataTable( layername );
			DataRow row;
			DataTable mcache = null;
			int lin = 1;
			int elid = 0;

			try {
				tempbuff = fr.ReadLine();
				recBuff = tempbuff.Split( m_CharSepaStr );
				if( recBuff.Length != 10 ) {
					m_ErrLogFile.Write( "1行目ヘッダーが違います。" );
					return false;
				}
				if( recBuff[0] != "市区町村コード" || recBuff[9] != "備考" ) {
					m_ErrLogFile.Write( "1行目ヘッダーが違います。" );
					return false;
				}
				mcache = CRsnCommon.GetDataTable( "SELECT EL,LINKNO FROM M_SOUZOKU", m_RsnCommon.EditCityCode );
				adp = CRsnCommon.GetDataAdapter( "SELECT * FROM " + layername, CRsnCommon.GetCatFileMdbConStr( mdbfile ) );
				adp.FillSchema( tbl, SchemaType.Mapped );

				while( fr.Peek() != -1 ) {
					tempbuff = fr.ReadLine();
					recBuff = tempbuff.Split( m_CharSepaStr );
					// SzkCheckSetRow reads indexes 0 to 7 unchecked and tests the length before
					// reading index 9. Fields after the tenth are ignored rather than rejected.
					if( recBuff.Length >= 9 )
					{
						row = tbl.NewRow();
						if( SzkCheckSetRow( row, recBuff ) ) {
							// LINKNO is a numeric column, so the filter value is not quoted. It
							// has already been checked as a long by SzkCheckSetRow, and an empty
							// value matches no row.
							DataRow[] hitrows = ( recBuff[3].Length == 0 ) ? new DataRow[0] : mcache.Select( "LINKNO = " + recBuff[3].Trim() );
							if( hitrows.Length == 1 ) {
								row["EL"] = hitrows[0]["EL"];
							}
							else {
								row["EL"] = elid.ToString();
							}
							tbl.Rows.Add( row );
							//トランザクション処理を利用し、SQL処理は時点修正値の確認処理が全てOKの場合のみ実行
							elid++;
						}
						else {
							m_ErrLogFile.Write( (lin+1) + "行目に不備があります確認してください。" );
							m_ErrCount++;
						}
					}
					else {
						m_ErrLogFile.Write( (lin+1) + "行目に不備があります確認してください。" );
						m_ErrCount++;
					}
					lin++;
					// Same batch rule as InPortHjn: every 100 accepted rows are sent and then
					// cleared.
					if( elid % 100 == 0 ) {
						m_RsnCommon.SetMainText( "データ読み込み中。しばらくお待ち下さい。" + elid.ToString() );
						adp.Update( tbl );
						tbl.Rows.Clear();
					}
					if( elid % 10 == 0 ) {
						Application.DoEvents();
						m_owner.Cursor = Cursors.WaitCursor;
					}
				}
				if( 0 < tbl.Rows.Count ) {
					adp.Update( tbl );
				}
				mcache.Dispose();
				tbl.Dispose();
				adp.Dispose();
			}
			catch {
				tbl.Dispose();
				if( mcache != null ) {
					mcache.Dispose();
				}
				if( adp != null ) {
					adp.Dispose();
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Validates one inheritance-tax line into row. It sets ret to false for each bad field but
		/// continues; fields 2, 6 and 8 are never read.
		/// </summary>
		bool SzkCheckSetRow( DataRow row, string[] recBuff )
		{
			bool ret = true;
			try {
				if( 0 < recBuff[0].Length ) {
					// City and office codes are padded to five digits, so "131" becomes "00131"; a
					// longer value keeps all its digits.
					long p = long.Parse( recBuff[0] );
					row["S_CODE"] = p.ToString( "00000" );
				}
				else {
					ret = false;
				}
			}
			catch {
				ret = false;
			}
			try {
				if( 0 < recBuff[1].Length ) {
					long p = long.Parse( recBuff[1] );
					row["Z_CODE"] = p.ToString( "00000" );
				}
				else {
					ret = false;
				}
			}
			catch {
				ret = false;
			}
			try {
				// LINKNO and ROSEN_K are optional. An empty field leaves them unset; a non-numeric
				// one rejects the row and stores null.
				if( recBuff[3].Length != 0 ) {
					long p = long.Parse( recBuff[3] );
					row["LINKNO"] = p;
				}
			}
			catch {
				ret = false;
				row["LINKNO"] = DBNull.Value;
			}
			try {
				if( recBuff[4].Length != 0 ) {
					long p = long.Parse( recBuff[4] );
					row["ROSEN_K"] = p;
				}
			}
			catch {
				ret = false;
				row["ROSEN_K"] = DBNull.Value;
			}
			// The leasehold code must be one letter from A to G in either case and is stored in
			// upper case, so "c" becomes "C". An empty code rejects the row.
			if( 0 < recBuff[5].Length ) {
				switch( recBuff[5].ToUpper() ) {
					case "A":
					case "B":
					case "C":
					case "D":
					case "E":
					case "F":
					case "G":
						row["SHAKUCHI"] = recBuff[5].ToUpper();
						break;
					default:
						ret = false;
						break;
				}
			}
			else {
				ret = false;
			}
			//recBuff[6] = 標準宅地番号
			try {
				// A district code outside 1..7 rejects the row; an empty one leaves null.
				row["CHIKU_K"] = DBNull.Value;
				if( 0 < recBuff[7].Length ) {
					long val = long.Parse( recBuff[7] );
					if( 1 <= val && val <= 7 ) {
						row["CHIKU_K"] = val;
					}
					else {
						ret = false;
					}
				}
			}
			catch {
				ret = false;
			}
			// A nine-field line has no comment field.
			if( recBuff.Length == 9 ) {
				return ret;
			}
			// A comment over 255 characters keeps its first 255; an empty comment leaves the
			// column unset.
			if( 255 < recBuff[9].Length ) {
				row["COMMENT"] = recBuff[9].Substring( 0, 255 );
			}
			else if( recBuff[9].Length != 0 ) {
				row["COMMENT"] = recBuff[9];
			}
			return ret;
		}

		private bool AttChangeRsnRsnFactor()
		{
			return false;
		}

		private bool AttChangeRsn()
		{
			return false;
		}

		private bool AttChangeRsnRuiji()
		{
			return false;
		}

		private bool AttChangeRsnHyojn()
		{
			return false;
		}

		/// <summary>
		/// Adds one parameter per ? in the M_ROSEN insert, each bound to the same-named source
		/// column. OleDb matches ? markers by position, so this order must follow the INSERT column
		/// list in InPortRsn. Sizes are text lengths, or 4 bytes for integers.
		/// </summary>
		private void SetRsn_InsertParameters( OleDbCommand cmd )
		{
			cmd.Parameters.Add( "EL", OleDbType.VarChar, 31, "EL" );
			cmd.Parameters.Add( "路線番号", OleDbType.VarChar, m_plngAttMaxNo, "路線番号" );
			cmd.Parameters.Add( "主要街路FLG", OleDbType.VarChar, 1, "主要街路FLG" );
			cmd.Parameters.Add( "路線価格", OleDbType.Integer, 4, "路線価格" );
			cmd.Parameters.Add( "用途区分", OleDbType.VarChar, 3, "用途区分" );
			cmd.Parameters.Add( "時点修正率FLG", OleDbType.VarChar, 1, "時点修正率FLG" );
			cmd.Parameters.Add( "時点修正率1", OleDbType.VarChar, 5, "時点修正率1" );
			cmd.Parameters.Add( "時点修正1価格", OleDbType.Integer, 4, "時点修正1価格" );
			cmd.Parameters.Add( "時点修正率2", OleDbType.VarChar, 5, "時点修正率2" );
			cmd.Parameters.Add( "時点修正2価格", OleDbType.Integer, 4, "時点修正2価格" );
			cmd.Parameters.Add( "時点修正率3", OleDbType.VarChar, 5, "時点修正率3" );
			cmd.Parameters.Add( "時点修正3価格", OleDbType.Integer, 4, "時点修正3価格" );
			cmd.Parameters.Add( "状況類似番号", OleDbType.VarChar, m_plngAttMaxNo, "状況類似番号" );
		}

		/// <summary>
		/// Imports route-value rows into M_ROSEN over its own connection and an explicit insert
		/// command, with the same per-line flow as InPortHjn. Expects a 15-field header and 7 to 15
		/// fields on each line.
		/// </summary>
		bool InPortRsn( StreamReader fr, string mdbfilename )
		{
			string tempbuff;
			string[] recBuff;
			OleDbConnection cn;
			OleDbDataAdapter adp = null;
			DataTable tbl = new DataTable( "M_ROSEN" );
			DataRow row;
			DataTable mcache = null;
			int elid = 0;
			int lin = 1;

			// The header is checked before the connection opens. Opening happens inside the try,
			// so a failure there is caught and the connection is disposed.
			string cnstr = CRsnCommon.GetCatFileMdbConStr( mdbfilename );
			cn = new OleDbConnection( cnstr );
			
			//ヘッダーがあるか確認
			tempbuff = fr.ReadLine();
			recBuff = tempbuff.Split( m_CharSepaStr );
			if( recBuff.Length != 15 ) {
				m_ErrLogFile.Write( "1行目ヘッダーが違います。" );
				return false;
			}
			if( recBuff[0] != "路線価番号" || recBuff[14] != "状況類似地域番号" ) {
				m_ErrLogFile.Write( "1行目ヘッダーが違います。" );
				return false;
			}
			try {
				mcache = CRsnCommon.GetDataTable( "SELECT EL,路線番号 FROM M_ROSEN", m_RsnCommon.EditCityCode );
				cn.Open();
				// The select lists the same columns as the insert, so the schema that FillSchema
				// builds matches the insert parameters.
				adp = new OleDbDataAdapter( "SELECT EL,路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号 FROM M_ROSEN", cn );
				adp.FillSchema( tbl, SchemaType.Mapped );

				// Every row sent is newly added, so Update uses only this InsertCommand.
				adp.InsertCommand = cn.CreateCommand();
				adp.InsertCommand.CommandText = "INSERT INTO M_ROSEN (EL,路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?)";
				
				SetRsn_InsertParameters( adp.InsertCommand );
				while( fr.Peek() != -1 ) {
					tempbuff = fr.ReadLine();
					recBuff = tempbuff.Split( m_CharSepaStr );
					if( 7 <= recBuff.Length && recBuff.Length <= 15 )
					{
						row = tbl.NewRow();
						if( RsnCheckSetRow( row, recBuff, lin ) ) {
							DataRow[] hitrows = mcache.Select( "路線番号 = '" + recBuff[0].Replace( "'", "''" ) + "'" );
							if( hitrows.Length == 1 ) {
								row["EL"] = hitrows[0]["EL"];
							}
							else {
								row["EL"] = elid.ToString();
							}
							tbl.Rows.Add( row );
							//トランザクション処理を利用し、SQL処理は時点修正値の確認処理が全てOKの場合のみ実行
							elid++;
						}
						else {
							m_ErrLogFile.Write( (lin+1) + "行目に不備があります確認してください。" );
							m_ErrCount++;
						}
					}
					else {
						m_ErrLogFile.Write( (lin+1) + "行目に不備があります確認してください。" );
						m_ErrCount++;
					}
					lin++;
					// Unlike the other importers, this one sends a batch only when rows are
					// waiting.
					if( elid % 100 == 0 ) {
						if( 0 < tbl.Rows.Count ) {
							adp.Update( tbl );
							tbl.Rows.Clear();
						}
					}
					// Progress text and UI pumping run here every tenth accepted row, not every
					// hundredth.
					if( elid % 10 == 0 ) {
						m_RsnCommon.SetMainText( "データ読み込み中。しばらくお待ち下さい。" + elid.ToString() );
						Application.DoEvents();
						m_owner.Cursor = Cursors.WaitCursor;
					}
				}
				if( 0 < tbl.Rows.Count ) {
					adp.Update( tbl );
				}
				mcache.Dispose();
				tbl.Dispose();
				adp.Dispose();
				cn.Close();
				cn.Dispose();
			}
			catch {
				tbl.Dispose();
				if( mcache != null ) {
					mcache.Dispose();
				}
				if( adp != null ) {
					adp.Dispose();
				}
				cn.Close();
				cn.Dispose();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Validates one route-value line into row. Field 0 must be non-empty, field 2 a
		/// main-street flag, field 4 a whole-number price and field 5 a use code in 400..419;
		/// fields 1, 3 and 6 are not read. A shorter line returns what it has, as in
		/// HjnCheckSetRow.
		/// </summary>
		bool RsnCheckSetRow( DataRow row, string[] recBuff, int line )
		{
			bool ret = true;
			if( 0 < recBuff[0].Length ) {
				row["路線番号"] = recBuff[0];
			}
			else {
				ret = false;
			}
			if( CheckGairoFlg( recBuff[2] ) ) {
				row["主要街路FLG"] = recBuff[2];
			}
			else {
				ret = false;
			}
			try {
				if( 0 < recBuff[4].Length ) {
					long val = long.Parse( recBuff[4] );
					row["路線価格"] = val;
				}
			}
			catch {
				ret = false;
			}
			try {
				if( 0 < recBuff[5].Length ) {
					long val = long.Parse( recBuff[5] );
					// Unlike HjnCheckSetRow, an out-of-range use code rejects the row.
					if( 400 <= val && val <= 419 ) {
						row["用途区分"] = val.ToString();
					}
					else {
						ret = false;
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 7 ) {
				return ret;
			}
			// Field 7 must be numeric when present, or the row is rejected.
			try {
				if( 0 < recBuff[7].Length ) {
					long val = long.Parse( recBuff[7] );
					if( 0 <= val && val <= 3 ) {
						row["時点修正率FLG"] = val.ToString();
					}
				}
			}
			catch {
				ret = false;
			}
			row["時点修正率FLG"] = "2";
			if( recBuff.Length <= 8 ) {
				return ret;
			}
			try {
				// Rates are kept as text of at most five characters after a numeric parse. For
				// example, "1.02" is kept, while "1.0200" rejects the row.
				if( 0 < recBuff[8].Length ) {
					double pr = double.Parse( recBuff[8] );
					if( recBuff[8].Length <= 5 ) {
						row["時点修正率1"] = recBuff[8];
					}
					else {
						ret = false;
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 9 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[9].Length ) {
					long val = long.Parse( recBuff[9] );
					row["時点修正1価格"] = val;
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 10 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[10].Length ) {
					double pr = double.Parse( recBuff[10] );
					if( recBuff[10].Length <= 5 ) {
						row["時点修正率2"] = recBuff[10];
					}
					else {
						ret = false;
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 11 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[11].Length ) {
					long val = long.Parse( recBuff[11] );
					row["時点修正2価格"] = val;
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 12 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[12].Length ) {
					double pr = double.Parse( recBuff[12] );
					if( recBuff[12].Length <= 5 ) {
						row["時点修正率3"] = recBuff[12];
					}
					else {
						ret = false;
					}
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 13 ) {
				return ret;
			}
			try {
				if( 0 < recBuff[13].Length ) {
					long val = long.Parse( recBuff[13] );
					row["時点修正3価格"] = val;
				}
			}
			catch {
				ret = false;
			}
			if( recBuff.Length <= 14 ) {
				return ret;
			}
			// No length check is made here; the insert parameter for this column has size
			// m_plngAttMaxNo.
			if( 0 < recBuff[14].Length ) {
				row["状況類似番号"] = recBuff[14];
			}
			return ret;
		}

		/// <summary>
		/// Accepts exactly "1" or "2". Values such as " 1" or "01" fail, because nothing is trimmed
		/// or parsed.
		/// </summary>
		private bool CheckGairoFlg( string flg )
		{
			if( flg.Length == 0 ) return false;

			switch( flg )
			{
				case "1":
				case "2":
					return true;
			}
			return false;
		}

		private bool CopyTbl( string srctbl, string desttbl )
		{
			bool ret = true;
			string sql = "INSERT INTO "+desttbl+" SELECT * FROM "+srctbl;
			string cnstr = CRsnCommon.GetConStr( m_RsnCommon.EditCityCode, false );
			OleDbConnection cn = new OleDbConnection( cnstr );
			try {
				cn.Open();
			}
			catch {
				cn.Dispose();
				throw;
			}

			OleDbCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;

			try {
				cmd.ExecuteNonQuery();
			}
			catch( Exception ex ) {
				CRsnCommon.ShowErrMessage( ex );
				ret = false;
			}
			finally {
				cmd.Dispose();
				cn.Close();
				cn.Dispose();
			}

			return ret;
		}

		/// <summary>
		/// Opens the target file for overwrite in Shift-JIS, loads the period labels and runs the
		/// writer for the kind. A file that cannot be opened returns false before any query.
		/// </summary>
		private bool OutText( string filename )
		{
			bool ret = false;

			try {
				m_fs = new StreamWriter( filename, false, Encoding.GetEncoding( "shift-jis" ) );
			}
			catch {
				return ret;
			}

			// Must run before a writer, since the Rsn and Hjn headers read the three labels.
			GetSyuseiKikan();
			switch( m_Kind )
			{
				case DataKind.Rsn:
					ret = RsnOutText();
					break;
				case DataKind.Hjn:
					ret = HjnOutText();
					break;
				case DataKind.Szk:
					ret = SozokOutText();
					break;
				case DataKind.Tika:
					ret = TikaOutText();
					break;
			}

			m_fs.Close();
			return ret;
		}

		/// <summary>
		/// Writes the M_ROSEN rows of the edit city under a 15-column header, joining fields with
		/// the separator without quoting.
		/// </summary>
		bool RsnOutText()
		{
			string writebuff;
			string sql = "SELECT 路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号 FROM M_ROSEN";
			DataTable tbl = CRsnCommon.GetDataTable( sql, m_RsnCommon.EditCityCode );
			writebuff = "路線価番号" + m_SepaStr +
							"路線価番号(新)" + m_SepaStr +
							"街路種別コード" + m_SepaStr +
							"街路種別項目" + m_SepaStr +
							"路線価(円/㎡)" + m_SepaStr +
							"用途地区区分コード" + m_SepaStr +
							"用途地区項目" + m_SepaStr +
							"時点修正率期間コード" + m_SepaStr +
							"時点修正率(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr +
							"時点修正価格(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr +
							"時点修正率(" + m_SyuseiKikan2.Trim() + ")" + m_SepaStr +
							"時点修正価格(" + m_SyuseiKikan2.Trim() + ")" + m_SepaStr +
							"時点修正率(" + m_SyuseiKikan3.Trim() + ")" + m_SepaStr +
							"時点修正価格(" + m_SyuseiKikan3.Trim() + ")" + m_SepaStr +
							"状況類似地域番号" + Environment.NewLine;
			m_fs.Write( writebuff );
			foreach( DataRow row in tbl.Rows ) {
				// The second column is always empty. Each code is followed by its name from
				// CRsnAttCmn, or "未入力" when the lookup returns an empty string.
				m_fs.Write( row["路線番号"].ToString() + m_SepaStr +
							m_SepaStr + 
							row["主要街路FLG"].ToString() + m_SepaStr +
							RetRelTab_GAIRO( row["主要街路FLG"].ToString() ) + m_SepaStr +
							row["路線価格"].ToString() + m_SepaStr +
							row["用途区分"].ToString() + m_SepaStr +
							RetRelTab_YOUTO( row["用途区分"].ToString() ) + m_SepaStr +
							row["時点修正率FLG"].ToString() + m_SepaStr +
							row["時点修正率1"].ToString() + m_SepaStr +
							row["時点修正1価格"].ToString() + m_SepaStr +
							row["時点修正率2"].ToString() + m_SepaStr +
							row["時点修正2価格"].ToString() + m_SepaStr +
							row["時点修正率3"].ToString() + m_SepaStr +
							row["時点修正3価格"].ToString() + m_SepaStr +
							row["状況類似番号"].ToString() + Environment.NewLine
							);
			}
			tbl.Dispose();
			return true;
		}

		/// <summary>
		/// Writes M_HYOJN in the same layout as RsnOutText, with the address in the fifth column.
		/// </summary>
		bool HjnOutText()
		{
			string writebuff;
			string sql = "SELECT * FROM M_HYOJN";
			DataTable tbl = CRsnCommon.GetDataTable( sql, m_RsnCommon.EditCityCode );
			string jusho;
			writebuff = "標準宅地番号" + m_SepaStr +
							"標準宅地番号(新)" + m_SepaStr +
							"基準・標準宅地コード" + m_SepaStr +
							"基準・標準宅地項目" + m_SepaStr +
							"所在" + m_SepaStr +
							"用途地区区分コード" + m_SepaStr +
							"用途地区項目" + m_SepaStr +
							"価格(円/㎡)" + m_SepaStr +
							"時点修正率期間コード" + m_SepaStr +
							"時点修正率(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr +
							"時点修正価格(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr +
							"時点修正率(" + m_SyuseiKikan2 + ")" + m_SepaStr +
							"時点修正価格(" + m_SyuseiKikan2 + ")" + m_SepaStr +
							"時点修正率(" + m_SyuseiKikan3 + ")" + m_SepaStr +
							"時点修正価格(" + m_SyuseiKikan3 + ")" + m_SepaStr +
							"状況類似地域番号" + Environment.NewLine;
			m_fs.Write( writebuff );
			foreach( DataRow row in tbl.Rows ) {
				jusho = row["住所"].ToString();
				m_fs.Write( row["標準宅地番号"].ToString() + m_SepaStr +
							m_SepaStr +	//"標準宅地番号(新)"
							row["基準宅地FLG"].ToString() + m_SepaStr +
							RetRelTab_KIJUN( row["基準宅地FLG"].ToString() ) + m_SepaStr +
							jusho + m_SepaStr +
							row["地区区分"].ToString() + m_SepaStr +
							RetRelTab_YOUTO( row["地区区分"].ToString() ) + m_SepaStr +
							row["価格"].ToString() + m_SepaStr +
							row["時点修正率FLG"].ToString() + m_SepaStr +
							row["時点修正率1"].ToString() + m_SepaStr +
							row["時点修正1価格"].ToString() + m_SepaStr +
							row["時点修正率2"].ToString() + m_SepaStr +
							row["時点修正2価格"].ToString() + m_SepaStr +
							row["時点修正率3"].ToString() + m_SepaStr +
							row["時点修正3価格"].ToString() + m_SepaStr +
							row["状況類似番号"].ToString() + Environment.NewLine
							);
			}
			tbl.Dispose();
			return true;
		}

		bool SozokOutText()
		{
			string writebuff;
			// The left joins keep every M_SOUZOKU row, and a code without a lookup match gets an
			// empty name. DISTINCT removes identical result rows.
			string sql = "SELECT DISTINCT EL, S_CODE, Z_CODE, R_ZEIMUSYO.NAME AS 管轄税務署, LINKNO, ROSEN_K, SHAKUCHI, R_SHAKUCHI.COMMENT AS 借地権割合, CHIKU_K, R_CHIKU_K.NAME AS 地区区分, M_SOUZOKU.COMMENT FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE) LEFT JOIN R_SHAKUCHI ON M_SOUZOKU.SHAKUCHI = R_SHAKUCHI.NAME) LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE";
			DataTable tbl = CRsnCommon.GetDataTable( sql, m_RsnCommon.EditCityCode );
			writebuff = "市区町村コード" + m_SepaStr +
							"税務署コード" + m_SepaStr +
							"管轄税務署" + m_SepaStr +
							"管理番号" + m_SepaStr +
							"路線価格(円/㎡)" + m_SepaStr +
							"借地権割合コード" + m_SepaStr +
							"借地権割合" + m_SepaStr +
							"地区区分コード" + m_SepaStr +
							"地区区分" + m_SepaStr +
							"備考" + Environment.NewLine;
			m_fs.Write( writebuff );
			foreach( DataRow row in tbl.Rows ) {
				m_fs.Write( row["S_CODE"].ToString() + m_SepaStr +
							row["Z_CODE"].ToString() + m_SepaStr +
							row["管轄税務署"].ToString() + m_SepaStr +
							row["LINKNO"].ToString() + m_SepaStr +
							row["ROSEN_K"].ToString() + m_SepaStr +
							row["SHAKUCHI"].ToString() + m_SepaStr +
							row["借地権割合"].ToString() + m_SepaStr +
							row["CHIKU_K"].ToString() + m_SepaStr +
							row["地区区分"].ToString() + m_SepaStr +
							row["COMMENT"].ToString() + Environment.NewLine
							);
			}
			tbl.Dispose();
			return true;
		}

		/// <summary>
		/// Writes two land-price layers to one file under one header: first the table of the
		/// DataKind.Tika layer, then the table of the DataKind.Kouji layer. Variables are reused,
		/// so sql2 ends as the query on the Tika table and sql3 as the query on the Kouji table.
		/// </summary>
		bool TikaOutText()
		{
			string writebuff;
			string sql1, sql2, sql3;
			int nLayerNo = 0;

			//地価公示レイヤのテーブル名取得
			nLayerNo = m_RsnCommon.GetLayerNo( DataKind.Kouji, m_RsnCommon.EditCityCode );
			sql1 = m_RsnCommon.GetTikaTableName( nLayerNo );

			//地価調査レイヤのテーブル名取得
			nLayerNo = m_RsnCommon.GetLayerNo( DataKind.Tika, m_RsnCommon.EditCityCode );
			sql3 = m_RsnCommon.GetTikaTableName( nLayerNo );

			//地価調査レイヤ出力
			sql2 = "SELECT * FROM " + sql3;
			sql3 = "SELECT * FROM " + sql1;
			DataTable tbl = CRsnCommon.GetDataTable( sql2, m_RsnCommon.EditCityCode );
			writebuff = "標準地番号" + m_SepaStr +
							"調査年" + m_SepaStr +
							"所在" + m_SepaStr +
							"地価(円/㎡)" + m_SepaStr +
							"地積(/㎡)" + m_SepaStr +
							"形状" + m_SepaStr +
							"利用区分構造" + m_SepaStr +
							"前面道路" + m_SepaStr +
							"側面" + m_SepaStr +
							"給排水(ガス、水道、下水)" + m_SepaStr +
							"最寄駅距離(m)" + m_SepaStr +
							"法規制" + m_SepaStr +
							"建蔽率・容積率(%)" + m_SepaStr +
							"区域区分" + m_SepaStr +
							"利用現況" + m_SepaStr +
							"周辺地利用現況" + m_SepaStr +
							"X" + m_SepaStr +
							"Y" + Environment.NewLine;
			m_fs.Write( writebuff );
			foreach( DataRow row in tbl.Rows ) {
				// Every field is trimmed and wrapped in double quotes by strstrPlus. XMIN and YMIN
				// fill the X and Y columns.
				m_fs.Write( strstrPlus(row["標準地番号"].ToString()) + m_SepaStr +
							strstrPlus(row["調査年"].ToString()) + m_SepaStr +
							strstrPlus(row["所在"].ToString()) + m_SepaStr +
							strstrPlus(row["地価"].ToString()) + m_SepaStr +
							strstrPlus(row["地積"].ToString()) + m_SepaStr +
							strstrPlus(row["形状"].ToString()) + m_SepaStr +
							strstrPlus(row["利用区分構造"].ToString()) + m_SepaStr +
							strstrPlus(row["前面道路"].ToString()) + m_SepaStr +
							strstrPlus(row["側面"].ToString()) + m_SepaStr +
							strstrPlus(row["給排水"].ToString()) + m_SepaStr +
							strstrPlus(row["最寄駅距離"].ToString()) + m_SepaStr +
							strstrPlus(row["法規制"].ToString()) + m_SepaStr +
							strstrPlus(row["建ぺい率_容積率"].ToString()) + m_SepaStr +
							strstrPlus(row["区域区分"].ToString()) + m_SepaStr +
							strstrPlus(row["利用現況"].ToString()) + m_SepaStr +
							strstrPlus(row["周辺地利用現況"].ToString()) + m_SepaStr +
							strstrPlus(row["XMIN"].ToString()) + m_SepaStr +
							strstrPlus(row["YMIN"].ToString()) + Environment.NewLine
							);
			}
			tbl.Dispose();

			//地価公示レイヤ出力
			tbl = CRsnCommon.GetDataTable( sql3, m_RsnCommon.EditCityCode );
			// No second header is written; these rows follow the first layer's rows directly.
			foreach( DataRow row in tbl.Rows ) {
				m_fs.Write( strstrPlus(row["標準地番号"].ToString()) + m_SepaStr +
							strstrPlus(row["調査年"].ToString()) + m_SepaStr +
							strstrPlus(row["所在"].ToString()) + m_SepaStr +
							strstrPlus(row["地価"].ToString()) + m_SepaStr +
							strstrPlus(row["地積"].ToString()) + m_SepaStr +
							strstrPlus(row["形状"].ToString()) + m_SepaStr +
							strstrPlus(row["利用区分構造"].ToString()) + m_SepaStr +
							strstrPlus(row["前面道路"].ToString()) + m_SepaStr +
							strstrPlus(row["側面"].ToString()) + m_SepaStr +
							strstrPlus(row["給排水"].ToString()) + m_SepaStr +
							strstrPlus(row["最寄駅距離"].ToString()) + m_SepaStr +
							strstrPlus(row["法規制"].ToString()) + m_SepaStr +
							strstrPlus(row["建ぺい率_容積率"].ToString()) + m_SepaStr +
							strstrPlus(row["区域区分"].ToString()) + m_SepaStr +
							strstrPlus(row["利用現況"].ToString()) + m_SepaStr +
							strstrPlus(row["周辺地利用現況"].ToString()) + m_SepaStr +
							strstrPlus(row["XMIN"].ToString()) + m_SepaStr +
							strstrPlus(row["YMIN"].ToString()) + Environment.NewLine
							);
			}
			tbl.Dispose();
			return true;
		}

//ファイルの保存ファイル形式をcsvやtxtにしたとき
		string strstrPlus( string code )
		{
			// Trims the value and adds quotes, so "  12-3 " becomes 12-3 enclosed in double
			// quotes.
			return '"' + code.Trim() + '"';
		}

		private string RetRelTab_GAIRO( string code )
		{
			// An empty name from the lookup is replaced by the placeholder text, so the name
			// column is never blank.
			string name = CRsnAttCmn.GairoCodeToString( code );
			if( 0 < name.Length ) {
				return name;
			}
			return "未入力";
		}

		private string RetRelTab_YOUTO( string code )
		{
			// Same fallback for use-district codes; it serves both the route and the standard-land
			// exports.
			string name = CRsnAttCmn.YoutoCodeToString( code );
			if( 0 < name.Length ) {
				return name;
			}
			return "未入力";
		}

		private string RetRelTab_KIJUN( string code )
		{
			// Same fallback for the standard-land flag codes written by HjnOutText.
			string name = CRsnAttCmn.TakuCodeToString( code );
			if( 0 < name.Length ) {
				return name;
			}
			return "未入力";
		}
		#endregion
	}
}
