/*
 * Reads and writes rows of bz_qxgl_czlx with the same pattern as OperationObjectDataAccess.
 * Private builders turn a model into literal INSERT or UPDATE text, and public methods send that
 * text, or parameterized queries, through DbHelper. Rows are mapped back by column position in
 * GetModel(DbDataReader), so the table's columns must stay in the order lxid, sx, lxdm, lxmc,
 * yyzt, last_modified. InsertUpdate combines both builders into batched upserts keyed on lxid.
 * GetDataSetList returns a limited page together with the total match count.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Newtonsoft.Json;
using eroStandComm;
using JDBGeneral;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:bz_qxgl_czlx
    /// </summary>
    public class OperationTypeDataAccess
    {
        public OperationTypeDataAccess()
        { }
        #region 生成sql文

        /// <summary>
        /// 添加包含集合的sql
        /// </summary>
        /// <returns></returns>
        private string AddSqlForValue(DataModels.OperationTypeModel model)
        {
            // The insert names bz_qxgl_czlx without the DbHelper._DataBaseWhgj prefix used by
            // Delete, Exists and the readers, so it runs against whatever database the connection
            // is currently using. Its six columns are in the order GetModel reads them back.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into bz_qxgl_czlx(");
            strSql.Append("lxid,sx,lxdm,lxmc,yyzt,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.lxid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lxdm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lxmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yyzt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));

            strSql.Append(")");
            return strSql.ToString();
        }

        #endregion
        #region 修改数据信息

        /// <summary>
        /// 修改包含集合的sql
        /// </summary>
        /// <returns></returns>
        private string UpdateSqlForValue(DataModels.OperationTypeModel model)
        {
            StringBuilder strSql = new StringBuilder();
            // Also unqualified. Every column except lxid is rewritten, and lxid serves only as the
            // row key in the where clause.
            strSql.Append("update bz_qxgl_czlx set ");
            strSql.Append("sx=" + SetFieldValue.GetStringFieldValue(model.sx));
            strSql.Append(",lxdm=" + SetFieldValue.GetStringFieldValue(model.lxdm));
            strSql.Append(",lxmc=" + SetFieldValue.GetStringFieldValue(model.lxmc));
            strSql.Append(",yyzt=" + SetFieldValue.GetStringFieldValue(model.yyzt));
            strSql.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(" where lxid=" + SetFieldValue.GetStringFieldValue(model.lxid));
            return strSql.ToString();
        }

        /// <summary>
        /// 转义sql字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes for use inside a quoted literal, e.g. a'b becomes a''b; null
            // passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region 添加数据
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public int Add(DataModels.OperationTypeModel model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            // Add and Update return whatever DbHelper.ExecuteSql returns for the generated text.
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 更新一个数据象
        /// </summary>
        public int Update(DataModels.OperationTypeModel model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 删除数据

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string lxid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czlx ");
            // lxid is quoted and escaped here instead of being bound as a parameter, as GetModel
            // does.
            strSql.Append("where (lxid='" + EscapeSqlText(lxid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 判断数据是否存在

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string lxid)
        {
            // A null scalar or a count of 0 gives false. Any positive count, including duplicates,
            // gives true.
            object obj = DbHelper.GetSingle("select count(*) as zs from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czlx where lxid='" + EscapeSqlText(lxid) + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
                if (Convert.ToInt32(obj) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region 返回model


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataModels.OperationTypeModel GetModel(string lxid)
        {
            DataModels.OperationTypeModel model;
            // Maps only the first row and returns null when none matches. The reader is closed and
            // disposed explicitly because it is not wrapped in a using block.
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czlx where lxid=@lxid", DbHelper.MakeInParam("@lxid", lxid));
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            reader.Close();
            reader.Dispose();
            return model;
        }


        #region 得到一个数据集
        /// <summary>
        /// 分页获取数据列表:返回前shownumber条,allNumber为总条数
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="intZt"></param>
        /// <param name="strOrder"></param>
        /// <param name="shownumber"></param>
        /// <param name="allNumber"></param>
        public DataSet GetDataSetList(string strWhere, int intZt, string strOrder, int shownumber, out int allNumber)
        {
            // The from/where tail is built once and shared by the count and the page query, so
            // both apply the same filter. strWhere must start with ' and'. An intZt of -1 drops
            // the yyzt filter, though @zt is still passed to both queries.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czlx where (1=1) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }
            if (intZt != -1)
            {
                strSql.Append(" and (yyzt=@zt)");
            }
            // The count is taken before order by is appended, because ordering an aggregate by sx
            // would not be valid without grouping. Convert.ToInt32 turns a null scalar into 0.
            // allNumber ignores shownumber: with 30 matching rows and shownumber 10, allNumber is
            // 30 and 10 rows come back.
            allNumber = Convert.ToInt32(DbHelper.GetSingle("select count(*)" + strSql.ToString(), DbHelper.MakeInParam("@zt", intZt)));
            strSql.Append(" order by " + (string.IsNullOrEmpty(strOrder) ? "sx" : strOrder));
            // top takes the first shownumber rows in that order, which is sx by default; a
            // shownumber of 0 returns an empty table.
            return DbHelper.Query("select top " + shownumber + " *" + strSql.ToString(), DbHelper.MakeInParam("@zt", intZt));
        }
        #endregion

        #region 实体类变化
        /// <summary>
        /// Maps columns 0 to 5 by position. A null column leaves that model field at its default,
        /// and a null or closed reader yields null. The getters require lxid, sx, lxdm and lxmc to
        /// be strings, yyzt a bit and last_modified a date-time.
        /// </summary>
        public DataModels.OperationTypeModel GetModel(DbDataReader reader)
        {
            if (reader != null && !reader.IsClosed)
            {
                DataModels.OperationTypeModel model = new DataModels.OperationTypeModel();
                if (!reader.IsDBNull(0))
                {
                    model.lxid = reader.GetString(0);
                }
                if (!reader.IsDBNull(1))
                {
                    model.sx = reader.GetString(1);
                }
                if (!reader.IsDBNull(2))
                {
                    model.lxdm = reader.GetString(2);
                }
                if (!reader.IsDBNull(3))
                {
                    model.lxmc = reader.GetString(3);
                }
                if (!reader.IsDBNull(4))
                {
                    model.yyzt = reader.GetBoolean(4);
                }
                if (!reader.IsDBNull(5))
                {
                    model.last_modified = reader.GetDateTime(5);
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        #region 根据条件得到记录
        /// <summary>
        /// 根据条件得到记录
        /// </summary>
        public DataModels.OperationTypeModel[] GetModels(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Conditions in strWhere follow '(1=1) ' directly, so they must begin with ' and'. An
            // empty strWhere selects every row.
            strSql.Append("select * from  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czlx where (1=1) ").Append(strWhere);
            DbDataReader reader = DbHelper.ExecuteReader(strSql.ToString());
            List<DataModels.OperationTypeModel> ls = new List<DataModels.OperationTypeModel>();
            while (reader.Read())
            {
                ls.Add(GetModel(reader));
            }
            reader.Close();
            reader.Dispose();
            int intCount = ls.Count;
            // No rows gives an empty array rather than null; otherwise rows are copied in read
            // order.
            if (intCount == 0)
            {
                return new DataModels.OperationTypeModel[] { };
            }
            else
            {
                DataModels.OperationTypeModel[] dss = new DataModels.OperationTypeModel[intCount];
                int i = 0;
                foreach (DataModels.OperationTypeModel model in ls)
                {
                    dss[i] = model;
                    i++;
                }
                return dss;
            }
        }


        #endregion
        #endregion
        #endregion 实体类变化

        #region 批量数据的增加修改
        /// <summary>
        /// Batched upsert keyed on lxid, with the same IF EXISTS structure and batch size as the
        /// operation-object version. The result is the number of models passed in.
        /// </summary>
        public int InsertUpdate(DataModels.OperationTypeModel[] Models, string dwid, string jqid)
        {
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                // lxid is escaped before quoting, and it is the same key UpdateSqlForValue uses in
                // its where clause.
                strInsertUpdate.Append(" IF EXISTS(SELECT * FROM " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czlx WHERE lxid = '" + EscapeSqlText(modelitm.lxid) + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // Flushes after every 51 blocks; e.g. 60 models send 51 inside the loop and the
                // last 9 afterwards.
                if (idl > 50)
                {
                    DbHelper.ExecuteSql(strInsertUpdate.ToString());
                    idl = 0;
                    strInsertUpdate.Remove(0, strInsertUpdate.Length);
                }
            }
            if (idl > 0)
            {
                DbHelper.ExecuteSql(strInsertUpdate.ToString());
            }
            return Models.Length;
        }

        #endregion
    }
}
