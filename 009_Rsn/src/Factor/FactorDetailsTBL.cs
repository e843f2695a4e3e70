/*
 * Holds factor detail rows as a DataTable that also carries a factor name, with helpers for grid
 * editing. CheckKmkFld rejects whitespace-only text in column 1 by blanking it and recording a row
 * error, and CheckDetails reports whether any row still has errors. A lost-focus handler fills
 * empty text boxes with "0", and two converters turn DBNull or unusable values into "" or 0.0.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using Rsn.UIForm;

namespace Rsn.Factor
{
	/// <summary>
	/// 要因明細情報を管理するテーブルクラス
	/// </summary>
	public class FactorDetailsTBL : DataTable
	{
		/// <summary>
		/// 要因の名前。
		/// </summary>
		private string	m_FactorName;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FactorDetailsTBL()
			: base()
		{
			;
		}	//End FactorDetailsTBL

		public FactorDetailsTBL( string TablName ) : base()
		{
			this.TableName = TablName;
		}

		/// <summary>
		/// 明細データにエラーがないかチェックする。
		/// </summary>
		/// <returns></returns>
		public bool CheckDetails()
		{
			// Returns false at the first row with errors; an empty table counts as valid.
			foreach ( DataRow row in this.Rows )
				if ( row.HasErrors )
					return false;
			return true;
		}

		/// <summary>
		/// この関数はCellValidating()からコールバック呼出しされることで、
		/// Editableなフィールドの内容の正当性をチェックする
		/// </summary>
		/// <param name="e"></param>
		public virtual void CheckKmkFld( DataColumnChangeEventArgs e )
		{
			//"項目"フィールドの場合
			if ( e.Column.Ordinal == 1 )
			{
				//行レバレッジ作成
				DataRow rowLevarage = e.Row;

				// Null and DBNull proposals are skipped, so existing errors are left as they are.
				if ( e.ProposedValue == null || e.ProposedValue == System.DBNull.Value )
					return;

				bool bResultCharCheck = false;
				//項目の正当性(空白入力の禁止)
				bResultCharCheck |= Regex.IsMatch( e.ProposedValue.ToString(), "^\\s+$" );

				// On valid input, the else branch clears every error on the row, not only this
				// column's.
				if ( bResultCharCheck )
				{
					// The rejected value is replaced by "", and the error is recorded under the
					// column name "項目".
					e.ProposedValue = "";
					CRsnCommon.ShowErrMessage( new ArgumentException( "空白は入力できません。" ) );
					e.Row.SetColumnError( "項目", "空白は入力できません。" );
				}
				else
				{
					//エラーが発生していた場合、エラーを削除する
					e.Row.ClearErrors();
				}
			}
		}	//End CheckKmkFld

		/// <summary>
		/// フィールドのフォーカスが失われたときのイベント処理。
		/// このクラスではDataGridTextBoxColumnExの内容が空白のとき、0に置き換える。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public virtual void OnLostFocusEx( object sender, EventArgs e )
		{
			DataGridTextBoxColumnEx columnEx = sender as DataGridTextBoxColumnEx;
			if ( columnEx.TextBox.Text == "" )
				columnEx.TextBox.Text = "0";
		}

		protected string CheckObjTypeStr( object o )
		{
			if ( o == System.DBNull.Value )
				o = "";
			if ( o.Equals( "" ) )
				o = "";

			return (string)o;
		}

		protected double CheckObjTypeDbl( object o )
		{
			if ( o == System.DBNull.Value )
				o = 0.0;

			try
			{
				// Values that cannot be converted, such as "abc", are caught below and become 0.0;
				// "1.5" becomes 1.5.
				o = System.Convert.ToDouble( o );
			}
			catch ( Exception )
			{
				o = 0.0;
			}

			return (double)o;
		}

		public string FactorName
		{
			get { return m_FactorName; }
			set { m_FactorName = value; }
		}
	}
}
