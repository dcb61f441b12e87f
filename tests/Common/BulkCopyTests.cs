using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Databases.Odbc;
using VALREREL.ZenneLor.Common.Core.Databases.Text;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Common
{
    public class BulkCopyTests
    {
        private static DataTable People()
        {
            DataTable table = new DataTable("people");
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Rows.Add(1, "Ann \"A\"");
            table.Rows.Add(2, "Bob");
            return table;
        }

        private static TextBulkCopy CsvCopy(string folder)
        {
            TextBulkCopy copy = new TextBulkCopy(DatabaseType.Text);
            copy.FileLocation = folder;
            copy.DestinationTableName = "out";
            copy.Extension = "csv";
            copy.Seperator = ",";
            copy.TextQualifier = "\"";
            copy.FirstRowHeader = true;
            return copy;
        }

        [Fact]
        public void TextBulkCopyWritesADataTableAsCsv()
        {
            string folder = Path.GetTempPath();
            TextBulkCopy copy = CsvCopy(folder);

            copy.WriteToServer(People());

            string expected = "\"id\",\"name\"" + Environment.NewLine + "1,\"Ann \"\"A\"\"\"" + Environment.NewLine + "2,\"Bob\"" + Environment.NewLine;
            Assert.Equal(expected, File.ReadAllText(copy.DestinationFilePath));
        }

        [Fact]
        public void TextBulkCopyWritesOnlyRowsInTheGivenState()
        {
            DataTable table = People();
            table.AcceptChanges();
            table.Rows.Add(3, "Cy");
            TextBulkCopy copy = CsvCopy(Path.GetTempPath());

            copy.WriteToServer(table, DataRowState.Added);

            Assert.Equal(new[] { "\"id\",\"name\"", "3,\"Cy\"" }, File.ReadAllLines(copy.DestinationFilePath));
        }

        [Fact]
        public void OdbcBulkCopyRunsOneInsertPerReaderRow()
        {
            RecordingQueryManager recorder = new RecordingQueryManager();
            OdbcBulkCopy copy = new OdbcBulkCopy(DatabaseType.SqlServer, new OdbcConnection("Driver={SQL Server};Server=srv"));
            Assert.Equal(DataProviderType.Odbc, copy.QueryManager.ProviderType);
            copy.QueryManager = (IQueryManager)recorder.GetTransparentProxy();
            copy.DestinationTableName = "people";

            copy.WriteToServer(People().CreateDataReader());

            Assert.Equal(new[] { " INSERT INTO [people] (id,name) VALUES (@id,@name)", " INSERT INTO [people] (id,name) VALUES (@id,@name)" }, recorder.Statements);
        }

        /// <summary>
        /// An IQueryManager that records the statements it is asked to run.
        /// </summary>
        private class RecordingQueryManager : RealProxy
        {
            public List<string> Statements = new List<string>();
            private readonly OdbcConnection _Connection = new OdbcConnection();

            public RecordingQueryManager() : base(typeof(IQueryManager)) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object result = null;
                if (call.MethodName == "ExecuteNonQuery")
                {
                    Statements.Add((string)call.Args[1]);
                    result = 1;
                }
                else if (call.MethodName == "get_Connection")
                {
                    result = _Connection;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
