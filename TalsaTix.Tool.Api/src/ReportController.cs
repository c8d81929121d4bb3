/*
 * Web API endpoints under the Report prefix for test case reports, custom report queries, filter
 * metadata and users' saved graphs. Each action passes its route or body values straight to the
 * injected IReportService and returns that result unchanged. The class keeps no state besides that
 * service. No action carries AllowAnonymous, so the global token filter checks each one.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using System.Collections.Generic;
using System.Web.Http;

namespace TalsaTix.Tool.Api
{
    [RoutePrefix("Report")]
    public class ReportController : ApiController
    {
        private readonly IReportService _reportService;

        public ReportController(IReportService reportService)
        {
            _reportService = reportService;
        }

        /// <summary>
        /// The empty template means a GET to /Report itself returns the test case report.
        /// </summary>
        [Route("")]
        [HttpGet]
        public IEnumerable<ReportData> GetTestcaseReport()
        {
            return _reportService.GetTestcaseReport();
        }

        [Route("getReportFilterOperatorData")]
        [HttpGet]
        public IEnumerable<ReportFilterOpertaor> GetReportFilterOperatorData()
        {
            return _reportService.GetReportFilterOperatorData();
        }

        /// <summary>
        /// Only SqlQueryString is read from the posted body and handed to GenerateReportData
        /// unchanged; a missing body throws here before the service runs, and the global exception
        /// filter then handles it.
        /// </summary>
        [Route("getCustomReportData")]
        [HttpPost]
        public IEnumerable<ReportData> GetCustomReportData(CustomReportSqlQuery customReportSqlQuery)
        {
            return _reportService.GenerateReportData(customReportSqlQuery.SqlQueryString);
        }

        [Route("getReportFilterTableModuleData")]
        [HttpGet]
        public IEnumerable<ReportFilterTableModule> GetReportFilterTableModuleData()
        {
            return _reportService.GetReportFilterTableModuleData();
        }

        [Route("getReportFilterTableModuleFieldData/{moduleId}")]
        [HttpGet]
        public IEnumerable<ReportFilterTableModuleField> GetReportFilterTableModuleFieldData(long moduleId)
        {
            return _reportService.GetReportFilterTableModuleFieldData(moduleId);
        }

        [Route("getRefKeyByTableName/{tableName}")]
        [HttpGet]
        public IEnumerable<string> GetRefKeyByTableName(string tableName)
        {
            return _reportService.GetRefKeyByTableName(tableName);
        }

        /// <summary>
        /// The graph detail binds from the request body and the user name from the URL segment.
        /// </summary>
        [Route("save/{userName}")]
        [HttpPost]
        public MessageInfo SaveUserReportGraphDetails(GraphInformation reportGraphDetail, string userName)
        {
            return  _reportService.InsertUserReportGraphDetails(reportGraphDetail, userName);
        }

        /// <summary>
        /// Both values come from URL segments; flagValue goes to the service as a plain int.
        /// </summary>
        [Route("getUserReportGraphDetails/{userName}/{flagValue}")]
        [HttpGet]
        public IEnumerable<GraphInformation> GetUserReportGraphDetails(string userName, int flagValue)
        {
            return _reportService.getUserReportGraphDetails(userName, flagValue);
        }

        [Route("unpinGraphFromDashBoard/{graphId}/{flagValue}")]
        [HttpGet]
        public MessageInfo UnpinGraphFromDashBoard(long graphId, int flagValue)
        {
            return _reportService.UnpinGraphFromDashBoard(graphId, flagValue);
        }

        [Route("getAllReportFilters/{userName}")]
        [HttpGet]
        public IEnumerable<GraphInformation> GetAllReportFilters(string userName)
        {
            return _reportService.GetAllReportFilters(userName);
        }


        /// <summary>
        /// isActive binds from a URL segment such as true or false, and the service's boolean
        /// result is returned as is.
        /// </summary>
        [Route("activeInactiveReportFilter/{reportGraphId}/{isActive}")]
        [HttpPost]
        public bool ActiveOrInActiveReportFilter(long reportGraphId, bool isActive)
        {
            return _reportService.ActiveInactiveReportFilter(reportGraphId, isActive);
        }


        /// <summary>
        /// Returns the service's boolean result for the id taken from the URL.
        /// </summary>
        [Route("deleteReportFilter/{reportGraphId}")]
        [HttpPost]
        public bool DeleteReportFilter(long reportGraphId)
        {
            return _reportService.DeleteReportFilter(reportGraphId);
        }

        /// <summary>
        /// Takes the same body shape as getCustomReportData, but the query text feeds
        /// GenerateReportFilterValues, which returns filter values rather than report rows.
        /// </summary>
        [Route("getReportFilterValues")]
        [HttpPost]
        public IEnumerable<ReportFilterValue> GetReportFilterValues(CustomReportSqlQuery customReportSqlQuery)
        {
           return _reportService.GenerateReportFilterValues(customReportSqlQuery.SqlQueryString);
        }

        [Route("getDefaultReportOption")]
        [HttpGet]
        public IEnumerable<DefaultReport> GetDefaultReportOption()
        {
            return _reportService.GetDefaultReportOption();
        }
    }
}
