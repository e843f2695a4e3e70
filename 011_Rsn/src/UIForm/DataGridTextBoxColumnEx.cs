/*
 * Extends a DataGrid text column by forwarding its edit box's focus changes, and text over 50
 * characters, as events whose sender is the column rather than the text box. The handlers are
 * attached to the edit box once, in the constructor.
 */
using System;
using System.Windows.Forms;

namespace Rsn.UIForm
{
	/// <summary>
	/// 編集用テキストボックスのフォーカス移動と文字数超過をイベントで知らせる DataGrid の列
	/// </summary>
	public class DataGridTextBoxColumnEx : DataGridTextBoxColumn
	{
		/// <summary>この文字数を超えると TextLengthOvered を起こす</summary>
		private const int MaxTextLength = 50;

		public event EventHandler GotFocusEx;
		public event EventHandler LostFocusEx;
		public event EventHandler TextLengthOvered;

		public DataGridTextBoxColumnEx()
		{
			this.TextBox.GotFocus += new EventHandler(TextBox_GotFocus);
			this.TextBox.LostFocus += new EventHandler(TextBox_LostFocus);
			this.TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
		}

		/// <summary>
		/// この列を表示している DataGrid
		/// </summary>
		public Control ParentCtrl
		{
			get
			{
				// Until the table style is attached to a grid, this falls back to the edit box's
				// parent.
				if (this.DataGridTableStyle != null && this.DataGridTableStyle.DataGrid != null)
					return this.DataGridTableStyle.DataGrid;
				return this.TextBox.Parent;
			}
		}

		private void TextBox_GotFocus(object sender, EventArgs e)
		{
			if (GotFocusEx != null)
				GotFocusEx(this, e);
		}

		private void TextBox_LostFocus(object sender, EventArgs e)
		{
			if (LostFocusEx != null)
				LostFocusEx(this, e);
		}

		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			// Fires on every change while the text is too long, so typing a 51st and then a 52nd
			// character raises it twice.
			if (this.TextBox.Text.Length > MaxTextLength && TextLengthOvered != null)
				TextLengthOvered(this, e);
		}
	}
}
