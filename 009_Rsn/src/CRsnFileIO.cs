/*
 * Moves land-price records between tab- or comma-separated text files and OleDb tables, for a data
 * kind fixed at construction. InportDialog and ExportDialog show the file dialogs. CheckExt picks
 * the separator from the extension, then InPutText or OutText branch on the kind. An import checks
 * the header line and validates each data row with a per-kind CheckSetRow method. It takes EL from
 * the edit city's existing table, writes accepted rows in batches through a data adapter and logs
 * each rejected line to an error log file. An export queries the edit city's tables and writes one
 * header line plus one line per row in Shift-JIS, in the column layout the matching import checks.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace Rsn
{
	/// <summary>
	/// CRsnFileIO の概要の説明です。
	/// </summary>
	public class CRsnFileIO
	{
		/// <summary>
		/// The filter lists txt first and csv second. CheckExt accepts exactly these two
		/// extensions, so adding a file type here also needs a case there.
		/// </summary>
		private const string m_Filter = "txtファイル (*.txt)|*.txt|csvファイル (*.csv)|*.csv";
		//属性最大値
		private const Int32 m_plngAttMaxNo = 25;

		/// <summary>
		/// These are prefixes of the per-kind error log names. The folder comes from
		/// CRsnCommon.GetErrLogPath and the rest of the name from CRsnErrLogFileIO.GetFileName.
		/// </summary>
		private const string RSNERRLOG = "RsnReadErr";
		private const string HJNERRLOG = "HjnReadErr";
		private const string SZKERRLOG = "SzkReadErr";

		/// <summary>
		/// Set once in the constructor. It chooses dialog titles, the error log prefix, the
		/// importer and the exporter; a kind with no case makes both dialogs return false.
		/// </summary>
		private DataKind		m_Kind;
		/// <summary>
		/// This separator pair is filled only by CheckExt. The string form joins export lines and
		/// the char form splits import lines, so both stay null until a dialog has checked an
		/// extension.
		/// </summary>
		private string			m_SepaStr;
		private char			m_CharSepaStr;
		/// <summary>
		/// Holds the bare file name, without folder, of the last successful import. It is left
		/// unchanged when an import fails or is cancelled.
		/// </summary>
		public string			m_FileName;

		/// <summary>
		/// Three period labels from GetJitenKikan for the edit city. GetSyuseiKikan fills them just
		/// before an export, and they appear inside the time-correction column headers.
		/// </summary>
		private string				m_SyuseiKikan1;
		private string				m_SyuseiKikan2;
		private string				m_SyuseiKikan3;

		/// <summary>
		/// Writer for the export file; it exists only between the open and Close in OutText.
		/// </summary>
		private StreamWriter		m_fs;
		/// <summary>
		/// Shift-JIS reader over m_filemem for the current import. InPutText opens both and closes
		/// them after the per-kind importer returns normally.
		/// </summary>
		private StreamReader		m_fr;
		private FileStream			m_filemem;

		/// <summary>
		/// Counts lines rejected during the current import. InPutText resets it, the importers
		/// increment it, and any value above zero turns a finished import into a failure.
		/// </summary>
		private int					m_ErrCount;			//エラーログ出力カウンター
		/// <summary>
		/// Full path of the current error log. It is empty when no log was created or when the
		/// import threw; InportDialog mentions it only when both this and m_ErrCount are non-zero.
		/// </summary>
		private string				m_ErrLogPath;		//エラーログ書き込みパス
		private CRsnErrLogFileIO	m_ErrLogFile;		//エラーログ出力クラス

		/// <summary>
		/// Long-time strings ("{0:T}") taken around the import and shown in the completion message.
		/// </summary>
		private string				m_StartTime;
		private string				m_EndTime;

		private CRsnCommon m_RsnCommon;
		/// <summary>
		/// Owner form from the last InportDialog call. The importers set its wait cursor while
		/// pumping messages, so they must not run before InportDialog has stored it.
		/// </summary>
		private Form	m_owner;

		/// <summary>
		/// The kind passed here decides every per-kind branch for the whole life of the instance.
		/// </summary>
		public CRsnFileIO(DataKind kind, CRsnCommon common)
		{
			m_RsnCommon = common;
			m_Kind = kind;
		}

		/// <summary>
		/// Must run before the export header lines are built, because those lines call Trim on
		/// these three labels.
		/// </summary>
		private void GetSyuseiKikan()
		{
			m_RsnCommon.GetJitenKikan(m_RsnCommon.EditCityCode, out m_SyuseiKikan1, out m_SyuseiKikan2, out m_SyuseiKikan3);
		}

		/// <summary>
		/// Returns true only when a file was chosen, its extension accepted and InPutText
		/// succeeded; cancelling, a wrong extension and a failed import all return false. filename
		/// names the database the rows are written into, while EL values are looked up in the edit
		/// city's own database.
		/// </summary>
		public Boolean InportDialog(Form owner, string filename )
		{
			// OpenFileDialogクラスのインスタンスを作成
			OpenFileDialog	openFileDialog = new OpenFileDialog();

			// [ファイルの種類] ボックスの選択肢を指定する
			openFileDialog.Filter = m_Filter;
			// 存在しないファイルの名前が指定されたとき警告を表示する
			openFileDialog.CheckFileExists = true;
			// 存在しないパスが指定されたとき警告を表示する
			openFileDialog.CheckPathExists = true;

			m_owner = owner;

			switch( m_Kind)
			{
				case DataKind.Rsn:
					openFileDialog.Title = "路線価線データ読み込み";
					break;
				case DataKind.Hjn:
					openFileDialog.Title = "標準宅地データ読み込み";
					break;
				case DataKind.Szk:
					openFileDialog.Title = "相続税路線価データ読み込み";
					break;
				case DataKind.Tika:
					openFileDialog.Title = "地価公示・地価調査データ読み込み";
					break;
				default:
					// A kind other than these four shows no dialog.
					return false;
			}

				// ダイアログを表示する
			if(openFileDialog.ShowDialog(owner) == DialogResult.OK)
			{
				// CheckExt also sets the separator the import uses, so it must run before
				// InPutText. The cursor has not been changed yet, so this early return needs no
				// reset.
				if( !CheckExt( openFileDialog.FileName))
				{
					MessageBox.Show("対象外の拡張子です。",	"",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
				// ポインタを待機にする
				Application.DoEvents();
				// The wait cursor and header text set here stay until one of the two restore paths
				// below runs.
				owner.Cursor = Cursors.WaitCursor;
				m_RsnCommon.SetMainText("データ読み込み中。しばらくお待ち下さい。");

				m_StartTime = string.Format("{0:T}", DateTime.Now );

				if(InPutText(openFileDialog.FileName, filename))
				{
					// Set only on success, so this field keeps naming the last good import.
					m_FileName = Path.GetFileName( openFileDialog.FileName );

					m_EndTime = string.Format("{0:T}",  DateTime.Now);

					MessageBox.Show( "データ読み込みを終了しました。\n開始時間 " + m_StartTime + "\n終了時間 "+m_EndTime,
						openFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// InPutText empties m_ErrLogPath when it catches an exception. That selects
					// the second message even if some lines had been rejected before the throw.
					if( 0 < m_ErrCount && 0 < m_ErrLogPath.Length)
					{
						//エラーログ有りメッセージ
						MessageBox.Show("読み込みに失敗しました。\n読み込みエラーログ保存先:" + m_ErrLogPath,
							openFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						//エラーログ無しメッセージ
						MessageBox.Show("読み込みに失敗しました。\n不正なデータ可能性があります。確認してください。",
							openFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					//処理ヘッダー消去
					m_RsnCommon.SetMainText("");
					//ポインタを元に戻す
					owner.Cursor = Cursors.Default;
					return false;
				}
			}
			else
			{
				return false;
			}
			//処理ヘッダー消去
			m_RsnCommon.SetMainText("");
			//ポインタを元に戻す
			owner.Cursor = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Returns true whenever the user confirmed a name with an accepted extension. The result
		/// of OutText only decides whether the completion message is shown.
		/// </summary>
		public bool ExportDialog( Form owner )
		{
			// SaveFileDialogクラスのインスタンスを作成
			SaveFileDialog	saveFileDialog = new SaveFileDialog();

			// [ファイルの種類] ボックスの選択肢を指定する
			saveFileDialog.Filter = m_Filter;
			// [ファイルの種類] ボックスの最初の選択肢
			saveFileDialog.DefaultExt = "csv";
			// 既に存在するファイル名を指定したとき警告する
			// [デフォルトでTrue]なので指定する必要はありません
			saveFileDialog.OverwritePrompt = true;

			switch( m_Kind)
			{
				case DataKind.Rsn:
					saveFileDialog.Title = "路線価線データ出力";
					break;
				case DataKind.Hjn:
					saveFileDialog.Title = "標準宅地データ出力";
					break;
				case DataKind.Szk:
					saveFileDialog.Title = "相続税路線価データ出力";
					break;
				case DataKind.Tika:
					saveFileDialog.Title = "地価公示・地価調査データ出力";
					break;
				default:
					return false;
			}

			// ダイアログを表示する
			if(saveFileDialog.ShowDialog(owner) == DialogResult.OK)
			{
				// Lets the closed dialog repaint the owner before any checks or writing start.
				Application.DoEvents();
				//拡張子チェック
				if(!CheckExt(saveFileDialog.FileName))
				{
					MessageBox.Show("対象外の拡張子です。",	"",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
				// ポインタを待機にする
				owner.Cursor = Cursors.WaitCursor;
				// ファイルが存在していたら削除する
				if (File.Exists(saveFileDialog.FileName))
				{
					// An existing file is removed before OutText reopens the path for writing.
					File.Delete(saveFileDialog.FileName);
				}
				// 処理ヘッダー
				m_RsnCommon.SetMainText("データ出力中。しばらくお待ち下さい。");
				// テキストへ出力する処理
				if (OutText(saveFileDialog.FileName))
				{
					// 実行確認メッセージを表示する
					MessageBox.Show("データ出力終了しました。",
						saveFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				owner.Cursor = Cursors.Default;		//ポインタを元に戻す
				return false;
			}
			// Both outcomes of OutText reach this point, so the cursor and header text are
			// restored after a failed export too.
			owner.Cursor = Cursors.Default;		//ポインタを元に戻す
			//処理ヘッダー消去
			m_RsnCommon.SetMainText("");
			return true;
		}

		/// <summary>
		/// Maps the extension to a separator without regard to case. For example, "DATA.TXT" gives
		/// ".txt" and a tab, and "a.csv" gives a comma. Any other extension returns false and
		/// leaves the previous separator in place.
		/// </summary>
		private bool CheckExt(string filename)
		{
			switch( Path.GetExtension(filename).ToLower())
			{
				case ".txt":
					m_SepaStr = "\t" ;
					m_CharSepaStr = '\t' ;
					break;
				case ".csv":
					m_SepaStr = "," ;
					m_CharSepaStr = ',' ;
					break;
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Works in two passes. The first only counts lines, so a file without a data line after
		/// its header is rejected. The second reopens the file in Shift-JIS and hands the reader to
		/// the per-kind importer. The error log is created before importing and deleted again when
		/// no line was rejected.
		/// </summary>
		private bool InPutText(string filename, string mdbfilename)
		{
			//返り値;
			bool pblnRetOk = false;
			Int32 lngReadCount = 0;

			// ファイルをリードオープンする
			m_ErrCount = 0;
			m_ErrLogPath = "";
			try
			{
				// This counting pass only needs line breaks; its reader is closed before the real
				// read starts.
				StreamReader fr = new StreamReader(filename, Encoding.Default);
				// チェック
				while (fr.Peek() != -1)
				{
					fr.ReadLine();
					lngReadCount++;		//データ読み込み行数取得
				}
				// A file holding only a header line counts 1 and returns false here, before any
				// log exists, so InportDialog shows the message without a log path.
				fr.Close();

				//テキストデータ行数を取得
				if (lngReadCount < 2)
				{
					//テキストデータ行数が２行未満→不正データ
					return false;
				}
				// ファイルをリードオープンする
				m_filemem = new FileStream(@filename, FileMode.Open, FileAccess.Read);
				// The stream and reader are kept in fields until the importer returns, and both
				// are closed below.
				m_fr = new StreamReader(m_filemem, Encoding.GetEncoding("shift-jis"));
			}
			catch
			{
				return pblnRetOk;
			}

			try
			{
				//エラーログインスタンス化
				m_ErrLogFile = new CRsnErrLogFileIO();
				// A kind with no case here leaves pblnRetOk false, so the import is reported as
				// failed.
				switch (m_Kind)
				{
					case DataKind.Rsn:
						//エラーログファイル作成
						m_ErrLogPath = CRsnCommon.GetErrLogPath() + Path.DirectorySeparatorChar + RSNERRLOG + m_ErrLogFile.GetFileName();
						m_ErrLogFile.CreateFile(m_ErrLogPath);

						//CSV読み込み
						pblnRetOk = InPortRsn(m_fr, mdbfilename);
						break;
					case DataKind.Hjn:
						//エラーログファイル作成
						m_ErrLogPath = CRsnCommon.GetErrLogPath() + Path.DirectorySeparatorChar  + HJNERRLOG + m_ErrLogFile.GetFileName();
						m_ErrLogFile.CreateFile(m_ErrLogPath);

						pblnRetOk = InPortHjn(m_fr, mdbfilename);
						break;
					case DataKind.Szk:
						//エラーログファイル作成
						m_ErrLogPath = CRsnCommon.GetErrLogPath() + Path.DirectorySeparatorChar  + SZKERRLOG + m_ErrLogFile.GetFileName();
						m_ErrLogFile.CreateFile(m_ErrLogPath);

						pblnRetOk = InPortSzk(m_fr, mdbfilename);
						break;
				}

				// 後処理
				m_fr.Close();
				m_filemem.Close();
				m_ErrLogFile.Close();

				// Rejected lines were skipped, but accepted rows have already been sent to the
				// database by the importer's Update calls. A false result can therefore still
				// leave imported rows behind.
				if (0 < m_ErrCount)
				{
					pblnRetOk = false;		//エラー有り
				}
				else
				{
					m_ErrLogFile.DeleteFile();
				}
			}
			catch
			{
				// Any exception from the importers or the log file lands here. It clears the count
				// and path, so the dialog shows the message without a log path.
				m_ErrCount = 0;
				m_ErrLogPath="";

				return false;
			}

			return pblnRetOk;
		}

		//標準宅地テキスト読み込み
		private bool InPortHjn(StreamReader fr, string mdbfile)
		{
			// Imports M_HYOJN rows. It checks the 16-column header, validates each line with
			// HjnCheckSetRow and gives the new row the EL of the edit city row with the same
			// 標準宅地番号. If there is not exactly one such row, EL is the running count of accepted
			// rows. Accepted rows are written to mdbfile every 100 and once more at the end; bad
			// lines are logged with their file line number.
			String[] recBuff;
			OleDbDataAdapter da = null;
			string strTableName="M_HYOJN";
			DataTable dt = new DataTable(strTableName);
			DataRow dr;
			DataTable dtPoly = null;
			int lngLine=1;
			int lngCount = 0;

			//読み込みテキスト取得
			recBuff = fr.ReadLine().Split(m_CharSepaStr);

			// InPutText has already checked that the file has at least two lines, so the header
			// read above is not null.
			try
			{
				//ヘッダーチェック
				if (recBuff.Length != 16)
				{
					//ヘッダーが違う
					m_ErrLogFile.Write("1行目ヘッダーが違います。");
					return false;
				}

				if ((recBuff[0] != "標準宅地番号") ||
					(recBuff[15] != "状況類似地域番号"))
				{
					//ヘッダーが違う
					m_ErrLogFile.Write("1行目ヘッダーが違います。");
					return false;
				}

				//地図データ取得
				// 注記用テーブルリード→ポリゴンテーブルと紐付けデータを追加する。
				dtPoly = CRsnCommon.GetDataTable("SELECT EL,標準宅地番号 FROM M_HYOJN", m_RsnCommon.EditCityCode);

				//DBを開いて追加するモード。
				da = CRsnCommon.GetDataAdapter("SELECT * FROM " + strTableName, CRsnCommon.GetCatFileMdbConStr(mdbfile));

				// データをロードする
				da.FillSchema(dt, SchemaType.Mapped);

				// ２行目以降は決まった書式なので、そのまま読み込み格納
				while (fr.Peek() != -1)
				{
					recBuff = fr.ReadLine().Split(m_CharSepaStr);

					// Lines with 7 to 16 fields are validated. HjnCheckSetRow reads only as far as
					// the field count allows, so shorter lines leave their later columns unset.
					if ((recBuff.Length >= 7) && (recBuff.Length <= 16))
					{
						dr = dt.NewRow();
						if (HjnCheckSetRow(dr, recBuff))
						{
							//データ行追加
							string eQuery = "標準宅地番号 = '" + recBuff[0].Replace("'", "''") + "'";
							DataRow[] dtrows = dtPoly.Select(eQuery);
							if (1 == dtrows.Length)
							{
								dr["EL"] = dtrows[0]["EL"];
							}
							else
							{
								// Example: if the fourth accepted row has no unique match, it gets
								// EL "3", because lngCount counts accepted rows from zero.
								dr["EL"] = lngCount.ToString();
							}
							dt.Rows.Add(dr);

							lngCount++;
						}
						else
						{
							m_ErrLogFile.Write((lngLine + 1).ToString() + "行目に不備があります確認してください。");
							m_ErrCount++;
						}
					}
					else
					{
						m_ErrLogFile.Write((lngLine + 1).ToString() + "行目に不備があります確認してください。");
						m_ErrCount++;
					}
					lngLine++;

					//DBへ書き出し（１００件ごとに）
					if ((lngCount % 100) == 0)
					{
						// lngCount grows only on accepted rows, so this test also holds while it
						// is 0, and when rejected lines follow a multiple of 100; the table is
						// empty then. Rows.Clear keeps at most about 100 pending rows in memory.
						m_RsnCommon.SetMainText("データ読み込み中。しばらくお待ち下さい。" + lngCount.ToString() );
						da.Update(dt);
						dt.Rows.Clear();
					}

					// Every tenth accepted row, queued UI messages are processed and the wait
					// cursor is set again.
					if ((lngCount % 10) == 0)
					{
						Application.DoEvents();
						m_owner.Cursor = Cursors.WaitCursor;
					}
				}

				// Writes the last partial batch. For example, 250 accepted rows leave 50 rows
				// here.
				if (0 < dt.Rows.Count)
				{
					da.Update(dt);
				}

				dtPoly.Dispose();
				dt.Dispose();
				da.Dispose();
			}
			catch
			{
				// dtPoly and da are still null when the failure came from the lookup query or from
				// creating the adapter.
				if ( null != dtPoly)
				{
					dtPoly.Dispose();
				}
				dt.Dispose();
				if ( null != da)
				{
					da.Dispose();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// 標準宅地テキストを取得し格納可能か判定
		/// </summary>
		/// <param name="row"></param>
		/// <param name="recBuff"></param>
		/// <returns></returns>
		private bool HjnCheckSetRow(DataRow row, string[] recBuff)
		{
			// Copies recBuff into row and returns false if any checked field is bad. It carries on
			// past a bad field, so every value that parsed is stored, and it stops early once the
			// line has too few fields for the next column. The caller passes at least 7 fields, so
			// indexes 0 to 6 can be read. Every row that gets past the number check has its
			// 時点修正率FLG set to "2".
			bool blnRetOk = true;

			//文字数をチェック
			if ( (0 == recBuff[0].Length) || (m_plngAttMaxNo < recBuff[0].Length) )
			{
				// The number must be 1 to 25 characters (m_plngAttMaxNo); otherwise the row is
				// rejected at once.
				return false;
			}
			//時点修正FLG
			row["時点修正率FLG"] = "2";

			//標準宅地番号
			if (0 < recBuff[0].Length)
			{
				row["標準宅地番号"] = recBuff[0];
			}
			else
			{
				blnRetOk = false;
			}

			//基準宅地FLG
			try
			{
				// Empty or non-numeric text throws, which stores DBNull and rejects the row. A
				// number outside 1 to 2 leaves the column unset but keeps the row valid.
				long i = long.Parse(recBuff[2]);
				if ( (1 <= i) && (i <= 2))
				{
					row["基準宅地FLG"] = i.ToString();
				}
			}
			catch (Exception eEx)
			{
				row["基準宅地FLG"] = DBNull.Value;
				blnRetOk = false;
			}

			//所在(254 文字目以降は切捨)
			if (254 < recBuff[4].Length)
			{
				// Addresses longer than 254 characters are cut to their first 253 characters.
				row["住所"] = recBuff[4].Substring(0, 253);
			}
			else
			{
				row["住所"] = recBuff[4];
			}

			//地区区分
			try
			{
				// The column starts as DBNull, so empty text or a number outside 400 to 419 stores
				// nothing and is still accepted. Only non-numeric text rejects the row.
				row["地区区分"] = System.DBNull.Value;
				if (0 < recBuff[5].Length)
				{
					long i = long.Parse(recBuff[5]);
					if ( (400 <= i) && (i <= 419))
					{
						row["地区区分"] = i.ToString();
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			// With exactly 7 fields, the price and all later columns are skipped.
			if( recBuff.Length <= 7)
			{
				return blnRetOk;
			}

			//価格
			try
			{
				row["価格"] = System.DBNull.Value;
				if( 0 < recBuff[7].Length)
				{
					long ip = long.Parse(recBuff[7]);
					row["価格"] = ip.ToString();
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 9)
			{
				return blnRetOk;
			}
			//時点修正率1
			try
			{
				// A rate must parse as a number and be at most 5 characters. For example, "1.025"
				// is stored as typed, while "1.0250" or "abc" rejects the row; an empty field is
				// accepted and left unset.
				if (0 < recBuff[9].Length)
				{
					double d = double.Parse(recBuff[9]);
					if (5 < recBuff[9].Length )
					{
						blnRetOk = false;										//修正率総文字
					}
					else
					{
						row["時点修正率1"] = (string)recBuff[9];
					}
				}
			}
			catch
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 10)
			{
				return blnRetOk;
			}

			//時点修正価格1
			try
			{
				// An empty price stays DBNull; non-numeric text rejects the row. The same rule
				// applies to the other two prices below.
				row["時点修正1価格"] = System.DBNull.Value;
				if (0 < recBuff[10].Length)
				{
					row["時点修正1価格"] = long.Parse(recBuff[10]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 11)
			{
				return blnRetOk;
			}

			try
			{
				if (0 < recBuff[11].Length)
				{
					double d = double.Parse(recBuff[11]);
					if (5 < recBuff[11].Length)
					{
						blnRetOk = false;										//修正率総文字
					}
					else
					{
						row["時点修正率2"] = (string)recBuff[11];
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 12)
			{
				return blnRetOk;
			}

			//時点修正価格2
			try
			{
				row["時点修正2価格"] = System.DBNull.Value;
				if (0 < recBuff[12].Length)
				{
					row["時点修正2価格"] = long.Parse(recBuff[12]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 13)
			{
				return blnRetOk;
			}

			try
			{
				if (0 < recBuff[13].Length)
				{
					double d = double.Parse(recBuff[13]);
					if (5 < recBuff[13].Length)
					{
						blnRetOk = false;										//修正率総文字
					}
					else
					{
						row["時点修正率3"] = (string)recBuff[13];
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 14)
			{
				return blnRetOk;
			}
			//時点修正価格3
			try
			{
				row["時点修正3価格"] = System.DBNull.Value;
				if (0 < recBuff[14].Length)
				{
					row["時点修正3価格"] = long.Parse(recBuff[14]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 15)
			{
				return blnRetOk;
			}

			//状況類似地域番号
			if (m_plngAttMaxNo < recBuff[15].Length)
			{
				// More than 25 characters rejects the row; shorter text, including empty text, is
				// stored as it is.
				blnRetOk = false;
			}
			else
			{
				row["状況類似番号"] = recBuff[15];
			}

			return blnRetOk;
		}

		//相続路線価テキスト読み込み
		private bool InPortSzk(StreamReader fr, string mdbfile)
		{
			// Imports M_SOUZOKU rows with the same batching and EL rules as InPortHjn. It checks a
			// 10-column header and matches EL by LINKNO, and here the header read is inside the
			// try as well.
			string strTableName = "M_SOUZOKU";
			String[] recBuff;
			OleDbDataAdapter da = null;
			DataTable dt = new DataTable(strTableName); 
			DataRow dr;
			DataTable dtPoly = null;
			int lngLine=1;
			int lngCount = 0;

			//テキスト読み込み
			try
			{
				//読み込みテキスト取得
				recBuff = fr.ReadLine().Split(m_CharSepaStr);

				//ヘッダーチェック
				if (recBuff.Length != 10)
				{
					//ヘッダーが違う
					m_ErrLogFile.Write("1行目ヘッダーが違います。");
					return false;
				}

				if ((recBuff[0] != "市区町村コード") ||
						(recBuff[9] != "備考"))
				{
					//ヘッダーが違う
					m_ErrLogFile.Write("1行目ヘッダーが違います。");
					return false;
				}

				//地図データ取得
				// 注記用テーブルリード→ポリゴンテーブルと紐付けデータを追加する。
				dtPoly = CRsnCommon.GetDataTable("SELECT EL,LINKNO FROM " + strTableName, m_RsnCommon.EditCityCode);

				//DBを開いて追加するモード。
				da = CRsnCommon.GetDataAdapter("SELECT * FROM " + strTableName, CRsnCommon.GetCatFileMdbConStr(mdbfile));

				// データをロードする
				da.FillSchema(dt, SchemaType.Mapped);

				// ２行目以降は決まった書式なので、そのまま読み込み格納
				while (fr.Peek() != -1)
				{
					recBuff = fr.ReadLine().Split(m_CharSepaStr);

					// Needs at least 9 fields. A tenth field is read as 備考, and fields beyond it
					// are ignored.
					if (recBuff.Length >= 9 )
					{
						dr = dt.NewRow();

						if (SzkCheckSetRow(dr, recBuff))
						{
							//データ行追加
							string eQuery = "LINKNO = " + recBuff[3].Trim();
							// recBuff[3] has already passed long.Parse in SzkCheckSetRow, which
							// allows surrounding spaces, so the trimmed text is a bare number the
							// filter can use unquoted. An empty 管理番号 skips the lookup and falls
							// back to the running count for EL.
							DataRow[] dtrows = (0 < recBuff[3].Trim().Length) ? dtPoly.Select(eQuery) : new DataRow[0];
							if (1 == dtrows.Length)
							{
								dr["EL"] = dtrows[0]["EL"];
							}
							else
							{
								dr["EL"] = lngCount.ToString();
							}
							dt.Rows.Add(dr);
							lngCount++;
						}
						else
						{
							m_ErrLogFile.Write((lngLine + 1).ToString() + "行目に不備があります確認してください。");
							m_ErrCount++;
						}
					}
					else
					{
						m_ErrLogFile.Write((lngLine + 1).ToString() + "行目に不備があります確認してください。");
						m_ErrCount++;
					}
					lngLine++;

					//DBへ書き出し（１００件ごとに）
					if ((lngCount % 100) == 0)
					{
						m_RsnCommon.SetMainText("データ読み込み中。しばらくお待ち下さい。" + lngCount.ToString() );
						da.Update(dt);
						dt.Rows.Clear();
					}

					if ((lngCount % 10) == 0)
					{
						Application.DoEvents();
						m_owner.Cursor = Cursors.WaitCursor;
					}
				}

				if (0 < dt.Rows.Count)
				{
					da.Update(dt);
				}

				dtPoly.Dispose();
				dt.Dispose();
				da.Dispose();
			}
			catch
			{
				dt.Dispose();
				if ( null != dtPoly)
				{
					dtPoly.Dispose();
				}
				if ( null != da)
				{
					da.Dispose();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// 相続路線価テキストを取得し格納可能か判定
		/// </summary>
		/// <param name="row"></param>
		/// <param name="recBuff"></param>
		/// <returns></returns>
		private bool SzkCheckSetRow(DataRow row, string[] recBuff)
		{
			// Copies recBuff into row and returns false if any checked field is bad, continuing
			// past bad fields. The caller passes at least 9 fields, so indexes 0 to 8 can be read;
			// index 9 is read only when present.
			bool blnRetOk = true;

			//署課コード
			try
			{
				if (0 < recBuff[0].Length)
				{
					long i = long.Parse(recBuff[0]);
					// Stored as at least five digits with leading zeros: "123" becomes "00123",
					// while "1234567" keeps all seven digits. An empty field rejects the row.
					row["S_CODE"] = i.ToString("00000");
				}
				else
				{
					blnRetOk = false;
				}

			}
			catch(Exception eEx)
			{
				blnRetOk = false;
			}

			//税務署コード
			try
			{
				if (0 < recBuff[1].Length)
				{
					long i = long.Parse(recBuff[1]);
					row["Z_CODE"] = i.ToString("00000");
				}
				else
				{
					blnRetOk = false;
				}

			}
			catch(Exception eEx)
			{
				blnRetOk = false;
			}

			//管理番号
			try
			{
				if (0 < recBuff[3].Length)
				{
					// An empty field is accepted and left unset; non-numeric text stores DBNull
					// and rejects the row. The price below follows the same rule.
					row["LINKNO"]= long.Parse(recBuff[3]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
				row["LINKNO"] = DBNull.Value;
			}


			//路線価格
			try
			{
				if (0 < recBuff[4].Length)
				{
					row["ROSEN_K"] = long.Parse(recBuff[4]);
				}
			}
			catch(Exception eEx)
			{
				blnRetOk = false;
				row["ROSEN_K"] = DBNull.Value;
			}

			//借地権割合
			if (0 < recBuff[5].Length)
			{
				// Only the letters A to G are accepted, in either case, and stored upper-case, so
				// "c" is stored as "C". Empty text or any other value rejects the row.
				switch (recBuff[5].ToUpper())
				{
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
						blnRetOk = false;
						break;
				}
			}
			else
			{
				blnRetOk = false;
			}

			//地区区分
			try
			{
				// An empty field stays DBNull and is accepted; a number outside 1 to 7, or
				// non-numeric text, rejects the row.
				row["CHIKU_K"] = System.DBNull.Value;
				if (0 < recBuff[7].Length)
				{
					long i = long.Parse(recBuff[7]);
					if ((1 <= i) && (i <= 7))
					{
						row["CHIKU_K"] = i;
					}
					else
					{
						blnRetOk = false;
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			// Nine fields means no 備考 column, so index 9 is read only below this return.
			if (recBuff.Length == 9)
			{
				return blnRetOk;
			}

			//備考（文字数が多い場合切り捨て）
			if (255 < recBuff[9].Length)
			{
				// Comments longer than 255 characters keep their first 255; empty text leaves the
				// column unset.
				row["COMMENT"] = recBuff[9].Substring(0, 255);
			}
			else if (0 < recBuff[9].Length)
			{
				row["COMMENT"] = recBuff[9];
			}

			return blnRetOk;
		}

		//路線情報属性値修正
		private bool AttChangeRsnRsnFactor()
		{
			return false;
		}

		//路線情報属性値修正
		private bool AttChangeRsn()
		{
			return false;
		}

		//路線情報属性値修正
		private bool AttChangeRsnRuiji()
		{
			return false;
		}

		//路線情報属性値修正
		private bool AttChangeRsnHyojn()
		{
			return false;
		}

		//
		private void SetRsn_InsertParameters(OleDbCommand cmd)
		{
			// パラメータを指定する
			cmd.Parameters.Add("EL", OleDbType.VarChar, 31, "EL");
			// OleDb binds the ? placeholders by position, so these Add calls must follow the
			// column order of the INSERT text in InPortRsn. Each parameter takes its value from
			// the same-named DataTable column during Update. 路線番号 and 状況類似番号 are sized by
			// m_plngAttMaxNo (25).
			cmd.Parameters.Add("路線番号", OleDbType.VarChar, m_plngAttMaxNo, "路線番号");
			cmd.Parameters.Add("主要街路FLG", OleDbType.VarChar, 1, "主要街路FLG");
			cmd.Parameters.Add("路線価格", OleDbType.Integer, 4, "路線価格");	//int
			cmd.Parameters.Add("用途区分", OleDbType.VarChar, 3, "用途区分");
			cmd.Parameters.Add("時点修正率FLG", OleDbType.VarChar, 1, "時点修正率FLG");
			cmd.Parameters.Add("時点修正率1", OleDbType.VarChar, 5, "時点修正率1");
			cmd.Parameters.Add("時点修正1価格", OleDbType.Integer, 4, "時点修正1価格");	//int
			cmd.Parameters.Add("時点修正率2", OleDbType.VarChar, 5, "時点修正率2");
			cmd.Parameters.Add("時点修正2価格", OleDbType.Integer, 4, "時点修正2価格");	//int
			cmd.Parameters.Add("時点修正率3", OleDbType.VarChar, 5, "時点修正率3");
			cmd.Parameters.Add("時点修正3価格", OleDbType.Integer, 4, "時点修正3価格");	//int
			cmd.Parameters.Add("状況類似番号", OleDbType.VarChar, m_plngAttMaxNo, "状況類似番号");
		}

		//路線価テキスト読み込み
		private bool InPortRsn(StreamReader fr, string mdbfilename)
		{
			// Imports M_ROSEN rows with the same line, EL and batching rules as InPortHjn. Unlike
			// that method, it opens its own connection to mdbfilename and builds an explicit
			// INSERT command for the thirteen selected columns, so Update writes only those
			// columns.
			String[] recBuff;
			//データベースファイルの準備
			string strFldr = CRsnCommon.GetCatFileMdbConStr(mdbfilename);

			//コネクション文字列
			OleDbConnection cn = new OleDbConnection(strFldr);
			// データアダプタの準備
			OleDbDataAdapter da = null;
			// テーブルの準備
			DataTable dt = new DataTable("M_ROSEN");
			// 列の準備
			DataRow dr;
			//ポリゴンファイルから発生したテーブル
			DataTable dtPoly = null;
			//読み込みデータ行数
			int lngLine = 1;
			//注記データ件数
			int lngCount = 0;

			//一行目が項目名称
			//読み込みテキスト取得
			recBuff = fr.ReadLine().Split(m_CharSepaStr);

			//ヘッダーチェック
			if (recBuff.Length != 15)
			{
				//ヘッダーが違う
				m_ErrLogFile.Write("1行目ヘッダーが違います。");
				return false;
			}

			// The header is checked before the try, so these early returns leave the connection
			// unopened and InPutText still closes the log.
			if ((recBuff[0] != "路線価番号") ||
					(recBuff[14] != "状況類似地域番号"))
			{
				//ヘッダーが違う
				m_ErrLogFile.Write("1行目ヘッダーが違います。");
				return false;
			}

			try
			{
				/*************************************
				 * M_ROSENに書き込み
				 ************************************/
				//地図データ取得
				// 注記用テーブルリード→ポリゴンテーブルと紐付けデータを追加する。
				dtPoly = CRsnCommon.GetDataTable("SELECT EL,路線番号 FROM M_ROSEN", m_RsnCommon.EditCityCode);

				// The connection is opened before the adapter is built; the SELECT and the INSERT
				// command share it. The select list fixes the schema FillSchema gives dt, so only
				// these columns can be set.
				cn.Open();

				//DBを開いて追加するモード。
				da = new OleDbDataAdapter( "SELECT EL,路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号 FROM M_ROSEN", cn );

				// データをテーブルへ格納「M_ROSEN」
				da.FillSchema(dt, SchemaType.Mapped);

				// Insert用SQLを作成する
				da.InsertCommand = cn.CreateCommand();
				// The thirteen placeholders match the thirteen parameters added by
				// SetRsn_InsertParameters, in the same order.
				da.InsertCommand.CommandText = "INSERT INTO M_ROSEN (EL,路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?)";

				//パラメータのセット
				SetRsn_InsertParameters(da.InsertCommand);

				//そっからはテキストのデータ読み込んで,記録済みのデータに1件ずつ足して記録する
				// (２) ２行目以降は決まった書式なので、そのまま読み込み格納
				while (fr.Peek() != -1)
				{
					recBuff = fr.ReadLine().Split(m_CharSepaStr);

					// Lines with 7 to 15 fields are validated; other lines are logged as faulty.
					if ((recBuff.Length >= 7) && (recBuff.Length <= 15))
					{
						dr = dt.NewRow();

						if (RsnCheckSetRow(dr, recBuff, lngLine))
						{
							//データ行追加
							string eQuery = "路線番号 = '" + recBuff[0].Replace("'", "''") + "'";
							DataRow[] dtrows = dtPoly.Select(eQuery);
							if (1 == dtrows.Length)
							{
								dr["EL"] = dtrows[0]["EL"];
							}
							else
							{
								dr["EL"] = lngCount.ToString();
							}
							dt.Rows.Add(dr);

							lngCount++;
						}
						else
						{
							m_ErrLogFile.Write((lngLine + 1).ToString() + "行目に不備があります確認してください。");
							m_ErrCount++;
						}
					}
					else
					{
						m_ErrLogFile.Write((lngLine + 1).ToString() + "行目に不備があります確認してください。");
						m_ErrCount++;
					}
					lngLine++;

					//DBへ書き出し（１００件ごとに）
					if ((lngCount % 100) == 0 && 0 < dt.Rows.Count )
					{ 
						// The Rows.Count test above skips Update while lngCount stays at a
						// multiple of 100 across rejected lines, since the table is empty then.
						da.Update(dt);
						dt.Rows.Clear();
					}

					//１０件ごとにアイドリング
					if ((lngCount % 10) == 0)
					{
						// Unlike the other importers, the progress text here changes every ten
						// accepted rows instead of every hundred.
						m_RsnCommon.SetMainText("データ読み込み中。しばらくお待ち下さい。" + lngCount.ToString() );
						Application.DoEvents();
						m_owner.Cursor = Cursors.WaitCursor;
					}

				}
				//最後に残ったデータを書き込むため
				if (0 < dt.Rows.Count)
				{
					da.Update(dt);
				}

				dtPoly.Dispose();
				dt.Dispose();
				da.Dispose();
				cn.Close();
				cn.Dispose();
			}
			catch
			{
				// データテーブルの破棄
				dt.Dispose();
				if ( null != dtPoly)
				{
					dtPoly.Dispose();
				}

				if ( null != da)
				{
					da.Dispose();
				}
				cn.Close();
				cn.Dispose();

				return false;
			}
			return true;
		}

		/// <summary>
		/// 読み込んだデータをテーブルへ格納
		/// </summary>
		/// <param name="row"></param>
		/// <param name="recBuff"></param>
		/// <param name="line"></param>
		/// <returns></returns>
		private bool RsnCheckSetRow(DataRow row, string[] recBuff, int line )
		{
			// Copies recBuff into row and returns false if any checked field is bad, stopping
			// early when the line is short. 路線番号 is required, and 主要街路FLG must pass CheckGairoFlg.
			// A 用途区分 outside 400 to 419 rejects the row here, unlike the 標準宅地 import. Indexes 8 to
			// 13 hold three rate/price pairs and index 14 holds 状況類似番号.
			bool blnRetOk = true;

			//路線番号
			if (0 < recBuff[0].Length)
			{
				row["路線番号"] = recBuff[0];
			}
			else
			{
				blnRetOk = false;
			}

				//主要街路Flag
			if ( CheckGairoFlg( recBuff[2]))
			{
				row["主要街路FLG"] = recBuff[2];
			}
			else
			{
				blnRetOk = false;
			}

			//路線価格
			try
			{
				if (0 < recBuff[4].Length)
				{
					row["路線価格"] = long.Parse(recBuff[4]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			//	11102 No.32 用途区分値修正による不正データ取り込み修正
			//用途区分
			try
			{
				if (0 < recBuff[5].Length)
				{
					long i = long.Parse(recBuff[5]);
					if ((400 <= i) && (i <= 419))
					{
						row["用途区分"] = i.ToString();
					}
					else
					{
						blnRetOk = false;
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			// With exactly 7 fields, everything from the time-correction flag on is skipped.
			if (recBuff.Length <= 7)
			{
				return blnRetOk;
			}

			//時点修正FLG
			try
			{
				// Non-numeric text rejects the row; a number from 0 to 4 is stored first.
				if (0 < recBuff[7].Length)
				{
					long i = long.Parse(recBuff[7]);
					if ((0 <= i) && (i <= 4))
					{
						row["時点修正率FLG"] = i.ToString();
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			// Whatever the file held, the stored flag ends as "2"; the parse above only decides
			// whether non-numeric text rejects the row.
			row["時点修正率FLG"] = "2";

			if (recBuff.Length <= 8)
			{
				return blnRetOk;
			}

			//時点修正率1
			try
			{
				// Same rate rule as the 標準宅地 import: the text must parse as a number and be at
				// most 5 characters, and empty text is accepted and left unset.
				if (0 < recBuff[8].Length)
				{
					double d = double.Parse(recBuff[8]);
					if (recBuff[8].Length <= 5)
					{
						row["時点修正率1"] = recBuff[8];
					}
					else
					{
						blnRetOk = false;
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 9)
			{
				return blnRetOk;
			}

			//時点修正価格1
			try
			{
				if (0 < recBuff[9].Length)
				{
					row["時点修正1価格"] = long.Parse(recBuff[9]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 10)
			{
				return blnRetOk;
			}

			try
			{
				if (0 < recBuff[10].Length)
				{
					double d = double.Parse(recBuff[10]);
					if (recBuff[10].Length <= 5)
					{
						row["時点修正率2"] = recBuff[10];
					}
					else
					{
						blnRetOk = false;
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 11)
			{
				return blnRetOk;
			}

			//時点修正価格2
			try
			{
				if (0 < recBuff[11].Length)
				{
					row["時点修正2価格"] = long.Parse(recBuff[11]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 12)
			{
				return blnRetOk;
			}

			try
			{
				if (0 < recBuff[12].Length)
				{
					double d = double.Parse(recBuff[12]);
					if (recBuff[12].Length <= 5)
					{
						row["時点修正率3"] = recBuff[12];
					}
					else
					{
						blnRetOk = false;
					}
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 13)
			{
				return blnRetOk;
			}

			//時点修正価格3
			try
			{
				if (0 < recBuff[13].Length)
				{
					row["時点修正3価格"] = long.Parse(recBuff[13]);
				}
			}
			catch (Exception eEx)
			{
				blnRetOk = false;
			}

			if (recBuff.Length <= 14)
			{
				return blnRetOk;
			}

			//状況類似番号
			if (0 < recBuff[14].Length)
			{
				// Empty text leaves the column unset; this importer applies no length check to
				// this field.
				row["状況類似番号"] = recBuff[14];
			}

			//最低限の情報は登録してある模様。
			return blnRetOk;
		}

		//	11102 No.36 主要街路コードのチェック
		private Boolean CheckGairoFlg( string flg )
		{
			// Only the exact strings "1" and "2" pass; " 1", "01" and empty text are refused.
			if ( flg.Length == 0 )
			{
				return false;
			}
			switch( flg )
			{
				case "1":	//値変更
					return true;
				case "2":	//値変更
					return true;
			}

			return false;		//数値じゃないのは拒否！
		}

		/// <summary>
		/// テーブルコピー
		/// </summary>
		/// <returns></returns>
		private Boolean CopyTbl(string srctbl, string desttbl)
		{
			// Appends every row of srctbl to desttbl in the edit city's database with one INSERT …
			// SELECT statement.
			Boolean blnRet = true;

			string strSql = "INSERT INTO " + desttbl + " SELECT * FROM " + srctbl;

			//データベースファイルの準備
			string conString = CRsnCommon.GetConStr(m_RsnCommon.EditCityCode, false);
			//接続情報を指定してコネクションを作る
			OleDbConnection cn = new OleDbConnection(conString);
			try
			{
				//データベースへ接続を開く
				cn.Open();
			}
			catch
			{
				cn.Dispose();
				// If the connection cannot be opened, it is disposed and the exception goes to the
				// caller. A failed insert, by contrast, is shown to the user and returns false.
				throw;
			}

			//コネクションからコマンドを作成
			OleDbCommand cmd = cn.CreateCommand();

			//クエリを準備する
			cmd.CommandText = strSql;

			try
			{
				//クエリを実行する
				cmd.ExecuteNonQuery();
			}
			catch (Exception eEx)
			{
				CRsnCommon.ShowErrMessage(eEx);
				blnRet = false;
			}
			finally
			{
				//コマンドなどの破棄
				cmd.Dispose();
				//データベースへの接続を閉じる
				cn.Close();
				cn.Dispose();

			}

			return blnRet;
		}

		/// <summary>
		/// テキストファイル出力
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		private bool OutText(string filename)
		{
			//返り値格納
			bool blnRetOk = false;

			// ファイルをライトオープンする
			try
			{
				// The file is opened in Shift-JIS with append set to false. If it cannot be
				// opened, the method returns false before any query runs.
				m_fs = new StreamWriter(filename, false, Encoding.GetEncoding("shift-jis"));
			}
			catch
			{
				return blnRetOk;
			}

			//時点修正期間の取得
			GetSyuseiKikan();

			// A kind with no case here leaves blnRetOk false. The four exporters return true once
			// they have written their rows.
			switch (m_Kind)
			{
				case DataKind.Rsn:
					blnRetOk = RsnOutText();
					break;
				case DataKind.Hjn:
					blnRetOk = HjnOutText();
					break;
				case DataKind.Szk:
					blnRetOk = SozokOutText();
					break;
				case DataKind.Tika:
					blnRetOk = TikaOutText();
					break;
			}

			m_fs.Close();

			return blnRetOk;
		}

		/// <summary>
		/// 路線価テキスト出力
		/// </summary>
		/// <returns></returns>
		private bool RsnOutText()
		{
			// Writes 15 columns in the same order, and under the same first and last header names,
			// that InPortRsn checks, so the exported file passes that header check when read back.
			// Index 1 is left empty, and indexes 3 and 6 carry names looked up from the codes.
			string strSql;
			string strText;

			//路線価線データ
			strSql = "SELECT 路線番号,主要街路FLG,路線価格,用途区分,時点修正率FLG,時点修正率1,時点修正1価格,時点修正率2,時点修正2価格,時点修正率3,時点修正3価格,状況類似番号 FROM M_ROSEN";

			//テーブルデータ取得
			DataTable dtTable = CRsnCommon.GetDataTable(strSql,m_RsnCommon.EditCityCode);

			// The period labels are trimmed before being placed in brackets, e.g. 時点修正率(label).
			strText = "路線価番号" + m_SepaStr + "路線価番号(新)" + m_SepaStr + "街路種別コード" + m_SepaStr + "街路種別項目" + m_SepaStr + "路線価(円/㎡)" + m_SepaStr + "用途地区区分コード" + m_SepaStr + "用途地区項目" + m_SepaStr + "時点修正率期間コード" + m_SepaStr + "時点修正率(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr + "時点修正価格(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr + "時点修正率(" + m_SyuseiKikan2.Trim() + ")" + m_SepaStr + "時点修正価格(" + m_SyuseiKikan2.Trim() + ")" + m_SepaStr + "時点修正率(" + m_SyuseiKikan3.Trim() + ")" + m_SepaStr + "時点修正価格(" + m_SyuseiKikan3.Trim() + ")" + m_SepaStr + "状況類似地域番号" + Environment.NewLine;
			m_fs.Write(strText);

			foreach (DataRow dr in dtTable.Rows)
			{
				strText = dr["路線番号"].ToString() + m_SepaStr + m_SepaStr + dr["主要街路FLG"].ToString() + m_SepaStr + RetRelTab_GAIRO(dr["主要街路FLG"].ToString()) + m_SepaStr +
						dr["路線価格"].ToString() + m_SepaStr + dr["用途区分"].ToString() + m_SepaStr + RetRelTab_YOUTO(dr["用途区分"].ToString()) + m_SepaStr +
						dr["時点修正率FLG"].ToString() + m_SepaStr + dr["時点修正率1"].ToString() + m_SepaStr + dr["時点修正1価格"].ToString() + m_SepaStr +
						dr["時点修正率2"].ToString() + m_SepaStr + dr["時点修正2価格"].ToString() + m_SepaStr + dr["時点修正率3"].ToString() + m_SepaStr +
						dr["時点修正3価格"].ToString() + m_SepaStr + dr["状況類似番号"].ToString() + Environment.NewLine;
				m_fs.Write(strText);
			}

			dtTable.Dispose();

			return true;
		}

		/// <summary>
		/// 標準宅地情報テキスト出力
		/// </summary>
		/// <returns></returns>
		private bool HjnOutText()
		{
			//標準宅地データ
			string strSql = "SELECT * FROM M_HYOJN";

			//テーブルデータ取得
			DataTable dtTable = CRsnCommon.GetDataTable(strSql,m_RsnCommon.EditCityCode);

			// Writes 16 columns laid out as InPortHjn expects: index 1 is empty, index 3 holds the
			// looked-up name for the flag and index 6 the name for 地区区分. The address is written as
			// stored.
			string strText;
			strText = "標準宅地番号" + m_SepaStr + "標準宅地番号(新)" + m_SepaStr + "基準・標準宅地コード" + m_SepaStr + "基準・標準宅地項目" + m_SepaStr +
						"所在" + m_SepaStr + "用途地区区分コード" + m_SepaStr + "用途地区項目" + m_SepaStr + "価格(円/㎡)" + m_SepaStr + "時点修正率期間コード" + m_SepaStr +
						"時点修正率(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr + "時点修正価格(" + m_SyuseiKikan1.Trim() + ")" + m_SepaStr +
						"時点修正率(" + m_SyuseiKikan2 + ")" + m_SepaStr + "時点修正価格(" + m_SyuseiKikan2 + ")" + m_SepaStr + "時点修正率(" + m_SyuseiKikan3 + ")" + m_SepaStr 
						+ "時点修正価格(" + m_SyuseiKikan3 + ")" + m_SepaStr + "状況類似地域番号" + Environment.NewLine;
			m_fs.Write(strText);
			string strJyusyo;

			foreach (DataRow dr in dtTable.Rows)
			{
				strJyusyo = dr["住所"].ToString();

				strText = dr["標準宅地番号"].ToString() + m_SepaStr + m_SepaStr + dr["基準宅地FLG"].ToString() + m_SepaStr + RetRelTab_KIJUN(dr["基準宅地FLG"].ToString()) + m_SepaStr +
						strJyusyo + m_SepaStr + dr["地区区分"].ToString() + m_SepaStr + RetRelTab_YOUTO(dr["地区区分"].ToString()) + m_SepaStr + dr["価格"].ToString() + m_SepaStr +
						dr["時点修正率FLG"].ToString() + m_SepaStr + dr["時点修正率1"].ToString() + m_SepaStr + dr["時点修正1価格"].ToString() + m_SepaStr +
						dr["時点修正率2"].ToString() + m_SepaStr + dr["時点修正2価格"].ToString() + m_SepaStr + dr["時点修正率3"].ToString() + m_SepaStr +
						dr["時点修正3価格"].ToString() + m_SepaStr + dr["状況類似番号"].ToString() + Environment.NewLine;
				m_fs.Write(strText);
			}
			dtTable.Dispose();

			return true;
		}

		/// <summary>
		/// 相続税路線価テキスト出力
		/// </summary>
		/// <returns></returns>
		private bool SozokOutText()
		{
			// The LEFT JOINs keep rows whose codes have no match in the lookup tables; their names
			// are written empty. DISTINCT drops rows that are identical in every selected column.
			// The 10 output columns follow the header InPortSzk checks.
			string strSql = "SELECT DISTINCT EL, S_CODE, Z_CODE, R_ZEIMUSYO.NAME AS 管轄税務署, LINKNO, ROSEN_K, SHAKUCHI, R_SHAKUCHI.COMMENT AS 借地権割合, CHIKU_K, R_CHIKU_K.NAME AS 地区区分, M_SOUZOKU.COMMENT FROM ((M_SOUZOKU LEFT JOIN R_CHIKU_K ON M_SOUZOKU.CHIKU_K = R_CHIKU_K.CODE) LEFT JOIN R_SHAKUCHI ON M_SOUZOKU.SHAKUCHI = R_SHAKUCHI.NAME) LEFT JOIN R_ZEIMUSYO ON M_SOUZOKU.Z_CODE = R_ZEIMUSYO.CODE";

			//テーブルデータ取得
			DataTable dtTable = CRsnCommon.GetDataTable(strSql,m_RsnCommon.EditCityCode);

			string strText;
			strText = "市区町村コード" + m_SepaStr + "税務署コード" + m_SepaStr + "管轄税務署" + m_SepaStr + "管理番号" + m_SepaStr + "路線価格(円/㎡)" + m_SepaStr + "借地権割合コード" + m_SepaStr +
						"借地権割合" + m_SepaStr + "地区区分コード" + m_SepaStr + "地区区分" + m_SepaStr + "備考" + Environment.NewLine;
			m_fs.Write(strText);

			foreach (DataRow dr in dtTable.Rows)
			{

				strText = dr["S_CODE"].ToString() + m_SepaStr + dr["Z_CODE"].ToString() + m_SepaStr + dr["管轄税務署"].ToString() + m_SepaStr + dr["LINKNO"].ToString() + m_SepaStr +
						dr["ROSEN_K"].ToString() + m_SepaStr + dr["SHAKUCHI"].ToString() + m_SepaStr + dr["借地権割合"].ToString() + m_SepaStr + dr["CHIKU_K"].ToString() + m_SepaStr +
						dr["地区区分"].ToString() + m_SepaStr + dr["COMMENT"].ToString() + Environment.NewLine;
				m_fs.Write(strText);
			}
			dtTable.Dispose();

			return true;
		}


		/// <summary>
		/// 地価公示・地価調査テキスト出力
		/// </summary>
		/// <returns></returns>
		private bool TikaOutText()
		{
			// The layer numbers for the Kouji and Tika kinds name two tables. Rows of the Tika
			// table are written first and then the other table's rows follow under the same single
			// header. Every value is trimmed and quoted, and XMIN and YMIN fill the X and Y
			// columns.
			string strTikaSql;
			string strKikenSql;

			int intLayerNo;
			string strKikenTbName;
			string strTikaTbName;

			//地価レイヤ取得
			intLayerNo = m_RsnCommon.GetLayerNo(DataKind.Kouji, m_RsnCommon.EditCityCode);
			// The first lookup, for DataKind.Kouji, names the table written second; the lookup for
			// DataKind.Tika below names the table written first.
			strKikenTbName = m_RsnCommon.GetTikaTableName(intLayerNo);

			intLayerNo = m_RsnCommon.GetLayerNo(DataKind.Tika, m_RsnCommon.EditCityCode);
			strTikaTbName = m_RsnCommon.GetTikaTableName(intLayerNo);

			//地価公示・地価調査データ
			strTikaSql = "SELECT * FROM " + strTikaTbName;
			//危険度データ
			strKikenSql = "SELECT * FROM " + strKikenTbName;

			//対象年度地価情報参照
			DataTable dtTbl = CRsnCommon.GetDataTable(strTikaSql, m_RsnCommon.EditCityCode);

			//フィールド名出力1
			string strText;
			strText = "標準地番号" + m_SepaStr + "調査年" + m_SepaStr + "所在" + m_SepaStr + "地価(円/㎡)" + m_SepaStr + "地積(/㎡)" + m_SepaStr + "形状" + m_SepaStr +
					"利用区分構造" + m_SepaStr + "前面道路" + m_SepaStr + "側面" + m_SepaStr + "給排水(ガス、水道、下水)" + m_SepaStr + "最寄駅距離(m)" + m_SepaStr +
					"法規制" + m_SepaStr + "建蔽率・容積率(%)" + m_SepaStr + "区域区分" + m_SepaStr + "利用現況" + m_SepaStr + "周辺地利用現況" + m_SepaStr + "X" + m_SepaStr + "Y" + Environment.NewLine;
			m_fs.Write(strText);

			foreach (DataRow dr in dtTbl.Rows)
			{

				strText = strstrPlus(dr["標準地番号"].ToString()) + m_SepaStr + strstrPlus(dr["調査年"].ToString()) + m_SepaStr + strstrPlus(dr["所在"].ToString()) +
						m_SepaStr + strstrPlus(dr["地価"].ToString()) + m_SepaStr + strstrPlus(dr["地積"].ToString()) + m_SepaStr + strstrPlus(dr["形状"].ToString()) +
						m_SepaStr + strstrPlus(dr["利用区分構造"].ToString()) + m_SepaStr + strstrPlus(dr["前面道路"].ToString()) + m_SepaStr +
						strstrPlus(dr["側面"].ToString()) + m_SepaStr + strstrPlus(dr["給排水"].ToString()) + m_SepaStr + strstrPlus(dr["最寄駅距離"].ToString()) + m_SepaStr +
						strstrPlus(dr["法規制"].ToString()) + m_SepaStr + strstrPlus(dr["建ぺい率_容積率"].ToString()) + m_SepaStr + strstrPlus(dr["区域区分"].ToString()) + m_SepaStr +
						strstrPlus(dr["利用現況"].ToString()) + m_SepaStr + strstrPlus(dr["周辺地利用現況"].ToString()) + m_SepaStr +
						strstrPlus(dr["XMIN"].ToString()) + m_SepaStr + strstrPlus(dr["YMIN"].ToString())  + Environment.NewLine;

				m_fs.Write(strText);
			}

			dtTbl.Dispose();

			//危険度情報参照
			dtTbl = CRsnCommon.GetDataTable(strKikenSql, m_RsnCommon.EditCityCode);

			// This second table needs the same column names as the first, because each row is
			// formatted with the same column list.
			foreach (DataRow dr in dtTbl.Rows)
			{
				strText = strstrPlus(dr["標準地番号"].ToString()) + m_SepaStr + strstrPlus(dr["調査年"].ToString()) + m_SepaStr + strstrPlus(dr["所在"].ToString()) +
						m_SepaStr + strstrPlus(dr["地価"].ToString()) + m_SepaStr + strstrPlus(dr["地積"].ToString()) + m_SepaStr + strstrPlus(dr["形状"].ToString()) +
						m_SepaStr + strstrPlus(dr["利用区分構造"].ToString()) + m_SepaStr + strstrPlus(dr["前面道路"].ToString()) + m_SepaStr +
						strstrPlus(dr["側面"].ToString()) + m_SepaStr + strstrPlus(dr["給排水"].ToString()) + m_SepaStr + strstrPlus(dr["最寄駅距離"].ToString()) + m_SepaStr +
						strstrPlus(dr["法規制"].ToString()) + m_SepaStr + strstrPlus(dr["建ぺい率_容積率"].ToString()) + m_SepaStr + strstrPlus(dr["区域区分"].ToString()) + m_SepaStr +
						strstrPlus(dr["利用現況"].ToString()) + m_SepaStr + strstrPlus(dr["周辺地利用現況"].ToString()) + m_SepaStr + 
						strstrPlus(dr["XMIN"].ToString()) + m_SepaStr + strstrPlus(dr["YMIN"].ToString())  + Environment.NewLine;
				m_fs.Write(strText);
			}

			dtTbl.Dispose();

			return true;
		}

		//ダブルクォーテーションで囲む
		private string strstrPlus(string code)
		{
			// Trims the value and wraps it in double quotes, e.g. " 12 " becomes "12" with quotes
			// around it.
			return '"' + code.Trim() + '"';
		}

		/// <summary>
		/// 路線価線用街路種別コードの項目名称取得
		/// </summary>
		/// <param name="code">コード</param>
		/// <returns></returns>
		private string RetRelTab_GAIRO(string code)
		{
			//街路種別コードの項目名称取得
			string strName = CRsnAttCmn.GairoCodeToString(code);

			// Returns the lookup's name when it is non-empty; otherwise the column gets "未入力". The
			// two methods below follow the same rule.
			if (0 < strName.Length)
			{
				return strName;
			}

			return "未入力";
		}

		/// <summary>
		/// 路線価線用用途区分コードの項目名称取得
		/// </summary>
		/// <param name="code">コード</param>
		/// <returns>用途区分設定名称</returns>
		private string RetRelTab_YOUTO(string code)
		{
			//用途地区名称取得
			string strName = CRsnAttCmn.YoutoCodeToString(code);

			// Shared by the 路線価 and 標準宅地 exports for the 用途区分 and 地区区分 codes.
			if (0 < strName.Length)
			{
				return strName;
			}

			return "未入力";
		}

		/// <summary>
		/// 標準宅地情報用基準・標準宅地コードの項目名称名称取得
		/// </summary>
		/// <param name="code">コード</param>
		/// <returns>基準・標準宅地コードの項目名称</returns>
		private string RetRelTab_KIJUN(string code)
		{
			//基準・標準宅地コードの項目名称取得
			string strName = CRsnAttCmn.TakuCodeToString(code);

			// Used only by the 標準宅地 export, for the 基準宅地FLG column.
			if (0 < strName.Length)
			{
				return strName;
			}

			return "未入力";
		}

	}
}
