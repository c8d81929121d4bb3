/*
 * Calls a MySQL stored procedure and returns its source and target test-case data as JSON.
 * GetSourceTargetList fills a DataSet, AddColumnnameandValue reshapes it, and the result is
 * serialized. The reshaping depends on result-set order. The first and third sets carry
 * comma-separated column names, and the second and fourth carry one row of <EOC>-separated values
 * per test case, for source and target in turn.
 */
using MySql.Data.MySqlClient;
using System;
using System.Configuration;
using System.Data;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TalsaTix.ETL.Abstractions
{
    public class SourceTargetList
    {
        /// <summary>
        /// Runs the stored procedure and returns a JSON object with two tables, SourceList and
        /// TargetList, built from its four result sets. A failure reaches the caller as its
        /// exception.
        /// </summary>
        public static string GetSourceTargetList()
        {
            var dataSet = new DataSet();
            try
            {
                DataSet ds1 = new DataSet();
                // The connection string comes from the TalsaTixConnection app setting; the
                // connection, command and adapter are all disposed before reshaping starts.
                using (MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["TalsaTixConnection"]))
                {
                    using (MySqlCommand cmd = new MySqlCommand("GetTarget_Saurce", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                        {
                            // Fill opens and closes the connection itself and adds one table per
                            // result set, in the order that AddColumnnameandValue indexes.
                            sda.Fill(ds1);
                        }
                    }
                }
                dataSet = AddColumnnameandValue(ds1);
              
            }
            catch (Exception)
            { 
                throw;
            }
            // Json.NET writes the DataSet as an object keyed by table name, each holding an array
            // of row objects; with no tables the result is {}.
            return JsonConvert.SerializeObject(dataSet);
        }

       /// <summary>
       /// Builds SourceList and TargetList from the four result sets. With no input tables it
       /// returns an empty DataSet. Otherwise it reads tables 0 to 3 by index, so fewer than four
       /// throws.
       /// </summary>
       private static DataSet AddColumnnameandValue(DataSet ds)
           {

            //table for source 
             DataTable SourceTable = new DataTable("SourceList");

            //table for target
             DataTable TargetTable = new DataTable("TargetList");

             DataSet DS = new DataSet();

            if (ds.Tables.Count > 0)
            { 
            //For SourceList
            SourceTable.Columns.Add("DataValidationTestCaseId", typeof(int));

            DataTable dtSource1 = ds.Tables[0];

                //Add Column
                if (dtSource1.Rows.Count > 0)
                {

                    for (int i = 0; i < dtSource1.Rows.Count; i++)
                    {
                        // Split on commas without trimming, so "a, b" yields a column named " b".
                        string[] strArrSource = dtSource1.Rows[i]["SourceColumnName"].ToString().Split(',');

                        for (int j = 0; j < strArrSource.Length; j++)
                        {
                            if (SourceTable.Columns != null)
                            {
                                // Names from all rows are unioned in first-seen order, so rows
                                // "a,b" and "b,c" give the columns DataValidationTestCaseId, a, b,
                                // c.
                                if (!SourceTable.Columns.Contains(strArrSource[j]))
                                {
                                    SourceTable.Columns.Add(strArrSource[j], typeof(System.String));
                                }
                            }
                        }
                    }
                }

                DataTable dtSource2 = ds.Tables[1];

                //Add value by row
                if (dtSource2.Rows.Count > 0)
                {
                    for (int i = 0; i < dtSource2.Rows.Count; i++)
                    {
                        string SourceColumnVal = dtSource2.Rows[i]["SourceColumnValue"].ToString();
                        // The id column is typed int, so this string must parse as an integer when
                        // the row's values are assigned.
                        string DataValTestcaseId = dtSource2.Rows[i]["DataValidationTestCaseId"].ToString();


                        // Values are separated by the <EOC> marker, and trailing markers are
                        // trimmed. For example "10<EOC>abc<EOC>" gives ["10",
                        // "abc"].
                        string[] str = SplitValues(SourceColumnVal);


                        List<string> ary = new List<string>();
                        // Values fill columns by position, not by name. With the columns above, id
                        // 7 and "10<EOC>abc" set a="10" and b="abc" and leave c unset.
                        ary.Add(DataValTestcaseId); 
                        for (int k = 0; k < str.Length; k++)
                        {
                            ary.Add(str[k]);
                        }

                        DataRow ro = SourceTable.NewRow();
                        // ItemArray throws if there are more values than columns; missing trailing
                        // values take the column default.
                        ro.ItemArray = ary.ToArray(); 
                        // Rows arrive in order, so position i is always the end and this acts as
                        // an append.
                        SourceTable.Rows.InsertAt(ro, i); 

                    }
                }

                //Taget List Data based on dataValidationtestId
                TargetTable.Columns.Add("DataValidationTestCaseId", typeof(int));
                DataTable dtTarget1 = ds.Tables[2];
                if (dtTarget1.Rows.Count > 0)
                {
                    for (int i = 0; i < dtTarget1.Rows.Count; i++)
                    {
                        string[] strArrTarget = dtTarget1.Rows[i]["TargetColumnName"].ToString().Split(',');

                        for (int j = 0; j < strArrTarget.Length; j++)
                        {
                            if (TargetTable.Columns != null)
                            {
                                if (!TargetTable.Columns.Contains(strArrTarget[j]))
                                {
                                    TargetTable.Columns.Add(strArrTarget[j], typeof(System.String));
                                }
                            }
                        }
                    }
                }

                DataTable dtTarget2 = ds.Tables[3];

                //Add value by row
                if (dtTarget2.Rows.Count > 0)
                {
                    for (int i = 0; i < dtTarget2.Rows.Count; i++)
                    {
                        string TargetColumnVal = dtTarget2.Rows[i]["TargetColumnValue"].ToString();
                        string DataValTestcaseId = dtTarget2.Rows[i]["DataValidationTestCaseId"].ToString();



                        // Same <EOC> splitting as the source values.
                        string[] str = SplitValues(TargetColumnVal);


                        List<string> ary = new List<string>();
                        ary.Add(DataValTestcaseId); 
                        for (int k = 0; k < str.Length; k++)
                        {
                            ary.Add(str[k]);
                        }

                        DataRow ro = TargetTable.NewRow();
                        ro.ItemArray = ary.ToArray(); 
                        // Target rows use the same positional matching against the union of target
                        // column names.
                        TargetTable.Rows.InsertAt(ro, i); 

                    }
                }

                DS.Tables.Add(SourceTable);
                DS.Tables.Add(TargetTable); 
            }
            return DS;

        }

        /// <summary>
        /// Strips all trailing markers, then splits keeping empty entries so inner gaps keep their
        /// position: "x&lt;EOC&gt;&lt;EOC&gt;y&lt;EOC&gt;" becomes ["x", "", "y"]. An empty string
        /// gives one empty value.
        /// </summary>
        private static string[] SplitValues(string value)
        {
            while (value.EndsWith("<EOC>", StringComparison.Ordinal))
            {
                value = value.Substring(0, value.Length - 5);
            }
            return value.Split(new[] { "<EOC>" }, StringSplitOptions.None);
        }
    }
}
