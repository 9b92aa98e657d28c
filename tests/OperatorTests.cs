/*
 * Exercises operator accounts and the permission tables against a live database: sign-in and
 * password changes, operator profiles, account upkeep with role links, and the role, module,
 * object-category, operation-object and operation-type stores. Helpers create fresh units, people,
 * roles and operators with new ids. Units and people are written by direct SQL, and operators
 * through OperatorAccess.AddSqlForValue, so each test builds its own rows. Permission tests link a
 * role to modules, categories and objects, then read the joined results back as DataSets and check
 * their flags.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using DataModels;
using DbSql;
using eroStandComm;
using JDBGeneral;
using Xunit;

namespace Tests
{
    public class OperatorTests
    {
        /// <summary>
        /// The remainder is taken before Math.Abs, so its magnitude is below 1,000,000,000 and
        /// Math.Abs cannot overflow on int.MinValue. The result ranges from 0 to 999,999,999.
        /// </summary>
        private static int NewInt()
        {
            return Math.Abs(Guid.NewGuid().GetHashCode() % 1000000000);
        }

        /// <summary>
        /// filter is a DataTable.Select expression; null returns every row.
        /// </summary>
        private static DataRow[] Rows(DataSet ds, string filter = null)
        {
            return ds.Tables[0].Select(filter);
        }

        private static string Hex(string plain)
        {
            // Produces the encoded form that the stored mm equals after UpdatePassWord, and that
            // the client password change expects for both the old and the new password.
            return EncryDec.encDESEncryptStrToHex(plain, DefaultValue.const_deskey);
        }

        /// <summary>单位和人员档案不属于本组作业，直接写入</summary>
        private static string NewUnit()
        {
            string dwid = Support.NewId();
            DbHelper.ExecuteSql("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm(dwid,mc,zt) values(@dwid,'测试单位',0)", DbHelper.MakeInParam("@dwid", dwid));
            return dwid;
        }

        private static PersonnelRecord NewPerson(string dwid)
        {
            var person = new PersonnelRecord { ryid = Support.NewId(), dwid = dwid, xm = "张三", xb = "男" };
            DbHelper.ExecuteSql("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_dw_rydm(ryid,dwid,xm,xb,zt) values(@ryid,@dwid,@xm,@xb,0)",
                DbHelper.MakeInParam("@ryid", person.ryid), DbHelper.MakeInParam("@dwid", dwid), DbHelper.MakeInParam("@xm", person.xm), DbHelper.MakeInParam("@xb", person.xb));
            return person;
        }

        private static Role NewRole()
        {
            var role = new Role { jsid = Support.NewId(), jsdm = Support.NewId(), jsmc = "调度", cjrq = DateTime.Now };
            new RoleRepository().Add(role);
            return role;
        }

        /// <summary>OperatorAccess.AddSqlForValue 建的操作员：带角色与单位，初始密码</summary>
        private static OperatorRecord NewOperator(string dwid, string jsid)
        {
            // mm '54321' is the initial password: IfInitPassword stays true until UpdatePassWord
            // changes it.
            var czy = new OperatorRecord { czyid = Support.NewId(), jsid = jsid, dwid = dwid, dm = Support.NewId(), xm = "王五", mm = "54321", cjrq = DateTime.Now };
            DbHelper.ExecuteSql(OperatorAccess.AddSqlForValue(czy));
            return czy;
        }

        /// <summary>OperatorAccess2 的帐户</summary>
        private static OperatorRecord NewAccount(string dwid, string ryid)
        {
            // For these accounts GetCzyidByCzydm resolves bjdm, and ValidateCheck refuses an empty
            // bjdm.
            return new OperatorRecord { czyid = Support.NewId(), ryid = ryid, dwid = dwid, bjdm = Support.NewId(), dm = Support.NewId(), mm = "54321", czyjbmc = "操作员", cjrq = DateTime.Now };
        }

        private static OperatorRoleRecord Link(OperatorRecord czy, Role role)
        {
            // dwid is copied from the operator, so the role link carries the same unit.
            return new OperatorRoleRecord { czyid = czy.czyid, jsid = role.jsid, dwid = czy.dwid };
        }

        [Fact]
        public void OperatorSignsInAndChangesPasswords()
        {
            string dwid = NewUnit();
            OperatorRecord czy = NewOperator(dwid, NewRole().jsid);
            var access = new OperatorAccess();
            string msg;

            Assert.Equal(czy.czyid, OperatorAccess.GetCzyidByCzydm(czy.dm));
            Assert.True(OperatorAccess.IfInitPassword(czy.czyid));
            Assert.True(OperatorAccess.CheckPassWord(czy.czyid, "54321"));

            // UpdatePassWord takes plain text and stores Hex of it. CheckPassWord also takes plain
            // text.
            OperatorAccess.UpdatePassWord(czy.czyid, "Secret1");
            Assert.False(OperatorAccess.IfInitPassword(czy.czyid));
            Assert.Equal(Hex("Secret1"), OperatorAccess.GetModel(czy.czyid).mm);
            Assert.True(OperatorAccess.CheckPassWord(czy.czyid, "Secret1"));
            Assert.True(access.CheckClientOperator(dwid, czy.dm, "Secret1", out msg));

            // Client format is czyid;old;new, with both passwords in Hex form. The old value
            // matches the stored encoded mm, so the reply is 'ok'.
            Assert.Equal("ok", access.UpdateOperatorPasswordForClient(czy.czyid + ";" + Hex("Secret1") + ";" + Hex("Other2")));
            Assert.True(OperatorAccess.CheckPassWord(czy.czyid, "Other2"));

            // Delete returns the affected count. Afterwards the code no longer resolves, and the
            // result is an empty string, not null.
            Assert.Equal(1, OperatorAccess.Delete(czy.czyid));
            Assert.Equal("", OperatorAccess.GetCzyidByCzydm(czy.dm));
        }

        [Fact]
        public void WrongPasswordAndUnknownCodeAreRefused()
        {
            string dwid = NewUnit();
            OperatorRecord czy = NewOperator(dwid, NewRole().jsid);
            OperatorAccess.UpdatePassWord(czy.czyid, "Secret1");
            var access = new OperatorAccess();
            string msg;

            // The check is case-sensitive: 'secret1' fails against 'Secret1'.
            Assert.False(OperatorAccess.CheckPassWord(czy.czyid, "secret1"));
            Assert.False(access.CheckClientOperator(dwid, czy.dm, "bad", out msg));
            // A known operator with a wrong password gets the password message. An unknown code
            // gets the unit-and-operator message instead.
            Assert.Equal("密码错！", msg);

            string unknown = Support.NewId();
            // An unknown code gives '' from GetCzyidByCzydm but null from GetCzyByCzydm.
            Assert.Equal("", OperatorAccess.GetCzyidByCzydm(unknown));
            Assert.Null(OperatorAccess.GetCzyByCzydm(unknown));
            Assert.False(OperatorAccess.CheckPassWord(unknown, "Secret1"));
            Assert.False(access.CheckClientOperator(dwid, unknown, "Secret1", out msg));
            Assert.Equal("你指定的单位和操作员不存在！", msg);
        }

        [Fact]
        public void ClientPasswordChangeRefusesAndTheAdministratorIsNeverDeleted()
        {
            OperatorRecord czy = NewOperator(NewUnit(), NewRole().jsid);
            var access = new OperatorAccess();

            // Reply codes, traced: '0' when there are only two parts, '1' for an unknown czyid,
            // and '2' when the old value does not match. Hex('54321') does not equal the initial
            // stored mm, so the reply is '2' and the password stays at its initial value.
            Assert.Equal("0", access.UpdateOperatorPasswordForClient(czy.czyid + ";54321"));
            Assert.Equal("1", access.UpdateOperatorPasswordForClient(Support.NewId() + ";54321;" + Hex("New1")));
            Assert.Equal("2", access.UpdateOperatorPasswordForClient(czy.czyid + ";" + Hex("54321") + ";" + Hex("New1")));
            Assert.True(OperatorAccess.IfInitPassword(czy.czyid));

            // Creates the 0000000000 record only when it is absent, so the test works whether or
            // not the record already exists.
            if (OperatorAccess.GetModel("0000000000") == null)
                DbHelper.ExecuteSql(OperatorAccess.AddSqlForValue(new OperatorRecord { czyid = "0000000000", dm = Support.NewId() }));
            // Delete on this czyid affects no rows and leaves zt at 0.
            Assert.Equal(0, OperatorAccess.Delete("0000000000"));
            Assert.Equal(0, OperatorAccess.GetModel("0000000000").zt);
        }

        [Fact]
        public void OperatorProfileCarriesModulesRolesAndPermissions()
        {
            // Builds one chain for the role: a module, a category, an object in that category with
            // an xz permission, and an operator linked to the role.
            Role role = NewRole();
            int mkid = NewInt();
            new ModuleDao().Add(new bz_glmk { mkid = mkid, cxmc = "车辆", syzt = true });
            new RoleModuleDao().Add(new dm_qxgl_js_glmk { jsid = role.jsid, mkid = mkid });
            string dxlbid = Support.NewId(), dxid = Support.NewId();
            new ObjectCategoryRepository().Add(new ObjectCategory { dxlbid = dxlbid, dxlbdm = dxlbid, syzt = true });
            new RoleObjectCategoryRepository().Add(new RoleObjectCategory { jsid = role.jsid, dxlbid = dxlbid, syzt = true });
            new OperationObjectDataAccess().Add(new OperationObjectModel { sjid = NewInt(), dxid = dxid, dxlbid = dxlbid, dxlbdm = dxlbid, dxmc = "车辆档案", syzt = true });
            new RoleOperationDao().Add(new dm_qxgl_js_czdx_qx { jsid = role.jsid, dxid = dxid, xz = true });
            OperatorRecord czy = NewOperator(NewUnit(), role.jsid);
            DbHelper.ExecuteSql(OperatorAccess2.InsertUpdateczyjs(new[] { Link(czy, role) }));

            // The profile bundles several tables: Czy for the operator row, Glmk for modules, Js
            // for roles and Czdx for object permissions reached through the role.
            OperatorView view = OperatorAccess.GetCzyByCzydm(czy.dm);
            Assert.Equal(czy.czyid, view.Czy["czyid"]);
            // mm reads back as the '54321' that was given to AddSqlForValue.
            Assert.Equal("54321", view.Czy["mm"]);
            Assert.Equal(mkid, Assert.Single(view.Glmk.Select())["mkid"]);
            Assert.Equal(role.jsid, Assert.Single(view.Js.Select())["jsid"]);
            DataRow permission = Assert.Single(view.Czdx.Select());
            Assert.Equal(dxid, permission["dxid"]);
            Assert.True((bool)permission["xz"]);
            // Permission flags that the link did not set read back as false.
            Assert.False((bool)permission["sc"]);

            czy.dm = Support.NewId();
            DbHelper.ExecuteSql(OperatorAccess.UpdateSqlForValue(czy));
            Assert.Equal(czy.dm, OperatorAccess.GetModel(czy.czyid).dm);
            // GetCzyByCond takes an extra where clause on the czy alias and an order column.
            OperatorRecord listed = Assert.Single(OperatorAccess.GetCzyByCond(" and czy.czyid='" + czy.czyid + "'", "czy.dm"));
            Assert.Equal(czy.dm, listed.dm);
            Assert.Equal(czy.dwid, listed.dwid);
        }

        [Fact]
        public void OperatorAccountIsAddedUpdatedListedAndDeleted()
        {
            string dwid = NewUnit();
            PersonnelRecord person = NewPerson(dwid);
            Role first = NewRole(), second = NewRole();
            OperatorRecord czy = NewAccount(dwid, person.ryid);
            // xb is changed before Add and the listing shows '女', so Add also writes the person
            // record.
            person.xb = "女";
            var access = new OperatorAccess2();

            // Add writes the person, the account and the role links, and returns a positive count.
            Assert.True(OperatorAccess2.Add(person, czy, new[] { Link(czy, first) }) > 0);
            Assert.True(access.Exists(czy.czyid));
            Assert.Equal(czy.dm, access.GetobjCzy(czy.czyid).dm);
            Assert.Equal(czy.czyid, OperatorAccess.GetCzyidByCzydm(czy.bjdm));
            string where = " and czy.czyid='" + czy.czyid + "'";
            DataRow row = Assert.Single(Rows(OperatorAccess2.GetDataSetList(where, "", "")));
            Assert.Equal("张三", row["xm"]);
            Assert.Equal("女", row["xb"]);

            czy.dm = Support.NewId();
            // Update replaces the role links: two links give two roles, and an empty array removes
            // them all.
            Assert.True(OperatorAccess2.Update(person, czy, new[] { Link(czy, first), Link(czy, second) }) > 0);
            Assert.Equal(czy.dm, OperatorAccess2.GetModel(czy.czyid).dm);
            Assert.Equal(2, OperatorAccess.GetCzyCzqx(czy.czyid).Js.Rows.Count);
            Assert.True(OperatorAccess2.Update(person, czy, new OperatorRoleRecord[0]) > 0);
            Assert.Equal(0, OperatorAccess.GetCzyCzqx(czy.czyid).Js.Rows.Count);

            // This instance UpdatePassWord takes the already-encoded value, unlike the static
            // OperatorAccess one, and CheckPassWord with plain 'abc' then passes.
            Assert.Equal(1, access.UpdatePassWord(czy.czyid, Hex("abc")));
            Assert.True(OperatorAccess.CheckPassWord(czy.czyid, "abc"));

            Assert.Equal(1, OperatorAccess2.Delete(czy.czyid));
            Assert.Null(OperatorAccess2.GetModel(czy.czyid));
            Assert.Empty(Rows(OperatorAccess2.GetDataSetList(where, "", "")));
        }

        [Fact]
        public void ValidateCheckRefusesDuplicateCodesAndASecondOperatorForAPerson()
        {
            string dwid = NewUnit();
            PersonnelRecord person = NewPerson(dwid);
            OperatorRecord first = NewAccount(dwid, person.ryid);
            OperatorAccess2.Add(person, first, new OperatorRoleRecord[0]);
            string msg;

            // The saved account passes against itself, so the duplicate checks skip its own row.
            Assert.True(OperatorAccess2.ValidateCheck(first, out msg));
            Assert.True(OperatorAccess2.ValidateCheck(NewAccount(dwid, Support.NewId()), out msg));

            OperatorRecord sameDm = NewAccount(dwid, Support.NewId());
            sameDm.dm = first.dm;
            // Each refusal below gets its own message: another account with first's dm, a second
            // account for the same ryid, and an empty bjdm.
            Assert.False(OperatorAccess2.ValidateCheck(sameDm, out msg));
            Assert.Contains("已经存在", msg);

            Assert.False(OperatorAccess2.ValidateCheck(NewAccount(dwid, person.ryid), out msg));
            Assert.Contains("已经有授权操作员身份", msg);

            OperatorRecord noCode = NewAccount(dwid, Support.NewId());
            noCode.bjdm = "";
            Assert.False(OperatorAccess2.ValidateCheck(noCode, out msg));
            Assert.Contains("代码不能为空", msg);
        }

        [Fact]
        public void RolesAreStoredListedEditedAndDeleted()
        {
            var repo = new RoleRepository();
            Role role = NewRole(), other = NewRole();
            Assert.True(repo.Exists(role.jsid));
            role.jsmc = "调度员";
            Assert.Equal(1, repo.Update(role));
            Assert.Equal("调度员", RoleRepository.GetModel(role.jsid).jsmc);
            Assert.Equal("调度员", Assert.Single(repo.GetModels(" and jsid='" + role.jsid + "'")).jsmc);
            // The DataSet listing takes the same where text, plus an int and a sort argument.
            Assert.Equal("调度员", Assert.Single(Rows(RoleRepository.GetDataSetList(" and jsid='" + role.jsid + "'", 0, "")))["jsmc"]);

            string czyid = Support.NewId();
            DbHelper.ExecuteSql(OperatorAccess2.InsertUpdateczyjs(new[] { new OperatorRoleRecord { czyid = czyid, jsid = role.jsid } }));
            // Lists every role for the operator, with syzt true only for the roles linked to that
            // czyid.
            DataSet byOperator = RoleRepository.GetDataSetList(czyid);
            Assert.True((bool)Assert.Single(Rows(byOperator, "jsid='" + role.jsid + "'"))["syzt"]);
            Assert.False((bool)Assert.Single(Rows(byOperator, "jsid='" + other.jsid + "'"))["syzt"]);

            string jsid = Support.NewId();
            // The '{0}' slot takes the role name. InsertUpdate runs the SQL held in the ArrayList.
            string insert = "insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js(jsid,jsmc,zt) values('" + jsid + "','{0}',0)";
            repo.InsertUpdate(new ArrayList { string.Format(insert, "安全员") }, "insert", jsid);
            Assert.Equal("安全员", RoleRepository.GetModel(jsid).jsmc);
            new RoleModuleDao().Add(new dm_qxgl_js_glmk { jsid = jsid, mkid = NewInt() });
            // Mode 'edit' also removes the role's module links, as the false Exists below shows.
            repo.InsertUpdate(new ArrayList { string.Format(insert, "安全主管") }, "edit", jsid);
            Assert.Equal("安全主管", Assert.Single(repo.GetModels(" and jsid='" + jsid + "'")).jsmc);
            Assert.False(new RoleModuleDao().Exists(jsid));
            // The statement names one column but supplies two values, so InsertUpdate throws and
            // the name stays '安全主管'.
            Assert.ThrowsAny<Exception>(() => repo.InsertUpdate(new ArrayList { "insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js(jsid) values('" + jsid + "','x')" }, "edit", jsid));
            Assert.Equal("安全主管", RoleRepository.GetModel(jsid).jsmc);

            new RoleOperationDao().Add(new dm_qxgl_js_czdx_qx { jsid = role.jsid, dxid = Support.NewId(), xz = true });
            new RoleModuleDao().Add(new dm_qxgl_js_glmk { jsid = role.jsid, mkid = NewInt() });
            // Deleting a role removes it, sets its operation-permission rows to zt 1 and removes
            // its module links.
            Assert.True(RoleRepository.Delete(role.jsid));
            Assert.Null(RoleRepository.GetModel(role.jsid));
            Assert.Equal(1, new RoleOperationDao().GetModel(role.jsid).zt);
            Assert.False(new RoleModuleDao().Exists(role.jsid));
        }

        [Fact]
        public void ModulesAndRoleModulesShowWhatARoleHas()
        {
            var modules = new ModuleDao();
            int m1 = NewInt(), m2 = NewInt(), m3 = NewInt();
            modules.Add(new bz_glmk { mkid = m1, cxmc = "车辆", syzt = true });
            // Modules are keyed by the int mkid, which is passed as text to Exists, GetModel and
            // Delete.
            Assert.True(modules.Exists(m1.ToString()));
            Assert.Equal(1, modules.Update(new bz_glmk { mkid = m1, cxmc = "车辆管理", syzt = true }));
            Assert.Equal("车辆管理", modules.GetModel(m1.ToString()).cxmc);
            // InsertUpdate updates m1 and inserts m2 in one call.
            modules.InsertUpdate(new[] { new bz_glmk { mkid = m1, cxmc = "车辆档案", syzt = true }, new bz_glmk { mkid = m2, cxmc = "人员", syzt = true } }, "", "");
            Assert.Equal("车辆档案", modules.GetModel(m1.ToString()).cxmc);
            Assert.Equal(2, modules.GetModels(" and mkid in (" + m1 + "," + m2 + ")").Length);
            modules.Add(new bz_glmk { mkid = m3, syzt = true });
            modules.Delete(m3.ToString());
            Assert.False(modules.Exists(m3.ToString()));

            string jsid = Support.NewId();
            var roleModules = new RoleModuleDao();
            roleModules.Add(new dm_qxgl_js_glmk { jsid = jsid, mkid = m1 });
            Assert.Equal(m1, roleModules.GetModel(jsid).mkid);
            // The role-module listing joins the module table, so each row carries the module's
            // cxmc.
            Assert.Equal("车辆档案", Assert.Single(Rows(RoleModuleDao.GetDataSetList(" and jsmk.jsid='" + jsid + "'", 1, "")))["cxmc"]);
            // Lists modules with syzt true only for those linked to jsid.
            DataSet shown = ModuleDao.GetDataSetList(jsid);
            Assert.True((bool)Assert.Single(Rows(shown, "mkid=" + m1))["syzt"]);
            Assert.False((bool)Assert.Single(Rows(shown, "mkid=" + m2))["syzt"]);

            // Delete by jsid returns the number of links removed, one here.
            Assert.Equal(1, roleModules.Delete(jsid));
            Assert.False(roleModules.Exists(jsid));
        }

        [Fact]
        public void RoleWithThreeModulesKeepsThree()
        {
            string jsid = Support.NewId();
            var roleModules = new RoleModuleDao();
            dm_qxgl_js_glmk[] links = Enumerable.Range(0, 3).Select(i => new dm_qxgl_js_glmk { jsid = jsid, mkid = NewInt(), bbh = DateTime.Now }).ToArray();

            // Running InsertUpdate twice with the same links still leaves three rows, so existing
            // links are updated, not duplicated.
            roleModules.InsertUpdate(links, "", "");
            roleModules.InsertUpdate(links, "", "");
            Assert.Equal(1, roleModules.Update(links[1]));

            int[] kept = roleModules.GetModels(" and jsid='" + jsid + "'").Select(x => x.mkid).OrderBy(x => x).ToArray();
            Assert.Equal(links.Select(x => x.mkid).OrderBy(x => x), kept);
        }

        [Fact]
        public void ObjectCategoriesAndRoleCategoriesShowWhatARoleHas()
        {
            var categories = new ObjectCategoryRepository();
            string c1 = Support.NewId(), c2 = Support.NewId();
            categories.Add(new ObjectCategory { dxlbid = c1, dxlbdm = c1, dxlbmc = "车辆", syzt = true });
            Assert.True(categories.Exists(c1));
            Assert.Equal(1, categories.Update(new ObjectCategory { dxlbid = c1, dxlbdm = c1, dxlbmc = "车辆类", syzt = true }));
            Assert.Equal("车辆类", categories.GetModel(c1).dxlbmc);
            categories.InsertUpdate(new[] { new ObjectCategory { dxlbid = c1, dxlbdm = c1, dxlbmc = "车辆对象", syzt = true }, new ObjectCategory { dxlbid = c2, dxlbdm = c2, dxlbmc = "人员", syzt = true } }, "", "");
            Assert.Equal("车辆对象", categories.GetModel(c1).dxlbmc);
            Assert.Equal(2, categories.GetModels(" and dxlbid in ('" + c1 + "','" + c2 + "')").Length);

            string jsid = Support.NewId();
            var roleCategories = new RoleObjectCategoryRepository();
            roleCategories.Add(new RoleObjectCategory { jsid = jsid, dxlbid = c1, syzt = true });
            Assert.Equal(c1, roleCategories.GetModel(jsid).dxlbid);
            DataSet shown = ObjectCategoryRepository.GetDataSetList(jsid);
            Assert.True((bool)Assert.Single(Rows(shown, "dxlbid='" + c1 + "'"))["syzt"]);
            Assert.False((bool)Assert.Single(Rows(shown, "dxlbid='" + c2 + "'"))["syzt"]);

            // Adds c2 and switches c1 to syzt false for the role; both rows stay.
            roleCategories.InsertUpdate(new[] { new RoleObjectCategory { jsid = jsid, dxlbid = c2, syzt = true }, new RoleObjectCategory { jsid = jsid, dxlbid = c1, syzt = false } }, "", "");
            Assert.True(Assert.Single(roleCategories.GetModels(" and jsid='" + jsid + "' and dxlbid='" + c2 + "'")).syzt);
            int all;
            // With the trailing 1, one row comes back while all reports the 2 matching rows.
            Assert.Single(Rows(roleCategories.GetDataSetList(" and jsid='" + jsid + "'", 0, "", 1, out all)));
            Assert.Equal(2, all);

            // Delete by jsid returns 2, one for each category link.
            Assert.Equal(2, roleCategories.Delete(jsid));
            Assert.False(roleCategories.Exists(jsid));
            Assert.Equal(1, categories.Delete(c2));
            Assert.False(categories.Exists(c2));
        }

        [Fact]
        public void OperationObjectsAndTheRolePermissionGrid()
        {
            string lb = Support.NewId();
            new ObjectCategoryRepository().Add(new ObjectCategory { dxlbid = lb, dxlbdm = lb, syzt = true });
            var objects = new OperationObjectDataAccess();
            var o1 = new OperationObjectModel { sjid = NewInt(), dxid = Support.NewId(), dxlbid = lb, dxlbdm = lb, dxmc = "车辆档案", syzt = true };
            var o2 = new OperationObjectModel { sjid = NewInt(), dxid = Support.NewId(), dxlbid = lb, dxlbdm = lb, dxmc = "驾驶员", syzt = true };
            objects.Add(o1);
            Assert.True(objects.Exists(o1.sjid.ToString()));
            o1.dxmc = "车辆台账";
            Assert.Equal(1, objects.Update(o1));
            Assert.Equal("车辆台账", objects.GetModel(o1.sjid.ToString()).dxmc);
            o1.dxmc = "车辆资料";
            objects.InsertUpdate(new[] { o1, o2 }, "", "");
            Assert.Equal("车辆资料", objects.GetModel(o1.sjid.ToString()).dxmc);
            Assert.Equal(2, objects.GetModels(" and dxlbid='" + lb + "'").Length);

            string jsid = Support.NewId();
            var permissions = new RoleOperationDao();
            permissions.Add(new dm_qxgl_js_czdx_qx { jsid = jsid, dxid = o1.dxid, xz = true });
            Assert.True(permissions.GetModel(jsid).xz);
            // The grid lists every object in category lb with the role's xz flag: true for o1, and
            // false for o2, which has no permission row.
            DataSet grid = OperationObjectDataAccess.GetDataSetList("", jsid, lb);
            Assert.Equal(2, grid.Tables[0].Rows.Count);
            Assert.True((bool)Assert.Single(Rows(grid, "dxid='" + o1.dxid + "'"))["xz"]);
            Assert.False((bool)Assert.Single(Rows(grid, "dxid='" + o2.dxid + "'"))["xz"]);
            // Extra filters refer to the object table by the bz alias.
            Assert.Equal(o1.dxid, Assert.Single(Rows(OperationObjectDataAccess.GetDataSetList(" and bz.dxmc like '车辆%'", jsid, lb)))["dxid"]);
            // With no jsid, every object is listed and none has xz true.
            DataSet plain = OperationObjectDataAccess.GetDataSetList("", "", lb);
            Assert.Equal(2, plain.Tables[0].Rows.Count);
            Assert.Empty(Rows(plain, "xz=true"));

            // Adds a cx row for o2 and updates o1's row to set xg, which leaves two rows for the
            // role.
            permissions.InsertUpdate(new[] { new dm_qxgl_js_czdx_qx { jsid = jsid, dxid = o2.dxid, cx = true }, new dm_qxgl_js_czdx_qx { jsid = jsid, dxid = o1.dxid, xg = true } }, "", "");
            int all;
            Assert.Single(Rows(permissions.GetDataSetList(" and jsid='" + jsid + "'", 0, "", 1, out all)));
            Assert.Equal(2, all);
            Assert.True(Assert.Single(permissions.GetModels(" and jsid='" + jsid + "' and dxid='" + o1.dxid + "'")).xg);

            Assert.Equal(1, objects.Delete(o2.sjid.ToString()));
            Assert.False(objects.Exists(o2.sjid.ToString()));
            // Delete by jsid removes both permission rows.
            Assert.Equal(2, permissions.Delete(jsid));
            Assert.False(permissions.Exists(jsid));
        }

        [Fact]
        public void OperationTypesAreStoredListedAndDeleted()
        {
            var types = new OperationTypeDataAccess();
            var t1 = new OperationTypeModel { lxid = Support.NewId(), sx = "1", lxdm = "xz", lxmc = "新增", yyzt = true };
            var t2 = new OperationTypeModel { lxid = Support.NewId(), sx = "2", lxdm = "xg", lxmc = "修改", yyzt = true };
            types.Add(t1);
            Assert.True(types.Exists(t1.lxid));
            t1.lxmc = "新增记录";
            Assert.Equal(1, types.Update(t1));
            Assert.Equal("新增记录", types.GetModel(t1.lxid).lxmc);
            t1.lxmc = "添加";
            types.InsertUpdate(new[] { t1, t2 }, "", "");
            Assert.Equal("添加", types.GetModel(t1.lxid).lxmc);
            string where = " and lxid in ('" + t1.lxid + "','" + t2.lxid + "')";
            Assert.Equal(2, types.GetModels(where).Length);

            int all;
            // As in the other listings, the trailing 1 yields one row while all counts both; the
            // row returned is t1.
            Assert.Equal(t1.lxid, Assert.Single(Rows(types.GetDataSetList(where, 1, "", 1, out all)))["lxid"]);
            Assert.Equal(2, all);

            Assert.Equal(1, types.Delete(t2.lxid));
            Assert.False(types.Exists(t2.lxid));
            Assert.Null(types.GetModel(t2.lxid));
        }
    }
}
