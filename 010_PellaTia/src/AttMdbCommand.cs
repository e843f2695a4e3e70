/*
 * Opens a connection from frmMain.GetConnection and hands one command on it to the static
 * ExcuteCommand subscribers, returning their result. With no subscriber it returns false without
 * opening anything.
 */
using System;
using System.Data.OleDb;

namespace PellaTia
{
	/// <summary>
	/// 属性MDB(RsnK.MDB)へのコマンドを登録された処理に渡す
	/// </summary>
	public class AttMdbCommand
	{
		public delegate bool ExcuteCommandHandler( OleDbCommand cmd );

		public static event ExcuteCommandHandler ExcuteCommand;

		/// <summary>
		/// RsnK.MDBを開き、登録された処理にコマンドを渡す。処理の間は接続を開いたままにする
		/// </summary>
		public static bool ExcuteCommandProc()
		{
			if ( ExcuteCommand == null ) return false;
			OleDbConnection con = frmMain.GetConnection();
			try
			{
				con.Open();
				using ( OleDbCommand cmd = con.CreateCommand() )
				{
					// With several subscribers, all of them run and only the last one's result is
					// returned.
					return ExcuteCommand( cmd );
				}
			}
			finally
			{
				// The connection is closed and disposed even if a handler throws.
				con.Close();
				con.Dispose();
			}
		}
	}
}
