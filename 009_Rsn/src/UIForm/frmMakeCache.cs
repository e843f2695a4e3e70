/*
 * Shows a small progress window while map caches are built through MapObject.CMIUpdateInfo. Three
 * entry points share the form. StartSozoku and StartULayer build user-layer caches, and Start
 * builds the main map cache. Each creates its own CMIUpdateInfo, subscribes one of three MakeCache
 * handlers and calls MapUpdate with a mode. The handlers turn event counts into progress-bar
 * values and pump messages with Application.DoEvents so the window can repaint between steps. The
 * marker file named by CRsnCommon.GetUlayerDat records that the user-layer mesh step is done, so
 * StartSozoku and StartULayer skip that step once the file exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using MapObject = ActiveMap.Map.MapObject;

namespace Rsn.UIForm {
	#region 地図データ初期化画面
	/// <summary>
	/// frmMakeCache の概要の説明です。
	/// </summary>
	public class frmMakeCache : System.Windows.Forms.Form
	{
		#region コンポーネント コード 
		private System.Windows.Forms.ProgressBar pgbProgress;
		private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar pgbPref;
		private System.Windows.Forms.ProgressBar pgbIdentity;
		/// <summary>
		/// Stays null because InitializeComponent never creates it, so Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMakeCache() {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
		}

		/// <summary>
		/// Uses the same layout as the default constructor, changing only the window title and
		/// label text for a system-data optimization run.
		/// </summary>
		public frmMakeCache(bool mode) {
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
			this.Text = "システムデータの最適化";
			this.lblProgress.Text = "システムデータ最適化中...";
		}

		// コンポーネントに対して Dispose() を呼び出して、
		// このフォームで使用されているリソースをアプリケーションで記録する必要があるかどうかを
		// 指定します。[False] に設定されている InitializeComponent で追加されたコンポーネントは、ここで
		// リソースを記録する必要があります。

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// メモ : InitializeComponent のためのコード部分を変更するには、テキスト
		// エディタで、.resx ファイルに付随している
		// '%InstallPath%\SharedSource\VsTools\CSharp\FormCS.resx' を使って
		// メンテナンスを行います。

		private void InitializeComponent() {
			this.pgbProgress = new System.Windows.Forms.ProgressBar();
			this.lblProgress = new System.Windows.Forms.Label();
			this.pgbPref = new System.Windows.Forms.ProgressBar();
			this.pgbIdentity = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// pgbProgress
			// 
			this.pgbProgress.Location = new System.Drawing.Point(8, 48);
			this.pgbProgress.Name = "pgbProgress";
			this.pgbProgress.Size = new System.Drawing.Size(344, 16);
			this.pgbProgress.TabIndex = 0;
			// 
			// lblProgress
			// 
			this.lblProgress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblProgress.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblProgress.Location = new System.Drawing.Point(8, 8);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(344, 32);
			this.lblProgress.TabIndex = 1;
			this.lblProgress.Text = "地図データを初期化しています。";
			// 
			// pgbPref
			// 
			this.pgbPref.Location = new System.Drawing.Point(8, 70);
			this.pgbPref.Name = "pgbPref";
			this.pgbPref.Size = new System.Drawing.Size(344, 16);
			this.pgbPref.TabIndex = 2;
			// 
			// pgbIdentity
			// 
			this.pgbIdentity.Location = new System.Drawing.Point(8, 92);
			this.pgbIdentity.Name = "pgbIdentity";
			this.pgbIdentity.Size = new System.Drawing.Size(344, 16);
			this.pgbIdentity.TabIndex = 3;
			// 
			// frmMakeCache
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(360, 117);
			this.ControlBox = false;
			this.Controls.Add(this.pgbIdentity);
			this.Controls.Add(this.pgbPref);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.pgbProgress);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMakeCache";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "地図データの初期化";
			this.ResumeLayout(false);
		}
		#endregion

		#region 地図キャッシュ作成（相続）
		/// <summary>
		/// Builds the cache for the user-layer database at UlayerPath in a MapTemp folder beside
		/// it. If the marker file is missing, mesh records are inserted first. The MakeCache pass
		/// then reports percentages through mi_MakeCache. The two extra bars are hidden and the
		/// height reduced to 110 so only the main bar shows.
		/// </summary>
		public void StartSozoku(string UlayerPath) {
			this.Text = "地図データの初期化";
			this.pgbPref.Visible = false;
			this.pgbIdentity.Visible = false;
			this.Height = 110;
			Application.DoEvents();
			MapObject.CMIUpdateInfo miUpdate = new MapObject.CMIUpdateInfo(Application.StartupPath);
			miUpdate.ConnectULayer = CRsnCommon.GetCatFileMdbConStr(UlayerPath);
			miUpdate.CacheFolderName = Path.Combine(Path.GetDirectoryName(UlayerPath) , "MapTemp");
			miUpdate.MakeULayerCache = true;
			miUpdate.ULayerCacheList = new MapObject.CMapIntList();
			miUpdate.ULayerCacheList.Add(30);
			MapObject.MIUpdateMode mode;
			//----- 閲覧地図情報記録の作成 -----//
			string strFile = CRsnCommon.GetUlayerDat();
			// Only StartULayer writes the marker file, after all groups are processed, so without
			// it this layer's mesh records are inserted before caching.
			if(System.IO.File.Exists(strFile) == false) {
				mode = MapObject.MIUpdateMode.InsertULayerMesh;
				miUpdate.MapUpdate(mode);
			}
			//----- キャッシュファイルを作成 ----//
			mode = MapObject.MIUpdateMode.MakeCache;
			// Removing before adding leaves at most one subscription of this handler on the
			// object, so each event updates the bar once.
			miUpdate.MakeCache -= new MapObject.MakeCacheEventHandler(mi_MakeCache);
			miUpdate.MakeCache += new MapObject.MakeCacheEventHandler(mi_MakeCache);
			miUpdate.MapUpdate(mode);
			this.pgbProgress.Maximum = 100;
			this.pgbProgress.Minimum = 0;
			this.Invalidate();
			this.Update();
			Application.DoEvents();
		}

		/// <summary>
		/// Acts only on MakeLayerEnd events. Progress/MaxCnt is scaled to a whole percent, e.g. 3
		/// of 8 gives 37.5, truncated to 37, and anything above 100 is capped to fit the bar's 0 to
		/// 100 range.
		/// </summary>
		private void mi_MakeCache(object sender, MapObject.MakeCacheEventArgs e)
		{
			if(e.Mode == MapObject.MakeCacheMode.MakeLayerEnd) {
				int iProgress = (int)(100.0d * ((double)e.Progress / (double)e.MaxCnt));
				if(100 < iProgress)
					iProgress = 100;
				// Repainting and pumping messages only when the whole percent changes avoids
				// redundant repaints and DoEvents calls when many layers finish within the same
				// percent.
				if(iProgress != pgbProgress.Value) {
					pgbProgress.Value = iProgress;
					this.Update();
					Application.DoEvents();
				}
			}
		}
		#endregion
		#region 地図キャッシュ作成（不動産）
		/// <summary>
		/// Builds the main map cache from MAPINFOR.MDB in the installed map folder and then sets
		/// DialogResult to OK, which closes the form when it is shown modally. An empty path from
		/// GetInstallMapPath means no map type is chosen, so nothing is built.
		/// </summary>
		public void Start() {
			this.Text = "地図データの初期化";
			this.pgbPref.Visible = false;
			this.pgbIdentity.Visible = false;
			this.Height = 110;
			Application.DoEvents();

			string MapPath = CRsnCommon.GetInstallMapPath();
			//----- 地図地図型が選択されていない場合 -----//
			if ( MapPath.Length < 1 ) {
				DialogResult = DialogResult.OK;
				return;
			}
			//----- 地図キャッシュ作成 -----//
			MapObject.CMIUpdateInfo miUpdate = new MapObject.CMIUpdateInfo(Application.StartupPath);
			// The configuration is read first, so the connection string and cache folder assigned
			// after it are the values in place when MapUpdate runs.
			miUpdate.ReadMapConfig();
			miUpdate.ConnectMap = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + Path.Combine(MapPath, "MAPINFOR.MDB");
			miUpdate.CacheFolderName = Path.Combine(MapPath , "MapTemp");
			MapObject.MIUpdateMode mode = MapObject.MIUpdateMode.MakeCache;
			miUpdate.MakeCache += new MapObject.MakeCacheEventHandler(m_MIUpdateInfo_MakeCache);
			// Only the main map is cached here; user layers are handled by StartSozoku and
			// StartULayer.
			miUpdate.MakeULayerCache = false;
			miUpdate.MapUpdate(mode);
			DialogResult = DialogResult.OK;
		}
		#endregion
		#region 地図キャッシュ作成
		/// <summary>
		/// Handles only UpdateLayerStart events that carry ZuData. It shows the form if hidden,
		/// labels the work by map number and sets the bar to raw counts (Maximum = MaxCnt, Value =
		/// Progress) rather than a percentage. Every event, of any mode, still triggers a repaint
		/// and DoEvents.
		/// </summary>
		private void m_MIUpdateInfo_MakeCache(object sender, MapObject.MakeCacheEventArgs e) {
			if(e.Mode == MapObject.MakeCacheMode.UpdateLayerStart) {
				if(this.Visible == false)
					this.Show();
				if(e.ZuData != null) {
					string strMessage = "";
					// Three map numbers are labelled as residential maps (住宅地図); every other value
					// is labelled as a wide-area map (広域地図).
					switch(e.ZuData.MapNo) {
						case MapObject.MapNoMode.Zuhan1:
						case MapObject.MapNoMode.JhZuhan1:
						case MapObject.MapNoMode.JhZuhan4:
							strMessage = "住宅地図";
							break;
						default:
							strMessage = "広域地図";
							break;
					}
					this.lblProgress.Text = strMessage + "を初期化中...  ";
					// ProgressBar rejects a Value outside Minimum..Maximum with
					// ArgumentOutOfRangeException, so the range is set before the value.
					this.pgbProgress.Maximum = e.MaxCnt;
					this.pgbProgress.Minimum = 0;
					this.pgbProgress.Value = e.Progress;
				}
			}
			this.Invalidate();
			this.Update();
			Application.DoEvents();
		}

		#endregion
		#region 主題図地図データ初期化
		/// <summary>
		/// Builds user-layer mesh records and caches for each data group and each of its installed
		/// prefectures, then writes an empty marker file so later calls and the mesh step in
		/// StartSozoku are skipped. It returns at once if the marker exists. When no data groups
		/// are listed it returns without writing the marker, so the work is attempted again next
		/// time.
		/// </summary>
		public void StartULayer() {
			string strFile = CRsnCommon.GetUlayerDat();
			if(System.IO.File.Exists(strFile) == true)
				return;
			this.Text = "ユーザデータの初期化";
			this.pgbPref.Visible = true;
			this.pgbIdentity.Visible = true;
			// Height 155 makes room for the group and prefecture bars below the main one.
			this.Height = 155;
			DataTable DataGroupIdentityDt = CRsnCommon.GetDataGroupIdentity();
			if(DataGroupIdentityDt.Rows.Count == 0)
				return;
			//---- プログレスバーの初期化 ----//
			this.pgbIdentity.Maximum = DataGroupIdentityDt.Rows.Count;
			this.pgbIdentity.Minimum = 0;
			int iIdentityCnt = 0;
			foreach (DataRow Datarow in DataGroupIdentityDt.Rows) {
				this.pgbIdentity.Value = ++iIdentityCnt;
				this.Update();
				Application.DoEvents();
				string strDataGroupIdentity = Datarow[0].ToString();
				// Each group has its own view table; group identity 3 reads its prefectures from
				// MAP_VIEW3.
				string MapViewTableName = "MAP_VIEW" + strDataGroupIdentity;
				DataTable InstallPrefDt = CRsnCommon.GetInstallPrefList( MapViewTableName );
				//---- プログレスバーの初期化 ----//
				this.pgbPref.Maximum = InstallPrefDt.Rows.Count;
				this.pgbPref.Minimum = 0;
				int iPrefCnt = 0;
				foreach( DataRow InstallPrefRow in InstallPrefDt.Rows ) {
					// The first column must hold an integer string; otherwise Convert.ToInt32
					// throws FormatException and the remaining work stops before the marker is
					// written.
					int iPrefCD = Convert.ToInt32(InstallPrefRow[0].ToString());
					string strULayer = CRsnCommon.GetULayerPath( strDataGroupIdentity , iPrefCD );
					this.pgbPref.Value = ++iPrefCnt;
					this.lblProgress.Text = "ユーザデータの初期化中";
					this.Invalidate();
					this.Update();
					Application.DoEvents();
					// A fresh update object is used per prefecture. The same object runs the
					// mesh-insert mode, then CRsnCommon.InsertULayerMesh is called, then the cache
					// pass runs, in that order.
					MapObject.CMIUpdateInfo miUpdate = new MapObject.CMIUpdateInfo("");
					miUpdate.ConnectULayer = "Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source=" + strULayer ;
					miUpdate.CacheFolderName = Path.GetDirectoryName( strULayer ) + Path.DirectorySeparatorChar + "MapTemp";
					MapObject.MIUpdateMode mode = MapObject.MIUpdateMode.InsertULayerMesh;
					miUpdate.MakeULayerCache = true;
					miUpdate.MakeCache -= new MapObject.MakeCacheEventHandler(miUpdate_MakeCache);
					miUpdate.MakeCache += new MapObject.MakeCacheEventHandler(miUpdate_MakeCache);
					miUpdate.MapUpdate(mode);
					//---- 主題図閲覧メッシュの作成 ----//
					CRsnCommon.InsertULayerMesh( strULayer );
					mode = MapObject.MIUpdateMode.MakeCache;
					miUpdate.MapUpdate(mode);
				}
			}
			//----- リストを更新したことを記録する -----//
			using(StreamWriter st = new StreamWriter(strFile , false , Encoding.Default)) {
			
			}
		}
		#endregion
		/// <summary>
		/// Works like mi_MakeCache but also shows the form on a MakeLayerEnd event, since
		/// StartULayer itself never calls Show.
		/// </summary>
		private void miUpdate_MakeCache(object sender, MapObject.MakeCacheEventArgs e) {
			if(e.Mode == MapObject.MakeCacheMode.MakeLayerEnd) {
				if(this.Visible == false)
					this.Show();
				int iProgress = (int)(100.0d * ((double)e.Progress / (double)e.MaxCnt));
				if(100 < iProgress)
					iProgress = 100;
				if(iProgress != pgbProgress.Value) {
					pgbProgress.Value = iProgress;
					this.Update();
					Application.DoEvents();
				}
			}
		}
	}
	#endregion
}
