/*
 * Holds process-wide Prometheus gauges, created once when the class is first used, that
 * controllers raise and lower to report how many calls are in flight.
 */
using Prometheus;

namespace TalsaTix.Tool.Api.EtlControllers;

public class Concurrency
{
    public Concurrency()
    {
    }
    public static readonly Prometheus.Gauge concurrentSourceAPI = Prometheus.Metrics.CreateGauge("AFMT_ETL_Current_Number_of_Source_APIs", "Total Number of Concurrent API calls in AFMT_ETL.");
    /// <summary>
    /// ConnectionController and SourceController increment this gauge when constructed and
    /// decrement it in Dispose.
    /// </summary>
    public static readonly Prometheus.Gauge concurrentAPI = Prometheus.Metrics.CreateGauge("AFMT_ETL_Current_Number_of_APIs", "Total Number of Concurrent API calls in AFMT_ETL.");
    public static readonly Prometheus.Gauge concurrentUsers = Prometheus.Metrics.CreateGauge("AFMT_ETL_Current_Number_of_Users", "Total Number of Concurrent users in AFMT.");
}
