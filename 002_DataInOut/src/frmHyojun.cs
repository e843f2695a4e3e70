/*
 * Shows a dialog listing the 標準宅地番号 values from the M_HYOJN table of one city's attribute MDB and
 * returns the rows the user picks. The caller must set DataCommon and CityCode, and may set Title
 * and FromFolder, before the form loads, because the Load handler finds the file through
 * GetAttPath and GetConnectStr. OK copies the selected texts into HyojunList, and Cancel leaves it
 * unchanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Data_In_Out
{
    public class frmHyojun : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader HyojnNo;
        private System.Windows.Forms.ColumnHeader RosenNo;

        private int                     m_nCityCode;
        private CDataCommon             m_DataCommon;
        private CExport                 m_Export;
        private string                  m_strTitle;
        private string                  m_strFromFolder;
        private string                  m_strToFolder;
        private System.Collections.ArrayList    m_al;    

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// HyojunList stays null until OK is pressed with at least one row selected.
        /// </summary>
        public frmHyojun()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            m_strFromFolder = null;
            m_strToFolder   = null;
            m_al            = null;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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

        #region Windows フォーム デザイナで生成されたコード 

        /// <summary>
        /// The list keeps ListView's default MultiSelect of true, which the Ctrl and Shift hints
        /// depend on. Both buttons carry a DialogResult, so either one ends the dialog, and Esc
        /// maps to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.HyojnNo = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point( 192, 288 );
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.TabIndex = 11;
            this.cmdCancel.Text = "ｷｬﾝｾﾙ";
            this.cmdCancel.Click += new System.EventHandler( this.cmdCancel_Click );
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point( 112, 288 );
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.TabIndex = 10;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler( this.cmdOK_Click );
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point( 16, 264 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 240, 16 );
            this.label3.TabIndex = 9;
            this.label3.Text = "Ctrl+左ｸﾘｯｸで指定した行を複数選択できます。";
            // 
            // HyojnNo
            // 
            this.HyojnNo.Text = "標準宅地番号";
            this.HyojnNo.Width = 131;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point( 16, 248 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 256, 16 );
            this.label2.TabIndex = 8;
            this.label2.Text = "Shift+左ｸﾘｯｸで一度に複数行を選択できます。";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point( 16, 16 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 224, 16 );
            this.label1.TabIndex = 7;
            this.label1.Text = "出力する標準宅地番号を選択してください。";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.HyojnNo} );
            this.listView1.Location = new System.Drawing.Point( 16, 32 );
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size( 264, 208 );
            this.listView1.TabIndex = 6;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.listView1_ColumnClick );
            // 
            // frmHyojun
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 12 );
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size( 292, 319 );
            this.ControlBox = false;
            this.Controls.Add( this.cmdCancel );
            this.Controls.Add( this.cmdOK );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.listView1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHyojun";
            this.ShowInTaskbar = false;
            this.Text = "frmHyojun";
            this.Load += new System.EventHandler( this.frmHyojun_Load );
            this.ResumeLayout( false );

        }
        #endregion

        /// <summary>
        /// FromFolder falls back to the startup folder when it is unset. Each 標準宅地番号 value is cast
        /// to string, so a DBNull in that column throws.
        /// </summary>
        private void frmHyojun_Load(object sender, System.EventArgs e)
        {
            string              strText = null;
            string              strCityCode = null, strMdbPath = null;
            string              strConnString = null;
            DataTable           dt = null;

            strText = string.Format( "データ出力 {0}", Title );
            this.Text = strText;

            strCityCode = string.Format( "{0:00000}", CityCode );

            if ( FromFolder == null)
            {
                FromFolder = m_DataCommon.BasePath;
            }

            // The path is built from the static AttMdbFullPath, which must already be set on
            // CDataCommon.
            strMdbPath = m_DataCommon.GetAttPath( CityCode );
            strConnString = m_DataCommon.GetConnectStr( strMdbPath );


            dt = OpenHyojun( strConnString, CityCode );
            if( dt != null )
            {
                // コントロールにデータを設定する
                foreach( DataRow  dr1 in dt.Rows )
                {
                    listView1.Items.Add( (string)dr1["標準宅地番号"] );
                }
            }
        }

        public int CityCode
        {
            get
            {
                return( m_nCityCode );
            }
            set
            {
                m_nCityCode = value;
            }
        }

        public CDataCommon DataCommon
        {
            set
            {
                m_DataCommon = value;
            }
        }

        public string Title
        {
            get
            {
                return( m_strTitle );
            }
            set
            {
                m_strTitle = value;
            }
        }

        public string FromFolder
        {
            get
            {
                return( m_strFromFolder );
            }
            set
            {
                m_strFromFolder = value;
            }
        }

        public string ToFolder
        {
            get
            {
                return( m_strToFolder );
            }
            set
            {
                m_strToFolder = value;
            }
        }

        public System.Collections.ArrayList  HyojunList
        {
            get
            {
                return( m_al );
            }
        }

        /// <summary>
        /// strZokusei here is a full connection string, not a file path. The connection is not
        /// opened in this method, because OleDbDataAdapter.Fill opens a closed connection itself
        /// and closes it again afterwards. Rows come back sorted in ascending order by 標準宅地番号.
        /// </summary>
        private DataTable  OpenHyojun( string strZokusei, int nCityCode )
        {
            OleDbConnection     conn = null;
            OleDbDataAdapter    da = null;
            DataTable           dt;
            string              sql = null;
            string              strMsg = null;

            try
            {
                conn = new OleDbConnection( strZokusei );
            }
            catch( System.Exception te )
            {
                throw te;
            }
            da = new OleDbDataAdapter();

            sql = string.Format( "SELECT 標準宅地番号 FROM M_HYOJN ORDER BY 標準宅地番号" );

            dt = new DataTable();
            da.SelectCommand = conn.CreateCommand();
            da.SelectCommand.CommandText = sql;
            try
            {
                da.Fill( dt );
            }
            catch( System.Exception te )
            {
                da.Dispose();
                conn.Close();
                throw te;
            }
            da.Dispose();
            conn.Close();
            return( dt );
        }



        /// <summary>
        /// Rows arrive in ascending order from the query, so the first click, made while no sorting
        /// is set, goes straight to descending, and later clicks alternate. The sort uses the item
        /// text of the single column, whichever header is clicked.
        /// </summary>
        private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if( listView1.Sorting == SortOrder.None )
            {
                listView1.Sorting = SortOrder.Descending;
            }
            else if( listView1.Sorting == SortOrder.Ascending )
            {
                listView1.Sorting = SortOrder.Descending;
            }
            else if( listView1.Sorting == SortOrder.Descending )
            {
                listView1.Sorting = SortOrder.Ascending;
            }
        }

        /// <summary>
        /// Copies the selected texts in display order, not in the order they were clicked; with
        /// nothing selected, HyojunList becomes null rather than an empty list. DialogResult is set
        /// to OK before closing so that ShowDialog returns OK.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            string              strZumen;
            int                 ii;

            if( listView1.SelectedItems.Count > 0 )
            {
                m_al = new System.Collections.ArrayList( listView1.SelectedItems.Count );
                for( ii = 0; ii < listView1.SelectedItems.Count; ii++ )
                {
                    strZumen = listView1.SelectedItems[ii].Text;
                    m_al.Add( strZumen );
                }
            }
            else
            {
                m_al = null;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Left empty because the button's DialogResult of Cancel already closes the dialog and
        /// makes ShowDialog return Cancel; HyojunList is not touched.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
        }
    }
}
