/*
 * Reads rows of the vw_user view, in the database named by DbHelper._DataBaseWhgj, into vw_user
 * objects. GetUsers builds a filtered, ordered query and collects every row. GetUser fetches the
 * row whose dw_dwid equals an id, and CheckYhsf builds on GetUser to decide whether that id may
 * log in. Both query methods pass each positioned reader row to LoadFromReader, which reads
 * columns by position, so the view's column order must match those indexes.
 */
using DataModels;
using JDBGeneral;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace DbSql
{
    public class User
    {
        public IList<vw_user> GetUsers(string strWhere, string strOrder)
        {
            IList<vw_user> lstUser = new List<vw_user>();
            // The constant 1=1 condition lets strWhere be appended as extra and-clauses. For
            // example, strWhere " and dw_zt=1" with strOrder "dw_dm" yields "... where 1=1  and
            // dw_zt=1 order by dw_dm".
            string strSql = " select * from " + DbHelper._DataBaseWhgj + ".dbo.vw_user where 1=1 ";
            // strWhere must begin with its own connective such as " and ", since it is joined with
            // no separator. Null or empty strWhere or strOrder simply omits that clause.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql = strSql + strWhere;
            }
            if (!string.IsNullOrEmpty(strOrder))
            {
                strSql = strSql + " order by " + strOrder;
            }

            using (DbDataReader reader = DbHelper.ExecuteReader(strSql))
            {
                // 循环填充实体类
                while (reader.Read())
                {
                    // Each row becomes a new object, so an empty result gives an empty list, not
                    // null.
                    vw_user user = LoadFromReader(reader);

                    lstUser.Add(user);
                }
                //关闭临时对象
                reader.Close();
            }

            return lstUser;
        }
        /// <summary>
        /// 辅助方法，通过SqlDataReader读取数据库中的数据，生成vw_user实体类对象
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static vw_user LoadFromReader(DbDataReader reader)
        {
            // Column 0 is read without a null check, so dw_dwid must never be NULL in the view.
            // Other NULL columns leave the object's default values. A null or closed reader yields
            // an empty object instead of throwing.
            vw_user user = new vw_user();


            if (reader != null && (!reader.IsClosed))
            {
                user.dw_dwid = reader.GetString(0);
                if (!reader.IsDBNull(1)) user.dw_dqid = reader.GetString(1);
                if (!reader.IsDBNull(2)) user.dw_dm = reader.GetString(2);
                if (!reader.IsDBNull(3)) user.dw_mc = reader.GetString(3);
                if (!reader.IsDBNull(4)) user.dw_lxdh = reader.GetString(4);
                if (!reader.IsDBNull(5)) user.dw_lxr = reader.GetString(5);
                if (!reader.IsDBNull(6)) user.dw_jcd = reader.GetString(6);
                if (!reader.IsDBNull(7)) user.dw_sd = reader.GetBoolean(7);
                if (!reader.IsDBNull(8)) user.dw_zt = reader.GetByte(8);
                if (!reader.IsDBNull(9)) user.dq_xzdqid = reader.GetString(9);
                if (!reader.IsDBNull(10)) user.dq_bm = reader.GetString(10);
                if (!reader.IsDBNull(11)) user.dq_dqmc = reader.GetString(11);
                if (!reader.IsDBNull(12)) user.dq_lb1 = reader.GetString(12);
                if (!reader.IsDBNull(13)) user.dq_lb2 = reader.GetString(13);
                if (!reader.IsDBNull(14)) user.dq_lb3 = reader.GetString(14);
                if (!reader.IsDBNull(16)) user.dq_sd = reader.GetBoolean(16);
                if (!reader.IsDBNull(17)) user.dq_zt = reader.GetByte(17);
                if (!reader.IsDBNull(18)) user.dq_fhdqmc = reader.GetString(18);
                if (!reader.IsDBNull(19)) user.dqid_xq = reader.GetString(19);
                if (!reader.IsDBNull(20)) user.gl = reader.GetBoolean(20);
                if (!reader.IsDBNull(21)) user.gl_jb = reader.GetByte(21);
                if (!reader.IsDBNull(22)) user.gl_jbmc = reader.GetString(22);
                if (!reader.IsDBNull(23)) user.xzdqid_xq = reader.GetString(23);
                if (!reader.IsDBNull(24)) user.lid = reader.GetString(24);
                if (!reader.IsDBNull(25)) user.lid_f = reader.GetString(25);

            }
            return user;
        }
        /// <summary>
        /// 通过用户id 获取 用户实体
        /// </summary>
        /// <param name="strYhid"></param>
        /// <returns></returns>
        public static vw_user GetUser(string strYhid)
        {
            vw_user user = null;
            // Single quotes in the id are doubled so the value stays inside the SQL string
            // literal. A null id is searched as an empty string.
            using (DbDataReader reader = DbHelper.ExecuteReader(" select * from " + DbHelper._DataBaseWhgj + ".dbo.vw_user where dw_dwid='" + (strYhid ?? string.Empty).Replace("'", "''") + "'"))
            {
                // Only the first matching row is used, and with no match the method returns null.
                if (reader.Read())
                {
                    user = LoadFromReader(reader);
                }
                reader.Close();
            }
            return user;
        }
        /// <summary>
        /// 通过用户id 检查用户是否可以登录
        /// </summary>
        /// <param name="strYhid"></param>
        /// <returns></returns>
        public static bool CheckYhsf(string strYhid)
        {
            bool blnOK = true;

            vw_user vw_User = GetUser(strYhid);

            // An id with no row fails at once.
            if (vw_User == null)
            {
                return false;
            }
            // The checks only ever clear blnOK, so login is refused when dw_dwid is empty or
            // either dw_sd or dq_sd is true.
            if (string.IsNullOrEmpty(vw_User.dw_dwid))
            {
                blnOK = false;
            }
            if (vw_User.dw_sd)
            {
                blnOK = false;
            }
            if (vw_User.dq_sd)
            {
                blnOK = false;
            }


            return blnOK;
        }

    }
}
