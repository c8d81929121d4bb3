/*
 * Web API controller under Etl/Connection that hands every request about database and flat-file
 * connections, their column and file details, connection tests and metadata to the injected
 * IConnection and returns its answer unchanged. Each instance raises the shared concurrentAPI
 * gauge when built and lowers it in Dispose, so the gauge counts controllers alive at once. Saves,
 * updates, deletes and the connection-table read are timed with a Stopwatch and recorded in one of
 * four static histograms, while the other actions pass straight through untimed. A failure to
 * update a metric is written to the Windows Application event log and does not fail the request.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.ETL.Abstractions;
using TalsaTix.ETL.Abstractions.DomainModels;
using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Diagnostics;

namespace TalsaTix.Tool.Api.EtlControllers
{
    [RoutePrefix("Etl/Connection")]
    public class ConnectionController : ApiController
    {
        /// <summary>
        /// The four histograms are static, so each is registered once per process and shared by all
        /// requests; both save actions feed the Saved histogram, both timed update actions feed the
        /// Update one, and both timed delete actions feed the Delete one.
        /// </summary>
        private static readonly Prometheus.Histogram ConnectionSavedDuration = Prometheus.Metrics
                .CreateHistogram("AFMT_Connection_Saved_Duration", "Histogram of processing durations.");
        private static readonly Prometheus.Histogram ConnectionGetDuration = Prometheus.Metrics
            .CreateHistogram("AFMT_Connection_Get_Duration", "Histogram of processing durations.");
        private static readonly Prometheus.Histogram ConnectionDeleteDuration = Prometheus.Metrics
            .CreateHistogram("AFMT_Connection_Delete_Duration", "Histogram of processing durations.");
        private static readonly Prometheus.Histogram ConnectionUpdateDuration = Prometheus.Metrics
            .CreateHistogram("AFMT_Connection_Update_Duration", "Histogram of processing durations.");
        /// <summary>
        /// Service that does the real work for every action; the constructor sets it once and
        /// nothing replaces it.
        /// </summary>
        private readonly IConnection _connection;

        public ConnectionController(IConnection connection)
        {
            _connection = connection;

            // The gauge update sits inside a try, so an exception from it is only logged to the
            // event log and the controller is still constructed.
            lock (this)
            {
                try
                {
                    Concurrency.concurrentAPI.Inc(1);
                }
                catch (Exception ex)
                {
                    // Each failure opens the Application log with source AFMT and writes only the
                    // exception message, without its stack trace.
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
        }
        /// <summary>
        /// Web API disposes the controller when the request ends; the gauge is lowered first and
        /// the base disposal runs afterwards even if the decrement failed, because that exception
        /// is caught.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                try
                {
                    Concurrency.concurrentAPI.Dec(1);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The full path is Etl/Connection/ConnectionSQL/save, the class prefix joined with this
        /// template.
        /// </summary>
        [Route("ConnectionSQL/save")]
        [HttpPost]
        public MessageInfo CreateConnectionSql(ConnectionInformation request)
        {
            // Only the service call sits between Start and Stop, so the time excludes model
            // binding and serialisation; if CreateConnectionSql throws, the code after it is
            // skipped and nothing is observed for that call.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var response = _connection.CreateConnectionSql(request);

            // Stop is called before the lock is taken, so any wait for the lock is not counted in
            // the recorded time.
            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    // ElapsedMilliseconds is a whole number of milliseconds, so a call taking 1.25
                    // seconds is recorded as 1250, not 1.25.
                    ConnectionSavedDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }

            // The service response is returned even when recording the metric failed.
            return response;
        }

        [Route("ConnectionSQL/update")]
        [HttpPost]
        public MessageInfo UpdateConnectionSQL(ConnectionInformation request)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            // Shares the Update histogram with UpdateConnectionFlatFiles, so the two kinds of
            // update cannot be told apart in the metric.
            var response = _connection.UpdateConnectionSQL(request);
            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    ConnectionUpdateDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
            return response;
        }

        /// <summary>
        /// Unlike the SQL save and update actions, this one is not timed and records no metric.
        /// </summary>
        [Route("updateTestConnection/update")]
        [HttpPost]
        public MessageInfo UpdateTestConnection(ConnectionInformation request)
        {            
            var response = _connection.UpdateTestConnection(request);          
            return response;
        }

        /// <summary>
        /// Records into the same Saved histogram as CreateConnectionSql, so SQL and flat-file saves
        /// are mixed in one series.
        /// </summary>
        [Route("ConnectionFlatFile/save")]
        [HttpPost]
        public MessageInfo CreateConnectionFlatFiles(ConnectionInformation request)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            var response = _connection.CreateConnectionFlatFiles(request);
            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    ConnectionSavedDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
            return response;
        }

        /// <summary>
        /// Times only the UpdateConnectionFlatFiles call and records it in the Update histogram
        /// shared with UpdateConnectionSQL.
        /// </summary>
        [Route("ConnectionFlatFile/update")]
        [HttpPost]
        public MessageInfo UpdateConnectionFlatFiles(ConnectionInformation request)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            var response = _connection.UpdateConnectionFlatFiles(request);
            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    ConnectionUpdateDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
            return response;
        }

        /// <summary>
        /// The flat-file and column-file updates below bypass timing and go straight to the
        /// service.
        /// </summary>
        [Route("ConnectionFlatFile/updateFlatFile")]
        [HttpPost]
        public MessageInfo UpdateFlatFile(FlatFileInformation request)
        {
            return _connection.UpdateFlatFile(request);
        }

        [Route("ConnectionFlatFile/updateColumnFile")]
        [HttpPost]
        public MessageInfo UpdateColumnFile(FlatFileInformation request)
        {
            return _connection.UpdateColumnFile(request);
        }

        /// <summary>
        /// Not timed, unlike the connection saves above.
        /// </summary>
        [Route("connectionDetail_sqlForm/save")]
        [HttpPost]
        public MessageInfo CreateConnectionDetail_sqlForm(ConnectionInformation request)
        {
            
            return _connection.CreateConnectionDetail_sqlForm(request);
        }

        /// <summary>
        /// The route value SourceId binds to sourceId by name, matched without regard to case.
        /// </summary>
        [Route("getDataSource/{SourceId}")]
        [HttpGet]
        public IEnumerable<ConnectionTable> GetDataSource(int sourceId)
        {
           
            return _connection.GetDataSource(sourceId);
        }

        [Route("connectionDetail_flatDelimitedForm/save")]
        [HttpPost]
        public MessageInfo CreateConnectionDetail_flatDelimitedForm(ConnectionFlatFilesInformation request)
        {
            return _connection.CreateConnectionDetail_flatDelimitedForm(request);
        }

        /// <summary>
        /// This is the only read action that is timed, and it feeds the Get histogram.
        /// </summary>
        [Route("ConnectionTable")]
        [HttpGet]
        public IEnumerable<ConnectionTable> GetConnectionTableInformation()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            var response = _connection.GetConnectionTableInformation();
            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    ConnectionGetDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
            return response;
        }

        /// <summary>
        /// A list of ids is a complex type, so Web API reads it from the request body, for example
        /// [3, 7]; the string array from the service becomes the response.
        /// </summary>
        [Route("delete")]
        [HttpPost]
        public string[] DeleteConnection(List<long> connectionId)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The whole list goes to the service in one call, and one duration is recorded for it
            // however many ids it holds.
            var response = _connection.DeleteConnection(connectionId);

            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    ConnectionDeleteDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }

            return response;
        }

        [Route("ConnectionDetail/update")]
        [HttpPost]
        public MessageInfo UpdateConnectionDetails(ConnectionFlatFilesInformation request)
        {
            return _connection.UpdateConnectionDetails(request);
        }

        [Route("addFileInformation/save")]
        [HttpPost]
        public MessageInfo AddFileInformation(ColumnInformation request)
        {
            return _connection.AddFileInformation(request);
        }

        [Route("updateFileInformation/update")]
        [HttpPost]
        public MessageInfo UpdateFileInformation(ColumnInformation request)
        {
            return _connection.UpdateFileInformation(request);
        }

        /// <summary>
        /// This update takes a ConnectionTable rather than ConnectionInformation and is not timed.
        /// </summary>
        [Route("update")]
        [HttpPost]
        public MessageInfo UpdateConnection(ConnectionTable request)
        {
            return _connection.UpdateConnection(request);
        }

        [Route("ConnectionDetailsFiles/update")]
        [HttpPost]
        public MessageInfo UpdateConnectionDetailsFiles(ConnectionFlatFilesInformation request)
        {
            return _connection.UpdateConnectionDetailsFiles(request);
        }

        [Route("count")]
        [HttpGet]
        public IEnumerable<ConnectionInformation> CountTableOfConnections()
        {
            return _connection.CountTableOfConnections();
        }

        [Route("getFileConnectionId")]
        [HttpGet]
        public IEnumerable<ConnectionInformation> GetFileConnectionId()
        {
            return _connection.GetFileConnectionId();
        }

        [Route("getFileDetailConnectionId")]
        [HttpGet]
        public IEnumerable<ConnectionInformation> GetFileDetailConnectionId()
        {
            return _connection.GetFileDetailConnectionId();
        }

        /// <summary>
        /// Saves flat-file table data straight through; this save is not counted in the Saved
        /// histogram.
        /// </summary>
        [Route("FlatFileTableData/save")]
        [HttpPost]
        public MessageInfo AddFlatFile(FlatFileInformation result)
        {
            return _connection.AddFlatFile(result);
        }

        [Route("getColumnDetailData/{fileConnectionId}")]
        [HttpGet]
        public IEnumerable<FlatFileInformation> GetColumnDetailData(int fileConnectionId)
        {
            return _connection.GetColumnDetailData(fileConnectionId);
        }

        [Route("getColumnDetailDataInformation/{fileConnectionId}")]
        [HttpGet]
        public IEnumerable<FlatFileInformation> GetColumnDetailDataInformation(int fileConnectionId)
        {
            return _connection.GetColumnDetailDataInformation(fileConnectionId);
        }

        /// <summary>
        /// Shares the Delete histogram with DeleteConnection, so a single flat-file table delete
        /// and a bulk delete land in the same series.
        /// </summary>
        [Route("deleteFlatFileTableData/{ConnectionId}")]
        [HttpPost]
        public ConnectionTable DeleteFlatFileTableData(int connectionId)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            var response = _connection.DeleteFlatFileTableData(connectionId);
            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    ConnectionDeleteDuration.Observe(stopWatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    EventLog eventLog = new("Application")
                    {
                        Source = "AFMT"
                    };
                    eventLog.WriteEntry(ex.Message);
                }
            }
            return response;
        }

        /// <summary>
        /// Works on a file detail id rather than a connection id and is not timed.
        /// </summary>
        [Route("deleteFlatFile/{fileConnectionDetailsId}")]
        [HttpPost]
        public ConnectionTable DeleteFlatFile(int fileConnectionDetailsId)
        {
            return _connection.DeleteFlatFile(fileConnectionDetailsId);
        }

        /// <summary>
        /// These four detail reads take ConnectionId from the URL and return the service's form
        /// data as is, untimed.
        /// </summary>
        [Route("getFileFormsData/{ConnectionId}")]
        [HttpGet]
        public IEnumerable<ConnectionAllFormDataInformation> GetFileFormsData(int connectionId)
        {
            return _connection.GetFileFormsData(connectionId);
        }

        [Route("databaseConnectionDetail/{ConnectionId}")]
        [HttpGet]
        public IEnumerable<ConnectionAllFormDataInformation> GetDatabaseConnectionDetail(int connectionId)
        {
            return _connection.GetDatabaseConnectionDetail(connectionId);
        }

        [Route("flatFileConnectionDetail/{ConnectionId}")]
        [HttpGet]
        public IEnumerable<ConnectionAllFormDataInformation> GetflatFileConnectionDetail(int connectionId)
        {
            return _connection.GetflatFileConnectionDetail(connectionId);
        }

        [Route("getDatabaseFormsData/{ConnectionId}")]
        [HttpGet]
        public IEnumerable<ConnectionAllFormDataInformation> GetDatabaseFormsData(int connectionId)
        {
            return _connection.GetDatabaseFormsData(connectionId);
        }

        /// <summary>
        /// The three file lookups below are POSTs because the FlatFileInformation request arrives
        /// in the body; each returns the service's list of strings unchanged.
        /// </summary>
        [Route("getFileServerFile")]
        [HttpPost]
        public List<string> GetFileServerFile(FlatFileInformation request)
        {
            return _connection.GetFileServerFile(request);
        }

        [Route("getFileChange")]
        [HttpPost]
        public List<string> GetFileChange(FlatFileInformation request)
        {
            return _connection.GetFileChange(request);
        }

        [Route("getFileChangeData")]
        [HttpPost]
        public List<string> GetFileChangeData(FlatFileInformation request)
        {
            return _connection.GetFileChangeData(request);
        }

        /// <summary>
        /// Test and metadata requests also pass straight through without metrics.
        /// </summary>
        [Route("testConnection/test")]
        [HttpPost]
        public MessageInfo TestConnection(ConnectionInformation request)
        {
           return _connection.TestConnection(request);
        }

        [Route("metaDataConnection/meta")]
        [HttpPost]
        public string [] MetaDataConnection(ConnectionMetaData request)
        {
            return _connection.MetaDataConnection(request);
        }
    }
}
