// Stand-in for JRO, the Jet Replication Objects COM library (stubs/JRO): JetEngine.CompactDatabase copies the
// database named by the source connection string, compacted, to the file the destination one names. The
// databases are SQLite files (see stubs/Jet), so this is SQLite's VACUUM INTO; like Jet it fails if the
// destination exists.
using System.Data.OleDb;

namespace JRO
{
	public interface JetEngine
	{
		void CompactDatabase(string SourceConnection, string Destconnection);
	}

	public class JetEngineClass : JetEngine
	{
		public virtual void CompactDatabase(string SourceConnection, string Destconnection)
		{
			string dst = new OleDbConnection(Destconnection).DataSource.Replace('\\', '/');
			using (OleDbConnection src = new OleDbConnection(SourceConnection))
			{
				src.Open();
				OleDbCommand cmd = src.CreateCommand();
				cmd.CommandText = "VACUUM INTO ?";
				cmd.Parameters.AddWithValue("dst", dst);
				cmd.ExecuteNonQuery();
			}
		}
	}
}
