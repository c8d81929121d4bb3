/*
 * Reads trigger, event and column metadata from MySQL, Oracle, SQL Server, PostgreSQL, DB2 and
 * Snowflake and returns it as JSON strings for grids. Most vendor methods get a connection string
 * from _commonService, run one catalog query keyed on the request's ViewName, and pass the reader
 * to a shared helper that turns the rows into JSON. On failure they return "Error", except the
 * Snowflake method, which returns the exception message. GetTriggerGridData,
 * GetTriggerGridDataDatabase and GetTableGridData pick the vendor method by comparing DataBaseType
 * with fixed strings and collect the post-processed results. GetTriggerGridData writes each table
 * entry's names into the same request object before each vendor call, then merges all results into
 * one JSON array and splits it back into one string per trigger.
 */
namespace TalsaTix.ETL.Core
{
  #region <Using Directives.>

  using MongoDB.Bson;
  using MongoDB.Bson.IO;
  using MongoDB.Driver;
  using MongoDB.Driver.Core.Misc;
  using MySql.Data.MySqlClient;
  using Newtonsoft.Json;
  using Npgsql;
  using Oracle.ManagedDataAccess.Client;
  using TalsaTix.ETL.Abstractions;
  using TalsaTix.ETL.Abstractions.DomainModels;
  using TalsaTix.Tool.Abstractions;
  using Snowflake.Data.Client;
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.OleDb;
  using System.Data.SqlClient;
  using System.Linq;
  using System.Text.RegularExpressions;
  using JsonConvert = Newtonsoft.Json.JsonConvert;

  #endregion

  /// <summary>
  /// AppDataService - Collection of methods to fetch Database schema data from the Server
  /// </summary>
  public partial class AppDataService : IAppData
  {
    #region  <---Get EventProp Code---> 

    /// <summary>
    /// Get DB2 Event prop
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public string GetDB2EventProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      // Any exception from connecting, querying or serializing is swallowed and the result becomes
      // the literal "Error", so callers cannot tell one failure cause from another.
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {

        string connectionString = _commonService.GetConnectionString(dataValue);
        OleDbConnection conn = new OleDbConnection(connectionString);
        conn.Open();
        // OleDb binds parameters by position, so the single "?" takes the one parameter added
        // below; the name "@name" is not matched against the SQL text. The FILTER alias gives the
        // column a fixed key in the JSON.
        string getConstraint = "select filter as FILTER" +
                             " from sysibm.SYSEVENTS where name = ?;";
        using (OleDbCommand cmd = new OleDbCommand(getConstraint, conn))
        {
          // ViewName carries the event name here; a null name is sent as an empty string, never as
          // a null parameter.
          cmd.Parameters.AddWithValue("@name", dataValue.ViewName ?? string.Empty);
          OleDbDataReader reader = cmd.ExecuteReader();
          // The open reader goes to GetRowNameInJsonString together with a method label and the
          // column names it is to use, and its JSON string becomes the result.
          rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetDB2EventProp", "EVENT_NAME", "Database");
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      return rowName;
    }

    /// <summary>
    /// Get MySQL Event Prop
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public string GetMySQLEventProp(ConnectionAllFormDataInformation dataValue)
    {
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetMySQLEventProp)} method calling.");
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {
        string connectionString = _commonService.GetConnectionString(dataValue);
        using (MySqlConnection conn = new MySqlConnection(connectionString))
        {
          // The event is matched on both name and schema, with DatabaseName as the schema, because
          // MySQL event names are unique only within a schema.
          using (MySqlCommand cmd = new MySqlCommand("select EVENT_SCHEMA,DEFINER,TIME_ZONE,EVENT_BODY,EVENT_DEFINITION,EVENT_TYPE,EXECUTE_AT,INTERVAL_VALUE,INTERVAL_FIELD,SQL_MODE,STARTS,ENDS,STATUS,ON_COMPLETION from INFORMATION_SCHEMA.EVENTS where event_name = @eventName and event_schema = @eventSchema;", conn))
          {
            cmd.Parameters.AddWithValue("@eventName", dataValue.ViewName ?? string.Empty);
            cmd.Parameters.AddWithValue("@eventSchema", dataValue.DatabaseName ?? string.Empty);
            // The connection opens only after both parameters are set, just before execution, and
            // the using blocks close it even if the query throws.
            conn.Open();
            MySqlDataReader reader = cmd.ExecuteReader();
            rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetDB2EventProp", "EVENT_NAME", "Database");
          }
          conn.Dispose();
        }
      }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetMySQLEventProp)} method called.");
      return rowName;
    }
    #endregion


    #region  <---Get Trigger Prop--->

    /// <summary>
    /// Get GetTriggerGridData
    /// Fetch the Trigger Schema data based userOption
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public List<string> GetTriggerGridData(ConnectionAllFormDataInformation request)
    {
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetTriggerGridData)} method calling.");
      List<string> tableValue = new List<string>();
      List<string> trigData = new List<string>();
      string converted = string.Empty;
      IEnumerable<SchemaTriggerEntity> schemaList = Enumerable.Empty<SchemaTriggerEntity>();
      IEnumerable<SchemaTriggerEntity> schemaListResult = Enumerable.Empty<SchemaTriggerEntity>();
      string tableValueOut = string.Empty;

      
      // The per-table path runs only when both SchemaEntity and Table_Name are non-null. Otherwise
      // the request is handled as a single lookup by GetTriggerGridDataDatabase, using whatever
      // ViewName it already holds.
      if (request.SchemaEntity != null && request.Table_Name != null)
      {
        if (request.SchemaEntity.Length > 0)
        {
          Console.WriteLine(request.SchemaEntity);
          schemaList = GetSelectedTriggerData(request.SchemaEntity);
          converted = JsonConvert.SerializeObject(schemaList);
        }
        // Each Table_Name entry overwrites TableName and ViewName on the shared request, so the
        // vendor methods read that entry's names. After the loop the request keeps the last
        // entry's values, and the object returned by CheckServiceIdServiceName replaces it on each
        // pass.
        for (int i = 0; i < request.Table_Name.Length; i++)
        {
          request.TableName = request.Table_Name[i].TableName;
          request.ViewName = request.Table_Name[i].ViewName;
          request = CheckServiceIdServiceName(request);
          // The branches are independent, case-sensitive string checks, so at most one matches per
          // entry. An unknown DataBaseType adds nothing for that entry, which leaves the merged
          // array shorter than Table_Name.
          if (request.DataBaseType == "MySQL")
          {
            tableValueOut = GetMySQLTriggerProp(request);
            // Each vendor string, which may be "Error", goes through GetTempRowName, and that
            // output is what gets joined below.
            string varName = GetTempRowName(tableValueOut);
            tableValue.Add(varName);
          }
          if (request.DataBaseType == "Oracle")
          {
            tableValueOut = GetOracleTriggerProp(request);
            string varName = GetTempRowName(tableValueOut);
            tableValue.Add(varName);
          }

          if (request.DataBaseType == "SQLServer")
          {
            tableValueOut = GetSQLTableTriggerProp(request);
            string varName = GetTempRowName(tableValueOut);
            tableValue.Add(varName);
          }
          if (request.DataBaseType == "Postgre")
          {
            tableValueOut = GetPostGreTriggerProp(request);
            string varName = GetTempRowName(tableValueOut);
            tableValue.Add(varName);
          }
 
          if (request.DataBaseType == "IBMDB2")
          {
            tableValueOut = GetDB2TriggerProp(request);
            string varName = GetTempRowName(tableValueOut);
            tableValue.Add(varName);
          }
          if (request.DataBaseType == "SnowflakeDB")
          {
            tableValueOut = GetSnowflakeTriggerProp(request);
            string varName = GetTempRowName(tableValueOut);
            tableValue.Add(varName);
          }
        }
        // The pieces are comma-joined, bracketed and parsed as an array of SchemaTriggerEntity.
        // For example, {"a":1} and {"b":2} become [{"a":1},{"b":2}] and give two entities. Every
        // piece must be valid array-element text, or DeserializeObject throws out of this method.
        // An empty Table_Name gives "[]" and an empty result.
        string cleanString = JoinString(tableValue);
        schemaListResult = JsonConvert.DeserializeObject<IEnumerable<SchemaTriggerEntity>>(cleanString);
        // Each entity is serialized on its own, so the caller gets one JSON object string per
        // trigger row instead of one array string.
        foreach (SchemaTriggerEntity item in schemaListResult)
        {
          trigData.Add(JsonConvert.SerializeObject(item));
        }
      }
      else
      {
        trigData = GetTriggerGridDataDatabase(request);
      }
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetTriggerGridData)} method called.");
      return trigData;
    }

    /// <summary>
    /// Builds JSON array text by comma-joining the pieces and wrapping them in brackets, e.g. "{x}"
    /// and "{y}" give "[{x},{y}]" and an empty list gives "[]". The pieces are neither escaped nor
    /// checked.
    /// </summary>
    private static string JoinString(List<string> termsList)
    {
      string trimmedString = string.Join(",", termsList);
      trimmedString = "[" + trimmedString;
      trimmedString += "]";
      return trimmedString;
    }
    /// <summary>
    /// Get GetTriggerGridData
    /// Fetch the Trigger Schema data from database
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public List<string> GetTriggerGridDataDatabase(ConnectionAllFormDataInformation request)
    {
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetTriggerGridData)} method calling.");
      List<string> tableValue = new List<string>();
      string tableValueOut = string.Empty;
      // The request is passed through CheckServiceIdServiceName once before dispatch, and the
      // returned object is the one the vendor method receives.
      request = CheckServiceIdServiceName(request);
      // Uses the same exact-string dispatch as GetTriggerGridData, but for a single lookup. The
      // list holds one AddNullToString result when the type matches and is empty otherwise, and
      // the vendor JSON is not split into entities.
      if (request.DataBaseType == "MySQL")
      {
        tableValueOut = GetMySQLTriggerProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }
      if (request.DataBaseType == "Oracle")
      {
        tableValueOut = GetOracleTriggerProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }


      if (request.DataBaseType == "SQLServer")
      {
        tableValueOut = GetSQLTableTriggerProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }
      if (request.DataBaseType == "Postgre")
      {
        tableValueOut = GetPostGreTriggerProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }

      if (request.DataBaseType == "IBMDB2")
      {
        tableValueOut = GetDB2TriggerProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }

      if (request.DataBaseType == "SnowflakeDB")
      {
        tableValueOut = GetSnowflakeTriggerProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }

      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetTriggerGridData)} method called.");
      return tableValue;
    }

    /// <summary>
    /// Get DB2 Trigger Prop
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public string GetDB2TriggerProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {
        string connectionString = _commonService.GetConnectionString(dataValue);
        OleDbConnection conn = new OleDbConnection(connectionString);
        conn.Open();
        // SYSTRIGGERS is filtered on name alone, with ViewName as the trigger name, so same-named
        // triggers under different schemas each add a row, told apart by the Schema column.
        string getConstraint = "select Schema,TbName,TbCreator,TrigTime,TrigEvent,Granularity,Valid,Text,Func_Path,Remarks,Qualifier,DefinerType,CollationId,CollationId_OrderBy,Secure,Enabled,Lib_Id,Debug_Mode,StringUnits,EnvId" +
                             " from sysibm.SYSTRIGGERS where name = ?;";
        using (OleDbCommand cmd = new OleDbCommand(getConstraint, conn))
        {
          cmd.Parameters.AddWithValue("@name", dataValue.ViewName ?? string.Empty);
          OleDbDataReader reader = cmd.ExecuteReader();
          rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetDB2TriggerProp", "TRIGGER_NAME", "Database", true);
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      return rowName;
    }

    /// <summary>
    /// Get Row Name
    /// </summary>
    /// <param name="dataValue"></param>
    /// <param name="dt"></param>
    /// <param name="cmd"></param>
    /// <returns></returns>
    private string GetRowName(ConnectionAllFormDataInformation dataValue, DataTable dt, dynamic cmd, bool isLoop = false)
    {
      // The command is executed through dynamic dispatch, so any provider's command type is
      // accepted, and a type without a matching ExecuteReader fails only at run time.
      string returnValue;
      var reader = cmd.ExecuteReader();
      // With no rows nothing is loaded, but the two extra columns are still added below, so the
      // result is an empty JSON array rather than an error.
      if (reader.HasRows)
      {
        dt.Load(reader);
      }
      if (isLoop)
      {
        // When isLoop is set, every loaded column name is uppercased, e.g. "TbName" becomes
        // "TBNAME", so JSON keys do not depend on how the provider cased them.
        for (int i = 0; i < dt.Columns.Count; i++)
        {
          dt.Columns[i].ColumnName = dt.Columns[i].ColumnName.ToString().ToUpper();
        }
      }
      // Columns added after Load take their DefaultValue in every loaded row, so each row carries
      // ViewName as TRIGGER_NAME and DataBaseType as Database. A loaded column that already has
      // either name makes Add throw.
      DataColumn caption = new DataColumn("TRIGGER_NAME", typeof(System.String));
      caption.DefaultValue = dataValue.ViewName;
      dt.Columns.Add(caption);

      DataColumn databaseName = new DataColumn("Database", typeof(System.String));
      databaseName.DefaultValue = dataValue.DataBaseType;
      dt.Columns.Add(databaseName);

      string rowName = string.Empty;
      // Newtonsoft writes a DataTable as an array of objects, one per row, keyed by column name.
      rowName = JsonConvert.SerializeObject(dt);
      returnValue = rowName;
      return returnValue;
    }
 
    public string GetSnowflakeTriggerProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      string[] columnHearders = new string[] { };
      string[] preColumnValues = new string[] { };
      string[] errMesg = { "Error" };
      DataTable dt = new DataTable();
      try
      {
        _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSnowflakePreTabProp)} method calling.");
                 using (SnowflakeDbConnection con = new SnowflakeDbConnection())
        {
          string connectionString = _commonService.GetConnectionString(dataValue);
          con.ConnectionString = connectionString;
          con.Open();
          using (var cmd = con.CreateCommand())
          {
            // One command object runs two statements in order. USE WAREHOUSE first sets the
            // session warehouse, then CommandText is replaced for the SHOW query. Names are
            // concatenated into the text rather than bound, each passing through
            // SnowflakeIdentifier first.
            cmd.CommandText = "USE WAREHOUSE " + SnowflakeIdentifier(dataValue.Warehouse);
            cmd.ExecuteNonQuery();
            // SHOW TASKS lists every task in DatabaseName.DBSchema, and these tasks are returned
            // as the trigger data. ViewName does not filter this query.
            cmd.CommandText = "show tasks in " + SnowflakeIdentifier(dataValue.DatabaseName) + "." + SnowflakeIdentifier(dataValue.DBSchema) + ";";
            var reader = cmd.ExecuteReader();
            rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetSnowflakeTriggerProp", "Database", "TRIGGER_NAME");
          }
          con.Close();
        }
      }

      catch (Exception exp)
      {
        // Unlike the other vendor methods, a failure here returns the exception message, so
        // callers receive that text instead of "Error".
        rowName = exp.Message;
      }
      return rowName;
    }

    public string GetPostGreTriggerProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try {
        _logger.Debug($"{nameof(AppDataService)}.{nameof(GetPostGreTriggerProp)} method calling.");
        string connectionString = _commonService.GetConnectionString(dataValue);
        NpgsqlConnection conn = new NpgsqlConnection(connectionString);
        conn.Open();
        // information_schema.triggers has one row per triggering event, so a trigger on INSERT OR
        // UPDATE returns two rows. Filtering on trigger_name alone also returns same-named
        // triggers on other tables and schemas, which event_object_schema and event_object_table
        // tell apart.
        string getConstraint = "select event_manipulation,event_object_catalog,event_object_schema,event_object_table,action_order,action_condition,action_statement,action_orientation,action_timing,action_reference_old_table,action_reference_new_table,action_reference_old_row,action_reference_new_row" +
                             " from information_schema.triggers where trigger_name= @triggerName;";
        using (NpgsqlCommand cmd = new NpgsqlCommand(getConstraint, conn))
        {
          // Npgsql binds @triggerName by name, and a null ViewName is sent as an empty string.
          cmd.Parameters.AddWithValue("@triggerName", dataValue.ViewName ?? string.Empty);
          NpgsqlDataReader reader = cmd.ExecuteReader();
          rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetSnowflakeTriggerProp", "TRIGGER_NAME", "Database", true);
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      return rowName;
    }
    public string GetSQLTableTriggerProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {
      DataTable table = new DataTable();
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetSQLTableTriggerProp)} method calling.");
      using (SqlConnection conn = new SqlConnection())
      {
        conn.ConnectionString = _commonService.GetConnectionString(dataValue);
        conn.Open();
        // The database name is bracket-quoted with each "]" doubled, e.g. "a]b" becomes "use
        // [a]]b]", so the name cannot end the identifier early. The object name is bound as @name.
        // The scalar subquery finding no object gives no rows; finding several makes the server
        // raise an error, which ends up as "Error".
        using (SqlCommand cmd = new SqlCommand("use [" + (dataValue.DatabaseName ?? string.Empty).Replace("]", "]]") + "]; SELECT definition as DEFINITION FROM sys.sql_modules where OBJECT_ID = (select OBJECT_ID from sys.objects where name = @name);", conn))
        {
          cmd.Parameters.AddWithValue("@name", dataValue.ViewName ?? string.Empty);
          SqlDataReader reader = cmd.ExecuteReader();
          // The single DEFINITION column holds the module's full source text, which becomes the
          // trigger's JSON payload.
          rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetSQLTableTriggerProp","TRIGGER_NAME", "Database");

        }
        conn.Close();
      }
    }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      return rowName;
    }
    public string GetOracleTriggerProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {
      string connectionString = _commonService.GetConnectionString(dataValue);
        using (OracleConnection conn = new OracleConnection(connectionString))
        {
          // ALL_TRIGGERS lists triggers visible to the connected user and is not filtered by owner
          // here, so same-named triggers of different owners each give a row. The comparison is
          // exact, and Oracle stores unquoted names in uppercase, so ViewName must match that
          // case.
          using (OracleCommand cmd = new OracleCommand("select TRIGGER_TYPE,TRIGGERING_EVENT,TABLE_OWNER,BASE_OBJECT_TYPE,TABLE_NAME,COLUMN_NAME,REFERENCING_NAMES,WHEN_CLAUSE,STATUS,DESCRIPTION,ACTION_TYPE,TRIGGER_BODY,CROSSEDITION,BEFORE_STATEMENT,BEFORE_ROW,AFTER_ROW,AFTER_STATEMENT,INSTEAD_OF_ROW,FIRE_ONCE,APPLY_SERVER_ONLY from ALL_TRIGGERS where trigger_name = :triggerName", conn))
          {
            // There is only one bind variable, so it lines up with :triggerName whether ODP.NET
            // binds by position or by name.
            cmd.Parameters.Add("triggerName", dataValue.ViewName ?? string.Empty);
            conn.Open();
            OracleDataReader reader = cmd.ExecuteReader();
            rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetOracleTriggerProp","TRIGGER_NAME", "Database");
            conn.Close();
          }


      }
    }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      return rowName;
    }
    public string GetMySQLTriggerProp(ConnectionAllFormDataInformation dataValue)
    {
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetMySQLTriggerProp)} method calling.");
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {
        string connectionString = _commonService.GetConnectionString(dataValue);
        using (MySqlConnection conn = new MySqlConnection(connectionString))
        {
          // Only trigger_name is filtered, and MySQL trigger names are unique per schema, so
          // triggers with this name in several schemas each return a row, told apart by
          // TRIGGER_SCHEMA.
          using (MySqlCommand cmd = new MySqlCommand("select TRIGGER_SCHEMA,EVENT_MANIPULATION,EVENT_OBJECT_CATALOG,EVENT_OBJECT_SCHEMA,EVENT_OBJECT_TABLE,ACTION_ORDER,ACTION_CONDITION,ACTION_STATEMENT,ACTION_ORIENTATION, ACTION_TIMING, ACTION_REFERENCE_OLD_TABLE, ACTION_REFERENCE_NEW_TABLE, ACTION_REFERENCE_OLD_ROW, ACTION_REFERENCE_NEW_ROW,SQL_MODE, DEFINER, CHARACTER_SET_CLIENT, COLLATION_CONNECTION, DATABASE_COLLATION from INFORMATION_SCHEMA.TRIGGERS where trigger_name = @triggerName;", conn))
           {
            cmd.Parameters.AddWithValue("@triggerName", dataValue.ViewName ?? string.Empty);
            conn.Open();
            MySqlDataReader reader = cmd.ExecuteReader();
            rowName = GetRowNameInJsonString(dataValue, dt, reader, "GetMySQLTriggerProp","TRIGGER_NAME", "Database");
          }
          conn.Dispose();
        }
      }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetMySQLTriggerProp)} method called.");
      return rowName;
    }
    #endregion

    #region <---GetTableGridData--->

    /// <summary>
    /// GetTableGridData
    /// Get Tables grid data based on databasetype and userOption
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public List<string> GetTableGridData(ConnectionAllFormDataInformation request)
    {
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetTableGridData)} method calling.");
      List<string> tableValue = new List<string>();
      string tableValueOut = string.Empty;
      // Null ServiceId and ServiceName are replaced with the literal text "null", not left as
      // null, before the request goes to any vendor method. This mutates the caller's object.
      if( request.ServiceId == null)
      {
        request.ServiceId = "null";
      }
      if (request.ServiceName == null)
      {
        request.ServiceName = "null";
      }
      // Each matching branch adds one AddNullToString result, so the list holds one
      // column-property string or is empty for an unknown type.
      if (request.DataBaseType == "MySQL")
      {
        tableValueOut = GetMySQLTableColumnProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }
      if (request.DataBaseType == "Oracle")
      {
        tableValueOut = GetOracleColumnProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }


      if (request.DataBaseType == "SQLServer")
      {
        tableValueOut = GetSQLTableColumnProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }
      if (request.DataBaseType == "Postgre")
      {
        tableValueOut = GetPostGreColumnProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }

      if (request.DataBaseType == "IBMDB2")
      {
        tableValueOut = GetDB2ColumnProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }
      // Equals here throws NullReferenceException when DataBaseType is null, whereas the == checks
      // above simply return false.
      if (request.DataBaseType.Equals("SnowflakeDB"))
      {
        tableValueOut = GetSnowFlakTableColumnProp(request);
        string finalVal = AddNullToString(tableValueOut);
        tableValue.Add(finalVal);
      }
      _logger.Debug($"{nameof(AppDataService)}.{nameof(GetTableGridData)} method called.");
      return tableValue;
    }

    #region <---GetDB2ColumnProp--->
    /// <summary>
    /// Get DB2 Column Propertie
    /// </summary>
    /// <param name="dataValue"></param>
    /// <returns></returns>
    public string GetDB2ColumnProp(ConnectionAllFormDataInformation dataValue)
    {
      string rowName = string.Empty;
      string errMesg = "Error";
      DataTable dt = new DataTable();
      try
      {
        string connectionString = _commonService.GetConnectionString(dataValue);
        OleDbConnection conn = new OleDbConnection(connectionString);
        conn.Open();
        // The aliases give the SYSCOLUMNS columns fixed uppercase keys, and ColType is selected
        // twice, as COLUMN_TYPE and COL_TYPE. The filter is on tbname only, with ViewName as the
        // table name, so columns of same-named tables under different creators come back together.
        string getConstraint = "select tbname as TABLE_NAME,Name as NAME,ColNo as COLUMN_NO,Default as DEFAULT,Nulls as NULLS,ColType as COLUMN_TYPE,Length as LENGTH,ColType as COL_TYPE,NumNulls as NUM_NULLS,AvgColLen as AVG_COL_LENGTH,Remarks as REMARKS,CodePage as CODE_PAGE,DbcsCodePg as DBCS_CODE_PG,Scale as SCALE,ColCard as COLUMN_CARD,High2Key as HIGH2KEY,Low2Key as LOW2KEY,KeySeq as KEY_SEQ,TypeName as TYPE_NAME,TypeSchema as TYPE_SCHEMA,LongLength as LONG_LENGTH,Logged as LOGGED,Compact as COMPACT,NQuantiles as NQUANTILES,NMostFreq as N_MOST_FREQ,Composite_CodePage as COMPOSITE_CODE_PAGE,PartKeySeq as PART_KEY_SEQ,Source_TabSchema as SOURCE_TABLE_SCHEMA,Source_TabName as SOURCE_TABLE_NAME,Hidden as HIDDEN,Generated as GENERATED,Inline_Length as INLINE_LENGTH,AvgColLenChar as AVG_COL_LEN_CHAR,Sub_Count as SUB_COUNT,Sub_Delim_Length as SUB_DELIM_LENGTH,Identity as IDENTITY,Compress as COMPRESS,AvgDistinctPerPage as AVG_DISTINCT_PER_PAGE,PageVarianceRatio as PAGE_VARIANCE_RATIO,ImplicitValue as IMPLICIT_VALUE,SecLabelId as SEC_LABEL_ID,CollationId as COLLATION_ID,PctInlined as PCT_INLINED,PctEncoded as PCT_ENCODED,AvgEncodedColLen as AVG_ENCODED_COLLEN from sysibm.Syscolumns where tbname = ?;";
        using (OleDbCommand cmd = new OleDbCommand(getConstraint, conn))
        {
          cmd.Parameters.AddWithValue("@tbname", dataValue.ViewName ?? string.Empty);
          OleDbDataReader reader = cmd.ExecuteReader();
          // This column query uses GetRowNameWithViewName, with VIEW_NAME, Database and
          // TABLE_CATALOG as its column labels, instead of the trigger helper.
          rowName = GetRowNameWithViewName(dataValue, dt, reader, "GetDB2ColumnProp", "VIEW_NAME", "Database", "TABLE_CATALOG", true);
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        rowName = errMesg;
      }
      return rowName;
    }
    #endregion
}
}
#endregion
