/*
 * Checks the users, units, unit places, companies, personnel and JSON-to-TreeView binding against
 * the database through DbHelper. Append submits a company, a unit and a place in one "append" call
 * to Dmdwdm.SubmitDwxx, all keyed by the same new id, so later lookups by dwid reach all three.
 * Places form a hierarchy through strings: a child's lid is its parent's lid plus two characters,
 * and its lid_f is the parent's lid. Each test starts from new root ids or a new region, so
 * hierarchy moves, region-scoped lists and counts see only that test's rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using DataModels;
using DbSql;
using JDBGeneral;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 用户、单位、单位层级、公司与人员
    /// </summary>
    public class UnitTests
    {
        /// <summary>
        /// CompanyGuid and CompanySn both equal dwid, and the name is prefixed, so tests can
        /// predict what they read back.
        /// </summary>
        private static tblDicCompany Company(string dwid)
        {
            return new tblDicCompany { CompanyGuid = dwid, CompanySn = dwid, CompanyName = "公司" + dwid, InsertDatetime = DateTime.Now };
        }

        private static dm_dwdm Unit(string dwid, string dqid)
        {
            // dm equals dwid, so GetModelForDm can be called with dwid. gl and gl_jb of 2 come
            // back through vw_user.
            return new dm_dwdm { dwid = dwid, dqid = dqid, dm = dwid, mc = "单位" + dwid, gl = true, gl_jb = 2, lxr = "张三", cjrq = DateTime.Now, last_modified = DateTime.Now };
        }

        /// <summary>
        /// zlxh is the order among siblings. SubmitDwxx is expected to refuse a repeated zlxh under
        /// one lid_f, and getTreeforCompany orders children by it.
        /// </summary>
        private static dm_gsdm Place(string dwid, string lid, string lid_f, byte zlxh)
        {
            return new dm_gsdm { dwid = dwid, lid = lid, lid_f = lid_f, zlxh = zlxh };
        }

        /// <summary>
        /// 以"append"方式提交一个新单位(公司、单位、层级)，返回其dwid
        /// </summary>
        private static string Append(string lid, string lid_f, byte zlxh, string dqid = null)
        {
            string dwid = Support.NewId();
            string errmsg;
            Assert.True(Dmdwdm.SubmitDwxx("append", Company(dwid), Unit(dwid, dqid), Place(dwid, lid, lid_f, zlxh), out errmsg), errmsg);
            return dwid;
        }

        /// <summary>
        /// Inserts a region row with sd 0 through a parameter for dqid. The names given here come
        /// back as dq_dqmc and dq_fhdqmc in vw_user and as dqfhmc in the unit list.
        /// </summary>
        private static string NewRegion()
        {
            string dqid = Support.NewId();
            DbHelper.ExecuteSql("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_xzdq(dqid,bm,dqmc,lb1,sd,dqfhmc) values(@dqid,'150300','乌海市','市',0,'内蒙古乌海市')",
                DbHelper.MakeInParam("@dqid", dqid));
            return dqid;
        }

        /// <summary>
        /// Setting sd to 1 on the region is what makes CheckYhsf refuse a unit in it, even when the
        /// unit itself is unlocked.
        /// </summary>
        private static void LockRegion(string dqid)
        {
            DbHelper.ExecuteSql("update " + DbHelper._DataBaseWhgj + ".dbo.dm_xzdq set sd=1 where dqid=@dqid", DbHelper.MakeInParam("@dqid", dqid));
        }

        [Fact]
        public void UsersAreListedReadAndAllowedToLogIn()
        {
            string dqid = NewRegion();
            string lid = Support.NewId(), lid_f = Support.NewId();
            string dwid = Append(lid, lid_f, 1, dqid);

            // The where text begins with " and " and scopes users to the new region, so exactly
            // one user comes back; "dw_dm" is the ordering column.
            IList<vw_user> users = new User().GetUsers(" and dw_dqid='" + dqid + "'", "dw_dm");
            vw_user user = Assert.Single(users);
            Assert.Equal(dwid, user.dw_dwid);
            Assert.Equal("单位" + dwid, user.dw_mc);
            Assert.Equal("张三", user.dw_lxr);
            Assert.Equal(dqid, user.dq_xzdqid);
            Assert.Equal("乌海市", user.dq_dqmc);
            Assert.Equal("内蒙古乌海市", user.dq_fhdqmc);
            Assert.True(user.gl);
            Assert.Equal(2, user.gl_jb);
            Assert.Equal(lid_f, user.lid_f);

            // GetUser(dwid) exposes the place's lid and returns null for an unknown id.
            Assert.Equal(lid, User.GetUser(dwid).lid);
            Assert.Null(User.GetUser(Support.NewId()));
            Assert.True(User.CheckYhsf(dwid));
        }

        /// <summary>
        /// CheckYhsf must be false for an unknown id, false while the unit's sd is set, true once
        /// it is cleared, and false again after its region is locked.
        /// </summary>
        [Fact]
        public void CheckYhsfRefusesUnknownAndLockedUnitsAndRegions()
        {
            Assert.False(User.CheckYhsf(Support.NewId()));

            string dqid = NewRegion();
            string dwid = Append(Support.NewId(), Support.NewId(), 1, dqid);
            dm_dwdm unit = Dmdwdm.GetModel(dwid);
            unit.sd = true;
            new Dmdwdm().Update(unit);
            Assert.False(User.CheckYhsf(dwid));

            unit.sd = false;
            new Dmdwdm().Update(unit);
            Assert.True(User.CheckYhsf(dwid));
            LockRegion(dqid);
            Assert.False(User.CheckYhsf(dwid));
        }

        [Fact]
        public void UnitsAreAddedReadUpdatedListedUpsertedAndDeleted()
        {
            string dqid = NewRegion();
            string dwid = Support.NewId();
            var dal = new Dmdwdm();
            // Add and Update return the affected-row count, which is 1 for one unit.
            Assert.Equal(1, dal.Add(Unit(dwid, dqid)));
            Assert.True(Dmdwdm.Exists(dwid));

            dm_dwdm read = Dmdwdm.GetModel(dwid);
            Assert.Equal("单位" + dwid, read.mc);
            Assert.True(read.gl);
            read.mc = "改名单位";
            read.sd = true;
            Assert.Equal(1, dal.Update(read));
            string msg;
            // On success, GetModelForDm sets msg to an empty string; here the lookup key is dm,
            // which equals dwid.
            read = Dmdwdm.GetModelForDm(dwid, out msg);
            Assert.Equal("", msg);
            Assert.Equal("改名单位", read.mc);
            Assert.True(read.sd);

            // The list joins the region, so dqfhmc appears next to the unit's mc. The where text
            // refers to the unit table through the alias dwdm.
            DataTable list = Dmdwdm.GetDataSetList(" and dwdm.dqid='" + dqid + "'", "", "").Tables[0];
            Assert.Equal("改名单位", ((DataRow)Assert.Single(list.Rows))["mc"]);
            Assert.Equal("内蒙古乌海市", list.Rows[0]["dqfhmc"]);

            string other = Support.NewId();
            read.mc = "再改名";
            // The first statement updates the existing unit and the second inserts other in the
            // same region, so the region list grows to 2.
            DbHelper.ExecuteSql(Dmdwdm.InsertUpdateSqlForValue(read));
            DbHelper.ExecuteSql(Dmdwdm.InsertUpdateSqlForValue(Unit(other, dqid)));
            Assert.Equal("再改名", Dmdwdm.GetModel(dwid).mc);
            Assert.Equal(2, Dmdwdm.GetDataSetList(" and dwdm.dqid='" + dqid + "'", "", "").Tables[0].Rows.Count);

            // Delete keeps the row and sets zt to 1, so GetModel still finds it. GetModelForDm
            // treats it as absent and returns null with the not-found message.
            Assert.Equal(1, dal.Delete(dwid));
            Assert.Equal(1, Dmdwdm.GetModel(dwid).zt);
            Assert.Null(Dmdwdm.GetModelForDm(dwid, out msg));
            Assert.Equal("提供的单位代码不存在！", msg);
            Assert.False(Dmdwdm.Exists(Support.NewId()));
        }

        /// <summary>
        /// Two units with the same dm make GetModelForDm return null with the not-unique message.
        /// dqid is null here, so Add is expected to accept a unit with no region.
        /// </summary>
        [Fact]
        public void GetModelForDmRefusesACodeTwoUnitsShare()
        {
            string dm = Support.NewId();
            var dal = new Dmdwdm();
            foreach (string dwid in new[] { Support.NewId(), Support.NewId() })
            {
                dm_dwdm unit = Unit(dwid, null);
                unit.dm = dm;
                dal.Add(unit);
            }
            string msg;
            Assert.Null(Dmdwdm.GetModelForDm(dm, out msg));
            Assert.Equal("提供的单位代码不唯一！", msg);
        }

        /// <summary>
        /// Worked example: root R; b sits at R01 under R, and c at R0101 under R01. Editing b to
        /// lid O01 under O must re-prefix c to lid O0101 with lid_f O01. DelOne then removes b's
        /// place row, sets b's unit zt to 1, and leaves c's place in place.
        /// </summary>
        [Fact]
        public void SubmitDwxxAppendsMovesWithDescendantsAndDeletes()
        {
            string root = Support.NewId(), other = Support.NewId();
            Append(root, Support.NewId(), 1);
            Append(other, Support.NewId(), 1);
            string b = Append(root + "01", root, 1);
            string c = Append(root + "0101", root + "01", 1);
            Assert.Equal("公司" + b, TblDicCompany.GetModel(b).CompanyName);
            Assert.Equal(root, Dmgsdm.GetModel(b).lid_f);

            // b 及其下级 c 移到 other 之下
            tblDicCompany company = Company(b);
            company.CompanyName = "新公司";
            string errmsg;
            Assert.True(Dmdwdm.SubmitDwxx("edit", company, Unit(b, null), Place(b, other + "01", other, 1), out errmsg), errmsg);
            Assert.Equal("新公司", TblDicCompany.GetModel(b).CompanyName);
            Assert.Equal(other, Dmgsdm.GetModel(b).lid_f);
            dm_gsdm moved = Dmgsdm.GetModel(c);
            Assert.Equal(other + "0101", moved.lid);
            Assert.Equal(other + "01", moved.lid_f);

            Assert.True(Dmdwdm.DelOne(b, "czy1", "管理员", out errmsg), errmsg);
            Assert.Null(Dmgsdm.GetModel(b));
            Assert.Equal(1, Dmdwdm.GetModel(b).zt);
            Assert.NotNull(Dmgsdm.GetModel(c));
        }

        /// <summary>
        /// A taken CompanySn and an empty name are reported together in one errmsg, so validation
        /// gathers every failure before it returns.
        /// </summary>
        [Fact]
        public void SubmitDwxxRefusesTakenCodesEmptyNamesTakenOrderAndIncompleteRoutes()
        {
            string root = Support.NewId();
            string taken = Append(root, Support.NewId(), 1);
            string dwid = Support.NewId();
            string errmsg;

            tblDicCompany company = Company(dwid);
            company.CompanySn = taken;
            company.CompanyName = "";
            Assert.False(Dmdwdm.SubmitDwxx("append", company, Unit(dwid, null), Place(dwid, root + "01", root, 1), out errmsg));
            Assert.Contains("单位代码已经存在", errmsg);
            Assert.Contains("单位名称不能为空", errmsg);

            // R01 now holds zlxh 1 under root, so a new place at R02 with the same zlxh and parent
            // is refused.
            Append(root + "01", root, 1);
            Assert.False(Dmdwdm.SubmitDwxx("append", Company(dwid), Unit(dwid, null), Place(dwid, root + "02", root, 1), out errmsg));
            Assert.Contains("组内序号已经存在", errmsg);

            // With xl set the place is a route. Only xl_xz is filled, so the test expects errors
            // for the missing first-stop area and last-stop name, but none for 线长.
            dm_gsdm route = Place(dwid, root + "02", root, 2);
            route.xl = true;
            route.xl_xz = "12km";
            Assert.False(Dmdwdm.SubmitDwxx("append", Company(dwid), Unit(dwid, null), route, out errmsg));
            Assert.DoesNotContain("线长", errmsg);
            Assert.Contains("首站区域", errmsg);
            Assert.Contains("末站名称", errmsg);
            // After every refused submit, neither the unit nor the company may have been stored.
            Assert.Null(Dmdwdm.GetModel(dwid));
            Assert.Null(TblDicCompany.GetModel(dwid));
        }

        /// <summary>
        /// b1 has zlxh 3 and b2 has zlxh 2, so children are expected in the order b2, b1. Node text
        /// is "(dm)mc" and the value is dwid and lid joined by a full-width semicolon.
        /// </summary>
        [Fact]
        public void CompanyTreeFillsATreeViewFromTheGivenUnitDown()
        {
            string root = Support.NewId();
            string r = Append(root, root, 1);     // 顶级单位的上级ID是它自己
            string b1 = Append(root + "01", root, 3);
            string b2 = Append(root + "02", root, 2);
            string c = Append(root + "0101", root + "01", 1);

            var tree = new TreeView();
            Dmdwdm.getTreeforCompany(tree.Nodes, r);
            TreeNode top = (TreeNode)Assert.Single(tree.Nodes);
            Assert.Equal("(" + r + ")单位" + r, top.Text);
            Assert.Equal(r + "；" + root, top.Value);
            Assert.Equal(new[] { b2, b1 }, new[] { top.ChildNodes[0].Value.Split('；')[0], top.ChildNodes[1].Value.Split('；')[0] });
            Assert.Empty(top.ChildNodes[0].ChildNodes);
            Assert.Equal(c + "；" + root + "0101", ((TreeNode)Assert.Single(top.ChildNodes[1].ChildNodes)).Value);

            // Rebinding from b1 must leave one top node, so nodes from the earlier call do not
            // remain, and b1 keeps its single child c.
            Dmdwdm.getTreeforCompany(tree.Nodes, b1);
            top = (TreeNode)Assert.Single(tree.Nodes);
            Assert.Equal(b1 + "；" + root + "01", top.Value);
            Assert.Single(top.ChildNodes);
        }

        /// <summary>
        /// For an object, each property becomes a node: a scalar shows as "key:value", and an
        /// object or array shows its key with children. For an array, each element becomes a node;
        /// a scalar element shows its bare value. In the first JSON, dw's second child is ry, then
        /// its first element, then "xm:…".
        /// </summary>
        [Fact]
        public void JsonBindsToATreeViewFromAnObjectAndFromAnArray()
        {
            var tree = new TreeView();
            DwdmJsonTree.BindTreeView(tree, "{\"mc\":\"一公司\",\"dw\":{\"dm\":\"01\",\"ry\":[{\"xm\":\"张三\"}]}}");
            Assert.Equal(2, tree.Nodes.Count);
            Assert.Equal("mc:一公司", tree.Nodes[0].Text);
            TreeNode dw = tree.Nodes[1];
            Assert.Equal("dw", dw.Text);
            Assert.Equal("dm:01", dw.ChildNodes[0].Text);
            Assert.Equal("xm:张三", dw.ChildNodes[1].ChildNodes[0].ChildNodes[0].Text);

            // Rebinding replaces the nodes: two array elements give exactly two top nodes, and
            // each object element holds its properties as children.
            DwdmJsonTree.BindTreeView(tree, "[{\"dm\":\"01\"},{\"dm\":\"02\",\"dq\":{\"mc\":\"乌海\"}}]");
            Assert.Equal(2, tree.Nodes.Count);
            Assert.Equal("dm:01", tree.Nodes[0].ChildNodes[0].Text);
            Assert.Equal("dq", tree.Nodes[1].ChildNodes[1].Text);
            Assert.Equal("mc:乌海", tree.Nodes[1].ChildNodes[1].ChildNodes[0].Text);

            // A nested array under bq yields the element nodes 甲 and 乙 below the bq node, which
            // sits under the second top-level element.
            DwdmJsonTree.BindTreeView(tree, "[\"01\",{\"bq\":[\"甲\",\"乙\"]}]");
            Assert.Equal("01", tree.Nodes[0].Text);
            Assert.Equal("乙", tree.Nodes[1].ChildNodes[0].ChildNodes[1].Text);
        }

        /// <summary>
        /// Companies set no yhid themselves, so both are tied to the new yhid before the filtered
        /// count is checked. Exists looks companies up by CompanySn.
        /// </summary>
        [Fact]
        public void CompaniesAreAddedUpdatedFilteredAndUpserted()
        {
            string yhid = Support.NewId();
            tblDicCompany first = Company(Support.NewId()), second = Company(Support.NewId());
            TblDicCompany.Add(first);
            TblDicCompany.Add(second);
            Support.SetTenant(DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany", "CompanyGuid", first.CompanyGuid, yhid);
            Support.SetTenant(DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany", "CompanyGuid", second.CompanyGuid, yhid);
            Assert.True(TblDicCompany.Exists(first.CompanySn));
            Assert.False(TblDicCompany.Exists(Support.NewId()));

            first.CompanyName = "改一";
            TblDicCompany.Update(first);
            Assert.Equal("改一", TblDicCompany.GetModel(first.CompanyGuid).CompanyName);
            second.CompanyMemo = "备注";
            TblDicCompany.Update(new List<tblDicCompany> { second });
            Assert.Equal("备注", TblDicCompany.GetModel(second.CompanyGuid).CompanyMemo);

            Assert.Equal(2, TblDicCompany.GetModelFilter(yhid, "").Count);
            Assert.Equal("改一", Assert.Single(TblDicCompany.GetModelFilter(yhid, " and CompanySn='" + first.CompanySn + "'")).CompanyName);

            first.CompanyName = "改二";
            DbHelper.ExecuteSql(TblDicCompany.InsertUpdateSqlForValue(first));
            tblDicCompany third = Company(Support.NewId()), fourth = Company(Support.NewId());
            DbHelper.ExecuteSql(TblDicCompany.InsertUpdateSqlForValue(third));
            second.CompanyName = "改三";
            // second exists and fourth does not, so the batch updates one and inserts the other.
            DbHelper.ExecuteSql(TblDicCompany.InsertUpdateSqlForValue(new List<tblDicCompany> { second, fourth }));
            Assert.Equal("改二", TblDicCompany.GetModel(first.CompanyGuid).CompanyName);
            Assert.Equal("改三", TblDicCompany.GetModel(second.CompanyGuid).CompanyName);
            Assert.Equal("公司" + third.CompanyGuid, TblDicCompany.GetModel(third.CompanyGuid).CompanyName);
            Assert.Equal("公司" + fourth.CompanyGuid, TblDicCompany.GetModel(fourth.CompanyGuid).CompanyName);
            // sameSn reuses fourth's CompanySn under a new guid. The test expects the batch upsert
            // to match on CompanySn, so fourth's row takes sameSn's name.
            tblDicCompany sameSn = Company(Support.NewId());
            sameSn.CompanySn = fourth.CompanySn;
            DbHelper.ExecuteSql(TblDicCompany.InsertUpdateSqlForValue(new List<tblDicCompany> { sameSn }));
            Assert.Equal(sameSn.CompanyName, TblDicCompany.GetModel(fourth.CompanyGuid).CompanyName);
        }

        /// <summary>
        /// dm is a parameter so the uniqueness test can give two people the same code in one unit.
        /// </summary>
        private static PersonnelRecord Person(string dwid, string dm)
        {
            return new PersonnelRecord { ryid = Support.NewId(), dwid = dwid, dm = dm, xm = "李四", xb = "男", csrq = new DateTime(1990, 1, 2), lxdh = "13900000000", bbh = DateTime.Now, last_modified = DateTime.Now };
        }

        [Fact]
        public void PersonnelAreAddedReadUpdatedListedAndDeleted()
        {
            string root = Support.NewId();
            string dwid = Append(root, Support.NewId(), 1);
            PersonnelRecord person = Person(dwid, "001");
            string msg;
            // ValidateCheck is called before Add and passes for a code not yet used in the unit.
            Assert.True(PersonnelDataAccess.ValidateCheck(person, out msg), msg);
            Assert.Equal(1, PersonnelDataAccess.Add(person));
            Assert.True(new PersonnelDataAccess().Exists(person.ryid));

            PersonnelRecord read = PersonnelDataAccess.GetModel(person.ryid);
            Assert.Equal("李四", read.xm);
            Assert.Equal(new DateTime(1990, 1, 2), read.csrq);
            read.xm = "李四光";
            Assert.Equal(1, PersonnelDataAccess.Update(read));
            Assert.True(PersonnelDataAccess.ValidateCheck(read, out msg), msg);

            // The list joins the unit, so the unit's mc appears next to the person's xm. The "0"
            // argument is passed unchanged from caller to callee.
            DataTable list = PersonnelDataAccess.GetDataSetList(" and rydm.dwid='" + dwid + "'", "0", "").Tables[0];
            DataRow row = (DataRow)Assert.Single(list.Rows);
            Assert.Equal("李四光", row["xm"]);
            Assert.Equal("单位" + dwid, row["mc"]);

            // Unlike a unit, a deleted person no longer comes back from GetModel or from the list.
            Assert.Equal(1, PersonnelDataAccess.Delete(person.ryid));
            Assert.Null(PersonnelDataAccess.GetModel(person.ryid));
            Assert.Empty(PersonnelDataAccess.GetDataSetList(" and rydm.dwid='" + dwid + "'", "0", "").Tables[0].Rows);
        }

        [Fact]
        public void ValidateCheckRefusesACodeUsedInTheUnit()
        {
            string root = Support.NewId();
            string dwid = Append(root, Support.NewId(), 1);
            PersonnelDataAccess.Add(Person(dwid, "007"));
            string msg;
            // A second person with dm "007" in the same unit is refused, and the message says the
            // code already exists.
            Assert.False(PersonnelDataAccess.ValidateCheck(Person(dwid, "007"), out msg));
            Assert.Contains("人员代码已经存在", msg);
        }
    }
}
