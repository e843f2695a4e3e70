namespace RosenInstall
{
	/// <summary>
	/// 進捗イベントのデリゲート
	/// </summary>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	/// <summary>
	/// 進捗の処理対象
	/// </summary>
	public enum ProgressMode
	{
		MapInfo_Town2,
		MapInfo_Area2
	}

	/// <summary>
	/// 地図アンインストールのモード
	/// </summary>
	public enum UnInstallMode
	{
		All,
		Select
	}

	/// <summary>
	/// 地図インストールの種類
	/// </summary>
	public enum MapInstType
	{
		Nothing,
		Normal,
		Substitute,
		RemoveSubstitute
	}

	/// <summary>
	/// データインストールの種類（ビットで組み合わせる）
	/// 1:該当データグループのみ 2:以前のデータグループ 4:以後のデータグループ
	/// </summary>
	public enum DataInstCode
	{
		None = 0,
		Normal = 1,
		BuildingChange = 2,
		TownInstall = 4
	}

	/// <summary>
	/// 合併テーブルの更新モード
	/// </summary>
	public enum UpDateMdbMode
	{
		NEW,
		RESTORE
	}

	/// <summary>
	/// インストールするデータの種別
	/// </summary>
	public enum DataKind
	{
		Rsn = 1,
		Tika = 3,
		Szk = 5
	}
}
