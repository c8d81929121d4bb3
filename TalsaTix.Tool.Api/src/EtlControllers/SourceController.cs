/*
 * Web API controller under Etl/Source, open to anonymous callers, that passes data-source requests
 * to the injected ISource and returns its answers unchanged. Like the connection controller, each
 * instance raises the shared concurrentAPI gauge when built and lowers it in Dispose. Create,
 * list, detail update and name update are timed into static Prometheus histograms in whole
 * milliseconds, while delete, edit lookup and database-type listing are not. A failure while
 * updating a metric is logged to the Application event log and the request carries on.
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
    [AllowAnonymous]
    [RoutePrefix("Etl/Source")]
    public class SourceController : ApiController
    {         
        /// <summary>
        /// These are static, so each histogram is registered once for the process;
        /// UpdateSourceDetails and UpdateDataSourceName both feed SourceUpdateDuration.
        /// </summary>
        private static readonly Prometheus.Histogram SourceSavedDuration = Prometheus.Metrics
                .CreateHistogram("AFMT_Source_Saved_Duration", "Histogram of processing durations.");
        private static readonly Prometheus.Histogram SourceGetDuration = Prometheus.Metrics
            .CreateHistogram("AFMT_Source_Get_Duration", "Histogram of processing durations.");
        private static readonly Prometheus.Histogram SourceDeleteDuration = Prometheus.Metrics
            .CreateHistogram("AFMT_Source_Delete_Duration", "Histogram of processing durations.");
        private static readonly Prometheus.Histogram SourceUpdateDuration = Prometheus.Metrics
            .CreateHistogram("AFMT_Source_Update_Duration", "Histogram of processing durations.");

        private readonly ISource _source;

        public SourceController( ISource source)
        {
            _source = source;

            // Inc with no argument adds 1, the same as Inc(1) in ConnectionController, so both
            // controllers share one count of live instances.
            lock (this)
            {
                try
                {
                    Concurrency.concurrentAPI.Inc();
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
        }
        /// <summary>
        /// Lowers the gauge before base disposal; an exception from Dec is only logged, so
        /// base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                try
                {
                    Concurrency.concurrentAPI.Dec();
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

        [Route("save")]
        [HttpPost]
        public MessageInfo CreateSource(SourceInformation request)
        {
            // Timing covers just the CreateSource call; if it throws, nothing is recorded and the
            // exception leaves the action.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var response = _source.CreateSource(request);

            stopWatch.Stop();
            // The lock is on this instance, which Web API creates per request, and the try keeps a
            // metric error from replacing the service response.
            lock (this)
            {
                try
                {
                    SourceSavedDuration.Observe(stopWatch.ElapsedMilliseconds);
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

        [Route("getAllSource")]
        [HttpGet]
        public IEnumerable<SourceInformation> GetAllSource()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Reads every source and times the read into SourceGetDuration; a read taking 40 ms
            // puts 40 into the histogram.
            var soruceData =  _source.GetAllSource();

            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    SourceGetDuration.Observe(stopWatch.ElapsedMilliseconds);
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

            return soruceData;
        }
       

        [Route("update")]
        [HttpPost]
        public MessageInfo UpdateSourceDetails(SourceInformation request)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var response = _source.UpdateSourceDetails(request);

            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    SourceUpdateDuration.Observe(stopWatch.ElapsedMilliseconds);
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
        /// Records into the same Update histogram as UpdateSourceDetails, so renames and full
        /// updates form one series.
        /// </summary>
        [Route("updateDataSourceName")]
        [HttpPost]
        public MessageInfo UpdateDataSourceName(SourceInformation request)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var response = _source.UpdateDataSourceName(request);

            stopWatch.Stop();
            lock (this)
            {
                try
                {
                    SourceUpdateDuration.Observe(stopWatch.ElapsedMilliseconds);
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
        /// Ids come from the request body as a JSON array of longs, and this delete is passed
        /// through without timing.
        /// </summary>
        [Route("delete")]
        [HttpPost]
        public MessageInfo DeleteSource(List<long> SourceId)
        {
            return _source.DeleteSource(SourceId);
        }

        /// <summary>
        /// A POST that only reads: the SourceId route value binds to the SourceId parameter, and
        /// the service's matching sources are returned.
        /// </summary>
        [Route("edit/{SourceId}")]
        [HttpPost]

        public IEnumerable<SourceInformation> GetSourceForEdit(int SourceId)
        {
            return _source.GetSourceForEdit(SourceId);
        }

        /// <summary>
        /// Lists database types straight from the service, untimed.
        /// </summary>
        [Route("getalldbtype")]
        [HttpGet]

        public IEnumerable<SelectedDatabaseType> GetAllDataBaseType()
        {
            return _source.GetAllDataBaseType();
        }

    }
}
