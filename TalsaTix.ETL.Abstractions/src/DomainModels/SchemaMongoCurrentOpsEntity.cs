/*
 * Holds one record of per-operation values such as opid, op, ns and secs_running, along with the
 * schema identifiers it is filed under, as a flat set of settable properties with no behaviour.
 * Apart from the four ints, every property is a string, so counts, timings and flags arrive as
 * text and must be parsed by whoever reads them. Unlike the sibling Mongo entities, it does not
 * derive from MessageInfo.
 */
namespace TalsaTix.ETL.Abstractions.DomainModels
{
    public class SchemaMongoCurrentOpsEntity
    {
        /// <summary>
        /// id and Id differ only by case, so C# treats them as two separate properties: assigning
        /// one leaves the other unchanged, and both start at 0.
        /// </summary>
        public int id { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// These identifiers are plain ints with no validation, so 0 cannot be told apart from a
        /// value that was never set.
        /// </summary>
        public int SchemaDetailsId { get; set; }
        public int SchemaValidationId { get; set; }
        public string Entity { get; set; }
        public string TableName { get; set; }
        public string type { get; set; }
        public string host { get; set; }
        /// <summary>
        /// IsSelected is text rather than bool, and the class does not interpret it, so its meaning
        /// depends entirely on the string a caller stores.
        /// </summary>
        public string IsSelected { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// connectionId is lower-case here, while the other Mongo entities use ConnectionId, so a
        /// case-sensitive copy by property name between them would not match.
        /// </summary>
        public string connectionId { get; set; }
        public string client { get; set; }
        public string appName { get; set; }
        public string clientMetadata { get; set; }
        public string active { get; set; }
        public string currentOpTime { get; set; }
        public string effectiveUsers { get; set; }
        public string opid { get; set; }
        public string lsid { get; set; }
        /// <summary>
        /// secs_running and microsecs_running hold numbers as text, and comparing them as strings
        /// puts "10" before "9", so parse them before sorting or comparing against a threshold.
        /// </summary>
        public string secs_running { get; set; }
        public string microsecs_running { get; set; }
        public string op { get; set; }
        public string ns { get; set; }
        /// <summary>
        /// command, locks and lockStats are single strings, so any structured value must be turned
        /// into text before it is assigned.
        /// </summary>
        public string command { get; set; }
        public string planSummary { get; set; }
        public string cursor { get; set; }
        public string msg { get; set; }
        public string progress { get; set; }
        public string killPending { get; set; }
        public string numYields { get; set; }
        public string dataThroughputLastSecond { get; set; }
        public string dataThroughputAverage { get; set; }
        public string waitingForLatch { get; set; }
        public string locks { get; set; }
        public string waitingForLock { get; set; }
        public string lockStats { get; set; }
        public string waitingForFlowControl { get; set; }
        public string remainingOperationTimeEstimated { get; set; }
        public string approxDocumentsToCopy { get; set; }
        public string documentsCopied { get; set; }
        public string approxBytesToCopy { get; set; }
        public string bytesCopied { get; set; }
        public string totalCopyTimeElapsed { get; set; }
        public string oplogEntriesFetched { get; set; }
        public string oplogEntriesApplied { get; set; }
        public string totalApplyTimeElapsed { get; set; }
        public string countWritesDuringCriticalSection { get; set; }
        public string totalCriticalSectionTimeElapsed { get; set; }
        public string donorState { get; set; }
        public string recipientState { get; set; }
        public string coordinatorState { get; set; }
        public string opStatus { get; set; }
        public string flowControlStats { get; set; }
        public string totalOperationTimeElapsed { get; set; }
        public string fsyncLock { get; set; }
        public string info { get; set; }
        public string ok { get; set; }
    }
}
