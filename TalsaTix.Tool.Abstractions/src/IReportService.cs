/*
 * Report building and saved report graphs. It provides the filter catalogue (operators, table
 * modules, their fields and reference keys), runs query text to produce rows or filter values, and
 * stores, lists, unpins, activates or deletes a user's graphs.
 */
using System;
using System.Collections.Generic;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Abstractions
{
    public interface IReportService
    {
        IEnumerable<ReportData> GetTestcaseReport();

        IEnumerable<ReportFilterOpertaor> GetReportFilterOperatorData();

        /// <summary>
        /// Takes the full query text with filters already applied, not structured filter values;
        /// GenerateReportFilterValues takes the same kind of input.
        /// </summary>
        IEnumerable<ReportData> GenerateReportData(String sqlQueryWithFilters);

        IEnumerable<ReportFilterTableModule> GetReportFilterTableModuleData();

        IEnumerable<ReportFilterTableModuleField> GetReportFilterTableModuleFieldData(long moduleId);

        IEnumerable<string> GetRefKeyByTableName(string tableName);

        MessageInfo InsertUserReportGraphDetails(GraphInformation reportGraphDetail, string username);

        /// <summary>
        /// The int flag selects which of the user's graphs come back; its values are not defined
        /// here.
        /// </summary>
        IEnumerable<GraphInformation> getUserReportGraphDetails(string userName, int flagValue);

        MessageInfo UnpinGraphFromDashBoard(long graphId, int flagValue);

        IEnumerable<GraphInformation> GetAllReportFilters(string userName);

        /// <summary>
        /// Int64 is the same type as long, used elsewhere for graph ids.
        /// </summary>
        bool ActiveInactiveReportFilter(Int64 reportGraphId, bool isActive);

        bool DeleteReportFilter(Int64 reportGraphId);

        IEnumerable<ReportFilterValue> GenerateReportFilterValues(string sqlQueryWithFilters);

        IEnumerable<DefaultReport> GetDefaultReportOption();
    }
}
