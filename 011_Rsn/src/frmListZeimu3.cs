/*
 * Shows a fixed-size tool-window dialog listing the tax offices for one municipality code, each
 * prefixed with the municipality's name read from the map view table. Pressing the select button
 * passes the chosen office code to the supplied file list to cut its attribute files. The
 * parameterised constructor stores its arguments and fills the list. The parameterless one only
 * builds the controls.
 */
namespace Rsn
{
public class frmListZeimu3 : System.Windows.Forms.Form
{
    CRsnCommon m_RsnCommon;
	/// <summary>
	/// Set to false by each SetZemuList call and to true once the select button has run, whether or
	/// not any file was cut.
	/// </summary>
	bool m_Resulut;
	int m_CityCode;
	Rsn.UIForm.CBairitsuFileList m_FileList;
    public System.Windows.Forms.TextBox txtCaption;
    public System.Windows.Forms.Button btnExcute;
    public System.Windows.Forms.Button btnClose;
    public System.Windows.Forms.ListBox lstZeimu;
    public System.Windows.Forms.ToolTip ToolTip1;
    public bool Resulut
    {
        get { return m_Resulut; }
    }

    public frmListZeimu3(CRsnCommon RsnCommon, int CityCode, Rsn.UIForm.CBairitsuFileList FileList) :
        this()
    {
        m_RsnCommon = RsnCommon;
        m_CityCode = CityCode;
        m_FileList = FileList;

        // Runs after this(), so lstZeimu already exists when it is filled.
        this.SetZemuList(CityCode);
    }
    public frmListZeimu3()
    {
        
        //この呼び出しはデザイナーで必要です。
        InitializeComponent();
    }

    public bool SetZemuList(int CityCode)
    {
		string Caption;
		m_Resulut = false;
		System.Data.OleDb.OleDbDataReader REC;

        using (System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(CRsnCommon.GetRsnConStr()))
        using (System.Data.OleDb.OleDbCommand cmd = cn.CreateCommand())
        {
            cn.Open();

			// The code is zero-padded to five digits, so 1234 becomes '01234'.
			cmd.CommandText = "SELECT 都道府県名, 市区町村名 FROM " + CRsnCommon.MapViewTblName + " WHERE CODE = '" + CityCode.ToString("00000") + "'";
			REC = cmd.ExecuteReader();
            REC.Read();
            // Column 1 is the municipality name, used as the prefix of every list entry.
            Caption = REC.GetString(1);
            REC.Close();
            cn.Close();
            cn.Dispose();
        }

		lstZeimu.Items.Clear();
		string wstStr = "SELECT DISTINCT CODE,NAME FROM R_ZEIMUSYO WHERE AREACODE = '" + CityCode.ToString("00000") + "'";
        System.Data.DataTable dt =  CRsnCommon.GetDataTable(wstStr, CityCode);

        foreach (System.Data.DataRow row in dt.Rows)
        {
            // The item's value is the tax office code. Its display text joins the municipality
            // name, five spaces and the office name, matching the header text in txtCaption.
            lstZeimu.Items.Add(new CAttDataListItem(row["CODE"].ToString(),Caption + "     " + row["NAME"].ToString()));
        }
        lstZeimu.ValueMember = "ValueMember";
        lstZeimu.DisplayMember = "DisplayMember";

        // Preselects the first entry. An empty list leaves the index at -1, and the select button
        // then does nothing.
        if (lstZeimu.Items.Count > 0)
            lstZeimu.SelectedIndex = 0;


		dt.Dispose();
        return true;
    }

    #region Windows フォーム デザイナで生成されたコード
    //Form は Dispose をオーバーライドしてコンポーネント一覧を消去します。
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    //Windows フォーム デザイナで必要です。
    protected System.ComponentModel.IContainer components;

    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.btnExcute = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lstZeimu = new System.Windows.Forms.ListBox();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txtCaption
            // 
            this.txtCaption.AcceptsReturn = true;
            this.txtCaption.AutoSize = false;
            this.txtCaption.BackColor = System.Drawing.SystemColors.Control;
            this.txtCaption.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtCaption.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtCaption.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtCaption.Location = new System.Drawing.Point(6, 5);
            this.txtCaption.MaxLength = 0;
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtCaption.Size = new System.Drawing.Size(331, 22);
            this.txtCaption.TabIndex = 7;
            this.txtCaption.Text = "市区町村名     税務署名";
            // 
            // btnExcute
            // 
            this.btnExcute.BackColor = System.Drawing.SystemColors.Control;
            this.btnExcute.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnExcute.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnExcute.Location = new System.Drawing.Point(216, 136);
            this.btnExcute.Name = "btnExcute";
            this.btnExcute.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnExcute.Size = new System.Drawing.Size(56, 22);
            this.btnExcute.TabIndex = 6;
            this.btnExcute.Text = "選択";
            this.btnExcute.Click += new System.EventHandler(this.btn_excute_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(272, 136);
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClose.Size = new System.Drawing.Size(56, 22);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "閉じる";
            this.btnClose.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // lstZeimu
            // 
            this.lstZeimu.BackColor = System.Drawing.SystemColors.Window;
            this.lstZeimu.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstZeimu.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstZeimu.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstZeimu.ItemHeight = 19;
            this.lstZeimu.Location = new System.Drawing.Point(6, 27);
            this.lstZeimu.Name = "lstZeimu";
            this.lstZeimu.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lstZeimu.Size = new System.Drawing.Size(331, 99);
            this.lstZeimu.TabIndex = 4;
            // 
            // frmListZeimu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(342, 165);
            this.ControlBox = false;
            this.Controls.Add(this.btnExcute);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lstZeimu);
            this.Controls.Add(this.txtCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListZeimu";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "税務署選択";
            this.ResumeLayout(false);
    }

	#endregion

    #region ボタンイベント処理（閉じる、本所選択）

	private void btn_Close_Click(System.Object sender, System.EventArgs e)
	{

        this.Close();

	}

    //***************************************************************
	/// <summary> 税務署選択ボタン　クリックイベント処理 </summary>
	/// <remarks>  選択された税務署の属性ファイルをCUTする。  </remarks>
    //***************************************************************
    private void btn_excute_Click(System.Object sender, System.EventArgs e)
    {
        //---- 属性ファイルをCUTする。
        if (lstZeimu.SelectedIndex == -1)
            return;

        CAttDataListItem item = lstZeimu.SelectedItem as CAttDataListItem;
        // A positive count opens frmBairitsu on the same file list. Otherwise an error message is
        // shown.
        if (m_FileList.CutFiles(item.ValueMember) > 0)
        {
            //---- 対象ファイル数を表示
            Rsn.UIForm.frmBairitsu f = new Rsn.UIForm.frmBairitsu(m_FileList);
            f.ShowDialog();
            f.Dispose();
            f = null;
        }
        else
        {
            //---- エラーメッセージ
            CRsnCommon.ShowErrMessage(new System.Exception("税務署属性ファイルが見つかりません。"));
        }
        m_Resulut = true;
        this.Close();
    }

	#endregion
}
}
