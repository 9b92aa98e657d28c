/*
 * Stores per-role permissions on operation objects in dm_qxgl_js_czdx_qx. Each row pairs a role id
 * (jsid) with an object id (dxid) and holds boolean rights columns, a byte zt status and
 * timestamps. AddSqlForValue and UpdateSqlForValue build the writes as SQL text, and DbHelper runs
 * them singly or in batched insert-or-update chunks keyed on jsid and dxid. Reads come back as
 * objects mapped by column position in GetModel(DbDataReader), or as a DataSet with a separate
 * total count for the paged list. Delete, Exists and GetModel(string) act on all rows of one role.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using JDBGeneral;
using JGeneral;
using eroStandComm;
using DataModels;
using DbSql;
namespace DbSql
{
    /// <summary>
    /// 数据层： 角色分级指定操作对象权限
    /// </summary>
    public  class RoleOperationDao
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoleOperationDao() { }
        #region BasicMethod
        /// <summary>
        /// 构造插入的语句
        /// </summary>
        private string AddSqlForValue(dm_qxgl_js_czdx_qx model)
        {
            // There are 24 columns. The order of this list, of the values below and of the
            // ordinals in GetModel(DbDataReader) must agree, so a new rights column means changing
            // all three plus UpdateSqlForValue.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx(");
            strSql.Append("jsid,dxid,bbh,xz,xg,sc,cx,dc,dr,sh,bh,blsh,tj,fx,tb,qt1,qt2,qt3,qt4,qt5,zx,syzt,zt,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.jsid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dxid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xg));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dr));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.blsh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.tj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.fx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.tb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qt1));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qt2));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qt3));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qt4));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qt5));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// 构造sql的更新语句
        /// </summary>
        private string UpdateSqlForValue(dm_qxgl_js_czdx_qx model)
        {
            // dxid is both assigned and matched, and jsid is only matched. The update therefore
            // rewrites the 22 other columns of one role/object row and never changes its key.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx set ");
            strSql.Append("dxid=" + SetFieldValue.GetStringFieldValue(model.dxid));
            strSql.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append(",xz=" + SetFieldValue.GetStringFieldValue(model.xz));
            strSql.Append(",xg=" + SetFieldValue.GetStringFieldValue(model.xg));
            strSql.Append(",sc=" + SetFieldValue.GetStringFieldValue(model.sc));
            strSql.Append(",cx=" + SetFieldValue.GetStringFieldValue(model.cx));
            strSql.Append(",dc=" + SetFieldValue.GetStringFieldValue(model.dc));
            strSql.Append(",dr=" + SetFieldValue.GetStringFieldValue(model.dr));
            strSql.Append(",sh=" + SetFieldValue.GetStringFieldValue(model.sh));
            strSql.Append(",bh=" + SetFieldValue.GetStringFieldValue(model.bh));
            strSql.Append(",blsh=" + SetFieldValue.GetStringFieldValue(model.blsh));
            strSql.Append(",tj=" + SetFieldValue.GetStringFieldValue(model.tj));
            strSql.Append(",fx=" + SetFieldValue.GetStringFieldValue(model.fx));
            strSql.Append(",tb=" + SetFieldValue.GetStringFieldValue(model.tb));
            strSql.Append(",qt1=" + SetFieldValue.GetStringFieldValue(model.qt1));
            strSql.Append(",qt2=" + SetFieldValue.GetStringFieldValue(model.qt2));
            strSql.Append(",qt3=" + SetFieldValue.GetStringFieldValue(model.qt3));
            strSql.Append(",qt4=" + SetFieldValue.GetStringFieldValue(model.qt4));
            strSql.Append(",qt5=" + SetFieldValue.GetStringFieldValue(model.qt5));
            strSql.Append(",zx=" + SetFieldValue.GetStringFieldValue(model.zx));
            strSql.Append(",syzt=" + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(" where jsid=" + SetFieldValue.GetStringFieldValue(model.jsid) + " and dxid=" + SetFieldValue.GetStringFieldValue(model.dxid));
            return strSql.ToString();
        }

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Used wherever a jsid or dxid is placed inside quotes by hand; a'b becomes a''b.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(dm_qxgl_js_czdx_qx model)
        {

            // There is no existence check here; InsertUpdate is the path that handles a jsid/dxid
            // pair that already exists.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        ///更新一条数据
        /// </summary>
        public int Update(dm_qxgl_js_czdx_qx model)
        {
          
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string jsid)
        {
            // Removes every object permission of the role in one statement.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx");
            strSql.Append(" where (jsid='" + SqlEscape(jsid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string jsid)
        {
            // True when the role has any permission row; a null scalar counts as false.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(*) as zs from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx where jsid='" + SqlEscape(jsid) + "'");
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

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public dm_qxgl_js_czdx_qx GetModel(string jsid)
        {
            // jsid is escaped and concatenated into the text. A role can hold many rows; only the
            // first one returned is mapped, and no row gives null.
            var strSelectOne = "select * from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx where jsid='" + SqlEscape(jsid) + "';";

            dm_qxgl_js_czdx_qx model;
            using (DbDataReader dr = DbHelper.ExecuteReader(strSelectOne))
            {
                if (dr.Read())
                {
                    model = GetModel(dr);
                }
                else
                {
                    model = null;
                }
                dr.Close();
            }
            return model;
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetDataSetList(string strWhere, int intZt, string strOrder, int shownumber, out int allNumber)
        {
            // The from/where tail is built once and reused by both the count and the row query, so
            // the total and the rows share one filter. strWhere must start with ' and '.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx where (1=1) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }
            // The @zt parameter is attached to both queries even when intZt is -1 and the text
            // does not reference it.
            if (intZt != -1)
            {
                strSql.Append(" and (zt=@zt)");
            }
            // allNumber is the full match count before any top limit. Example: 230 matching rows
            // with shownumber 20 give allNumber 230 and a DataSet of 20 rows.
            allNumber = Convert.ToInt32(DbHelper.GetSingle("select count(*)" + strSql.ToString(), DbHelper.MakeInParam("@zt", intZt)));
            // Ordering is added only after counting, because count(*) does not need it. The
            // default order is jsid, then dxid.
            strSql.Append(" order by " + (string.IsNullOrEmpty(strOrder) ? "jsid,dxid" : strOrder));
            // Only the first shownumber rows in that order are returned; no offset is taken.
            return DbHelper.Query("select top " + shownumber + " *" + strSql.ToString(), DbHelper.MakeInParam("@zt", intZt));
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public dm_qxgl_js_czdx_qx GetModel(DbDataReader reader)
        {
            // Maps ordinals 0 to 23 in select * order. jsid and dxid are read as strings and bbh
            // as a date. The 19 columns from xz to syzt are read as booleans, zt as a byte and
            // last_modified as a date. A NULL keeps the property default, and a null or closed
            // reader yields null.
            if (reader != null && !reader.IsClosed)
            {
                var model = new dm_qxgl_js_czdx_qx();

                if (!reader.IsDBNull(0))
                {
                    model.jsid = reader.GetString(0);
                }

                if (!reader.IsDBNull(1))
                {
                    model.dxid = reader.GetString(1);
                }

                if (!reader.IsDBNull(2))
                {
                    model.bbh = reader.GetDateTime(2);
                }

                if (!reader.IsDBNull(3))
                {
                    model.xz = reader.GetBoolean(3);
                }

                if (!reader.IsDBNull(4))
                {
                    model.xg = reader.GetBoolean(4);
                }

                if (!reader.IsDBNull(5))
                {
                    model.sc = reader.GetBoolean(5);
                }

                if (!reader.IsDBNull(6))
                {
                    model.cx = reader.GetBoolean(6);
                }

                if (!reader.IsDBNull(7))
                {
                    model.dc = reader.GetBoolean(7);
                }

                if (!reader.IsDBNull(8))
                {
                    model.dr = reader.GetBoolean(8);
                }

                if (!reader.IsDBNull(9))
                {
                    model.sh = reader.GetBoolean(9);
                }

                if (!reader.IsDBNull(10))
                {
                    model.bh = reader.GetBoolean(10);
                }

                if (!reader.IsDBNull(11))
                {
                    model.blsh = reader.GetBoolean(11);
                }

                if (!reader.IsDBNull(12))
                {
                    model.tj = reader.GetBoolean(12);
                }

                if (!reader.IsDBNull(13))
                {
                    model.fx = reader.GetBoolean(13);
                }

                if (!reader.IsDBNull(14))
                {
                    model.tb = reader.GetBoolean(14);
                }

                if (!reader.IsDBNull(15))
                {
                    model.qt1 = reader.GetBoolean(15);
                }

                if (!reader.IsDBNull(16))
                {
                    model.qt2 = reader.GetBoolean(16);
                }

                if (!reader.IsDBNull(17))
                {
                    model.qt3 = reader.GetBoolean(17);
                }

                if (!reader.IsDBNull(18))
                {
                    model.qt4 = reader.GetBoolean(18);
                }

                if (!reader.IsDBNull(19))
                {
                    model.qt5 = reader.GetBoolean(19);
                }

                if (!reader.IsDBNull(20))
                {
                    model.zx = reader.GetBoolean(20);
                }

                if (!reader.IsDBNull(21))
                {
                    model.syzt = reader.GetBoolean(21);
                }

                if (!reader.IsDBNull(22))
                {
                    // zt is read with GetByte, so the column must come back as a byte-sized type
                    // for this call to succeed.
                    model.zt = reader.GetByte(22);
                }

                if (!reader.IsDBNull(23))
                {
                    model.last_modified = reader.GetDateTime(23);
                }

                return model;
            }
            return null;
        }

        /// <summary>
        /// 根据条件获取数据实体
        /// </summary>
        public dm_qxgl_js_czdx_qx[] GetModels(string strWhere)
        {
            var strSql = new StringBuilder();
            strSql.Append("select * from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx");
            strSql.Append(" where (1=1) ").Append(strWhere);
            // strWhere follows where (1=1), e.g. " and jsid='R1'", and an empty value returns all
            // rows. The result is an exact-length array, empty rather than null when nothing
            // matches.
            var reader = DbHelper.ExecuteReader(strSql.ToString());
            List<dm_qxgl_js_czdx_qx> reslist = new List<dm_qxgl_js_czdx_qx>();
            while (reader.Read())
            {
                reslist.Add(this.GetModel(reader));
            }
            reader.Close();
            reader.Dispose();
            int reslen = reslist.Count;
            if (reslen == 0)
            {
                return new dm_qxgl_js_czdx_qx[0];
            }
            else
            {
                dm_qxgl_js_czdx_qx[] res = new dm_qxgl_js_czdx_qx[reslen];
                int ii = 0;
                foreach (var item in reslist)
                {
                    res[ii] = item;
                    ii++;
                }
                return res;
            }

        }

        /// <summary>
        /// 块批量数据提交:批量数据插入或者更新(按角色和操作对象)
        /// </summary>
        public int InsertUpdate(dm_qxgl_js_czdx_qx[] Models,string dwid,string jqid)
        {
            // Each model gets an IF EXISTS test on jsid and dxid, both escaped, which chooses the
            // update or the insert text. The blocks accumulate in the builder until a chunk is
            // sent.
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                strInsertUpdate.Append(" IF EXISTS(SELECT * FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx WHERE jsid = '" + SqlEscape(modelitm.jsid) + "' and dxid = '" + SqlEscape(modelitm.dxid) + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // A chunk is flushed once it holds 51 blocks, and the builder is then emptied so
                // nothing is sent twice. Example: 51 models go out in one call inside the loop,
                // and the trailing call is skipped because idl is back to 0.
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
            // Returns the submitted count, not rows affected; an empty array executes nothing.
            return Models.Length;
        }

        #endregion  BasicMethod


    }
}
