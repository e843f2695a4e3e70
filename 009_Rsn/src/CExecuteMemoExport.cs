/*
 * Exports one city's standard residential land memo rows from the memo database to a Shift_JIS
 * comma-separated text file, while a modal progress form runs on the UI thread. ExecuteExport
 * wires the progress, completion and form-shown handlers, starts ExecuteProcess on a background
 * thread and then blocks in ShowDialog. The worker waits on a ManualResetEvent that the form's
 * Shown handler sets, so no Invoke reaches the form before its window exists. Each row goes
 * through GetExportRecord, which appends coordinates from the centre of a linked plot. The
 * completion handler closes the form, which lets ExecuteExport go on.
 */
using System;
using System.Text;

using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Data;

using ActiveMap.Map.MapObject;

namespace Rsn
{
	public class CExecuteMemoExport : CExecuteBase
	{
		#region property

		/// <summary>
		/// ExecuteProcess reads this path on the worker thread, so it must be set before
		/// ExecuteExport is called; the writer opens it with append set to false, so an existing
		/// file is overwritten.
		/// </summary>
		private string m_ExportTextFilePath;
		/// <summary>標準宅地メモエクスポートファイルのパス</summary>
		public string ExportTextFilePath
		{
			get { return m_ExportTextFilePath; }
			set { m_ExportTextFilePath = value; }
		}

		#endregion property

		#region member

		// スレッドを同期するためのイベントオブジェクト
		private ManualResetEvent m_ManualResetEvent;

		#endregion member

		#region constructor

		/// <summary>
		/// The event starts unsignalled and only the Shown handler sets it; nothing in this class
		/// resets it.
		/// </summary>
		public CExecuteMemoExport(CRsnCommon rsnCommon, CRsnMemoCommon rsnMemoCommon)
			: base(rsnCommon, rsnMemoCommon)
		{
			m_frmProgress = new frmMemoProgress();
			m_ManualResetEvent = new ManualResetEvent(false);
		}

		#endregion constructor

		#region private method

		/// <summary>
		/// Called from the finally block of ExecuteProcess on the worker thread. A state other than
		/// the three handled leaves msg empty and the icon None. FormCloseCancel, set true before
		/// ShowDialog, is cleared inside the UI-thread delegate just before Close, and closing the
		/// form ends ShowDialog in ExecuteExport.
		/// </summary>
		private void CExecuteMemoExport_Complated(ProgressComplateEventArgs e)
		{
			string msg = "";
			MessageBoxIcon icon = MessageBoxIcon.None;
			switch (e.ExecuteState)
			{
				case MemoExecuteState.UnknownError:
					msg = "データのエクスポート処理に失敗しました。";
					icon = MessageBoxIcon.Error;
					break;
				case MemoExecuteState.Complate:
					msg = "エクスポート処理が終了しました。";
					icon = MessageBoxIcon.Information;
					break;
				case MemoExecuteState.Cancel:
					msg = "処理を中止しました。";
					icon = MessageBoxIcon.Information;
					break;
			}

			// MemoProgressはフォーム終了処理記述のため、挙動が異なるので手動でコントロールする
			m_frmProgress.Invoke(new MethodInvoker(delegate()
			{
				MessageBox.Show(m_frmProgress, msg, "標準宅地メモ価格", MessageBoxButtons.OK, icon);
				((frmMemoProgress)m_frmProgress).FormCloseCancel = false;
				m_frmProgress.Close();
			}));
		}

		/// <summary>
		/// Invoke waits for the UI delegate to finish, so e.Cancel is already updated when this
		/// returns. ExecuteProcess reuses the same args object, so a Cancel copied here from the
		/// form is read at the top of the next row's loop.
		/// </summary>
		private void CExecuteMemoExport_Progress(ProgressEventArgs e)
		{
			// ProgressフォームコントロールアクセスはUIスレッドから行う
			m_frmProgress.Invoke(new MethodInvoker(delegate()
			{
				m_frmProgress.Max = e.Max;
				m_frmProgress.Value = e.Value;
				m_frmProgress.Message = e.Message;

				// キャンセル状態ならイベント通知させる
				if (((frmMemoProgress)m_frmProgress).Cancel)
				{
					e.Cancel = true;
				}

				// 通知済みなのでキャンセルフラグは明示的にfalse
				((frmMemoProgress)m_frmProgress).Cancel = false;

				((frmMemoProgress)m_frmProgress).UpdateForm();
			}));
		}

		/// <summary>
		/// The handler removes itself on first display and then releases the worker blocked in
		/// ExecuteProcess; an exception is shown rather than passed back into the form's event
		/// dispatch.
		/// </summary>
		private void m_frmProgress_Shown(object sender, EventArgs e)
		{
			try
			{
				m_frmProgress.Shown -= this.m_frmProgress_Shown;

				// プログレスフォームが表示されたのでマニュアルリセットスロットがシグナルにセットされる
				m_ManualResetEvent.Set();
			}
			catch (Exception ex)
			{
				CRsnCommon.ShowErrMessage(ex);
			}
		}

		#endregion private method

		#region public method

		/// <summary>
		/// データエクスポートを開始します
		/// </summary>
		public void ExecuteExport()
		{
			try
			{
				// 重い処理の場合、UIスレッドで処理をすると固まったように見えるため、
				// バックグラウンドスレッドを作成して処理させる
				// バックグラウンドスレッドを作成
				m_Thread = new Thread(ExecuteProcess);
				// スレッドの優先順位を最高に
				m_Thread.Priority = ThreadPriority.Highest;
				m_Thread.Name = "ExecuteExport";
				// フォアグラウンドスレッドではアプリケーションの終了処理が働かないので
				// バックグラウンドスレッドに設定
				m_Thread.IsBackground = true;

				// 進捗イベントを関連づける
				this.Progress += new ProgressEventHandler(CExecuteMemoExport_Progress);
				// 完了イベントを関連づける
				this.Complated += new ProgressComplateEventHandler(CExecuteMemoExport_Complated);
				// フォーム表示イベント
				this.m_frmProgress.Shown += new EventHandler(m_frmProgress_Shown);

				// The thread starts before the dialog exists, which is why ExecuteProcess must
				// wait for the Shown signal before its first Invoke.
				m_Thread.Start();

				m_frmProgress.Text = "データエクスポート";
				((frmMemoProgress)m_frmProgress).FormCloseCancel = true;

				// Blocks this thread until the completion handler closes the form.
				m_frmProgress.ShowDialog();

				//市区町村の標準宅地メモ価格を表示
				this.OnExecuteComplated(m_CityInfo, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				//ここでキャッチした場合、今後どう処理すれば良いのか判別できないため
				//再スロー
				throw ex;
			}
		}

		/// <summary>
		/// データエクスポート処理メソッド
		/// </summary>
		private void ExecuteProcess()
		{
			// The same progressEventArgs carries Max, Value, Message and the Cancel flag between
			// loop iterations and the UI handler for the whole run.
			ProgressComplateEventArgs completeEventArgs = new ProgressComplateEventArgs();
			ProgressEventArgs progressEventArgs = new ProgressEventArgs();

			string strSQL = "";
			int dataCount = 0;
			string logFilePath = null;

			try
			{
				// The catch block appends exception messages to the file at this path.
				logFilePath = m_RsnMemoCommon.GetMemoImportErrorLogFilePath();

				// プログレスフォームが表示されるまで待機
				// 表示された時にこのスロットにシグナル(signal)が送られ、
				// WaitOneメソッドが解除される
				m_ManualResetEvent.WaitOne();

				using (CDBAccess dba = new CDBAccess())
				{
					dba.DBConnect(m_RsnMemoCommon.MemoDatabasePath);

					// エクスポートするカラムを抽出
					strSQL = "Select * From HYOJN_MEMO " +
						"Where 都道府県コード = " + m_CityInfo.PrefCode + " " +
						"And 市区町村コード = " + m_CityInfo.Code + ";";

					// All matching rows are loaded before the output file is opened; with zero
					// rows the file holds only the header line and the run ends as Complate.
					using (DataTable dt = dba.GetDataTable(strSQL))
					{
						using (StreamWriter sw = new StreamWriter(m_ExportTextFilePath, false, System.Text.Encoding.GetEncoding("Shift_Jis")))
						{
							//ヘッダーを作成
							sw.WriteLine(CreateExportHeader());

							// Value runs from 1 to Max; with 3 rows the messages end in (1/3),
							// (2/3) and (3/3).
							progressEventArgs.Max = dt.Rows.Count;
							foreach (DataRow dr in dt.Rows)
							{
								dataCount++;

								progressEventArgs.Value = dataCount;
								progressEventArgs.Message = "エクスポート処理中..." + "(" + dataCount + "/" + progressEventArgs.Max + ")";

								// キャンセルされた？
								if (progressEventArgs.Cancel)
								{
									// A cancel set by the UI handler during the previous row is
									// acted on here, before this row is written, so the previous
									// row is already in the file.
									DialogResult result = MessageBox.Show("エクスポート処理を中止します。\nよろしいですか？", "データインポート", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
									if (result == DialogResult.Yes)
									{
										completeEventArgs.ExecuteState = MemoExecuteState.Cancel;
										break;
									}
									else
									{
										// Answering No clears the flag and this row is exported as
										// usual.
										progressEventArgs.Cancel = false;
									}
								}

								// Progress is reported before the write, so a cancel requested
								// during this call takes effect at the next row.
								OnProgress(progressEventArgs);

								sw.WriteLine(GetExportRecord(dba, dr));
							}
						}
					}
				}

				// A Cancel state set before the break is kept; otherwise reaching here means the
				// loop covered every row.
				if (completeEventArgs.ExecuteState != MemoExecuteState.Cancel)
				{
					completeEventArgs.ExecuteState = MemoExecuteState.Complate;
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a linked plot with no row in GetPlotCenterXY, ends the
				// run as UnknownError; the using blocks still close the writer, so rows already
				// written stay in the file.
				completeEventArgs.ExecuteState = MemoExecuteState.UnknownError;
				File.AppendAllText(logFilePath, ex.Message, System.Text.Encoding.GetEncoding("Shift_JIS"));
			}
			finally
			{
				// 完了通知
				OnComplated(completeEventArgs);
			}
		}

		/// <summary>
		/// エクスポートするレコードを取得
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		private string GetExportRecord(CDBAccess dba, DataRow row)
		{
			StringBuilder sb = new StringBuilder();

			try
			{
				//ヘッダー定義を元に変換処理を実施
				m_RsnMemoCommon.HEADER_DEFINITIONS.ForEach(headerInfo =>
				{
					// Fields follow HEADER_DEFINITIONS order and each is read from the row column
					// of the same name, so a definition without a matching column throws.
					switch (headerInfo.HeaderDataType)
					{
						case HeaderDataType.Text:
							if (headerInfo.HeaderName == "市区町村コード")
							{
								int intValue = Convert.ToInt32(row[headerInfo.HeaderName]);
								// The city code is padded to five digits before quoting, so 1234
								// becomes 01234.
								sb.Append(CRsnMemoCommon.AddDoubleQuote(intValue.ToString("00000")));
							}
							else
							{
								sb.Append(CRsnMemoCommon.AddDoubleQuote(row[headerInfo.HeaderName].ToString()));
							}
							break;
						case HeaderDataType.Short:
						case HeaderDataType.Integer:
							// A DBNull gives empty text, so it takes the else branch and appends
							// nothing before the comma.
							if (!string.IsNullOrEmpty(row[headerInfo.HeaderName].ToString()))
							{
								sb.Append(Convert.ToInt32(row[headerInfo.HeaderName]));
							}
							else
							{
								sb.Append(row[headerInfo.HeaderName]);
							}
							break;
						case HeaderDataType.Float:
							if (!string.IsNullOrEmpty(row[headerInfo.HeaderName].ToString()))
							{
								sb.Append(Convert.ToSingle(row[headerInfo.HeaderName]));
							}
							else
							{
								sb.Append(row[headerInfo.HeaderName]);
							}
							break;
						// Other types append no value, but the comma below is still added, so the
						// field count still equals the header's.
						default:
							break;
					}
					sb.Append(",");
				});

				// 標準宅地メモ価格紐付コードがない場合、空文字
				if (string.IsNullOrEmpty(row["LinkCode"].ToString()))
				{
					// Without a link code both coordinate fields are empty but the separator
					// between them is kept, matching the two header columns.
					sb.Append("");		// 経度
					sb.Append(",");
					sb.Append("");		// 緯度
				}
				else
				{
					// 区画の紐付を公示地基準点に行っています
					IVertex xy = GetPlotCenterXY(dba, Convert.ToInt32(row["LinkCode"]));

					// The plot centre goes through ConvertMap and then XYtoEN, and each resulting
					// value is formatted by ENToENString.
					CMapConvert convert = new CMapConvert();
					convert.ConvertMap(xy);

					CEN lon, lat;
					CMapCalc.XYtoEN(xy.X, xy.Y, out lon, out lat);
					string enX = CEN.ENToENString(lon);
					string enY = CEN.ENToENString(lat);

					sb.Append(enX);
					sb.Append(",");
					sb.Append(enY);
				}

				return sb.ToString();
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 紐付コードのIXYレベルの区画の中心点を取得
		/// </summary>
		/// <param name="dba"></param>
		/// <param name="code"></param>
		/// <returns></returns>
		private IVertex GetPlotCenterXY(CDBAccess dba, int code)
		{
			StringBuilder sb = new StringBuilder();
			CIRect rect = new CIRect();
			try
			{
				// Joins the memo rows to GROUP35_EL rows of TYPE 6 with the given LinkCode, then
				// to PLOT35 rows whose LinkCode equals GROUP35_EL.CODE; only the first result row
				// is used.
				sb.Append("Select PLOT35.* ");
				sb.Append("From ");
				sb.Append("    HYOJN_MEMO, GROUP35_EL, PLOT35 ");
				sb.Append("Where ");
				sb.Append("    HYOJN_MEMO.LinkCode = GROUP35_EL.LinkCode ");
				sb.Append("And GROUP35_EL.TYPE = 6 ");
				sb.Append("And GROUP35_EL.LinkCode = " + code + " ");
				sb.Append("And GROUP35_EL.CODE = PLOT35.LinkCode;");
				using (DataTable dt = dba.GetDataTable(sb.ToString()))
				{
					// With no matching row, Rows[0] throws and the export ends as UnknownError.
					rect.Top = Convert.ToInt32(dt.Rows[0]["RCTOP"]);
					rect.Bottom = Convert.ToInt32(dt.Rows[0]["RCBOTTOM"]);
					rect.Left = Convert.ToInt32(dt.Rows[0]["RCLEFT"]);
					rect.Right = Convert.ToInt32(dt.Rows[0]["RCRIGHT"]);
				}

				return rect.GetCenter();
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// エクスポートするヘッダーを作る
		/// </summary>
		/// <returns></returns>
		private string CreateExportHeader()
		{
			StringBuilder sb = new StringBuilder();

			try
			{
				m_RsnMemoCommon.HEADER_DEFINITIONS.ForEach(headerInfo =>
				{
					// Each quoted name is followed by a comma, so the coordinate columns close the
					// line without a trailing comma, as in GetExportRecord.
					sb.Append(CRsnMemoCommon.AddDoubleQuote(headerInfo.HeaderName) + ",");
				});

				sb.Append(CRsnMemoCommon.AddDoubleQuote("経度"));    // 経度
				sb.Append(",");
				sb.Append(CRsnMemoCommon.AddDoubleQuote("緯度"));     // 緯度

				return sb.ToString();
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		#endregion

	}

}
