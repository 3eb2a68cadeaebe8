// Stand-in for the Access database engine (ACE OLE DB provider), which cannot be had here and
// which Mono's System.Data.OleDb does not implement. It declares only the members MainActivity
// calls and hands them on to SQLite through Mono.Data.Sqlite: the bundled .accdb is a SQLite file.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal SqliteConnection sqlite;

		public OleDbConnection(string connectionString)
		{
			string source = "";
			foreach (string part in connectionString.Split(';'))
			{
				string[] pair = part.Split('=');
				if (pair[0].Trim() == "Data Source")
					source = pair[1].Trim();
			}
			source = source.Replace("|DataDirectory|", (string)AppDomain.CurrentDomain.GetData("DataDirectory")).Replace('\\', Path.DirectorySeparatorChar);
			sqlite = new SqliteConnection("Data Source=" + source + ";FailIfMissing=True");
		}

		public void Open()
		{
			sqlite.Open();
		}
	}

	public class OleDbDataAdapter
	{
		private SqliteDataAdapter adapter;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			adapter = new SqliteDataAdapter(selectCommandText, selectConnection.sqlite);
		}

		public int Fill(DataSet dataSet)
		{
			return adapter.Fill(dataSet);
		}
	}

	public class OleDbParameterCollection
	{
		internal List<object> values = new List<object>();

		// OLE DB binds "?" by position, so the name is not used.
		public void AddWithValue(string parameterName, object value)
		{
			values.Add(value);
		}
	}

	public class OleDbCommand
	{
		public string CommandText { get; set; }
		public OleDbConnection Connection { get; set; }
		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		private SqliteCommand command;

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			command = new SqliteCommand(CommandText, Connection.sqlite);
			foreach (object value in Parameters.values)
				command.Parameters.Add(new SqliteParameter { Value = value });
			return new OleDbDataReader(command.ExecuteReader(behavior));
		}

		public void Dispose()
		{
			command?.Dispose();
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public void Close()
		{
			reader.Close();
		}

		public object this[string name]
		{
			get { return reader[name]; }
		}
	}
}
