/*
 * Route-value line data is imported from shapefiles into the layer and attribute databases.
 * ImportRosenLine validates ROSN_LIN.DBF with CheckDB and asks FileChekc whether all nine SHP, SHX
 * and DBF files are in ToFolder; only if they are does it call the parameterless DeleteData. It
 * then reads route symbols and runs the line and text conversions. ReadRosenSymbol fills a
 * CRosenSyms map, keyed by trimmed ROSEN_N name, from ROSN_SYM.SHP; both conversions receive that
 * map plus a CRosenDefs that is later passed to MargeAttrData. The three-argument DeleteData
 * removes M_ROSEN rows from the attribute database, deletes the line, point, text and group rows
 * tied to their link codes from the layer database, and reloads m_nLineLinkCode, m_nTextLinkCode
 * and m_nGroupLinkCode from the current table maxima. Status and progress go out through the
 * Messaging and Progressing events when they have subscribers, and per-record DBF errors are
 * appended to m_LogBuffer.
 */
using System;
using System.IO;
using System.Data;
using ADODB;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
using MapShape;
using dBaseCtrl;

namespace Data_In_Out
{
    /// <summary>
    /// 路線価のデータ作成と編集を行います
    /// </summary>
    public partial class CRosen
    {
        #region メソッド

        #region 路線線読み込み処理

        /// <summary>
        /// 指定したデータテーブルの路線線のデータをレイヤ別テーブルから削除する
        /// </summary>
        /// <param name="dt">削除する路線線のデータ</param>
        /// <param name="alRuiji">削除する状況類似番号のリスト</param>
        /// <param name="bBeforeDelete">以前の路線線データを削除する場合はtrue</param>
        /// <returns>0=正常終了</returns>
        private int DeleteData(DataTable dt, ArrayList alRuiji, bool bBeforeDelete)
        {
            string strCityCode = null;
            string strAppPath = null;
            string strConnect = null;
            string strAttPath = null;
            string strConnectAtt = null;
            string strSQL = null;
            OleDbConnection objCnct = null;
            OleDbCommand objCom = null;
            ArrayList alLinkCode = null;
            int i = 0;
            int nLinkCode = 0;
            string strValue = "";
            string strKeyJyou;
            bool bCheck = false;
            string strMessage = null;

            OleDbDataAdapter objDtAdp = null;
            DataTable objDt = null;

            strCityCode = string.Format("{0:00000}", this.m_nCityCode);

            // Two connections are used in turn: the one built from strConnectAtt serves the
            // M_ROSEN statements, and the one built from strConnect later serves the LINE14,
            // TEXT14 and GROUP14 deletes and the maximum-code queries.
            strAppPath = m_DataCommon.GetLayerPath(this.m_nCityCode);

            strConnect = m_DataCommon.GetConnectStr(strAppPath);

            // 属性ファイルの読み込み先、保存先を作成
            strAttPath = m_DataCommon.GetAttPath(this.m_nCityCode);

            // 属性ファイルの接続ストリングを作る
            strConnectAtt = m_DataCommon.GetConnectStr(strAttPath);

            // データ属性ファイル接続先を作る。
            try
            {
                // If the attribute database cannot be opened, the method shows the message and
                // returns 0 at once. Nothing is deleted and the link-code fields are not reloaded,
                // yet the caller sees the same 0 as on success.
                objCnct = new OleDbConnection(strConnectAtt);
                objCnct.Open();
            }
            catch (OleDbException oledbe)
            {
                System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                return 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }

            // One command object is reused for every M_ROSEN statement on this connection, which
            // is why the parameterized branch below clears Parameters before each new command
            // text.
            objCom = objCnct.CreateCommand();


            // 削除されたLinkCodeリスト
            alLinkCode = new ArrayList();




            // 状況類似番号ごとに該当する路線を削除する。
            if (bBeforeDelete)
            {
                // In this branch every M_ROSEN row whose 状況類似番号 is in alRuiji is removed, whatever
                // dt holds. dt is only read when bBeforeDelete is false.
                foreach (string strRuiji in alRuiji)
                {
                    // A fresh adapter and DataTable per number keep one number's rows apart from
                    // the next. If the SELECT fails, that number is skipped and none of its link
                    // codes are recorded.
                    objDtAdp = new OleDbDataAdapter();
                    strSQL = "SELECT * FROM M_ROSEN WHERE (状況類似番号=?);";
                    objDt = new DataTable();
                    objDtAdp.SelectCommand = objCnct.CreateCommand();
                    objDtAdp.SelectCommand.CommandText = strSQL;
                    // OleDb binds parameters by position, so the name @JYOU is not matched; the
                    // value simply fills the single ? placeholder.
                    objDtAdp.SelectCommand.Parameters.AddWithValue("@JYOU", strRuiji);
                    try
                    {
                        objDtAdp.Fill(objDt);
                    }
                    catch (Exception ex)
                    {
                        objDtAdp.Dispose();
                        objDt.Dispose();
                        continue;
                    }
                    foreach (DataRow dr in objDt.Rows)
                    {
                        // LINKCODE must hold an Int32, because it is unboxed with no guard; a
                        // DBNull or another type throws out of the method.
                        nLinkCode = (int)dr["LINKCODE"];
                        if (nLinkCode > 0)
                        {
                            // The delete targets EL, built as '14-G' plus the link code padded to
                            // eight digits: link code 123 gives EL='14-G00000123'. A code is added
                            // to alLinkCode only when this DELETE succeeds, so after a failed
                            // delete that code's layer rows stay in place.
                            strSQL = string.Format("DELETE * FROM M_ROSEN WHERE (EL='14-G{0:00000000}');", nLinkCode);
                            try
                            {
                                objCom.CommandText = strSQL;
                                objCom.ExecuteNonQuery();
                            }
                            catch (OleDbException oledbe)
                            {
                                System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                                continue;
                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                                continue;
                            }
                            alLinkCode.Add(nLinkCode.ToString());
                        }
                    }
                    objDtAdp.Dispose();
                    objDt.Dispose();
                }
            }
            else
            {

                // Here dt drives the work. A row is used only when its trimmed JYOU value is in
                // alRuiji and its ROSEN_N value is non-empty. Read failures are written to
                // m_LogBuffer rather than shown.
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // 状況類似番号の取得
                    try
                    {
                        // A missing JYOU column raises ArgumentException, and a DBNull value fails
                        // the string cast with InvalidCastException, which lands in the general
                        // catch. Each case appends one line for record i + 1 to m_LogBuffer and
                        // moves to the next row.
                        strValue = (string)dt.Rows[i]["JYOU"];
                    }
                    catch (ArgumentNullException eInnull)
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }
                    catch (ArgumentException eInvalArg)
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }
                    // After CTool.NullCheck and Trim, an empty value is skipped with no log line,
                    // unlike an empty ROSEN_N further down, which is logged.
                    strValue = CTool.NullCheck(strValue);
                    strValue = strValue.Trim();
                    if (string.IsNullOrEmpty(strValue))
                    {
                        continue;
                    }

                    // 削除するルールかチェック
                    bCheck = m_DataCommon.DataInArray(strValue, alRuiji);
                    // Rows whose number is not in alRuiji are left untouched, so alRuiji decides
                    // which rows of dt can lead to deletions.
                    if (!bCheck)
                    {
                        continue;
                    }

                    // 路線番号の取得
                    try
                    {
                        // The route number overwrites strValue; from here on strValue is the key
                        // matched against the M_ROSEN 路線番号 column.
                        strValue = (string)dt.Rows[i]["ROSEN_N"];
                    }
                    catch (ArgumentNullException eInnull)
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }
                    catch (ArgumentException eInvalArg)
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }
                    
                    strValue = CTool.NullCheck(strValue);

                    strValue = strValue.Trim();

                    // An empty route number is logged with the record number and the row's EL,
                    // extent, LTP and LAY values, so the bad DBF record can be found.
                    if (string.IsNullOrEmpty(strValue))
                    {
                        //0.DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]
                        strMessage = string.Format(
                            "DBFの{0}ﾚｺｰﾄﾞのﾌｨｰﾙﾄﾞ[ROSEN_N]に誤りがあります。EL[{1}] XMAX[{2}] YMAX[{3}] XMIN[{4}] YMIN[{5}] LTP[{6}] LAY[{7}]\n",
                            i + 1,
                            dt.Rows[i]["EL"],
                            dt.Rows[i]["XMAX"],
                            dt.Rows[i]["YMAX"],
                            dt.Rows[i]["XMIN"],
                            dt.Rows[i]["YMIN"],
                            dt.Rows[i]["LTP"],
                            dt.Rows[i]["LAY"]);
                        m_LogBuffer.Append(strMessage);
                        continue;
                    }

                    // ナンバリングの消去
                    strSQL = "SELECT COUNT(LINKCODE) FROM M_ROSEN WHERE (路線番号=?);";
                    // The COUNT runs first because the LINKCODE query below returns null when no
                    // row matches, and unboxing that null to int would throw and pop a message
                    // box. With a zero count the row is skipped quietly instead.
                    try
                    {
                        objCom.CommandText = strSQL;
                        // The shared command still carries the parameter from the previous row or
                        // query, so clearing first keeps one parameter per placeholder.
                        objCom.Parameters.Clear();
                        objCom.Parameters.AddWithValue("@ROSEN_N", strValue);
                        nLinkCode = (int)objCom.ExecuteScalar();
                    }
                    catch (OleDbException oledbe)
                    {
                        System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                        continue;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                        continue;
                    }
                    if (nLinkCode == 0)
                    {
                        continue;
                    }
                    strSQL = "SELECT LINKCODE FROM M_ROSEN WHERE (路線番号=?);";
                    try
                    {
                        objCom.CommandText = strSQL;
                        objCom.Parameters.Clear();
                        objCom.Parameters.AddWithValue("@ROSEN_N", strValue);
                        // ExecuteScalar returns only the first matching row's LINKCODE. When
                        // several M_ROSEN rows share this route number, one link code per dt row
                        // is deleted and recorded.
                        nLinkCode = (int)objCom.ExecuteScalar();
                    }
                    catch (OleDbException oledbe)
                    {
                        System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                        continue;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                        continue;
                    }

                    // 削除する。
                    if (nLinkCode > 0)
                    {
                        strSQL = string.Format("DELETE * FROM M_ROSEN WHERE (EL='14-G{0:00000000}');", nLinkCode);
                        try
                        {
                            objCom.CommandText = strSQL;
                            // This DELETE has no placeholder, and the route-number parameter from
                            // the query above is still attached, so it is cleared.
                            objCom.Parameters.Clear();
                            objCom.ExecuteNonQuery();
                        }
                        catch (OleDbException oledbe)
                        {
                            System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                            continue;
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                            continue;
                        }
                        alLinkCode.Add(nLinkCode.ToString());
                    }
                }
            }
            // The attribute connection is closed before the layer database is opened; alLinkCode
            // carries the deleted codes across as strings.
            objCom.Dispose();
            objCnct.Close();
            objCnct.Dispose();



            // 路線線データベースを開く
            try
            {
                // Unlike the attribute database, a layer database that cannot be opened is
                // rethrown to the caller instead of being shown and swallowed.
                objCnct = new OleDbConnection(strConnect);
                objCnct.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            objCom = objCnct.CreateCommand();

            // 各削除されたLinkCodeに該当するデータを削除
            foreach (string strLinkCode in alLinkCode)
            {
                // LINE14_PTの削除
                strSQL = string.Format("DELETE LINE14_PT.* FROM LINE14_PT INNER JOIN GROUP14_EL ON LINE14_PT.CODE = GROUP14_EL.CODE WHERE (((GROUP14_EL.TYPE)=1) AND ((GROUP14_EL.LINKCODE)={0}));", strLinkCode);
                // For each code, point and line rows are deleted through GROUP14_EL entries of
                // TYPE=1 and text rows through entries of TYPE=5, then the GROUP14_EL entries and
                // the GROUP14 row. A failed step skips the remaining steps for that code only.
                try
                {
                    objCom.CommandText = strSQL;
                    objCom.ExecuteNonQuery();
                }
                catch (OleDbException oledbe)
                {
                    System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                    continue;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                    continue;
                }

                // LINE14の削除
                strSQL = string.Format("DELETE LINE14.* FROM LINE14 INNER JOIN GROUP14_EL ON LINE14.LINKCODE = GROUP14_EL.CODE WHERE (GROUP14_EL.TYPE=1) AND (GROUP14_EL.LINKCODE={0});", strLinkCode);
                try
                {
                    objCom.CommandText = strSQL;
                    objCom.ExecuteNonQuery();
                }
                catch (OleDbException oledbe)
                {
                    System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                    continue;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                    continue;
                }

                // TEXT14の削除
                strSQL = string.Format("DELETE TEXT14.* FROM TEXT14 INNER JOIN GROUP14_EL ON TEXT14.LINKCODE = GROUP14_EL.CODE WHERE (GROUP14_EL.TYPE=5) AND (GROUP14_EL.LINKCODE={0});", strLinkCode);
                try
                {
                    objCom.CommandText = strSQL;
                    objCom.ExecuteNonQuery();
                }
                catch (OleDbException oledbe)
                {
                    System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                    continue;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                    continue;
                }
                // GROUP14_EL is cleared only after the three joined deletes, because those joins
                // reach their rows through it; deleting it earlier would leave LINE14_PT, LINE14
                // and TEXT14 rows that nothing joins to.
                strSQL = string.Format("DELETE * FROM GROUP14_EL WHERE (GROUP14_EL.LINKCODE={0});", strLinkCode);
                try
                {
                    objCom.CommandText = strSQL;
                    objCom.ExecuteNonQuery();
                }
                catch (OleDbException oledbe)
                {
                    System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                    continue;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                    continue;
                }
                strSQL = string.Format("DELETE * FROM GROUP14 WHERE (GROUP14.LINKCODE={0});", strLinkCode);
                try
                {
                    objCom.CommandText = strSQL;
                    objCom.ExecuteNonQuery();
                }
                catch (OleDbException oledbe)
                {
                    System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                    continue;
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                    continue;
                }
            }// 削除されたLinkCodeのリストのループ終

            // linkCodeの最大値取得 

            strSQL = string.Format("SELECT Max(LINE{0}.LINKCODE)  AS CODE FROM LINE{1};", (short)LAYER_NO.ROSEN_LINE, (short)LAYER_NO.ROSEN_LINE);
            // Table names are built from the LAYER_NO.ROSEN_LINE value. On an empty table MAX
            // yields DBNull, and unboxing that to int throws InvalidCastException, so that catch
            // stores 0. Any other failure returns early and leaves this field and the later ones
            // as they were.
            try
            {
                objCom.CommandText = strSQL;
                objCom.CommandType = System.Data.CommandType.Text;
                this.m_nLineLinkCode = (int)objCom.ExecuteScalar();
            }
            catch (OleDbException oledbe)
            {
                System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                return 0;
            }
            catch (InvalidCastException e)
            {
                // 複合型
                e = null;
                this.m_nLineLinkCode = 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }
            // The same pattern loads the text table's highest LINKCODE into m_nTextLinkCode, with
            // 0 for an empty table.
            strSQL = string.Format("SELECT Max(TEXT{0}.LINKCODE)  AS CODE FROM TEXT{1};", (short)LAYER_NO.ROSEN_LINE, (short)LAYER_NO.ROSEN_LINE);
            try
            {
                objCom.CommandText = strSQL;
                objCom.CommandType = System.Data.CommandType.Text;
                this.m_nTextLinkCode = (int)objCom.ExecuteScalar();
            }
            catch (OleDbException oledbe)
            {
                System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                return 0;
            }
            catch (InvalidCastException e)
            {
                // 複合型
                e = null;
                this.m_nTextLinkCode = 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }
            // The same pattern loads the group table's highest LINKCODE into m_nGroupLinkCode,
            // with 0 for an empty table.
            strSQL = string.Format("SELECT Max(GROUP{0}.LINKCODE)  AS CODE FROM GROUP{1};", (short)LAYER_NO.ROSEN_LINE, (short)LAYER_NO.ROSEN_LINE);
            try
            {
                objCom.CommandText = strSQL;
                objCom.CommandType = System.Data.CommandType.Text;
                this.m_nGroupLinkCode = (int)objCom.ExecuteScalar();
            }
            catch (OleDbException oledbe)
            {
                System.Windows.Forms.MessageBox.Show(oledbe.Message, "Data_In_Out");
                return 0;
            }
            catch (InvalidCastException e)
            {
                // 複合型
                e = null;
                this.m_nGroupLinkCode = 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data_In_Out");
                return 0;
            }

            // データベース書き込み先接続をクローズ
            objCom.Dispose();
            objCnct.Close();
            objCnct.Dispose();

            // Every return in this method yields 0. Failures show up only as message boxes, as
            // m_LogBuffer lines, or as the exception rethrown when the layer database will not
            // open.
            return 0;
        }
        #endregion

        #region 路線線出力処理

        /// <summary>
        /// shpファイルとdbfファイルから路線線データを出力条件により
        /// レイヤ別ファイルに出力する
        /// </summary>
        /// <returns></returns>
        private int ImportRosenLine()
        {
            // 処理フォルダ内を調べる
            // 必要なファイルが揃っているか。
            MessageEventArgs e = null;
            string strFileName = null;
            string strAppPath = null;
            string strAttPath = null;
            string strMessage = null;
            bool bAll = true;

            int nImportNums = 0;
            int nAddNum = 0;
            CRosenSyms rosenSyms = null;
            CRosenDefs rosenDefs = null;
            AmShape objPolyShape = new AmShape();
            ShapePolyLines shpLines = null;
            ShapePolyLine shpLine = null;
            DPoint ptPoint = null;
            PartsPoints objParts = null;
            DataTable dt = null;
            string strSQL;

            // 出力するファイルのパス

            #region ROSN_LIN
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_LIN.DBF");
            // ROSN_LIN.DBF is checked alone first because CheckDB validates its fields. If it is
            // absent, the method reports level 88, step 11 and returns -1 before any delete or
            // import.
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    if (e == null)
                    {
                        e = new MessageEventArgs();
                    }
                    e.Lebel = 88;
                    e.Step = 11;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                return -1;
            }

            // 属性ファイルのデータベースを開く
            CdBase objDb = new CdBase();
            // CdBase.OpenDatabase loads the DBF into a DataTable that serves only the field check
            // and is disposed right after it.
            try
            {
                dt = objDb.OpenDatabase(strFileName);
            }
            catch (Exception ex)
            {
                // An unopenable DBF is reported by message box rather than through Messaging, and
                // the import stops with -1.
                strMessage = string.Format("ファイル[{0}]を開くことが出来ませんでした。", strFileName);
                System.Windows.Forms.MessageBox.Show(strMessage, "Data_In_Out");
                return -1;
            }

            // フィールドのチェック
            if (!CheckDB(dt))
            {
                dt.Dispose();
                return -1;
            }
            dt.Dispose();
            objDb = null;
            #endregion

            // e is created here only when Messaging is set. The later uses of e are also under Messaging != null,
            // so they never see null.
            if (Messaging != null)
            {
                if (e == null)
                {
                    e = new MessageEventArgs();
                }
                e.Lebel = 1;
                e.MessageString = "以前の路線価線データ削除中．．．";
                Messaging.Invoke(this, e);
            }
            // FileChekc needs all nine files of ROSN_LIN, ROSN_SYM and ROSN_ANN. Previous data is
            // deleted only when all exist, but the symbol read and both conversions below still
            // run when some are missing.
            bAll = FileChekc();
            if (bAll)
            {
                this.DeleteData();
            }
            if (Messaging != null)
            {
                e.Lebel = 1;
                e.MessageString = "以前の路線価線データ削除終了";
                Messaging.Invoke(this, e);

                e.Lebel = 1;
                e.MessageString = "路線価線データ処理中．．．";
                Messaging.Invoke(this, e);
            }

            // ReadRosenSymbol must run before the conversions, since both receive the map it
            // fills; rosenDefs passes through both conversions before MargeAttrData gets it.
            rosenSyms = new CRosenSyms();
            rosenDefs = new CRosenDefs();

            // The return value is ignored. A ROSN_SYM.SHP that will not open is rethrown from
            // inside and ends this method too.
            ReadRosenSymbol(rosenSyms);

            nAddNum = ConvertRosenLine(rosenSyms, rosenDefs);
            // Only positive counts are added, so a negative result from one conversion does not
            // reduce the other's count.
            if (nAddNum > 0)
            {
                nImportNums += nAddNum;
            }

            nAddNum = ConvertRosenText(rosenSyms, rosenDefs);
            if (nAddNum > 0)
            {
                nImportNums += nAddNum;
            }

            MargeAttrData(rosenDefs);


            // When every file was present, a run that added nothing still reports 1: a line count
            // of 0 and a text count of -1 give 0, which becomes 1. With files missing, the plain
            // sum is returned and may be 0.
            if (bAll)
            {
                if (nImportNums <= 0)
                {
                    // 正常終了
                    nImportNums = 1;
                }
            }
            return nImportNums;
        }


        /// <summary>
        /// 必要なファイルがあるかチェック
        /// </summary>
        /// <returns>路線価線図形データベースの作成が出来ればtrue</returns>
        private bool FileChekc()
        {
            // One MessageEventArgs is reused for every report. Each missing file is reported and
            // checking goes on, so all gaps are announced in one pass: SHP and SHX use level 99,
            // DBF uses level 88. The result is true only when all nine exist.
            MessageEventArgs e = new MessageEventArgs();
            string strFileName = null;
            bool bAns = true;

            #region ROSN_LIN
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_LIN.SHP");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 99;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_LIN.SHX");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 99;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_LIN.DBF");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 88;
                    e.Step = 2;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            #endregion

            #region ROSN_SYM
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_SYM.SHP");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 99;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_SYM.SHX");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 99;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_SYM.DBF");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 88;
                    e.Step = 2;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            #endregion

            #region ROSN_ANN
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_ANN.SHP");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 99;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_ANN.SHX");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 99;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_ANN.DBF");
            if (!File.Exists(strFileName))
            {
                if (Messaging != null)
                {
                    e.Lebel = 88;
                    e.Step = 1;
                    e.MessageString = string.Format("{0}ファイルが存在しません。", strFileName);
                    Messaging.Invoke(this, e);
                }
                bAns = false;
            }
            #endregion
            return bAns;
        }


        /// <summary>
        /// 路線名のシンボルを読み込む
        /// </summary>
        /// <param name="rss">路線名とその位置データを登録するCRosenSymsのインスタンス
        /// </param>
        /// <returns>成功すれば読み込んだ路線数</returns>
        private int ReadRosenSymbol(CRosenSyms rss)
        {
            MessageEventArgs e = null;
            string strFileName = null;
            AmShape objPolyShape = new AmShape();
            ShapePoints shpPoints = null;
            ShapePoint shpSymPoint = null;
            DataTable dt = null;

            ProgressEventArgs engEvent = null;
            string val = null;
            int nRecord = 0;
            int nRow = 0;
            int i = 0;
            CRosenSym rosenSym = null;

            string strKeyName;
            ArrayList aryRosenSym = null;

            strFileName = System.IO.Path.Combine(ToFolder, "ROSN_SYM.SHP");
            if (Messaging != null)
            {
                e = new MessageEventArgs();
                e.Lebel = 3;
                e.MessageString = string.Format("{0} ファイル 読み込み中．．．", strFileName);
                Messaging.Invoke(this, e);
            }

            try
            {
                objPolyShape.OpenShapeFile(strFileName);
            }
            catch (Exception ex)
            {
                // 上位の関数へ
                throw ex;
            }

            // Only a shapefile of type 1, a point shapefile, is accepted. Any other type returns
            // -1 and adds nothing to rss.
            if (objPolyShape.ShapeType != 1)
            {
                return -1;
            }
            shpPoints = objPolyShape.ShapePoints;
            try
            {
                // ShapeDb supplies the attribute rows, paired with the points by position: point i
                // goes with dt row i.
                dt = objPolyShape.ShapeDb;
            }
            catch (Exception ex)
            {
                return -1;
            }


            if (Progressing != null)
            {
                engEvent = new ProgressEventArgs();
                // Progress is measured against the number of point records, not attribute rows.
                engEvent.RecordCount = shpPoints.ShapePointsData.Count;
                engEvent.Record = 0;
            }


            for (i = 0; i < shpPoints.ShapePointsData.Count; i++)
            {
                // DoEvents lets the window process messages between records during a long read.
                System.Windows.Forms.Application.DoEvents();
                // Points past the last attribute row have no name; they advance the progress count
                // but add nothing to rss.
                if (i >= dt.Rows.Count)
                {
                    nRecord++;
                    if (Progressing != null)
                    {
                        engEvent.Record = nRecord;
                        Progressing.Invoke(this, engEvent);
                    }
                    continue;
                }

                // 路線名の取得
                try
                {
                    // A missing ROSEN_N column or a DBNull value skips the point without a log
                    // line and without advancing the progress count.
                    val = (string)dt.Rows[i]["ROSEN_N"];
                }
                catch (Exception ex)
                {
                    continue;
                }
                val = CTool.NullCheck(val);
                strKeyName = val.Trim();
                if (string.IsNullOrEmpty(strKeyName))
                {
                    continue;
                }

                // シンボルがNullであれば読み飛ばす
                shpSymPoint = (ShapePoint)shpPoints.ShapePointsData[i];
                // Null-shape records are skipped, so every entry in rss has a position.
                if (shpSymPoint.ShapeType == (int)SHP_TYPE_POINT.Null)
                {
                    continue;
                }

                // rss holds one ArrayList per trimmed route name, so a name found on several
                // symbol points collects all their positions; both branches write the list back to
                // rss.
                aryRosenSym = rss[strKeyName];
                if (aryRosenSym == null)
                {
                    aryRosenSym = new ArrayList();
                    rosenSym = new CRosenSym();
                    rosenSym.KeyName = strKeyName;
                    // X and Y are swapped on storing: a point at X=100, Y=200 gives a CRosenSym
                    // with X=200, Y=100.
                    rosenSym.X = shpSymPoint.Point.Y;
                    rosenSym.Y = shpSymPoint.Point.X;
                    aryRosenSym.Add(rosenSym);
                    rss[strKeyName] = aryRosenSym;
                    rosenSym = null;
                    aryRosenSym = null;
                }
                else
                {
                    rosenSym = new CRosenSym();
                    rosenSym.KeyName = strKeyName;
                    rosenSym.X = shpSymPoint.Point.Y;
                    rosenSym.Y = shpSymPoint.Point.X;
                    aryRosenSym.Add(rosenSym);
                    rss[strKeyName] = aryRosenSym;
                    rosenSym = null;
                    aryRosenSym = null;
                }
                nRecord++;
                if (Progressing != null)
                {
                    engEvent.Record = nRecord;
                    Progressing.Invoke(this, engEvent);
                }
            }
            if (Messaging != null)
            {
                e.Lebel = 2;
                e.MessageString = string.Format("{0} ファイル 読み込み終了", strFileName);
                Messaging.Invoke(this, e);
            }

            // After the loop, i equals the number of point records, so the result counts every
            // record visited, skipped ones included, rather than routes stored: 50 points with 10
            // blank names still return 50.
            return i;
        }
        #endregion

        #endregion
    }
}
