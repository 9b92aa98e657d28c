/*
 * Wraps an operator DataRow supplied at construction, and lets the caller attach three DataTables
 * later through GetCzdx, GetJs and GetGlmk. Those methods assign rather than fetch. Each table
 * property stays null until its method is called, and all setters are private.
 */
using System;
using System.Data;
namespace DataModels
{
    /// <summary>
    /// st_dm_qxgl_czy 操作员及其权限：第一个结果集的操作员行，另有关联模块、角色、操作员菜单三个表
    /// </summary>
    [Serializable]
    public class OperatorView
    {
        /// <summary>
        /// The row reference is stored as given; no column is read or checked here.
        /// </summary>
        public OperatorView(DataRow row)
        {
            Czy = row;
        }

        /// <summary>
        /// 操作员行(dm_qxgl_czy 的各列)
        /// </summary>
        public DataRow Czy { get; private set; }

        /// <summary>
        /// 操作员菜单（操作对象权限）
        /// </summary>
        public DataTable Czdx { get; private set; }

        /// <summary>
        /// 角色
        /// </summary>
        public DataTable Js { get; private set; }

        /// <summary>
        /// 关联模块
        /// </summary>
        public DataTable Glmk { get; private set; }

        /// <summary>
        /// Stores the reference passed in; a later call replaces it, and GetJs and GetGlmk behave
        /// the same way.
        /// </summary>
        public void GetCzdx(DataTable dt)
        {
            Czdx = dt;
        }

        public void GetJs(DataTable dt)
        {
            Js = dt;
        }

        public void GetGlmk(DataTable dt)
        {
            Glmk = dt;
        }
    }
}
