using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Databases.Odbc;
using VALREREL.ZenneLor.Common.Core.Databases.Text;
using VALREREL.ZenneLor.Common.Databases.Text;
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
        public void TextUtilsDoublesTheQuoteInsideAQuotedCell()
        {
            DataTable table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Rows.Add(1, "O'Neil, Pat");

            Assert.Equal("id,name" + Environment.NewLine + "1,'O''Neil, Pat'" + Environment.NewLine, TextUtils.GetCSVFromDataTable(table));
        }

        [Fact]
        public void OdbcBulkCopyRunsOneInsertPerReaderRow()
        {
            List<string> statements = new List<string>();
            OdbcConnection connection = new OdbcConnection();
            Fake<IQueryManager> recorder = new Fake<IQueryManager>((member, args) =>
            {
                if (member == "ExecuteNonQuery")
                {
                    statements.Add((string)args[1]);
                    return 1;
                }
                return member == "get_Connection" ? connection : null;
            });
            OdbcBulkCopy copy = new OdbcBulkCopy(DatabaseType.SqlServer, new OdbcConnection("Driver={SQL Server};Server=srv"));
            Assert.Equal(DataProviderType.Odbc, copy.QueryManager.ProviderType);
            copy.QueryManager = recorder.Instance;
            copy.DestinationTableName = "people";

            copy.WriteToServer(People().CreateDataReader());

            Assert.Equal(new[] { " INSERT INTO [people] (id,name) VALUES (@id,@name)", " INSERT INTO [people] (id,name) VALUES (@id,@name)" }, statements);
        }

        [Fact]
        public void OdbcBulkCopyWritesAgainAfterAWriteThatClosedItsOpenConnection()
        {
            int inserts = 0;
            IDbConnection open = new Fake<IDbConnection>((member, args) => member == "get_State" ? (object)ConnectionState.Open : null).Instance;
            OdbcBulkCopy copy = new OdbcBulkCopy(DatabaseType.SqlServer, new OdbcConnection("Driver={SQL Server};Server=srv"));
            copy.QueryManager = new Fake<IQueryManager>((member, args) =>
            {
                if (member == "ExecuteNonQuery")
                {
                    inserts++;
                    return 1;
                }
                return member == "get_Connection" ? open : null;
            }).Instance;
            copy.DestinationTableName = "people";

            copy.WriteToServer(People());
            copy.WriteToServer(People().CreateDataReader());
            copy.WriteToServer(People());

            Assert.Equal(6, inserts);
        }
    }
}
