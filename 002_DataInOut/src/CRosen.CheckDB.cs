/*
 * Checks that a DataTable has twenty-two named columns, each typed as string, and prepares an
 * OleDbCommand that inserts sixteen integer values into LINE14. CheckDB scans the table's columns
 * once for each required name, in a fixed order. It stops at the first name that is missing or has
 * another type, and only a wrong type shows a message box. SetInsertLineParam replaces the
 * command's text and parameter list in place and leaves the values to be filled from a row's
 * source columns or assigned before execution.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace Data_In_Out
{
    public partial class CRosen
    {
        /*
         * @brief テーブルのチェック
         * @param dt テーブル
         * @retval TRUE 正常 FALSE 異常
         * 
         * 
         */
        private bool CheckDB(DataTable dt)
        {

            // Shared by every block below. It is set false before each scan and true only when the
            // named column is found with a string type, so false after a loop means the column is
            // absent.
            bool bResult = false;
            string msg = null;

            bResult = false;
            // Names are compared after ToUpper, so columns named el or Ymax also match. Columns
            // not listed here are ignored, and the order of the blocks decides which problem is
            // reported first. If dt has no columns, the loop body never runs and the method
            // returns false here without a message.
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "EL")
                {
                    // Type.GetType("System.String") resolves to the same Type as typeof(string).
                    // Any other column type, for example a Double column named EL, fails this
                    // test.
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        // The message uses the column name as it appears in the table, not
                        // upper-cased. The dialog is shown before returning, so the caller gets
                        // both the dialog and the false result.
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    // The break stops at the first matching column, so no later column with the
                    // same upper-cased name is examined.
                    bResult = true;
                    break;
                }
            }
            // A missing column returns false silently, while a wrong type shows a message first.
            // From the return value alone the caller cannot tell the two failures apart.
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。
            // 1以降、同様。

            bResult = false;
            // This block follows the EL pattern: find ZNAME case-insensitively, require a string
            // type, and fail at the first missing or mistyped column.
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "ZNAME")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。
            // 2以降、同様。

            bResult = false;
            // XMAX, YMAX, XMIN and YMIN must all be strings too. A table that stores these extents
            // as numbers is therefore rejected at XMAX, the first of the four checked, and the
            // message names only that column.
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "XMAX")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                    

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "YMAX")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                    

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "XMIN")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。               

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "YMIN")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                    

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "LTP")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                    

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "LAY")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "ANG")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "POINT")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。               

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                // Matching is exact equality on the upper-cased name, so ROSEN_N does not match a
                // column named ROSEN_NK. Each needs its own column, and ROSEN_NK is checked
                // separately further down.
                if (col.ColumnName.ToUpper() == "ROSEN_N")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。               

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "GAIRO_F")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "ROSEN_K")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "YOUTO")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "JITEN_K")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                // JITEN_K and JITEN_1 to JITEN_3 are four separate required columns. A table that
                // has only JITEN_K and JITEN_1 fails at JITEN_2, the first missing one in this
                // order.
                if (col.ColumnName.ToUpper() == "JITEN_1")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "JITEN_2")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。              

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "JITEN_3")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。                 
            
            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "JYOU")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。
            
            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "KAKUSA_A")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                if (col.ColumnName.ToUpper() == "ROSEN_NK")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。

            bResult = false;
            foreach (DataColumn col in dt.Columns)
            {
                // KAKUSA_T is the last required column. Passing this check with a string type is
                // what lets control reach the final return true.
                if (col.ColumnName.ToUpper() == "KAKUSA_T")
                {
                    if (col.DataType != System.Type.GetType("System.String"))
                    {
                        msg = string.Format("ﾌｨｰﾙﾄ[{0}]が種類[C](文字列)ではありません。", col.ColumnName);
                        MessageBox.Show(msg, "Data_In_Out");
                        return false;
                    }
                    bResult = true;
                    break;
                }
            }
            if (bResult == false) return bResult;   // 項目名の変更が発生しているの場合があり。

            // Control reaches this line only when all twenty-two blocks found their column with a
            // string type. No row values are inspected, so a table with the right schema and zero
            // rows also passes.
            return true;
        }
        // LINE14
        private void SetInsertLineParam(OleDbCommand cmd)
        {
            //INSERT INTO LINE14 VALUES(
            string strSql = null;
            OleDbParameter param = null;

            // The statement lists no column names, so the sixteen values must follow the column
            // order of LINE14 in the database.
            strSql = "INSERT INTO LINE14 VALUES (";
            // The loop builds sixteen placeholders with a comma after all but the last one. For ii
            // from 0 to 14 it appends "?,", and for ii = 15 it appends only "?", giving "INSERT
            // INTO LINE14 VALUES (?,?,...,?)" with fifteen commas.
            for (int ii = 0; ii < 16; ii++)
            {
                strSql += "?";
                if (ii < 15) strSql += ",";
            }
            strSql += ")";
            // Any text the command already had is overwritten. This method does not touch the
            // command's connection or transaction.
            cmd.CommandText = strSql;

            // Clearing first keeps a reused command from gathering more than sixteen parameters,
            // which would no longer match the placeholder count.
            cmd.Parameters.Clear();
            // OLE DB binds ? placeholders by position, not by name, so the order of these Add
            // calls is the binding order and the first name is only a label. The fourth argument
            // sets SourceColumn, from which a data adapter's update takes each value per DataRow.
            // No Value is assigned here, so executing the command directly needs values set first.
            param = cmd.Parameters.Add("RCLEFT", OleDbType.Integer, 4, "RCLEFT");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("RCTOP", OleDbType.Integer, 4, "RCTOP");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("RCRIGHT", OleDbType.Integer, 4, "RCRIGHT");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("RCBOTTOM", OleDbType.Integer, 4, "RCBOTTOM");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("LINKCODE", OleDbType.Integer, 4, "LINKCODE");
            param.IsNullable = true;
            param = null;
            // PTCOUNT and the pen and arrow fields are SmallInt with size 2, the byte width of a
            // 16-bit integer, while the others are 4-byte Integer. A value outside -32768 to 32767
            // cannot be held by these six parameters.
            param = cmd.Parameters.Add("PTCOUNT", OleDbType.SmallInt, 2, "PTCOUNT");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("PENCOLOR", OleDbType.Integer, 4, "PENCOLOR");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("NPENSTYLE", OleDbType.SmallInt, 2, "NPENSTYLE");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("NPENWIDTH", OleDbType.SmallInt, 2, "NPENWIDTH");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("NARROWTYPE1", OleDbType.SmallInt, 2, "NARROWTYPE1");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("NARROWTYPE2", OleDbType.SmallInt, 2, "NARROWTYPE2");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("NARROWSIZE", OleDbType.SmallInt, 2, "NARROWSIZE");
            param.IsNullable = true;
            param = null;
            // FLGDRAW and the three SELL parameters bring the count to sixteen, matching the
            // placeholder loop above. Adding or removing a parameter means changing the loop bound
            // 16 and the comma test ii < 15 together.
            param = cmd.Parameters.Add("FLGDRAW", OleDbType.Integer, 4, "FLGDRAW");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("SELLSECOND", OleDbType.Integer, 4, "SELLSECOND");
            param.IsNullable = true;
            param = null;
            param = cmd.Parameters.Add("SELLTHIRD", OleDbType.Integer, 4, "SELLTHIRD");
            param.IsNullable = true;
            param = null;
            // This is the sixteenth parameter, bound to the last ?. The method returns with the
            // command prepared but not executed.
            param = cmd.Parameters.Add("SELLFOUR", OleDbType.Integer, 4, "SELLFOUR");
            param.IsNullable = true;
            param = null;
        }
    }
}
