/*
 * Reads and writes operator accounts in the dm_qxgl_czy table of the database named by
 * DbHelper._DataBaseWhgj, along with the linked personnel rows in dm_dw_rydm and role rows in
 * dm_qxgl_czyjs. Private builders turn one record into the text of one SQL statement, and Add and
 * Update join a personnel update, an operator insert or update and the role statements with ";"
 * into a single batch sent through one DbHelper.ExecuteSql call. The readers run a select and pass
 * the positioned reader to GetModel(DbDataReader), which maps its columns onto an OperatorRecord.
 * Rows with zt='0' are live: Delete only sets zt='1', and most reads filter on zt='0'.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using DataModels;
using eroStandComm;
using JDBGeneral;

namespace DbSql
{
    /// <summary>
    /// 操作员数据访问类。
    /// </summary>
    public class OperatorAccess2
    {
        /// <summary>
        /// Nothing is set up here, so any instance works the same; an instance is needed only for
        /// GetobjCzy, UpdatePassWord and Exists.
        /// </summary>
        public OperatorAccess2()
        {
        }

        #region SQL语句模板常量=============================================
        /// <summary>
        /// 操作员档案整行实体字段查询语句模板。
        /// </summary>
        private readonly string strSelectOne = "select * from " + JDBGeneral.DbHelper._DataBaseWhgj
            + ".dbo.dm_qxgl_czy where czyid=@czyid and zt='0' ";

        /// <summary>
        /// 系统操作员列表查询语句模板。
        /// </summary>
        private static readonly string strSelectDataSetList =
            "select czyid,rydm.ryid,dwdm.dwid,czy.dm,rydm.xm,rydm.xb,czyjbmc,dwdm.mc as dwmc,czy.sd,czy.shsf,czy.shsf_mc from  " + JDBGeneral.DbHelper._DataBaseWhgj
            + ".dbo.dm_dwdm dwdm, " + JDBGeneral.DbHelper._DataBaseWhgj
            + ".dbo.dm_dw_rydm rydm , " + JDBGeneral.DbHelper._DataBaseWhgj
            + ".dbo.dm_qxgl_czy czy where dwdm.dwid = czy.dwid and rydm.ryid = czy.ryid  and dwdm.zt='0' and czy.zt='0' and rydm.zt='0' ";
        #endregion

        /// <summary>
        /// 转义字符串中的单引号，用于拼接SQL字符串常量。
        /// </summary>
        /// <param name="value">原始值。</param>
        /// <returns>转义后的值。</returns>
        private static string SqlLiteral(string value)
        {
            // Doubles each single quote so the value fits inside '...' in concatenated SQL, for
            // example O'Brien becomes O''Brien. A null input stays null, and C# concatenation then
            // treats it as empty, so "czyid='" + null + "'" gives czyid=''.
            return value == null ? null : value.Replace("'", "''");
        }

        #region  新增时,增加1条数据操作员=========================================================
        /// <summary>
        /// Builds one INSERT statement for dm_qxgl_czy from every column of the record. Add uses it
        /// as the middle statement of its batch.
        /// </summary>
        private static string AddSqlForValue(OperatorRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // The column list and the value list below must stay in the same order and have the
            // same count, 33 entries each, because values match columns by position.
            strSql.Append("insert into  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy(");
            strSql.Append("czyid,ryid,dwid,bjdm,dm,jcd,mm,bz,sd,ty,zt,bbh,czfs,czysf,czyjbmc,czyjb,cjrq,sqczyid,sqczy,gxrq,gxczyid,scrq,scczyid,scczyxm,sctx,sy_xz,cjjqid,jqid,shsf,shsf_jb,shsf_mc,last_modified,tb_ysc");
            strSql.Append(")");
            strSql.Append(" values (");
            // Each value is the text that SetFieldValue.GetStringFieldValue returns, placed
            // directly after the comma with nothing added, so that helper decides the quoting and
            // the null form.
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.czyid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dwid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bjdm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.jcd));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.mm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sd));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.czfs));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.czysf));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.czyjbmc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.czyjb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sqczyid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sqczy));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.gxczyid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sctx));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sy_xz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjjqid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.jqid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.shsf));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.shsf_jb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.shsf_mc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.tb_ysc));
            strSql.Append(")");
            return strSql.ToString();
        }
        #endregion

        #region  修改时,修改操作员数据对象=========================================================
        /// <summary>
        /// Builds one UPDATE for dm_qxgl_czy that sets every column except czyid from the record.
        /// The row is chosen by model.czyid, so the key itself cannot be changed through this
        /// statement.
        /// </summary>
        private static string UpdateSqlForValue(OperatorRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // The SET list has no trailing comma: the first assignment has no leading comma and
            // each later one adds its own.
            strSql.Append("update  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy set ");
            strSql.Append("ryid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append(",dwid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.dwid));
            strSql.Append(",bjdm=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.bjdm));
            strSql.Append(",dm=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append(",jcd=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.jcd));
            strSql.Append(",mm=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.mm));
            strSql.Append(",bz=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append(",sd=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sd));
            strSql.Append(",ty=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append(",zt=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",bbh=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append(",czfs=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.czfs));
            strSql.Append(",czysf=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.czysf));
            strSql.Append(",czyjbmc=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.czyjbmc));
            strSql.Append(",czyjb=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.czyjb));
            strSql.Append(",cjrq=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",sqczyid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sqczyid));
            strSql.Append(",sqczy=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sqczy));
            strSql.Append(",gxrq=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql.Append(",gxczyid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.gxczyid));
            strSql.Append(",scrq=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append(",scczyxm=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",sctx=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sctx));
            strSql.Append(",sy_xz=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sy_xz));
            strSql.Append(",cjjqid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjjqid));
            strSql.Append(",jqid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.jqid));
            strSql.Append(",shsf=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.shsf));
            strSql.Append(",shsf_jb=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.shsf_jb));
            strSql.Append(",shsf_mc=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.shsf_mc));
            strSql.Append(",last_modified=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",tb_ysc=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.tb_ysc));
            // If model.czyid matches no row, the statement updates nothing, and Update's batch
            // still runs its other statements.
            strSql.Append(" where czyid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.czyid));
            return strSql.ToString();
        }
        #endregion

        /// <summary>
        /// 修改操作员密码。
        /// </summary>
        /// <param name="czyid">操作员Id。</param>
        /// <param name="strMm">密码。</param>
        /// <returns>大于0操作成功，小于等于0操作失败。</returns>
        public int UpdatePassWord(string czyid, string strMm)
        {
            // Only the mm column changes. The value is written as passed, with single quotes
            // doubled and no other change, and the row is chosen by czyid alone, so a logically
            // deleted operator (zt='1') is updated too.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy set ");
            strSql.Append(" mm = '" + SqlLiteral(strMm) + "'");
            strSql.Append(" where czyid= '" + SqlLiteral(czyid) + "'");
            // Returns whatever DbHelper.ExecuteSql reports for the statement; the doc comment
            // treats a value above 0 as success.
            return DbHelper.ExecuteSql(strSql.ToString());
        }

        #region  新增时,增加1条数据操作员角色sql
        /// <summary>
        /// Builds one INSERT for dm_qxgl_czy_js's role table dm_qxgl_czyjs from a role record.
        /// InsertUpdateczyjs calls it once for each non-null role.
        /// </summary>
        private static string AddSqlForValueczyjs(OperatorRoleRecord objCzyjs)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs(");
            strSql.Append("czyid,jsid,bbh,scrq,scczyid,scczyxm,sctx,sy_xz,cjjqid,jqid,dwid,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            // Twelve columns, twelve values, matched by position; adding a column means adding it
            // to both lists in the same place.
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.czyid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.jsid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.bbh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.scrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.scczyid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.scczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.sctx));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.sy_xz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.cjjqid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.jqid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.dwid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.last_modified));
            strSql.Append(")");

            return strSql.ToString();
        }
        #endregion

        #region  修改时,修改操作员角色数据sql
        /// <summary>
        /// Despite the name, this builds a DELETE that removes every role row for the record's
        /// czyid. InsertUpdateczyjs wraps it in IF EXISTS so old roles are cleared before the new
        /// ones are inserted.
        /// </summary>
        private static string UpdateSqlForValueczyjs(OperatorRoleRecord objCzyjs)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs ");
            strSql.Append(" where czyid=" + eroStandComm.SetFieldValue.GetStringFieldValue(objCzyjs.czyid));
            return strSql.ToString();
        }

        #endregion

        /// <summary>
        /// 增加(添加操作员)一条操作员与人员信息并修改人员信息。
        /// </summary>
        /// <param name="objRydm">人员信息。</param>
        /// <param name="objCzy">操作员信息。</param>
        /// <param name="objCzyjs">操作员多角色信息，如无角色信息请给Length=0。</param>
        /// <returns>大于0操作成功，小于等于0操作失败。</returns>
        public static int Add(PersonnelRecord objRydm, OperatorRecord objCzy, OperatorRoleRecord[] objCzyjs)
        {
            // The batch order is: personnel update, operator insert, then role statements, joined
            // with ";". With an empty role array InsertUpdateczyjs returns an empty string, so the
            // batch simply ends with ";".
            StringBuilder strSql = new StringBuilder();
            // objRydm must not be null, because RydmUpdateSqlForValue reads its fields. The
            // personnel row is only updated here, never inserted, so it must already exist to be
            // changed.
            strSql.Append(RydmUpdateSqlForValue(objRydm));
            strSql.Append(";");
            strSql.Append(OperatorAccess2.AddSqlForValue(objCzy));
            strSql.Append(";");
            // objCzyjs must not be null, because InsertUpdateczyjs reads .Length; pass an empty
            // array when there are no roles.
            strSql.Append(OperatorAccess2.InsertUpdateczyjs(objCzyjs));
            // The whole batch goes to the server as one command string in a single call.
            return JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());

        }

        /// <summary>
        /// 通过 操作员id获取操作员对象模型。
        /// </summary>
        /// <param name="czyid">操作员Id。</param>
        /// <returns>操作员数据对象。</returns>
        public OperatorRecord GetobjCzy(string czyid)
        {
            // Runs the same live-row query as GetModel(string), but needs an instance.
            OperatorRecord objCzy = null;
            // Only a row with zt='0' is found, so a logically deleted operator gives null just as
            // a missing one does.
            DbDataReader reader = JDBGeneral.DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseWhgj
                + ".dbo.dm_qxgl_czy where czyid='" + SqlLiteral(czyid) + "' and zt='0' ");
            // Only the first row is read; czyid is used as the single-row key.
            if (reader.Read())
            {
                objCzy = OperatorAccess2.GetModel(reader);
            }
            else
            {
                objCzy = null;
            }
            // The reader is closed and disposed here because the row is already copied into
            // objCzy.
            reader.Close();
            reader.Dispose();
            return objCzy;
        }

        /// <summary>
        /// 更新人员信息，操作员信息，操作员角色信息。
        /// </summary>
        /// <param name="objRydm">人员信息。</param>
        /// <param name="objCzy">操作员信息。</param>
        /// <param name="objCzyjs">操作员角色信息。</param>
        /// <returns>大于0操作成功，小于等于0操作失败。</returns>
        public static int Update(PersonnelRecord objRydm, OperatorRecord objCzy, OperatorRoleRecord[] objCzyjs)
        {
            // The batch order is: personnel update, operator update, delete all roles of
            // objCzy.czyid, then insert the new roles. The delete must come before the inserts so
            // the role set is replaced rather than added to.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(RydmUpdateSqlForValue(objRydm));
            strSql.Append(";");
            // UpdateSqlForValue matches the row by objCzy.czyid, the same value bound to @czyid
            // below, so both statements act on one operator.
            strSql.Append(OperatorAccess2.UpdateSqlForValue(objCzy));
            strSql.Append(";");
            // This is the only statement in the batch that uses a parameter. Every other value is
            // written into the text.
            strSql.Append("delete from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs where czyid=@czyid;");
            // Because the delete above has already run in the same batch, the IF EXISTS check that
            // InsertUpdateczyjs emits for a role with the same czyid finds no rows, and only its
            // inserts take effect.
            strSql.Append(OperatorAccess2.InsertUpdateczyjs(objCzyjs));
            // objCzy must not be null here, since its czyid is read for the parameter.
            return DbHelper.ExecuteSql(strSql.ToString(), DbHelper.MakeInParam("@czyid", objCzy.czyid));

        }

        /// <summary>
        /// 删除操作员(逻辑删除)。
        /// </summary>
        /// <param name="czyid">操作员Id。</param>
        /// <returns>大于0操作成功，小于等于0操作失败。</returns>
        public static int Delete(string czyid)
        {
            // 逻辑删除

            StringBuilder strSql = new StringBuilder();
            // The row is kept and zt is set to '1'. Queries that filter on zt='0' then skip it,
            // while Exists, which does not filter on zt, still counts it. Role rows and the
            // personnel row are left untouched.
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy set zt='1' where (czyid='" + SqlLiteral(czyid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 是否存在该记录。
        /// </summary>
        /// <param name="czyid">操作员id。</param>
        /// <returns>存在返回true，不存在返回false。</returns>
        public bool Exists(string czyid)
        {
            // No zt filter here, so a logically deleted operator still counts as existing and its
            // czyid cannot be reused by an insert that checks this first.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(*) as zs from " + JDBGeneral.DbHelper._DataBaseWhgj
                + ".dbo.dm_qxgl_czy where czyid='" + SqlLiteral(czyid) + "'");
            // A null result is treated the same as a count of 0.
            if (obj == null)
            {
                return false;
            }
            // The count arrives as an object from GetSingle and is converted with Convert.ToInt32;
            // for example, a count of 1 gives true.
            if (Convert.ToInt32(obj) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查询操作员列表数据集。
        /// </summary>
        /// <param name="strWhere">查询条件(Where子句)。</param>
        /// <param name="strZt">记录状态(未使用)。</param>
        /// <param name="strOrder">排序条件(Order by子句)。</param>
        /// <returns>DataSet 数据集对象。</returns>
        public static DataSet GetDataSetList(string strWhere, string strZt, string strOrder)
        {
            // The base query already has a WHERE clause ending in the three zt='0' conditions, so
            // strWhere is appended as it is and must start with its own connector, for example "
            // and czy.dwid='01'". Otherwise the SQL is malformed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(strSelectDataSetList);
            // Both null and an empty string mean no extra filter.
            if (strWhere != null && strWhere.Length > 0)
            {
                strSql.Append(strWhere);
            }

            // strOrder is the column list only, without "order by", for example "czy.dm asc".
            if (strOrder != null && strOrder.Length > 0)
            {
                strSql.Append(" order by " + strOrder);
            }
            else
            {
                // With no order given, rows are sorted by unit id, highest first.
                strSql.Append(" order by dwdm.dwid desc ");
            }
            // strZt is never read; any value passed has no effect on the result.
            return DbHelper.Query(strSql.ToString());
        }

        /// <summary>
        ///  新增对象时，先判断是否在表中已经存在，如果存在则先删除该操作员的角色行，
        /// 再插入新行 。
        /// </summary>
        /// <param name="objCzys">操作员角色列表或数组。</param>
        /// <returns>sql字串。</returns>
        public static string InsertUpdateczyjs(OperatorRoleRecord[] objCzys)
        {
            // Builds SQL text only and does not execute it; Add and Update append it to their
            // batches. objCzys must not be null.
            StringBuilder strSql = new StringBuilder();
            // iIfn counts the non-null roles handled so far, so that only the first one gets the
            // IF EXISTS delete block.
            int iIfn = 0;
            for (int i = 0; i < objCzys.Length; i++)
            {
                OperatorRoleRecord objCzyjs = objCzys[i];
                // Null entries are skipped and do not count toward iIfn.
                if (objCzyjs != null)
                {
                    // Example: [null, A, B] gives "IF EXISTS(... czyid='A.czyid') BEGIN delete ...
                    // END insert A ;" followed by "insert B ;". The delete uses the czyid of the
                    // first non-null role only, so roles for other czyid values in the same array
                    // are inserted without their old rows being removed.
                    if (iIfn < 1)
                    {
                        // The IF EXISTS test and the delete inside it both use the first role's
                        // czyid: the test through SqlLiteral, and the delete through
                        // GetStringFieldValue.
                        strSql.Append(" IF EXISTS(SELECT czyid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs "
                            + "WHERE czyid = '" + SqlLiteral(objCzyjs.czyid) + "' )");
                        strSql.Append(" BEGIN ");
                        strSql.Append(UpdateSqlForValueczyjs(objCzyjs));
                        strSql.Append(" END ");
                    }
                    // The increment comes after the check, so the block is emitted only when iIfn
                    // is 0.
                    iIfn = iIfn + 1;
                    // Every non-null role, including the first, is inserted; the insert comes
                    // after the END, so it runs whether or not the IF branch did.
                    strSql.Append(AddSqlForValueczyjs(objCzyjs));
                    strSql.Append("   ;");
                }
            }
            // An empty array or an array of nulls returns an empty string.
            return strSql.ToString();
        }

        /// <summary>
        /// 修改人员信息的sql语句。
        /// </summary>
        /// <param name="objCzy">人员数据对象。</param>
        /// <returns>sql语句。</returns>
        public static string RydmUpdateSqlForValue(PersonnelRecord objRydm)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_dw_rydm set ");
            strSql.Append("bbh=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.bbh));
            strSql.Append(",xb=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.xb));
            strSql.Append(",mz=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.mz));
            strSql.Append(",lxdh=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.lxdh));
            strSql.Append(",qq=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.qq));
            strSql.Append(",dzyx=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.dzyx));
            strSql.Append(",gxrq=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.gxrq));
            strSql.Append(",gxczyid=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.gxczyid));
            strSql.Append(",gxczyxm=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.gxczyxm));
            strSql.Append(",last_modified=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.last_modified));
            // If ryid matches no personnel row, nothing is updated, and the rest of the Add or
            // Update batch is unaffected by this statement.
            strSql.Append(" where ryid=" + eroStandComm.SetFieldValue.GetStringFieldValue(objRydm.ryid));
            return strSql.ToString();
        }

        /// <summary>
        /// 得到数据实体操作员对象。
        /// </summary>
        /// <param name="czyid">操作员Id。</param>
        /// <returns>OperatorRecord 操作员数据对象。</returns>
        public static OperatorRecord GetModel(string czyid)
        {
            // Static counterpart of GetobjCzy with the same query and the same result: null when
            // there is no live row with this czyid.
            OperatorRecord model = null;
            DbDataReader rdrResult = DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseWhgj
                + ".dbo.dm_qxgl_czy where czyid='" + SqlLiteral(czyid) + "' and zt='0' ");
            // Only the first row is mapped; further rows, if any, are ignored.
            if (rdrResult.Read())
            {
                model = GetModel(rdrResult);
            }
            else
            {
                model = null;
            }
            // The reader is closed once the row is copied, since GetModel(DbDataReader) holds no
            // reference to it.
            rdrResult.Close();
            rdrResult.Dispose();
            return model;
        }

        /// <summary>
        /// 从数据读取器读取操作员实体对象的具体的值。
        /// </summary>
        /// <param name="reader">数据读取器。</param>
        /// <returns>操作员数据对象。</returns>
        protected static OperatorRecord GetModel(DbDataReader reader)
        {
            // The caller must already have called Read and got true. This method maps the current
            // row and does not advance the reader. A null or closed reader gives null.
            if (reader != null && !reader.IsClosed)
            {
                OperatorRecord objCzy = new OperatorRecord();
                // Each column is read by name, so every name below must be in the result set; the
                // select * on dm_qxgl_czy supplies them. A DBNull value leaves that property at
                // its default.
                if (!(reader["czyid"] is DBNull))
                {
                    objCzy.czyid = Convert.ToString(reader["czyid"]);
                }

                if (!(reader["ryid"] is DBNull))
                {
                    objCzy.ryid = Convert.ToString(reader["ryid"]);
                }

                if (!(reader["dwid"] is DBNull))
                {
                    objCzy.dwid = Convert.ToString(reader["dwid"]);
                }

                if (!(reader["bjdm"] is DBNull))
                {
                    objCzy.bjdm = Convert.ToString(reader["bjdm"]);
                }

                if (!(reader["dm"] is DBNull))
                {
                    objCzy.dm = Convert.ToString(reader["dm"]);
                }

                if (!(reader["jcd"] is DBNull))
                {
                    objCzy.jcd = Convert.ToString(reader["jcd"]);
                }

                if (!(reader["mm"] is DBNull))
                {
                    objCzy.mm = Convert.ToString(reader["mm"]);
                }

                if (!(reader["bz"] is DBNull))
                {
                    objCzy.bz = Convert.ToString(reader["bz"]);
                }

                // sd, ty, sy_xz, shsf and tb_ysc are converted with Convert.ToBoolean, so the
                // stored value must be convertible, for example a bit column giving true or false.
                if (!(reader["sd"] is DBNull))
                {
                    objCzy.sd = Convert.ToBoolean(reader["sd"]);
                }

                if (!(reader["ty"] is DBNull))
                {
                    objCzy.ty = Convert.ToBoolean(reader["ty"]);
                }

                // zt, czysf, czyjb and shsf_jb use Convert.ToByte, which throws OverflowException
                // for values outside 0 to 255.
                if (!(reader["zt"] is DBNull))
                {
                    objCzy.zt = Convert.ToByte(reader["zt"]);
                }

                // bbh, cjrq, gxrq, scrq and last_modified are read as DateTime values.
                if (!(reader["bbh"] is DBNull))
                {
                    objCzy.bbh = Convert.ToDateTime(reader["bbh"]);
                }

                if (!(reader["czfs"] is DBNull))
                {
                    objCzy.czfs = Convert.ToString(reader["czfs"]);
                }

                if (!(reader["czysf"] is DBNull))
                {
                    objCzy.czysf = Convert.ToByte(reader["czysf"]);
                }

                if (!(reader["czyjbmc"] is DBNull))
                {
                    objCzy.czyjbmc = Convert.ToString(reader["czyjbmc"]);
                }

                if (!(reader["czyjb"] is DBNull))
                {
                    objCzy.czyjb = Convert.ToByte(reader["czyjb"]);
                }

                if (!(reader["cjrq"] is DBNull))
                {
                    objCzy.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }

                if (!(reader["sqczyid"] is DBNull))
                {
                    objCzy.sqczyid = Convert.ToString(reader["sqczyid"]);
                }

                if (!(reader["sqczy"] is DBNull))
                {
                    objCzy.sqczy = Convert.ToString(reader["sqczy"]);
                }

                if (!(reader["gxrq"] is DBNull))
                {
                    objCzy.gxrq = Convert.ToDateTime(reader["gxrq"]);
                }

                if (!(reader["gxczyid"] is DBNull))
                {
                    objCzy.gxczyid = Convert.ToString(reader["gxczyid"]);
                }

                if (!(reader["scrq"] is DBNull))
                {
                    objCzy.scrq = Convert.ToDateTime(reader["scrq"]);
                }

                if (!(reader["scczyid"] is DBNull))
                {
                    objCzy.scczyid = Convert.ToString(reader["scczyid"]);
                }

                if (!(reader["scczyxm"] is DBNull))
                {
                    objCzy.scczyxm = Convert.ToString(reader["scczyxm"]);
                }

                if (!(reader["sctx"] is DBNull))
                {
                    objCzy.sctx = Convert.ToString(reader["sctx"]);
                }

                if (!(reader["sy_xz"] is DBNull))
                {
                    objCzy.sy_xz = Convert.ToBoolean(reader["sy_xz"]);
                }

                if (!(reader["cjjqid"] is DBNull))
                {
                    objCzy.cjjqid = Convert.ToString(reader["cjjqid"]);
                }

                if (!(reader["jqid"] is DBNull))
                {
                    objCzy.jqid = Convert.ToString(reader["jqid"]);
                }

                if (!(reader["shsf"] is DBNull))
                {
                    objCzy.shsf = Convert.ToBoolean(reader["shsf"]);
                }

                if (!(reader["shsf_jb"] is DBNull))
                {
                    objCzy.shsf_jb = Convert.ToByte(reader["shsf_jb"]);
                }

                if (!(reader["shsf_mc"] is DBNull))
                {
                    objCzy.shsf_mc = Convert.ToString(reader["shsf_mc"]);
                }

                if (!(reader["last_modified"] is DBNull))
                {
                    objCzy.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }

                if (!(reader["tb_ysc"] is DBNull))
                {
                    objCzy.tb_ysc = Convert.ToBoolean(reader["tb_ysc"]);
                }
                // Any column not listed above is ignored, and a column added to the table must be
                // mapped here to reach the record.
                return objCzy;
            }
            else
            {
                // The null here is the same result that the callers return for "not found".
                return null;
            }
        }

        #region 验证用户输入信息
        /// <summary>
        /// Returns true with sMsg empty when the record passes, or false with sMsg holding every
        /// collected message, each prefixed by "&lt;br/&gt;". model must not be null.
        /// </summary>
        public static bool ValidateCheck(OperatorRecord model, out string sMsg)
        {
            // sMsg is assigned first because it is an out parameter and must be set on every path.
            sMsg = string.Empty;
            string sValid = string.Empty;

            // The three required-field checks all run, so several messages can build up. For
            // example, an empty bjdm and an empty dm give "<br/>代码不能为空!<br/>登录ID不能为空！" and no
            // database query runs.
            if (string.IsNullOrEmpty(model.bjdm))
            {
                sValid += "<br/>代码不能为空!";
            }

            if (string.IsNullOrEmpty(model.dm))
            {
                sValid += "<br/>登录ID不能为空！";
            }
            if (string.IsNullOrEmpty(model.czyjbmc))
            {
                sValid += "<br/>操作员级别不能为空!";
            }

            // 检查操作员登录ID(或代码)是否已经存在
            if (string.IsNullOrEmpty(sValid))
            {
                // Counts live operators, other than this one, whose dm or bjdm matches. Excluding
                // model.czyid lets an existing operator save without clashing with its own row;
                // for a new operator whose czyid is not yet stored, every matching live row
                // counts.
                object obj = JDBGeneral.DbHelper.GetSingle("select count(*) from " + JDBGeneral.DbHelper._DataBaseWhgj
                + ".dbo.dm_qxgl_czy where (dm='" +
                    SqlLiteral(model.dm) + "' or bjdm='" + SqlLiteral(model.bjdm) + "') and czyid <>'" + SqlLiteral(model.czyid) + "' and zt=0 ");
                // A null result from GetSingle is read as a count of 0, which means no duplicate.
                int iCount = 0;
                if (obj != null)
                {
                    iCount = Convert.ToInt32(obj);
                }
                if (iCount > 0)
                {
                    sValid += "<br/>你输入的登录ID(或代码）已经存在，不能重复!";
                }
            }

            // 检查操作员对应的人员信息是否已经存在操作员，一个人员信息只能有一个操作员帐户
            if (string.IsNullOrEmpty(sValid))
            {
                // Runs only if every check above passed. It counts other live operators linked to
                // the same ryid within the same dwid; any match rejects the record, which keeps
                // one live operator account per person in a unit.
                int iCount = 0;
                object obj = JDBGeneral.DbHelper.GetSingle("select count(*) from " + JDBGeneral.DbHelper._DataBaseWhgj
                    + ".dbo.dm_qxgl_czy where (ryid='" + SqlLiteral(model.ryid) + "') and (dwid ='" + SqlLiteral(model.dwid) + "') "
                    + "and (czyid !='" + SqlLiteral(model.czyid) + "') and zt='0' ");
                if (obj != null)
                {
                    iCount = Convert.ToInt32(obj);
                }
                if (iCount > 0)
                {
                    sValid += "<br/>你输入的人员已经有授权操作员身份，不能重复!";
                }
            }

            // The result depends only on whether any message was collected; for example, one
            // duplicate-code message makes flag false and sMsg equal to that message.
            bool flag = false;
            if (string.IsNullOrEmpty(sValid))
            {
                flag = true;
            }
            else
            {
                flag = false;
                sMsg = sValid;
            }
            return flag;
        }
        #endregion
    }
}
