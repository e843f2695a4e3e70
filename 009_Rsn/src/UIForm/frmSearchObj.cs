/*
 * Hosts one CRsnMarkFind control in a fixed-size window that does not appear in the taskbar.
 * Callers get the window from Create, which disposes any instance held in the static m_Single and
 * builds a new one. They then pass the shared CRsnCommon to Init, which forwards it to the hosted
 * control. On load, the window moves to the screen position of the map control's top-left corner.
 * It finds the map through the hosted control's RsnCommon, so that property must be set before the
 * form loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace Rsn.UIForm
{
  /// <summary>
  /// [機能] 目標物座標を含んだ図形（ポリゴン）検索フォーム
  /// 
  /// --- シングルトンパターンで生成する --- 
  /// </summary>
  public class frmSearchObj : System.Windows.Forms.Form
  {
    //--------------------------------------------------------------
    // データ定義
    //--------------------------------------------------------------
    private CRsnMarkFind cRsnMarkFind1;

    //--- シングルトン -----
    static public frmSearchObj m_Single;

    private System.ComponentModel.IContainer components;
    
    //--------------------------------------------------------------
    // コンストラクタ
    //--------------------------------------------------------------
    private frmSearchObj()
    {
      InitializeComponent();

      // アイコンのパスを生成
      String sIco = Application.StartupPath + "\\Rsn.ico";
      // The icon is looked up next to the executable. When Rsn.ico is missing, the form shows no
      // control box.
      if(File.Exists(sIco)) 
      {
        // 指定ディレクトリにアイコンが存在していたら
        this.Icon = new Icon(sIco);
      }
      else
      {
        // 指定ディレクトリにアイコンが存在していなかったら
        this.ControlBox = false;
      }
    }

    //--------------------------------------------------------------
    // シングルトン生成：このフォームはsingle
    //--------------------------------------------------------------
    static public frmSearchObj Create()
    {
      // Disposing the old instance closes its window, so any reference to it kept elsewhere now
      // points to a disposed form.
      if(m_Single != null)
      {
        m_Single.Dispose();
        m_Single = null;
      }

      m_Single = new frmSearchObj();

      return m_Single;
    }
    /// <summary>
    /// Designer components are released only on explicit disposal. base.Dispose then releases the
    /// window and its child controls.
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

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      //---
      this.cRsnMarkFind1 = new CRsnMarkFind();
      this.SuspendLayout();

      this.cRsnMarkFind1.BackColor = System.Drawing.SystemColors.Control;
      this.cRsnMarkFind1.Location = new System.Drawing.Point(0, 0);
      this.cRsnMarkFind1.Name = "cRsnMarkFind1";
      this.cRsnMarkFind1.Size = new System.Drawing.Size(488, 400);
      this.cRsnMarkFind1.TabIndex = 0;
      this.cRsnMarkFind1.Load += new System.EventHandler(this.cRsnMarkFind1_Load);

      // 
      // frmSearchObj
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
      this.ClientSize = new System.Drawing.Size(466, 391);
      this.ControlBox = false;
      this.Controls.Add(this.cRsnMarkFind1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "frmSearchObj";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "目標物検索";
      this.Load += new System.EventHandler(this.frmSearchObj_Load);
      //---
      this.ResumeLayout(false);
    }
    #endregion

    // ラジオボタン選択変更
    private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
    {

    }
    //--------------------------------------------------------------
    // ▽ 初期化
    //--------------------------------------------------------------
    public void Init(CRsnCommon cmn)
    {
      // サブコントロール初期化
      cRsnMarkFind1.Init(cmn);
    }

    private void cRsnMarkFind1_Load(object sender, System.EventArgs e)
    {
    
    }

    /// <summary>
    /// [機能] マップコントロールの左上にフォームを配置する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void frmSearchObj_Load(object sender, System.EventArgs e)
    {
      // マップコントロールを取得する
      ActiveMap.Map.MapObject.MapCtrl map = this.cRsnMarkFind1.RsnCommon.MapCtrl1;

      // マップコントロールの左上の座標を画面上の座標に変換する
      Point mapPoint = new Point(map.Left,map.Top);
      // Left and Top are converted as client coordinates of the main form. For example, a map at
      // (10,40) in a client area whose origin is at screen (200,100) gives (210,140).
      // StartPosition is Manual, so this Location is honoured.
      Point scrPoint = this.cRsnMarkFind1.RsnCommon.MainForm.PointToScreen(mapPoint);

      // フォームの左上の座標を設定する
      this.Location = scrPoint;
    }
  }
}
