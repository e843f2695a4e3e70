/*
 * Declares the delegate types and enums shared across the Rsn code for error summaries, progress
 * events, coloring callbacks and the many mode switches. Several enums give a second name to an
 * existing value, so the two names compare equal, and ToString on that value may return either
 * name. ErrSummary, UpdateField and LogicalErr carry [Flags], and any multi-bit member of theirs
 * is the OR of other members.
 */
using System;
using System.Windows.Forms;
using ActiveMap.Map.MapObject;

namespace Rsn
{
	// イベントハラー定義

	///<summary>
	/// エラーサマリーを受け渡すデリゲートイベントの定義
	///</summary>
	public delegate void EverythingOKHandler(object sender, ErrSummary summary);

	///<summary>
	/// 他の表示データを表示しているか問い合わせするデリゲートの定義
	///</summary>
	public delegate bool IsOtherDispHandler();

	/// <summary>
	/// The CAMObjects this returns is the type that EnColorProc takes as its first argument, so
	/// code holding both delegates can hand one's result straight to the other.
	/// </summary>
	public delegate CAMObjects CreateRsnPricesProc(CVertices vts, params object[] custom);

	public delegate void EnColorProc(CAMObjects ams, UFigureType type, params object[] custom);

	/// <summary>
	/// Takes the vertices, both the builder and the coloring callback, and the same params custom
	/// array, so a single call can drive the whole build-then-color sequence and report a bool.
	/// </summary>
	public delegate bool EnColorProcessProc(CVertices vts, CreateRsnPricesProc procCreateRsnPrices, EnColorProc procEnColor, params object[] custom);

	/// <summary>
	/// Neither progress delegate has a sender parameter; everything a handler needs must travel in
	/// the event args.
	/// </summary>
	public delegate void ProgressComplateEventHandler(ProgressComplateEventArgs e);

	public delegate void ProgressEventHandler(ProgressEventArgs e);

	[Flags]
	public enum ErrSummary
	{
		/// <summary>
		/// Combined members are bitwise ORs: NoHjnRsn 3 = NoHjn|NoRsn, NoHjnBase 5 = NoHjn|NoBase,
		/// MakeSureAndBaseRsn 12 = MakeSureRsn|NoBase, HasBase 9 = MakeSureRsn|NoHjn,
		/// MakeSureRsnHasBase 17 = MakeSureHjn|NoHjn; AllOK 128 shares no bit with any other
		/// member.
		/// </summary>
		None = 0,
		NoHjn = 1,
		NoRsn = 2,
		NoHjnRsn = 3,
		NoBase = 4,
		NoHjnBase = 5,
		HasBase = 9,
		MakeSureRsn = 8,
		MakeSureRsnHasBase = 17,
		MakeSureAndBaseRsn = 12,
		MakeSureHjn = 16,
		AllOK = 128
	}


	// プロパティデータ
	// アプリケーションの状態
	public enum AppMode 
	{ 
		EditAll =0,		/* 全て編集する場合	*/
		ViewOnly,		/* 参照モードの時 */ 
		// 別名（呼び出し側の綴り）: 編集プログラム = EditAll、参照 = ViewOnly
		Edit = EditAll, GUI = EditAll, Open = EditAll, RsnAtt = EditAll, View = ViewOnly,
		/// <summary>
		/// Set explicitly to 2; the aliases above only reuse 0 and 1, so AppMode has three distinct
		/// values: 0, 1 and 2.
		/// </summary>
		SchoolDefiner = 2	/* 学校定義バージョン（CMarkFind が参照、本プログラムでは設定しない） */
		};

	//フォームの状態

		/// <summary>	画面番組の状態</summary>
	public enum FormMode 
	{							
		View =0,		// データ参照
		Add,			// データ入力
		AddFactor,		// 補正係数入力
		AddFactorView,	// 補正係数参照
		CalcPrice,		// 情報計算
		Edit,			// データ編集
		CheckAttr,		// 属性調査
		OnlyView		// 参照のみ
	};

	//編集で入力された座標データ判別用
	public enum OpMode{
		None = 0,		// 属性モードがない場合
		GetRsnData,		// ポイントして属性値取得
		EditFigure,		// 編集画面起動で編集画面で今から上書きしようとするレイヤについて座標属性を作成していく
		Print,			// 印刷用
		ZoomRect,		// 範囲指定のズーム
		JumpPoint,		// 地図ジャンプによる標準宅地選択
		Calc,			// 情報計算
		DoColoring,
		DoColoringEditCity,
		MemoAttrView,
		MemoMapLink,
		/// <summary>
		/// Original equals None (0), so a test against None also matches Original.
		/// </summary>
		Original = None		// 別名（通常の地図操作）
	};

	//データの種別
	public enum DataKind
	{
		None = 0,

		Rsn =1,
		Hjn =2,
		Tika =3,
		Rij =4,
		Szk =5,
		Map =6,
		Kouji = 7,
		UserFigure = 8,
		Bairitu = 9,
		/// <summary>
		/// User has the same value, 8, as UserFigure.
		/// </summary>
		User = UserFigure,	// 別名
	};


	[Flags]
	public enum UpdateField
	{
		/// <summary>
		/// Num and Flag are separate bits, so Num|Flag is 3, a value with no name of its own.
		/// </summary>
		None = 0,
		Num = 1,
		Flag = 2
	}

	//簡易調書取込み用
	public enum HeaderDataType
	{
		Text = 0,	// 文字列  の時<remarks>切れ目: Tab または ','</remarks>
		Short =1,	// int 16 の時<remarks>切れ目: 改行</remarks>
		Integer = 2,// int 32 の時<remarks>切れ目: 改行</remarks>
		Float = 3	// float の時<remarks>切れ目: 改行</remarks>
		};

		/// <summary>
		/// 地図の編集モードについて
		/// </summary>
	public enum MapEditMode{
		MapLine = 0,	// 線図形
		MapPoly,		// ポリゴン図形
		MapHollow,		//　くりぬき領域
		MapText			// テキスト
	};
	/// <summary>
	/// 印刷範囲指定ボタンのモード
	/// </summary>
	public enum PrintSplitType
	{
		CitySplit = 0,		//　地区分割
		AreaSplit,			//　３倍角(m長さ指定可)
		None,				//　分割しない
		/// <summary>
		/// City is CitySplit (0), not a fourth choice.
		/// </summary>
		City = CitySplit	// 別名
	};
	public enum ImportDataCodeEnum
	{
		NoneCheck = 0,			//　確認しない
		HyojunCheck,			//　行政区域コードと標準宅地番号
		OldHyojunCheck,			//　付番システム標準宅地番号
		XYCheck					//　座標
	};


	public enum MapDownMode{
		MapLink = 0,		// 地図マクロリンク定義
		ViewAttribute,		// 属性参照リンク定義
		None				// どちらでもないもの
	};
	public enum MemoExecuteMode{
		MapLink = 0,		// 地図ウィンドウにジャンプする場合
		AttrView,			// 属性ウィンドウを開く場合
		MapAttrView,		// 地図ウィンドウjumpして属性ウィンドウを開く場合
		None
	}
	// 市区町村選択ウィンドウから返された情報
	public enum MemoExecuteState{
		Complate = 0,	// 終了が送られた場合・実際のデータに問題がある場合も含む
		HeaderCountError,	// ヘッダーの行数が３行を超えた場合
		HeaderNameError,	// ヘッダーの名称が違っていた場合
		UnknownError,	// 未知のエラーが生じた場合
		Cancel,			// キャンセルが送られた場合
		ZeroData,		// 下位行にデータが一つもなかった場合
		BlankHyojunCode	// 標準宅地番号が付与されたデータで標準宅地番号が空欄だった場合
	}

	public enum CheckAttrCtgy
	{
		None = 0,
		ContiErr = 1,
		LogicErr = 2,
		ContiWarning = 3,
		LogicWarning = 4
	}

	/// <summary>
	/// The byte base type keeps each of these coloring enums in one byte; all of their members fit
	/// well inside 0 to 255.
	/// </summary>
	public enum EColoringArea : byte
	{
		City = 0,
		Rij = 1,
		Random = 2,
		Display = 3
	}

	public enum EColoringObj : byte
	{
		None = 0,
		RsnLine = 1,
		RsnLineJiten1 = 2,
		RsnLineJiten2 = 3,
		RsnLineJiten3 = 4,
		NewRsnLine = 5,
		NewAndOld = 6,
		ReadRsnLine = 7,
		HjnSymb = 8,
		SzkLine = 9,
		ReadSzkLine = 10,
		ChkSymb = 11
	}

	public enum EColoringStyle : byte
	{
		None = 0,
		AddStick = 1,
		CompDiff = 2,
		AddMeta = 3,
		FillDefault = 4,
		FillDefaultSzk = 5,
		FillDefaultSzkCompDiff = 6,
		FillMaxMin = 7,
		/// <summary>
		/// Normal is FillDefault (4) and eNaN is None (0).
		/// </summary>
		Normal = FillDefault, eNaN = None	// 別名
	}

	public enum EditActionMode
	{
		Add = 0,
		AddLine = 1,
		Search = 2,
		SearchNoCancel = 3,
		Select = 4,
		Certify = 5,
		CertifyPoint = 6,
		CertifyAddLine = 7,
		Edit = 8,
		MovePoint = 9,
		MoveAllPoint = 10,
		SelectPoint = 11,
		SelectTrace = 12,
		SelectAdd = 13,
		SelectEditPoint = 14,
		Separate = 15
	}

	public enum EditOpMode
	{
		None = 0,
		GetData = 1,
		SearchData = 2,
		SearchDataSuccession = 3,
		CheckAttr = 4,
		SearchColoringData = 5,
		SearchJitenDraw = 6,
		Add = 7,
		Delete = 8,
		Move = 9,
		MoveAll = 10,
		MoveText = 11,
		MovePoint = 12,
		AddPoint = 13,
		DeletePoint = 14,
		AddLine = 15,
		Combine = 16,
		Separate = 17,
		HollowPoly = 18,
		Undo = 19
	}

	public enum IOMode
	{
		Import = 0,
		Export = 1,
		DataDelete = 2
	}

	[Flags]
	public enum LogicalErr
	{
		/// <summary>
		/// Values 0 to 5 match ErrSummary's None through NoHjnBase number for number, so a cast
		/// between the two enums keeps those pairings.
		/// </summary>
		None = 0,
		HjnNoneErr = 1,
		RsnNoneErr = 2,
		HjnRsnNoneErr = 3,
		BaseNoneErr = 4,
		HjnBaseNoneErr = 5
	}

	public enum NoteKind : byte
	{
		Default = 0,
		MaxMin = 1,
		Meta = 2,
		Diff = 3,
		/// <summary>
		/// Kakaku is Default (0), so either name selects the same legend.
		/// </summary>
		Kakaku = Default	// 別名（価格の凡例）
	}

	public enum RsnDispMode
	{
		Num = 0,
		NumPrice = 1,
		Price = 2,
		Koumoku = 3
	}

	public enum RsnStyleMode
	{
		Type1 = 0,
		Type2 = 1,
		Type3 = 2
	}

}
