using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses;
using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using Xunit;

namespace VALREREL.ZenneLor.Tests.CommonDatabasesRunners
{
    public class RunnerTests
    {
        /// <summary>
        /// A runner over ten rows of a DataTable whose per-record work is the given function.
        /// </summary>
        private class TableRunner : AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner
        {
            private readonly DataTable _Table = new DataTable();
            private readonly Func<int, object> _Work;

            public TableRunner(BackgroundWorker worker, Func<int, object> work)
                : base(worker, new TraceSource("RunnerTests"))
            {
                _Work = work;
                _Table.Columns.Add("id", typeof(int));
                for (int i = 1; i <= 10; i++)
                {
                    _Table.Rows.Add(i);
                }
                DBManagerInputData = new QueryManager();
                DBManagerInputData.Connection = new Fake<IDbConnection>((member, args) => member == "get_State" ? (object)ConnectionState.Closed : null).Instance;
            }

            public override int GetWorkCount() { return _Table.Rows.Count; }

            public override IDataReader GetWorkAsDataReader() { return _Table.CreateDataReader(); }

            public override object ProcessRecord(object recordId, object record) { return _Work((int)recordId); }

            public List<object> Updated = new List<object>();

            public override bool UpdateRecord(object recordId, object result)
            {
                Updated.Add(result);
                return base.UpdateRecord(recordId, result);
            }
        }

        private class Outcome
        {
            public List<double> Percents = new List<double>();
            public bool Cancelled;
            public object Result;
        }

        private static Outcome Drive(BackgroundWorker worker, TableRunner runner, BatchDatabaseOptions options)
        {
            Outcome outcome = new Outcome();
            ManualResetEvent done = new ManualResetEvent(false);
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (s, e) => runner.Run(e);
            worker.ProgressChanged += (s, e) =>
            {
                lock (outcome)
                {
                    outcome.Percents.Add(e.ProgressPercentage);
                }
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                outcome.Cancelled = e.Cancelled;
                outcome.Result = e.Cancelled ? null : e.Result;
                done.Set();
            };
            worker.RunWorkerAsync(options);
            Assert.True(done.WaitOne(30000));
            Thread.Sleep(100);
            return outcome;
        }

        [Fact]
        public void RunnerReportsProgressForEveryRecord()
        {
            BackgroundWorker worker = new BackgroundWorker();
            TableRunner runner = new TableRunner(worker, id => "geocoded " + id);

            Outcome outcome = Drive(worker, runner, new BatchDatabaseOptions());

            Assert.Equal(true, outcome.Result);
            Assert.Equal(Enumerable.Range(1, 10).Select(id => (object)("geocoded " + id)), runner.Updated);
            Assert.Contains(50.0, outcome.Percents);
            Assert.Equal(100.0, outcome.Percents.Max());
        }

        [Fact]
        public void RunnerStopsWhenCancelled()
        {
            BackgroundWorker worker = new BackgroundWorker();
            TableRunner runner = new TableRunner(worker, id =>
            {
                if (id == 3)
                {
                    worker.CancelAsync();
                }
                return id;
            });

            Outcome outcome = Drive(worker, runner, new BatchDatabaseOptions());

            Assert.True(outcome.Cancelled);
            Assert.Equal(2, runner.RecordsCompleted);
        }

        [Fact]
        public void RunnerAbortsAfterTooManyRepeatedErrors()
        {
            BatchDatabaseOptions options = new BatchDatabaseOptions();
            options.MaxRepeatedErrorCountBeforeAbort = 2;
            BackgroundWorker worker = new BackgroundWorker();
            TableRunner runner = new TableRunner(worker, id => { throw new InvalidOperationException("no reference data"); });

            Outcome outcome = Drive(worker, runner, options);

            Exception exception = Assert.IsType<Exception>(outcome.Result);
            Assert.Contains("too many repeated errors", exception.Message);
            Assert.Equal(3, runner.ErrorCount);
        }

        [Fact]
        public void RunnerCountsDifferentErrorsAndCompletes()
        {
            BackgroundWorker worker = new BackgroundWorker();
            BatchDatabaseOptions options = new BatchDatabaseOptions();
            options.MaxRepeatedErrorCountBeforeAbort = 0;
            TableRunner runner = new TableRunner(worker, id =>
            {
                if (id % 2 == 0)
                {
                    throw new InvalidOperationException("error " + id);
                }
                return id;
            });

            Outcome outcome = Drive(worker, runner, options);

            Assert.Equal(true, outcome.Result);
            Assert.Equal(new object[] { 1, 3, 5, 7, 9 }, runner.Updated);
            Assert.Equal(5, runner.ErrorCount);
        }
    }
}
