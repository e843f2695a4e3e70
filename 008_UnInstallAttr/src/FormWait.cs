/*
 * Shows a small progress window that, one second after loading, walks every entry of the
 * uninstaller's DelCityList and rebuilds a layer cache for each through CMIUpdateInfo.MapUpdate in
 * MakeCache mode, then closes itself. For each item, MakeCache points the shared CMapCommonInfoSV
 * at that item's layer and temp path, resets the m_FastLayerNo and m_ProgBarCnt counters to -1,
 * and runs the update synchronously. While the update runs, its MakeCache event advances the
 * progress bar one step each time the reported layer number changes. DoEvents calls keep the
 * window repainting while this blocking loop runs.
 */
namespace UnInstallAttr
{
    using ActiveMap.Map.MapObject;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormWait : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private CMapCommonInfoSV m_MapCommonInfo;
        private CMIUpdateInfo m_MIUpdateInfo;
        private int m_FastLayerNo;
        private int m_ProgBarCnt;
        private Hashtable m_CacheItems;
        private CUnInst m_UnInst;
        private System.Windows.Forms.Timer timer1;

        public FormWait(CUnInst UnInst)
        {
            this.InitializeComponent();
            this.m_UnInst = UnInst;
            // The values of this Hashtable are cast to UnInstAriaItem in timer1_Tick, so every
            // value must be of that type.
            this.m_CacheItems = this.m_UnInst.DelCityList;
            this.m_MapCommonInfo = new CMapCommonInfoSV();
            this.m_MIUpdateInfo = new CMIUpdateInfo(Application.StartupPath, this.m_MapCommonInfo);
            // Subscribed once for the form's lifetime; every MapUpdate call made by MakeCache
            // reports through this handler.
            this.m_MIUpdateInfo.MakeCache += new MakeCacheEventHandler(this.m_MIUpdateInfo_MakeCache);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormWait_Load(object sender, EventArgs e)
        {
            // The work starts from the tick rather than from Load, so it begins about one second
            // after Load returns.
            this.timer1.Interval = 1000;
            this.timer1.Enabled = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            this.progressBar1.Location = new Point(7, 0x20);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(0x165, 0x10);
            this.progressBar1.TabIndex = 0;
            this.progressBar1.Click += new EventHandler(this.progressBar1_Click);
            this.label1.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x164, 0x10);
            this.label1.TabIndex = 1;
            this.label1.Text = "初期化開始";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleBaseSize = new Size(5, 12);
            base.ClientSize = new Size(370, 0x37);
            base.ControlBox = false;
            base.Controls.Add(this.label1);
            base.Controls.Add(this.progressBar1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Name = "FormWait";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "データアンインストール";
            base.Load += new EventHandler(this.FormWait_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Returns false without touching the progress bar when GetMakeCaheInfo fails; otherwise it
        /// sizes the bar to 0..list.Count, runs the update to completion and forces the bar full.
        /// </summary>
        private bool MakeCache(UnInstAriaItem item)
        {
            string cacheULayerName;
            string cacheTemporaryPath;
            CMapIntList list = new CMapIntList();
            if (!item.GetMakeCaheInfo(out cacheTemporaryPath, out cacheULayerName, list))
            {
                return false;
            }
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = list.Count;
            this.progressBar1.Minimum = 0;
            this.progressBar1.Refresh();
            this.m_MapCommonInfo.ConnectULayer = cacheULayerName;
            this.m_MapCommonInfo.MapTempPath = cacheTemporaryPath;
            // Starting both at -1 means the first event, unless it reports layer -1, counts as a
            // new layer and moves the counter to 0.
            this.m_FastLayerNo = -1;
            this.m_ProgBarCnt = -1;
            this.m_MIUpdateInfo.MakeULayerCache = true;
            this.m_MIUpdateInfo.ULayerCacheList = list;
            this.m_MIUpdateInfo.MapUpdate(MIUpdateMode.MakeCache);
            this.progressBar1.Value = this.progressBar1.Maximum;
            return true;
        }

        /// <summary>
        /// Example: events for layers 5, 5, 7 take the counter from -1 to 0, leave it at 0, then
        /// move it to 1. It is clamped to Maximum, and the bar repaints only when its value
        /// changes.
        /// </summary>
        private void m_MIUpdateInfo_MakeCache(object sender, MakeCacheEventArgs e)
        {
            if (e.LayerNo != this.m_FastLayerNo)
            {
                this.m_FastLayerNo = e.LayerNo;
                this.m_ProgBarCnt++;
            }
            if (this.progressBar1.Maximum < this.m_ProgBarCnt)
            {
                this.m_ProgBarCnt = this.progressBar1.Maximum;
            }
            if (this.progressBar1.Value != this.m_ProgBarCnt)
            {
                this.progressBar1.Value = this.m_ProgBarCnt;
                this.progressBar1.Refresh();
                Application.DoEvents();
            }
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so the work runs only once, because the DoEvents calls below would
            // otherwise let further ticks re-enter this handler.
            this.timer1.Enabled = false;
            // num is the 1-based position shown in the label as num/count.
            int num = 1;
            int count = this.m_CacheItems.Count;
            foreach (UnInstAriaItem item in this.m_CacheItems.Values)
            {
                this.label1.Text = "【初期化処理中】:" + item.m_AriaName + "【対象数】:" + num + "/" + count;
                Application.DoEvents();
                if (this.MakeCache(item))
                {
                    this.progressBar1.Value = this.progressBar1.Maximum;
                    this.progressBar1.Refresh();
                }
                else
                {
                    this.progressBar1.Value = 0;
                }
                this.progressBar1.Refresh();
                num++;
            }
            // Closes after the last item, whether or not each MakeCache succeeded.
            base.Close();
        }
    }
}
