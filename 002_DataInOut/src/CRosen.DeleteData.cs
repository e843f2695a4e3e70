/*
 * Deletes the routes named in an imported table from two per-city OLE DB databases, one for
 * attributes and one for figures, and removes the drawing elements linked to those routes. Route
 * names from the ROSEN_N column are looked up in M_ROSEN to get link codes. The codes are
 * de-duplicated in a Hashtable and copied into a TBL_WORK table in each database, so set-based
 * joins can run inside each one. Matching rows are marked with -1 by an UPDATE and then removed by
 * a DELETE on that marker, first in the attribute database and then in the layer tables. Finally
 * the largest remaining LINE, TEXT and GROUP link codes are stored in fields, and progress is
 * reported through the Progressing event over sixteen steps.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using ADODB;

namespace Data_In_Out
{
    public partial class CRosen
    {
        /// <summary>
        /// Returns 1 when every step completes and 0 as soon as a connection or statement fails,
        /// after showing the error in a message box. A bad or empty ROSEN_N value is not a failure:
        /// it is appended to m_LogBuffer and the row is skipped. The statements do not share a
        /// transaction, so a failure partway through leaves the earlier updates and deletes in
        /// place.
        /// </summary>
        private int DeleteData(System.Data.DataTable dt)
        {
            string strDir = null;
            string strLayerDataPath = null;
            string strLayerLogPath = null;
            string AttDataPath = null;
            string AttLogPath = null;
            string strMdbName = null;
            string strSql = null;
            OleDbConnection objAttCon = null;
            OleDbCommand objAttCom = null;
            OleDbConnection objConMap = null;
            OleDbCommand objFigCom = null;
            ArrayList objArray = null;
            int i = 0;
            string strValue = "";
            string strName = null;
            string strLog = null;
            string strMsg = null;
            int nRow = 0;
            bool blResult = false;
            Hashtable hash = null;
            ProgressEventArgs eArgs = null;
            int nEventCount = 0;

            // Pads the city code to five digits, so 123 becomes "00123".
            strDir = string.Format("{0:D5}", m_nCityCode);

            // Both databases are chosen by m_nCityCode, and each path is turned into the
            // connection string that an OleDbConnection below opens.
            strLayerDataPath = m_DataCommon.GetLayerPath(m_nCityCode);
            strLayerLogPath = m_DataCommon.GetConnectStr(strLayerDataPath);

            AttDataPath = m_DataCommon.GetAttPath(m_nCityCode);
            AttLogPath = m_DataCommon.GetConnectStr(AttDataPath);

            try
            {
                // The attribute connection opens first; if it cannot, the method returns 0 before
                // anything has been changed.
                objAttCon = new OleDbConnection(AttLogPath);
                objAttCon.Open();
            }
            catch (OleDbException ex1)
            {
                // Both OleDbException and any other exception end the method the same way, with a
                // message box and a result of 0.
                MessageBox.Show(ex1.Message, "Data_In_Out");
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }
            objAttCom = objAttCon.CreateCommand();

            try
            {
                // Second connection, to the layer database, used for all LINE, TEXT and GROUP work
                // and kept open until the end.
                objConMap = new OleDbConnection(strLayerLogPath);
                objConMap.Open();
            }
            catch (OleDbException ex1)
            {
                MessageBox.Show(ex1.Message, "Data_In_Out");
                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }
            objFigCom = objConMap.CreateCommand();

            // eArgs is created only when a handler is attached, and every later report checks
            // Progressing again before it uses eArgs. RecordCount 16 is the number of reported
            // steps: one after the scan, two for the attribute deletes, ten for the figure deletes
            // and three for the maximum link-code lookups. The branches that skip work add 2 and
            // 10, so the total still reaches 16.
            if (Progressing != null)
            {
                eArgs = new ProgressEventArgs();
                eArgs.RecordCount = 16;
                eArgs.Record = 0;
            }
            // 作業用テーブル作成（一時的に路線番号を格納）
            strSql = string.Format("CREATE TABLE {0} (strName CHAR(25) NULL,  LINKCODE INT NOT NULL);", "TBL_WORK");
            // Creation fails if TBL_WORK already exists, because this method only empties the
            // table at the end and never drops it. That failure is ignored, and the existing table
            // is reused.
            try
            {
                objAttCom.CommandText = strSql;
                objAttCom.ExecuteNonQuery();
                blResult = true;
            }
            catch (OleDbException ex1)
            {
                // A failure leaves blResult false, so the index step below is skipped.
                blResult = false;
            }
            catch (Exception ex)
            {
                blResult = false;
            }
            // The index is built only on a newly created table, and any error while building it is
            // ignored.
            if (blResult == true)
            {
                // インデックス作成
                strSql = string.Format("CREATE INDEX LINKCODE ON {0}(LINKCODE)", "TBL_WORK");
                try
                {
                    objAttCom.CommandText = strSql;
                    objAttCom.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                }
            }
            // The figure database gets its own TBL_WORK with only a LINKCODE column, because the
            // later joins against GROUP14_EL, LINE14 and TEXT14 have to run inside that database.
            strSql = string.Format("CREATE TABLE {0} (LINKCODE INT NOT NULL);", "TBL_WORK");

            try
            {
                objFigCom.CommandText = strSql;
                objFigCom.ExecuteNonQuery();
                blResult = true;
            }
            catch (Exception ex)
            {
                blResult = false;
            }
            if (blResult == true)
            {
                // インデックス作成
                strSql = string.Format("CREATE INDEX LINKCODE ON {0}(LINKCODE)", "TBL_WORK");
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                }
            }
            // hash holds each link code already queued, keyed by the code itself, so a code
            // reached by several rows is written to the work tables only once.
            hash = new Hashtable();
            for (i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    // A missing ROSEN_N column raises ArgumentException, and a DBNull value fails
                    // the string cast. Every catch logs the same message, with the 1-based row
                    // number and the row's EL, XMAX, YMAX, XMIN, YMIN, LTP and LAY values, then
                    // moves on to the next row.
                    strValue = (string)dt.Rows[i]["ROSEN_N"];
                }
                catch (ArgumentNullException ex1)
                {
                    strMsg = @"DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n";
                    strMsg = string.Format(strMsg, i + 1, dt.Rows[i]["EL"],
                                          dt.Rows[i]["XMAX"],
                                          dt.Rows[i]["YMAX"],
                                          dt.Rows[i]["XMIN"],
                                          dt.Rows[i]["YMIN"],
                                          dt.Rows[i]["LTP"],
                                          dt.Rows[i]["LAY"]
                                         );
                    m_LogBuffer.Append(strMsg);
                    continue;
                }
                catch (ArgumentException ex1)
                {
                    strMsg = @"DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n";
                    strMsg = string.Format(strMsg, i + 1, dt.Rows[i]["EL"],
                                          dt.Rows[i]["XMAX"],
                                          dt.Rows[i]["YMAX"],
                                          dt.Rows[i]["XMIN"],
                                          dt.Rows[i]["YMIN"],
                                          dt.Rows[i]["LTP"],
                                          dt.Rows[i]["LAY"]
                                         );
                    m_LogBuffer.Append(strMsg);
                    continue;
                }
                catch (Exception ex)
                {
                    strMsg = @"DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n";
                    strMsg = string.Format(strMsg, i + 1, dt.Rows[i]["EL"],
                                          dt.Rows[i]["XMAX"],
                                          dt.Rows[i]["YMAX"],
                                          dt.Rows[i]["XMIN"],
                                          dt.Rows[i]["YMIN"],
                                          dt.Rows[i]["LTP"],
                                          dt.Rows[i]["LAY"]
                                         );
                    m_LogBuffer.Append(strMsg);
                    continue;
                }
                CTool.NullCheck(strValue);
                // The value is passed through CTool.NullCheck and trimmed. A name that is empty
                // after trimming, such as "   ", is logged as an error and is not looked up.
                strValue = CTool.NullCheck(strValue);
                strName = strValue.Trim();
                if (strName == null || strName.Length == 0)
                {
                    strMsg = @"DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n";
                    strMsg = string.Format(strMsg, i + 1, dt.Rows[i]["EL"],
                                          dt.Rows[i]["XMAX"],
                                          dt.Rows[i]["YMAX"],
                                          dt.Rows[i]["XMIN"],
                                          dt.Rows[i]["YMIN"],
                                          dt.Rows[i]["LTP"],
                                          dt.Rows[i]["LAY"]
                                         );
                    m_LogBuffer.Append(strMsg);

                }
                else
                {
                    // 対象レコードが登録されているかを調べる
                    strSql = "SELECT COUNT(LINKCODE) FROM M_ROSEN WHERE (路線番号=?);";
                    try
                    {
                        objAttCom.CommandText = strSql;
                        objAttCom.Parameters.Clear();
                        objAttCom.Parameters.AddWithValue("@ROSEN", strName);
                        // COUNT yields an integer, so the result is cast directly to int.
                        nRow = (int)objAttCom.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    if (nRow == 0)
                    {
                        continue;
                    }

                    // リンクコードを得る
                    strSql = "SELECT LINKCODE FROM M_ROSEN WHERE (路線番号=?);";
                    try
                    {
                        objAttCom.CommandText = strSql;
                        objAttCom.Parameters.Clear();
                        objAttCom.Parameters.AddWithValue("@ROSEN", strName);
                        nRow = (int)objAttCom.ExecuteScalar();
                    }
                    catch (OleDbException ex1)
                    {
                        // Unlike the count query, errors here are shown to the user and end the
                        // method with 0.
                        MessageBox.Show(ex1.Message, "Data_In_Out");
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Data_In_Out");
                        return 0;
                    }
                    // Codes of 0 or below are skipped. -1 is also the marker this method writes
                    // into M_ROSEN.LINKCODE before deleting.
                    if (nRow <= 0)         // l検索リンクが見つからない時はスキップ
                    {
                        continue;
                    }
                    // 重複チェック
                    if (hash.ContainsKey(nRow) == false)
                    {
                        hash.Add(nRow, nRow.ToString());
                        // 作業用テーブルへ登録
                        strSql = string.Format("INSERT INTO {0} (strName, LINKCODE) VALUES(?, {1});", "TBL_WORK", nRow);
                        try
                        {
                            objAttCom.CommandText = strSql;
                            objAttCom.Parameters.Clear();
                            objAttCom.Parameters.AddWithValue("@ROSEN", strName);
                            objAttCom.ExecuteNonQuery();
                        }
                        catch (OleDbException ex1)
                        {
                            MessageBox.Show(ex1.Message, "Data_In_Out");
                            return 0;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Data_In_Out");
                            return 0;
                        }

                        // 図形DBの作業テーブルへ登録
                        strSql = string.Format("INSERT INTO {0} (LINKCODE) Values({1});", "TBL_WORK", nRow);
                        try
                        {
                            objFigCom.CommandText = strSql;
                            objFigCom.ExecuteNonQuery();
                        }
                        catch (OleDbException ex1)
                        {
                            MessageBox.Show(ex1.Message, "Data_In_Out");
                            return 0;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Data_In_Out");
                            return 0;
                        }
                    }
                }
            }
            // Clears the name parameter left over from the loop, so the following statements on
            // objAttCom, which have no placeholders, run without it.
            objAttCom.Parameters.Clear();

            if (Progressing != null)
            {
                nEventCount++;
                eArgs.Record = nEventCount;
                Progressing(this, eArgs);
            }

            // Deletion runs only when at least one link code was queued. Otherwise the progress
            // count is advanced by the two skipped steps.
            if (hash.Count > 0)
            {
                    // 属性を更新
                strSql = string.Format("UPDATE {0} INNER JOIN M_ROSEN ON TBL_WORK.strName = M_ROSEN.路線番号 SET M_ROSEN.LINKCODE = -1;", "TBL_WORK");
                try
                {
                    objAttCom.CommandText = strSql;
                    objAttCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }

                // Removes every M_ROSEN row whose LINKCODE is -1, including any row that already
                // held -1 before this run.
                strSql = string.Format("DELETE M_ROSEN.LINKCODE FROM M_ROSEN WHERE (((M_ROSEN.LINKCODE)=-1));");
                try
                {
                    objAttCom.CommandText = strSql;
                    objAttCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Empties the attribute work table but keeps it, so the next run's CREATE TABLE
                // fails and the table is reused.
                strSql = string.Format("DELETE {0}.* FROM {0};", "TBL_WORK");
                try
                {
                    objAttCom.CommandText = strSql;
                    objAttCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }
            }
            else
            {
                if (Progressing != null)
                {
                    nEventCount += 2;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }
            }
            // The attribute command and connection are released here, before ImportLog and the
            // figure steps. The figure connection stays open.
            objAttCom.Dispose();

            objAttCon.Close();
            objAttCon.Dispose();


            // ImportLog runs between the attribute phase and the figure phase, after the attribute
            // connection has been closed.
            ImportLog();

            // Figure deletions run in child-to-parent order. Line points, lines and texts are
            // found through GROUP14_EL, so their rows must be marked and deleted before GROUP14_EL
            // itself, and GROUP14 goes last. All layer tables use the fixed suffix 14.
            if (hash.Count > 0)
            {
                // Marks the line points whose CODE belongs to a GROUP14_EL element of TYPE 1 with
                // a queued link code, setting both PTX0 and PTY0 to -1.
                strSql = string.Format("UPDATE ({0} INNER JOIN GROUP{1}_EL ON {0}.LINKCODE = GROUP{1}_EL.LINKCODE) INNER JOIN LINE{1}_PT ON GROUP{1}_EL.CODE = LINE{1}_PT.CODE SET LINE{1}_PT.PTX0 = -1, LINE{1}_PT.PTY0 = -1 WHERE (((GROUP{1}_EL.TYPE)=1));",
                                     "TBL_WORK", 14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Deletes the points marked above; a point is removed only when both coordinates
                // are -1.
                strSql = string.Format("DELETE LINE{0}_PT.*, LINE{0}_PT.PTX0, LINE{0}_PT.PTY0 FROM LINE{0}_PT WHERE (((LINE{0}_PT.PTX0)=-1) AND ((LINE{0}_PT.PTY0)=-1));",
                                       14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // レイヤーデータを更新
                strSql = string.Format("UPDATE ({0} INNER JOIN GROUP{1}_EL ON {0}.LINKCODE = GROUP{1}_EL.LINKCODE) INNER JOIN LINE{1} ON GROUP{1}_EL.CODE = LINE{1}.LINKCODE SET LINE{1}.FLGDRAW = -1 WHERE (((GROUP{1}_EL.TYPE)=1));", 
                                       "TBL_WORK", 14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Deletes every LINE14 row whose FLGDRAW is -1.
                strSql = string.Format("DELETE LINE{0}.*, LINE{0}.FLGDRAW FROM LINE{0} WHERE (((LINE{0}.FLGDRAW)=-1));",
                                       14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Text rows are handled the same way, but through GROUP14_EL elements of TYPE 5.
                strSql = string.Format("UPDATE ({0} INNER JOIN GROUP{1}_EL ON {0}.LINKCODE = GROUP{1}_EL.LINKCODE) INNER JOIN TEXT{1} ON GROUP{1}_EL.CODE = TEXT{1}.LINKCODE SET TEXT{1}.FLGDRAW = -1 WHERE (((GROUP{1}_EL.TYPE)=5));", 
                                       "TBL_WORK", 14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Deletes the TEXT14 rows marked above.
                strSql = string.Format("DELETE TEXT{0}.*, TEXT{0}.FLGDRAW FROM TEXT{0} WHERE (((TEXT{0}.FLGDRAW)=-1));",
                                       14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Only now, with the line and text rows gone, are the GROUP14_EL rows themselves
                // flagged. They are matched by link code alone, with no TYPE filter.
                strSql = string.Format("UPDATE {0} INNER JOIN GROUP{1}_EL ON {0}.LINKCODE = GROUP{1}_EL.LINKCODE SET GROUP{1}_EL.FLGDRAW = -1;", 
                                       "TBL_WORK", 14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Deletes the flagged GROUP14_EL rows. After this the element-to-line and
                // element-to-text joins can no longer find the removed rows, which is why those
                // joins ran first.
                strSql = string.Format("DELETE GROUP{0}_EL.* FROM GROUP{0}_EL WHERE (((GROUP{0}_EL.FLGDRAW)=-1));",
                                       14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // GROUP14 rows with a queued link code are flagged and deleted last.
                strSql = string.Format("UPDATE {0} INNER JOIN GROUP{1} ON {0}.LINKCODE = GROUP{1}.LINKCODE SET GROUP{1}.FLGDRAW = -1;", 
                                       "TBL_WORK", 14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }
                strSql = string.Format("DELETE GROUP{0}.* FROM GROUP{0} WHERE (((GROUP{0}.FLGDRAW)=-1));",
                                       14);
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
                if (Progressing != null)
                {
                    nEventCount++;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }

                // Empties the figure work table. No progress event follows, so the figure branch
                // reports exactly ten steps.
                strSql = string.Format("DELETE {0}.* FROM {0};", "TBL_WORK");
                try
                {
                    objFigCom.CommandText = strSql;
                    objFigCom.ExecuteNonQuery();
                }
                catch (OleDbException ex1)
                {
                    MessageBox.Show(ex1.Message, "Data_In_Out");
                    return 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Data_In_Out");
                    return 0;
                }
            }
            else
            {
                // Ten is the number of events the figure branch would have raised.
                if (Progressing != null)
                {
                    nEventCount += 10;
                    eArgs.Record = nEventCount;
                    Progressing(this, eArgs);
                }
            }

            // リンクコード取得（線形）
            strSql = string.Format(@"SELECT Max(LINE{0}.LINKCODE)  AS CODE FROM LINE{1};", 14, 14);
            try
            {
                objFigCom.CommandText = strSql;
                objFigCom.CommandType = CommandType.Text;
                // CommandType is set to Text explicitly on the reused figure command.
                m_nLineLinkCode = (int)objFigCom.ExecuteScalar();
            }
            catch (OleDbException ex1)
            {
                MessageBox.Show(ex1.Message, "Data_In_Out");
                return 0;
            }
            catch (InvalidCastException ex1)
            {
                // The exception object is discarded; only the fallback value matters.
                ex1 = null;
                m_nLineLinkCode = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }

            if (Progressing != null)
            {
                nEventCount++;
                eArgs.Record = nEventCount;
                Progressing(this, eArgs);
            }
            // リンクコード取得（テキスト）
            strSql = string.Format(@"SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", 14, 14);
            try
            {
                objFigCom.CommandText = strSql;
                objFigCom.CommandType = CommandType.Text;
                m_nTextLinkCode = (int)objFigCom.ExecuteScalar();
            }
            catch (OleDbException ex1)
            {
                MessageBox.Show(ex1.Message, "Data_In_Out");
                return 0;
            }
            catch (InvalidCastException ex1)
            {
                ex1 = null;
                m_nTextLinkCode = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }
            if (Progressing != null)
            {
                nEventCount++;
                eArgs.Record = nEventCount;
                Progressing(this, eArgs);
            }
            // リンクコード取得（GROUP）
            strSql = string.Format(@"SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};", 14, 14);
            try
            {
                objFigCom.CommandText = strSql;
                objFigCom.CommandType = CommandType.Text;
                m_nGroupLinkCode = (int)objFigCom.ExecuteScalar();
            }
            catch (OleDbException ex1)
            {
                MessageBox.Show(ex1.Message, "Data_In_Out");
                return 0;
            }
            catch (InvalidCastException ex1)
            {
                ex1 = null;
                m_nGroupLinkCode = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }
            if (Progressing != null)
            {
                nEventCount++;
                eArgs.Record = nEventCount;
                Progressing(this, eArgs);
            }

            // The figure command and connection are closed here, after the last lookup, and 1
            // signals success.
            objFigCom.Dispose();

            objConMap.Close();
            objConMap.Dispose();

            return 1;
        }
    }
}
