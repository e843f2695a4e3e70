/*
 * Writes a list of price records to an Excel workbook through the Jet OLE DB provider, creating
 * one sheet with a text code column and an integer price column. MakeConnectionString builds the
 * provider string that Write hands to the connection. When the target file exists, the user is
 * asked before it is deleted. The rows are then inserted one parameterized statement at a time.
 */
using System;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Rsn
{
    /// <summary>
    /// CRsnTextIO の概要の説明です。
    /// </summary>
    public class CRsnTextIO
    {
        enum TextIOExtKind : byte
        {
            CSV, TXT, XLS,
        }

        public CRsnTextIO()
        {
        }

        private void Connect(string strFile)
        {

            this.MakeConnectionString(strFile, TextIOExtKind.XLS);

        }

        /// <summary>
        /// Returns a Jet connection string for the given kind. XLS and CSV get provider strings
        /// with HDR=YES, so the first row holds column names. TXT and any other kind return an
        /// empty string.
        /// </summary>
        private string MakeConnectionString(string strFileName, TextIOExtKind kind)
        {
            string conStr = "";

            if (kind == TextIOExtKind.XLS)
            {
                conStr = "Provider=Microsoft.Jet.OLEDB.4.0;"
                                + "Extended Properties=\"Excel 8.0;HDR=YES\";"
                                + "Data Source=" + strFileName;
                return conStr;
            }
            else if (kind == TextIOExtKind.CSV)
            {
                conStr = "Provider=Microsoft.Jet.OLEDB.4.0;"
                                    + "Extended Properties=TEXT;HDR=YES\";"
                                    + "Data Source=" + strFileName;
                return conStr;
            }
            else if (kind == TextIOExtKind.TXT)
            {
                return conStr;
            }
            else
            {
                return conStr;
            }
        }

        /// <summary>
        /// Each element of list must be a CRsnPrice, because the foreach casts every item. An empty
        /// list leaves a sheet with only its header row.
        /// </summary>
        public void Write(ArrayList list, string strFileName)
        {
            string conStr = this.MakeConnectionString(strFileName, TextIOExtKind.XLS);

            OleDbConnection cnFormat = new OleDbConnection(conStr);

            try
            {

                // Declining the overwrite prompt returns before the connection is opened, so
                // nothing is written. Accepting deletes the file so that CREATE TABLE starts a new
                // workbook.
                if (File.Exists(strFileName))
                {
                    if (MessageBox.Show("ワークブック" + strFileName + "を上書きしますか？", "",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        File.Delete(strFileName);
                    }
                    else
                    {
                        return;
                    }
                }

                //------------------------------------------------------
                try				//路線価データＤＢ接続処理
                    //------------------------------------------------------
                { cnFormat.Open(); }
                catch { cnFormat.Dispose(); throw; }
                //------------------------------------------------------

                OleDbCommand command = cnFormat.CreateCommand();
                // The table name becomes the worksheet name, which the inserts below address as
                // [路線価$].
                command.CommandText = "CREATE TABLE 路線価 (路線価番号 char(255),  "
                    + "路線価格 int)";
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    command.Dispose();
                    cnFormat.Dispose();
                    throw ex;
                }

                try
                {
                    foreach (CRsnPrice value in list)
                    {
                        // OLE DB binds ? placeholders by position, so the parameters are cleared
                        // and re-added in column order for every row, and their names play no
                        // part. A null LinkCode is sent as an empty string.
                        command.CommandText = "INSERT INTO [路線価$] values ( ? , ? )";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@LinkCode", value.LinkCode ?? "");
                        command.Parameters.AddWithValue("@Price", value.Price);
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    command.Dispose();
                    cnFormat.Dispose();
                    throw ex;
                }
            }
            finally
            {
                cnFormat.Dispose();
            }
        }

        public void Write(CRsnData data, string strFileName)
        {
            Connect(strFileName);
        }

        private string GetErrorMessage(int ErroNo)
        {
            string msg = null;
            return msg;
        }
    }
}
