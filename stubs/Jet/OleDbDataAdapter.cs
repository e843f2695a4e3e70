// Stand-in for the Jet OLEDB 4.0 provider (stubs/Jet): OleDbDataAdapter and OleDbCommandBuilder on the
// System.Data.Common bases (Fill, FillSchema, Update and the generated commands come from there), and the
// RowUpdating/RowUpdated events.
using System.Data.Common;

namespace System.Data.OleDb
{
	public delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);
	public delegate void OleDbRowUpdatingEventHandler(object sender, OleDbRowUpdatingEventArgs e);

	public sealed class OleDbRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public OleDbRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(dataRow, command, statementType, tableMapping) { }

		public new OleDbCommand Command { get { return (OleDbCommand)base.Command; } }
	}

	public sealed class OleDbRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public OleDbRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(dataRow, command, statementType, tableMapping) { }

		public new OleDbCommand Command { get { return (OleDbCommand)base.Command; } set { base.Command = value; } }
	}

	public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter
	{
		OleDbCommand select, insert, update, delete;

		public OleDbDataAdapter() { }
		public OleDbDataAdapter(OleDbCommand selectCommand) { select = selectCommand; }
		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { select = new OleDbCommand(selectCommandText, selectConnection); }
		public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
			: this(selectCommandText, new OleDbConnection(selectConnectionString)) { }

		public new OleDbCommand SelectCommand { get { return select; } set { select = value; } }
		public new OleDbCommand InsertCommand { get { return insert; } set { insert = value; } }
		public new OleDbCommand UpdateCommand { get { return update; } set { update = value; } }
		public new OleDbCommand DeleteCommand { get { return delete; } set { delete = value; } }
		IDbCommand IDbDataAdapter.SelectCommand { get { return select; } set { select = (OleDbCommand)value; } }
		IDbCommand IDbDataAdapter.InsertCommand { get { return insert; } set { insert = (OleDbCommand)value; } }
		IDbCommand IDbDataAdapter.UpdateCommand { get { return update; } set { update = (OleDbCommand)value; } }
		IDbCommand IDbDataAdapter.DeleteCommand { get { return delete; } set { delete = (OleDbCommand)value; } }

		public event OleDbRowUpdatedEventHandler RowUpdated;
		public event OleDbRowUpdatingEventHandler RowUpdating;

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OleDbRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OleDbRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if (RowUpdated != null) RowUpdated(this, (OleDbRowUpdatedEventArgs)value);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null) RowUpdating(this, (OleDbRowUpdatingEventArgs)value);
		}
	}

	public sealed class OleDbCommandBuilder : DbCommandBuilder
	{
		public OleDbCommandBuilder()
		{
			QuotePrefix = "[";
			QuoteSuffix = "]";
		}

		public OleDbCommandBuilder(OleDbDataAdapter adapter) : this()
		{
			DataAdapter = adapter;
		}

		public new OleDbDataAdapter DataAdapter { get { return (OleDbDataAdapter)base.DataAdapter; } set { base.DataAdapter = value; } }
		public new OleDbCommand GetInsertCommand() { return (OleDbCommand)base.GetInsertCommand(); }
		public new OleDbCommand GetUpdateCommand() { return (OleDbCommand)base.GetUpdateCommand(); }
		public new OleDbCommand GetDeleteCommand() { return (OleDbCommand)base.GetDeleteCommand(); }

		/// <summary>
		/// Only OleDbType is taken from the schema row here, while the real builder also copies
		/// NumericPrecision and NumericScale into the parameter.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			((OleDbParameter)parameter).OleDbType = (OleDbType)(int)row[SchemaTableColumn.ProviderType];
		}

		protected override string GetParameterName(int parameterOrdinal) { return "p" + parameterOrdinal; }
		protected override string GetParameterName(string parameterName) { return parameterName; }
		protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if (adapter == base.DataAdapter)
				((OleDbDataAdapter)adapter).RowUpdating -= Updating;
			else
				((OleDbDataAdapter)adapter).RowUpdating += Updating;
		}

		void Updating(object sender, OleDbRowUpdatingEventArgs e)
		{
			RowUpdatingHandler(e);
		}
	}
}
