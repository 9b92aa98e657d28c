/*
 * Opens a fresh ADO.NET connection per call from a named connection string, using whichever
 * provider that entry names, and runs commands on it. GetOnWxopidSingle uses the Wx entry; every
 * other public method uses Main. Database names and the gateway URL are read from appSettings
 * once, when the class is first touched, and callers splice them into SQL text. ExecuteReader
 * hands the open connection to the returned reader, Query builds a DataSet on top of it, and
 * RunTran backs both transaction methods, committing or rolling back at the end.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace JDBGeneral
{
    /// <summary>
    /// 数据库访问帮助类：provider、连接串与数据库名均取自调用方的配置文件
    /// (connectionStrings: Main, Wx; appSettings: DataBaseWhgj, DataBaseOwuhai, DataBaseRenvora, DataBaseGalvovia, DataBasePhoto, MsgsendUrlWx)
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// A missing appSettings key leaves the field null, which concatenates as empty text, so a
        /// built table name would start at .dbo.
        /// </summary>
        public static readonly string _DataBaseWhgj = ConfigurationManager.AppSettings["DataBaseWhgj"];
        public static readonly string _DataBaseOwuhai = ConfigurationManager.AppSettings["DataBaseOwuhai"];
        public static readonly string _DataBaseRenvora = ConfigurationManager.AppSettings["DataBaseRenvora"];
        public static readonly string _DataBaseGalvovia = ConfigurationManager.AppSettings["DataBaseGalvovia"];
        public static readonly string _DataBasePhoto = ConfigurationManager.AppSettings["DataBasePhoto"];
        public static readonly string _MsgsendUrlWx = ConfigurationManager.AppSettings["MsgsendUrlWx"];

        private static ConnectionStringSettings Settings(string name)
        {
            // A missing entry is reported as a configuration error naming it, rather than as a
            // null reference later.
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("connectionStrings 中缺少 " + name);
            }
            return settings;
        }

        private static DbConnection OpenConnection(string name)
        {
            ConnectionStringSettings settings = Settings(name);
            // The factory is looked up by the entry's providerName; the caller owns the opened
            // connection and must dispose it.
            DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 按Main连接的provider创建一个输入参数
        /// </summary>
        public static DbParameter MakeInParam(string name, object value)
        {
            // The parameter comes from Main's provider whatever connection it is later used on; a
            // null value becomes DBNull.Value so the provider sends SQL NULL.
            DbParameter parameter = DbProviderFactories.GetFactory(Settings("Main").ProviderName).CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        private static DbCommand CreateCommand(DbConnection connection, string SQLString, DbParameter[] cmdParms)
        {
            DbCommand cmd = connection.CreateCommand();
            cmd.CommandText = SQLString;
            if (cmdParms != null)
            {
                cmd.Parameters.AddRange(cmdParms);
            }
            return cmd;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params DbParameter[] cmdParms)
        {
            using (DbConnection connection = OpenConnection("Main"))
            using (DbCommand cmd = CreateCommand(connection, SQLString, cmdParms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，出错时回滚并抛出异常
        /// </summary>
        public static void ExecuteSqlTran(ArrayList SQLStringList)
        {
            RunTran(SQLStringList, true);
        }

        /// <summary>
        /// 在事务中试执行多条SQL语句后回滚：全部成功返回true，否则返回false并在msg中给出错误
        /// </summary>
        public static bool ExecuteSqlTranVal(ArrayList SQLStringList, ref string msg)
        {
            // Works as a dry run: the statements execute and are then rolled back; on failure the
            // error text is appended to msg rather than replacing it, so earlier text is kept.
            try
            {
                RunTran(SQLStringList, false);
                return true;
            }
            catch (Exception ex)
            {
                msg = msg + ex.Message;
                return false;
            }
        }

        private static void RunTran(ArrayList SQLStringList, bool commit)
        {
            // All statements share one connection and one transaction, in list order.
            using (DbConnection connection = OpenConnection("Main"))
            using (DbTransaction tx = connection.BeginTransaction())
            {
                try
                {
                    foreach (object strsql in SQLStringList)
                    {
                        // Null or whitespace entries are skipped, such as the empty string
                        // Dmgsdm.InsertUpdateSqlForValue returns for a null model.
                        if (strsql == null || strsql.ToString().Trim().Length == 0)
                        {
                            continue;
                        }
                        using (DbCommand cmd = CreateCommand(connection, strsql.ToString(), null))
                        {
                            // A command on a connection with an open transaction must be enlisted
                            // in it; providers such as SqlClient refuse to run it otherwise.
                            cmd.Transaction = tx;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Reached only after every statement succeeded; the dry-run path rolls back
                    // even then.
                    if (commit)
                    {
                        tx.Commit();
                    }
                    else
                    {
                        tx.Rollback();
                    }
                }
                catch
                {
                    // A failing statement undoes the earlier ones too, and throw; rethrows with
                    // the original stack.
                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 返回查询结果的第一行第一列，无记录或为DBNull时返回null
        /// </summary>
        public static object GetSingle(string SQLString, params DbParameter[] cmdParms)
        {
            return GetSingleOn("Main", SQLString, cmdParms);
        }

        /// <summary>
        /// 在微信用户库(Wx)上返回查询结果的第一行第一列
        /// </summary>
        public static object GetOnWxopidSingle(string SQLString)
        {
            return GetSingleOn("Wx", SQLString, null);
        }

        private static object GetSingleOn(string name, string SQLString, DbParameter[] cmdParms)
        {
            using (DbConnection connection = OpenConnection(name))
            using (DbCommand cmd = CreateCommand(connection, SQLString, cmdParms))
            {
                object obj = cmd.ExecuteScalar();
                // ExecuteScalar gives null for no rows and DBNull for a NULL value; both come back
                // as null, so callers test one case.
                return (obj == null || obj is DBNull) ? null : obj;
            }
        }

        /// <summary>
        /// 返回打开的DbDataReader，关闭reader时同时关闭连接
        /// </summary>
        public static DbDataReader ExecuteReader(string strSQL, params DbParameter[] cmdParms)
        {
            // On success the connection is not disposed here: CloseConnection ties it to the
            // reader, so the caller must dispose the reader; if creating or executing fails, the
            // connection is closed before rethrowing.
            DbConnection connection = OpenConnection("Main");
            try
            {
                return CreateCommand(connection, strSQL, cmdParms).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行查询，每个结果集一个DataTable
        /// </summary>
        public static DataSet Query(string SQLString, params DbParameter[] cmdParms)
        {
            DataSet ds = new DataSet();
            using (DbDataReader reader = ExecuteReader(SQLString, cmdParms))
            {
                // The do/while reads every result set, even one with no rows; tables are named
                // Table, Table1, Table2 and so on.
                do
                {
                    DataTable dt = new DataTable(ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = reader.GetName(i);
                        // Duplicate column names get a numeric suffix: two columns named id become
                        // id and id1, and if id1 is already taken the second becomes id2.
                        for (int n = 1; dt.Columns.Contains(name); n++)
                        {
                            name = reader.GetName(i) + n;
                        }
                        dt.Columns.Add(name, reader.GetFieldType(i));
                    }
                    // One buffer is reused for every row; DataRowCollection.Add copies the values
                    // into the new row.
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        dt.Rows.Add(values);
                    }
                    ds.Tables.Add(dt);
                } while (reader.NextResult());
            }
            return ds;
        }
    }
}
