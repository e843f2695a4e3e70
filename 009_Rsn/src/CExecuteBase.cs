/*
 * Base for classes that run a memo job: it keeps the common objects given to its constructor and
 * raises progress, completion and per-city completion events for subclasses. Subclasses set the
 * thread, progress form and state fields themselves, and only CityInfo can be set from outside.
 */
using System;
using System.Threading;
using System.Data.OleDb;

namespace Rsn
{
	/// <summary>
	/// 実行基底クラス
	/// </summary>
	public class CExecuteBase
	{

		#region イベント
		/// <summary>
		/// 処理中イベント
		/// </summary>
		protected event ProgressEventHandler Progress;

		/// <summary>
		/// 処理終了イベント
		/// </summary>
		protected event ProgressComplateEventHandler Complated;

		/// <summary>
		/// Public, unlike Progress and Complated; OnExecuteComplated raises it with the city info
		/// as sender.
		/// </summary>
		public event EventHandler ExecuteComplated;
		#endregion

		#region フィールド
		/// <summary>
		/// 地図メモ共通クラス
		/// </summary>
		protected CRsnMemoCommon m_RsnMemoCommon;

		protected CRsnCommon m_RsnCommon;

		/// <summary>
		/// プログレスフォーム
		/// </summary>
		protected frmMemoProgress m_frmProgress;

		protected CCityInfo m_CityInfo;

		/// <summary>
		/// スレッドオブジェクト
		/// </summary>
		protected Thread m_Thread;

		/// <summary>
		/// 実行状態
		/// </summary>
		protected MemoExecuteState m_State;
		#endregion

		#region プロパティ

		public CCityInfo CityInfo
		{
			get { return m_CityInfo; }
			set { m_CityInfo = value; }
		}
		#endregion

		#region コンストラクタ
		public CExecuteBase(CRsnCommon rsnCommon, CRsnMemoCommon rsnMemoCommon)
		{
			m_RsnCommon = rsnCommon;
			m_RsnMemoCommon = rsnMemoCommon;
		}
		#endregion

		#region 保護されたメソッド

		/// <summary>
		/// 処理中イベントを発生させる
		/// </summary>
		/// <param name="e">ProgressEventArgs</param>
		protected virtual void OnProgress(ProgressEventArgs e)
		{
			if (Progress != null)
			{
				// Handlers receive the same args object, so a Cancel they set is visible to the
				// caller once this returns.
				Progress(e);
			}
		}

		/// <summary>
		/// 処理終了イベントを発生させる
		/// </summary>
		/// <param name="e">処理終了イベントデータ</param>
		protected virtual void OnComplated(ProgressComplateEventArgs e)
		{
			if (Complated != null)
			{
				Complated(e);
			}
		}

		protected virtual void OnExecuteComplated(CCityInfo cityInfo, EventArgs e)
		{
			if (ExecuteComplated != null)
			{
				ExecuteComplated(cityInfo, e);
			}
		}
		#endregion
	}
}
