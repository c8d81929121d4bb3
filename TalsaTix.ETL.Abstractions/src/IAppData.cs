/*
 * Declares the data-access contract for validation creation, data mapping, change tracking and
 * schema change, grouped by the inline comments. Return types follow a pattern: create and update
 * calls yield MessageInfo, each delete yields AppData, change-tracking grid queries yield
 * List<string>, and per-connection entity readers yield List<string[]>. Most single-record keys
 * are int, while the bulk operations take List<long>. Schema members come in three shapes: readers
 * keyed by connection id, GetSelected methods filtered by a SchemaEntity array, and Create methods
 * that take one entity detail.
 */
using TalsaTix.Tool.Abstractions.DomainModels;
using System.Collections.Generic;
using TalsaTix.ETL.Abstractions.DomainModels;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace TalsaTix.ETL.Abstractions
{
    public interface IAppData
    {
        //createnewvalidation
        IEnumerable<ConnectionFlatFilesInformation> GetFlatFileTablesId(int value);
        IEnumerable<ConnectionFlatFilesInformation> GetFlatFileTables(int value);
        /// <summary>
        /// Keyed by a table name string, unlike the flat-file variant below, which takes a file
        /// connection detail id.
        /// </summary>
        IEnumerable<ConnectionFlatFilesInformation> GetColumnName(string tableName);
        IEnumerable<ConnectionFlatFilesInformation> GetColumnNameForFlatFile(int fileConnectionDetailsId);
        //dataMapping
        List<string[]> SourceOfSchemaChangeFetchTableName(List<long> connectionId);
        IEnumerable<AppData> GetSourceConnection();
        IEnumerable<AppData> SourceChange(int sourceId);
        AppData DeleteSchemaColumnData(int Id);
        AppData DeleteSchemaTableData(int Id);
        IEnumerable<AppData> GetSourceOfSchema();
        MessageInfo CreateValidation(ValidationInformation request);
        MessageInfo CreateTableDetail(ValidationInformation request);
        MessageInfo PathDetail(ValidationInformation request);
        MessageInfo CreateSchemaValidation(ValidationInformation request);
        /// <summary>
        /// Takes a list, so several table entity details go in one call and share a single
        /// MessageInfo result; the index variant below works the same way.
        /// </summary>
        MessageInfo CreateSchemaTableEntityDetail(List<SchemaTableEntityDetail> request);
        MessageInfo CreateSchemaTableIndexEntityDetail(List<SchemaTableIndexEntityDetail> request);
        //ChangeTracking
        List<string> GetViewGridData(ConnectionAllFormDataInformation request);
        List<string> GetViewGridDataTable(ConnectionAllFormDataInformation request);
        List<string> GetTriggerGridData(ConnectionAllFormDataInformation request);
        List<string> GetEventGridData(ConnectionAllFormDataInformation request);
        List<string> GetMongoCollGridData(ConnectionAllFormDataInformation request);
        List<string> GetMongoCollGridIndexData(ConnectionAllFormDataInformation request);
        List<string> GetMongoCollGridPropertyData(ConnectionAllFormDataInformation request);
        List<string> GetMongoRoleGridData(ConnectionAllFormDataInformation request);
        /// <summary>
        /// Spelled CurrentTops here, while the matching reader and selector use CurrentOps; search
        /// for both spellings when changing this area.
        /// </summary>
        List<string> GetMongoCurrentTopsGridData(ConnectionAllFormDataInformation request);
        List<string> GetMongoUserGridData(ConnectionAllFormDataInformation request);
        List<string> GetMongoDBGridData(ConnectionAllFormDataInformation request);
        List<string> GetDomainSchGridData(ConnectionAllFormDataInformation request);
        List<string> GetPreTabGridData(ConnectionAllFormDataInformation request);
        List<string> GetPreColGridData(ConnectionAllFormDataInformation request);
        List<string> GetTableGridData(ConnectionAllFormDataInformation request);
        List<string> GetTableGridDataIndex(ConnectionAllFormDataInformation request);
        List<string> GetTableGridDataColumn(ConnectionAllFormDataInformation request);
        List<string> GetViewGridDataColumn(ConnectionAllFormDataInformation request);
        List<string> GetRoutineParaGridData(ConnectionAllFormDataInformation request);
        List<string> GetDomaintcGridData(ConnectionAllFormDataInformation request);
        List<string> GetRoutineSchemaGridData(ConnectionAllFormDataInformation request);


        /// <summary>
        /// Like the other validation writes, these take a ValidationInformation and return
        /// MessageInfo; the model type alone does not show which fields each call reads.
        /// </summary>
        MessageInfo CreateTableName(ValidationInformation request);
        MessageInfo CreateColumn(ValidationInformation request);
        MessageInfo CreateRowValidation(ValidationInformation request);
        MessageInfo SavingDataMapping(ValidationInformation request);
        MessageInfo SavingRowMapping(ValidationInformation request);
        /// <summary>
        /// These take no arguments, unlike the id-keyed getters further down.
        /// </summary>
        IEnumerable<DataValidationFormDetail> GetTableDataId();
        IEnumerable<ValidationInformation> GetValidationId();

        //schemaChange
        IEnumerable<AppData> SourceOfSchemaChange(int sourceId);

        /// <summary>
        /// The two flat-file readers return FlatFileInformation sequences for a connection id,
        /// while the database readers below return rows as string arrays.
        /// </summary>
        IEnumerable<FlatFileInformation> GetFileStructure(int connectionId);
        IEnumerable<FlatFileInformation> GetFileTable(int connectionId);
        List<string[]> GetViewEntity(int connectionId);
        List<string[]> GetTableEntity(int connectionId);
        List<string[]> GetRoutineEntity(int connectionId);
        List<string[]> GetTriggerEntity(int connectionId);
        List<string[]> GetPrivilegeEntity(int connectionId);

        List<string[]> GetMongoUserEntity(int connectionId);
        List<string[]> GetMongoCollectionEntity(int connectionId);
        List<string[]> GetMongoRoleEntity(int connectionId);
        List<string[]> GetMongoCurrentOpsEntity(int connectionId);
        List<string[]> GetMongoDBEntity(int connectionId);
        List<string[]> GetDomainEntity(int connectionId);
        List<string[]> GetEventEntity(int connectionId);
        /// <summary>
        /// CreateViewGridData through CreateEntityData, and CreateGridDataSchemaviewentitydetail,
        /// all accept a SchemaViewEntity, so the compiler cannot catch a call to the wrong one.
        /// </summary>
        MessageInfo CreateViewGridData(SchemaViewEntity detail);
        MessageInfo CreateTableGridData(SchemaViewEntity detail);
        MessageInfo CreateColumnGridData(SchemaViewEntity detail);
        MessageInfo CreateEntityData(SchemaViewEntity detail);
        MessageInfo CreateTriggerEntityData(SchemaTriggerEntity detail);
        MessageInfo CreateEventEntityData(SchemaEventEntity detail);

        MessageInfo CreateMongoDBEntityData(SchemaMongoDatabaseEntity detail);
        MessageInfo CreateMongoDBCurrentOpsEntityData(SchemaMongoCurrentOpsEntity detail);
        MessageInfo CreateMongoUserEntityData(SchemaMongoUserEntity detail);
        MessageInfo CreateMongoRoleEntityData(SchemaMongoRoleEntity detail);
        MessageInfo CreateMongoDBCollEntityData(SchemaMongoCollectionEntity detail);


        MessageInfo CreatePreEntityData(SchemaPriviledgeEntity detail);
        MessageInfo CreateDomainEntityData(SchemaDomainEntity detail);
        MessageInfo CreateRoutineEntityData(SchemaRoutineEntity detail);
        MessageInfo CreateTableEntityData(SchemaTableEntity detail);
        MessageInfo CreateGridDataSchemaviewentitydetail(SchemaViewEntity request);
        /// <summary>
        /// Fourteen positional parameters, all strings except the int portNumber, so a misplaced
        /// argument still compiles; credentials and account, role, schema and Warehouse settings
        /// travel as plain strings.
        /// </summary>
        string[] GetDataTable(string authenticationType, string tableName, string dataBaseType, string serverName, int portNumber, string databaseName, string username, string userpassword, string ServiceName, string ServiceId, string account, string role, string schema, string Warehouse);

        /// <summary>
        /// Same fourteen-slot shape as GetDataTable, but option sits after userpassword instead of
        /// tableName after authenticationType, and ServiceId comes before ServiceName here while
        /// GetDataTable has ServiceName first; check each signature when passing arguments by
        /// position.
        /// </summary>
        string[] GetDataBaseTable(string authenticationType, string databaseType, string serverName, int portNumber, string databaseName, string username, string userpassword, string option, string ServiceId, string ServiceName, string account, string role, string schema, string Warehouse);
        IEnumerable<AppData> GetSourceForDataValidation();
        IEnumerable<AppData> SourceOfDataValidation(int sourceId);
        IEnumerable<AppDataGridInformation> GetAllValidations();
        /// <summary>
        /// Takes a list of long mapping ids yet returns a single AppData, so one result stands for
        /// the whole batch.
        /// </summary>
        AppData DeleteMapping(List<long> mappingId);
        IEnumerable<AppDataGridInformation> GetFileValidationdetail(int validationDetailId);
        IEnumerable<AppDataGridInformation> GetFiledetailForPaste(int mappingId);
        IEnumerable<AppDataGridInformation> GetSchemadetailForPaste(int mappingId);
        IEnumerable<AppDataGridInformation> GetValidationData(int validationDetailId);
        IEnumerable<AppDataGridInformation> GetFileTableDetails(int filePathDetailsId);
        IEnumerable<ValidationInformation> GetPathDetail(int fileTableDetailsId);
        IEnumerable<AppDataGridInformation> GetSchemaValidationdetail(int validationDetailId);
        IEnumerable<SchemaViewEntity> GetSchemaValidationConnectiondetail(int validationDetailId);
        /// <summary>
        /// Each GetSelected method filters by a SchemaEntity array and returns the schema model for
        /// its object kind.
        /// </summary>
        IEnumerable<SchemaViewEntity> GetSelectedViewData(SchemaEntity[] request);
        IEnumerable<SchemaTableEntity> GetSelectedDataDetail(SchemaEntity[] request);
        IEnumerable<SchemaRoutineEntity> GetSelectedRoutineData(SchemaEntity[] request);
        IEnumerable<SchemaTriggerEntity> GetSelectedTriggerData(SchemaEntity[] request);
        IEnumerable<SchemaEventEntity> GetSelectedEventData(SchemaEntity[] request);
        IEnumerable<SchemaPriviledgeEntity> GetSelectedPreData(SchemaEntity[] request);

        IEnumerable<SchemaMongoDatabaseEntity> GetSelectedMongoDBData(SchemaEntity[] request);
        IEnumerable<SchemaMongoUserEntity> GetSelectedMongoUserData(SchemaEntity[] request);
        IEnumerable<SchemaMongoRoleEntity> GetSelectedMongoUserRoleData(SchemaEntity[] request);
        /// <summary>
        /// The entity, index and property variants all return SchemaMongoCollectionEntity, so the
        /// element type does not tell which kind was read.
        /// </summary>
        IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityData(SchemaEntity[] request);
        IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityIndexData(SchemaEntity[] request);
        IEnumerable<SchemaMongoCollectionEntity> GetSelectedMongoCollEntityPropertyData(SchemaEntity[] request);
        IEnumerable<SchemaMongoCurrentOpsEntity> GetSelectedMongoDBCurrentOpsData(SchemaEntity[] request);
        IEnumerable<SchemaDomainEntity> GetSelectedDomainData(SchemaEntity[] request);


        /// <summary>
        /// Index selection returns SchemaTableEntity, the same type as GetSelectedDataDetail.
        /// </summary>
        IEnumerable<SchemaTableEntity> GetSelectedIndexDataDetail(SchemaEntity[] request);
        IEnumerable<SchemaTableEntity> GetSchemaValidationTabledetail(int validationDetailId);
        /// <summary>
        /// Returns a sequence of grid rows for one connection id rather than a single name string.
        /// </summary>
        IEnumerable<AppDataGridInformation> GetConnectionName(int connectionId);
        IEnumerable<ValidationInformation> GetValidationdetail(int validationDetailId);
        IEnumerable<ValidationInformation> GetValidationRule(int validationDetailId);
        /// <summary>
        /// The update methods mirror the creates: each takes a ValidationInformation and returns
        /// MessageInfo.
        /// </summary>
        MessageInfo UpdateValidation(ValidationInformation request);
        MessageInfo UpdateFileValidation(ValidationInformation request);
        IEnumerable<ValidationInformation> GetFileValidationDetailId(int fileValidationDetailId);
        AppData DeleteFileValidationTableData(int Id);
        MessageInfo UpdateTableDetail(ValidationInformation request);
        MessageInfo UpdateOtherValidation(ValidationInformation request);
        MessageInfo UpdateSchemaValidation(ValidationInformation request);
        MessageInfo UpdateSchemaValidationDetail(ValidationInformation request);
        MessageInfo UpdateDataMapping(ValidationInformation request);
        AppData DeleteDataValidationTableData(int Id);
        AppData DeleteDataValidationColumnTableData(int Id);
        IEnumerable<ValidationInformation> GetDataValidationDetailId(int validationDetailId);
        MessageInfo UpdateDataValidationRule(ValidationInformation request);
        MessageInfo UpdateColumnDetail(ValidationInformation request);
        AppData DeleteFileColumnDetails(int Id);
        /// <summary>
        /// Keyed by a database name string rather than a connection id, unlike the other readers.
        /// </summary>
        IEnumerable<DataBaseEvent> GetDataBaseEvent(string dbName);
    }
}
