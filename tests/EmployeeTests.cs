/*
 * Exercises the employee data layer against a live database: employee dictionary rows, the
 * YgRecord rows tied to an employee by EmployeeGuid, tester links, vehicle links, photos and
 * face-feature rows. Each test builds its own rows with fresh ids from Support.NewId, so no test
 * relies on another test's data. NewEmployee and NewYg build a linked pair, and NewTester inserts
 * a tester whose serial is then passed to the submit methods. Testers reads link rows back by zt,
 * so tests can check both live and soft-deleted links. Support.SetTenant tags rows with a yhid
 * before the yhid-filtered listings are checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataModels;
using DbSql;
using JDBGeneral;
using Xunit;

namespace Tests
{
    public class EmployeeTests
    {
        /// <summary>
        /// Builds an unsaved employee for the given company. The serial number and the phone reuse
        /// one fresh id, so each call gets a different EmployeeSn and phone. The fixed
        /// InsertDatetime lets a test compare the value it reads back exactly.
        /// </summary>
        private static tblDicEmployee NewEmployee(string companyGuid)
        {
            // Substring(0, 8) below needs this id to be at least eight characters long, or it
            // throws.
            string id = Support.NewId();
            return new tblDicEmployee
            {
                EmployeeGuid = Support.NewId(),
                EmployeeSn = "E" + id,
                EmployeeName = "张三",
                CompanyGuid = companyGuid,
                EmployeeSex = "男",
                EmployeeMobilePhone = "139" + id.Substring(0, 8),
                InsertDatetime = new DateTime(2024, 3, 1, 8, 30, 0),
                EmployeeValid = true
            };
        }

        /// <summary>
        /// Builds an unsaved YgRecord whose guid points at the employee, so lookups by employee
        /// guid find it. csrq is set because submission refuses an empty birth date. yhid picks the
        /// scope of the duplicate-phone check.
        /// </summary>
        private static YgRecord NewYg(tblDicEmployee employee, string yhid)
        {
            return new YgRecord
            {
                ygid = Support.NewId(),
                guid = employee.EmployeeGuid,
                csrq = new DateTime(1980, 6, 1),
                tzcd = 3,
                cjrq = DateTime.Now,
                last_modified = DateTime.Now,
                xyjc_xinqi = 2,
                yhid = yhid
            };
        }

        /// <summary>添加一台酒测仪，返回其序列号</summary>
        private static string NewTester(out string guid)
        {
            guid = Support.NewId();
            string sn = "SN" + Support.NewId();
            // The tests pass the serial, not the guid, to the submit methods, which resolve it to
            // this AlcoholTesterGuid.
            TblDicAlcoholTester.Add(new tblDicAlcoholTester { AlcoholTesterGuid = guid, AlcoholTesterSn = sn });
            return sn;
        }

        /// <summary>员工在用(zt=0)或已删(zt=1)的酒测仪关联</summary>
        private static List<string> Testers(string ygid, int zt)
        {
            DataTable dt = DbHelper.Query("select ytguid from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg where ygid=@ygid and zt=@zt",
                DbHelper.MakeInParam("@ygid", ygid), DbHelper.MakeInParam("@zt", zt)).Tables[0];
            // The result is sorted so it can be compared with a sorted list of expected guids,
            // whatever order the rows come back in.
            return dt.Rows.Cast<DataRow>().Select(r => (string)r["ytguid"]).OrderBy(x => x).ToList();
        }

        [Fact]
        public void EmployeesAreStoredUpdatedListedAndUpserted()
        {
            // Every employee in this test shares one fresh company guid, which later lets
            // SetTenant tag exactly these rows.
            string company = Support.NewId();
            tblDicEmployee first = NewEmployee(company);
            tblDicEmployee second = NewEmployee(company);
            TblDicEmployee.Add(first);
            // Exists is given a company guid here: true for the company just used, false for an
            // unused id.
            Assert.True(TblDicEmployee.Exists(company));
            Assert.False(TblDicEmployee.Exists(Support.NewId()));

            tblDicEmployee read = TblDicEmployee.GetModel(first.EmployeeGuid);
            Assert.Equal(first.EmployeeSn, read.EmployeeSn);
            Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), read.InsertDatetime);
            Assert.True(read.EmployeeValid);
            // NewEmployee never sets ID, so a positive value shows it is assigned by the database
            // on insert.
            Assert.True(read.ID > 0);

            read.EmployeeName = "李四";
            TblDicEmployee.Update(read);
            Assert.Equal("李四", TblDicEmployee.GetModel(first.EmployeeGuid).EmployeeName);
            read.EmployeeMemo = "夜班";
            TblDicEmployee.Update(new List<tblDicEmployee> { read });
            Assert.Equal("夜班", TblDicEmployee.GetModel(first.EmployeeGuid).EmployeeMemo);

            // Running the upsert SQL twice for the same employee updates the row rather than
            // adding another, so GetModel returns the second run's name.
            DbHelper.ExecuteSql(TblDicEmployee.InsertUpdateSqlForValue(second));
            second.EmployeeName = "王五";
            DbHelper.ExecuteSql(TblDicEmployee.InsertUpdateSqlForValue(second));
            Assert.Equal("王五", TblDicEmployee.GetModel(second.EmployeeGuid).EmployeeName);

            tblDicEmployee third = NewEmployee(company);
            second.EmployeeMobilePhone = "13000000000";
            // The list upsert handles an existing row (second) and a new one (third) in a single
            // ExecuteSql call.
            DbHelper.ExecuteSql(TblDicEmployee.InsertUpdateSqlForValue(new List<tblDicEmployee> { second, third }));
            Assert.Equal("13000000000", TblDicEmployee.GetModel(second.EmployeeGuid).EmployeeMobilePhone);
            Assert.NotNull(TblDicEmployee.GetModel(third.EmployeeGuid));
            // sameSn has its own EmployeeGuid but reuses third's EmployeeSn. After the upsert,
            // third's row carries sameSn's phone, so the list upsert matched the existing row by
            // EmployeeSn.
            tblDicEmployee sameSn = NewEmployee(company);
            sameSn.EmployeeSn = third.EmployeeSn;
            DbHelper.ExecuteSql(TblDicEmployee.InsertUpdateSqlForValue(new List<tblDicEmployee> { sameSn }));
            Assert.Equal(sameSn.EmployeeMobilePhone, TblDicEmployee.GetModel(third.EmployeeGuid).EmployeeMobilePhone);

            string yhid = Support.NewId();
            // Tags this company's rows with yhid. The count is 3 because first, second and third
            // exist, and sameSn merged into third instead of adding a fourth row.
            Support.SetTenant(DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee", "CompanyGuid", company, yhid);
            Assert.Equal(3, TblDicEmployee.GetModelFilter(yhid, "").Count);
            // The extra filter text is passed with a leading ' and ', as it is for every
            // GetModelFilter call in this file.
            Assert.Equal(third.EmployeeGuid, TblDicEmployee.GetModelFilter(yhid, " and EmployeeSn='" + third.EmployeeSn + "'").Single().EmployeeGuid);
        }

        [Fact]
        public void SubmitOneEmployeeSavesEmployeeRecordAndTesters()
        {
            string guid1, guid2;
            string sn1 = NewTester(out guid1), sn2 = NewTester(out guid2);
            tblDicEmployee employee = NewEmployee(Support.NewId());
            YgRecord yg = NewYg(employee, Support.NewId());
            string msg;

            // Tester list format: serials separated by ';', each followed by a label in
            // parentheses. Both serials resolve to the two guids checked below.
            Assert.True(TblDicEmployee.SubmitOneEmployee(sn1 + "(一号);" + sn2 + "(二号)", "操作员", employee, yg, out msg), msg);

            Assert.Equal(employee.EmployeeName, TblDicEmployee.GetModel(employee.EmployeeGuid).EmployeeName);
            // With true, GetModel looks the YgRecord up by employee guid rather than by ygid.
            Assert.Equal(yg.ygid, YgRepository.GetModel(employee.EmployeeGuid, true).ygid);
            Assert.Equal(new[] { guid1, guid2 }.OrderBy(x => x), Testers(yg.ygid, 0));
        }

        [Fact]
        public void SubmitOneEmployeeRefusesMissingFieldsAndDuplicatePhone()
        {
            string yhid = Support.NewId();
            tblDicEmployee employee = NewEmployee(Support.NewId());
            YgRecord yg = NewYg(employee, yhid);
            string msg;

            // Each refusal returns false, puts a message in msg and writes nothing, as the null
            // GetModel below shows.
            employee.EmployeeName = "";
            Assert.False(TblDicEmployee.SubmitOneEmployee("", "操作员", employee, yg, out msg));
            Assert.Contains("姓名不能为空", msg);
            employee.EmployeeName = "张三";
            yg.csrq = DateTime.MinValue;
            Assert.False(TblDicEmployee.SubmitOneEmployee("", "操作员", employee, yg, out msg));
            // With the name fixed, a csrq of DateTime.MinValue is the only fault, and msg is
            // exactly the birth-date text with a trailing '<br/>'.
            Assert.Equal("出生日期不能为空！<br/>", msg);
            Assert.Null(TblDicEmployee.GetModel(employee.EmployeeGuid));

            yg.csrq = new DateTime(1980, 6, 1);
            Assert.True(TblDicEmployee.SubmitOneEmployee("", "操作员", employee, yg, out msg), msg);
            tblDicEmployee other = NewEmployee(employee.CompanyGuid);
            other.EmployeeMobilePhone = employee.EmployeeMobilePhone;
            // other has a new guid but the same phone and the same yhid, so it is refused as a
            // duplicate and not saved. The next call shows that the check is per yhid.
            Assert.False(TblDicEmployee.SubmitOneEmployee("", "操作员", other, NewYg(other, yhid), out msg));
            Assert.Contains("重复", msg);
            Assert.Null(TblDicEmployee.GetModel(other.EmployeeGuid));
            // 另一租户可以用同一电话
            Assert.True(TblDicEmployee.SubmitOneEmployee("", "操作员", other, NewYg(other, Support.NewId()), out msg), msg);
        }

        [Fact]
        public void TesterListThatDropsOneSoftDeletesJustThatLink()
        {
            string guid1, guid2;
            string sn1 = NewTester(out guid1), sn2 = NewTester(out guid2);
            tblDicEmployee employee = NewEmployee(Support.NewId());
            YgRecord yg = NewYg(employee, Support.NewId());
            string msg;
            Assert.True(TblDicEmployee.SubmitOneEmployee(sn1 + "(一号);" + sn2 + "(二号)", "操作员", employee, yg, out msg), msg);

            // Resubmitting with only sn1 sets the sn2 link to zt=1 and keeps sn1 live. The dropped
            // link row is kept, not removed.
            Assert.True(TblDicEmployee.SubmitOneEmployee(sn1 + "(一号)", "操作员", employee, yg, out msg), msg);
            Assert.Equal(new[] { guid1 }, Testers(yg.ygid, 0));
            Assert.Equal(new[] { guid2 }, Testers(yg.ygid, 1));

            // An empty tester list soft-deletes the remaining link. zt=1 then holds exactly two
            // rows, guid2 from the previous step and guid1 now, so an already-deleted link is not
            // written twice.
            Assert.True(TblDicEmployee.SubmitOneEmployee("", "操作员", employee, yg, out msg), msg);
            Assert.Empty(Testers(yg.ygid, 0));
            Assert.Equal(2, Testers(yg.ygid, 1).Count);
        }

        [Fact]
        public void SubmitOneygAllinfoSyncsVehiclesPhotoAndFaceFeatures()
        {
            tblDicEmployee employee = NewEmployee(Support.NewId());
            YgRecord yg = NewYg(employee, Support.NewId());
            PhotoRecord photo = new PhotoRecord { bm = "dm_yg", zj = yg.ygid, zdm = "zp", po = "AAAA", cjrq = DateTime.Now };
            // 200 floats become two feature rows (128 values, then 72), which matches the count of
            // 2 read back below.
            List<TzRecord> features = TzDataAccess.GetDmrltz(yg.ygid, "0000000001", "操作员", new float[200]);
            string msg;

            // Vehicle ids are ';'-separated. The photo and the features are written in the same
            // submission.
            Assert.True(TblDicEmployee.SubmitOneygAllinfo("0000000001", "v1;v2", "操作员", employee, yg, photo, features, out msg), msg);
            Assert.Equal(new[] { "v1", "v2" }, VehygDataAccess.GetVehids(yg.ygid).OrderBy(x => x));
            Assert.Equal("AAAA", PhotoRecordStore.GetModel("dm_yg", yg.ygid, "zp").po);
            Assert.Equal(2, TzDataAccess.GetModel(yg.ygid, false).Count);

            photo.po = "BBBB";
            features = TzDataAccess.GetDmrltz(yg.ygid, "0000000001", "操作员", new float[] { 1.5f });
            // The second submission replaces rather than adds. v1 is dropped and v3 added, the
            // photo is overwritten, and the single new feature row (one float) replaces the two
            // earlier rows.
            Assert.True(TblDicEmployee.SubmitOneygAllinfo("0000000001", "v2;v3", "操作员", employee, yg, photo, features, out msg), msg);
            Assert.Equal(new[] { "v2", "v3" }, VehygDataAccess.GetVehids(yg.ygid).OrderBy(x => x));
            Assert.Equal("BBBB", PhotoRecordStore.GetModel("dm_yg", yg.ygid, "zp").po);
            Assert.Equal(features[0].tzid, TzDataAccess.GetModel(yg.ygid, false).Single().tzid);
        }

        [Fact]
        public void BatchModiEmployeeMovesEmployeesAndLinksTheTester()
        {
            string testerGuid;
            string sn = NewTester(out testerGuid);
            tblDicEmployee first = NewEmployee(Support.NewId()), second = NewEmployee(Support.NewId());
            YgRecord yg1 = NewYg(first, Support.NewId()), yg2 = NewYg(second, yg1.yhid);
            // Both employees and their records exist before the batch call, and yg2 shares yg1's
            // yhid.
            TblDicEmployee.Add(new List<tblDicEmployee> { first, second });
            YgRepository.Add(new List<YgRecord> { yg1, yg2 });
            string company = Support.NewId(), msg;

            // Employee guids are separated by the full-width '；', and the one tester serial is
            // linked to each employee's YgRecord.
            Assert.True(TblDicEmployee.BatchModiEmployee(sn + "(一号)", company, first.EmployeeGuid + "；" + second.EmployeeGuid, "操作员", out msg), msg);

            Assert.Equal(company, TblDicEmployee.GetModel(first.EmployeeGuid).CompanyGuid);
            Assert.Equal(company, TblDicEmployee.GetModel(second.EmployeeGuid).CompanyGuid);
            Assert.Equal(new[] { testerGuid }, Testers(yg1.ygid, 0));
            Assert.Equal(new[] { testerGuid }, Testers(yg2.ygid, 0));

            // 酒测仪不存在时只调整公司
            Assert.True(TblDicEmployee.BatchModiEmployee("", Support.NewId(), first.EmployeeGuid, "操作员", out msg), msg);
            Assert.Single(Testers(yg1.ygid, 0));
        }

        [Fact]
        public void YgRecordsAreStoredUpdatedListedAndSoftDeleted()
        {
            tblDicEmployee employee = NewEmployee(Support.NewId());
            YgRecord yg = NewYg(employee, Support.NewId());
            YgRepository.Add(yg);
            Assert.True(YgRepository.Exists(yg.ygid));
            YgRecord read = YgRepository.GetModel(yg.ygid);
            Assert.Equal(employee.EmployeeGuid, read.guid);
            Assert.Equal(new DateTime(1980, 6, 1), read.csrq);
            Assert.Equal(3, read.tzcd);
            Assert.Equal((byte)2, read.xyjc_xinqi);
            // GetModel(guid, true) finds the row by employee guid and GetModel(ygid, false) finds
            // it by ygid; both return the same row.
            Assert.Equal(yg.ygid, YgRepository.GetModel(employee.EmployeeGuid, true).ygid);
            Assert.Equal(yg.ygid, YgRepository.GetModel(yg.ygid, false).ygid);

            read.rltz = true;
            YgRepository.Update(read);
            Assert.True(YgRepository.GetModelFilter(yg.yhid, " and guid='" + employee.EmployeeGuid + "'").Single().rltz);

            read.tzcd = 5;
            // Upserting the existing row updates tzcd. Upserting added inserts a second row under
            // the same yhid, which gives the count of 2.
            DbHelper.ExecuteSql(YgRepository.InsertUpdateSqlForValue(read));
            YgRecord added = NewYg(NewEmployee(Support.NewId()), yg.yhid);
            DbHelper.ExecuteSql(YgRepository.InsertUpdateSqlForValue(added));
            Assert.Equal(5, YgRepository.GetModel(yg.ygid).tzcd);
            Assert.Equal(2, YgRepository.GetModelFilter(yg.yhid, "").Count);

            // Delete is soft: Exists, the by-guid lookup and the filtered list all skip the row,
            // while GetModel by ygid still returns it with zt = 1.
            YgRepository.Delete(yg.ygid);
            Assert.False(YgRepository.Exists(yg.ygid));
            Assert.Null(YgRepository.GetModel(employee.EmployeeGuid, true));
            Assert.Equal((byte)1, YgRepository.GetModel(yg.ygid).zt);
            Assert.Single(YgRepository.GetModelFilter(yg.yhid, ""));
        }

        [Fact]
        public void EmployeeViewJoinsEmployeeRecordAndUnit()
        {
            string company = Support.NewId();
            string department = Support.NewId();
            // Both the company and the department are tblDicCompany rows. The view takes dwmc
            // through CompanyGuid and bmmc through DepartmentGuid.
            TblDicCompany.Add(new List<tblDicCompany>
            {
                new tblDicCompany { CompanyGuid = company, CompanyName = "一车队" },
                new tblDicCompany { CompanyGuid = department, CompanyName = "调度组" }
            });
            tblDicEmployee employee = NewEmployee(company);
            employee.DepartmentGuid = department;
            employee.EmployeeTesterMAC = "AA:BB";
            YgRecord yg = NewYg(employee, Support.NewId());
            TblDicEmployee.Add(employee);
            YgRepository.Add(yg);

            // The view is found by EmployeeSn. It combines employee fields (name, phone, MAC),
            // unit names and YgRecord fields.
            EmployeeView view = YgDataAccess.GetModel(employee.EmployeeSn);
            Assert.Equal(employee.EmployeeName, view.xm);
            Assert.Equal(employee.EmployeeMobilePhone, view.lxdh_sj);
            Assert.Equal("一车队", view.dwmc);
            Assert.Equal("调度组", view.bmmc);
            Assert.Equal(company, view.dwid);
            Assert.Equal("AA:BB", view.ytjmac);
            Assert.Equal(yg.ygid, view.ygid);
            Assert.Equal(yg.yhid, view.yhid);
            Assert.True(view.xy);
            Assert.Equal(3, view.tzcd);
            // The parameterless Exists is true once any view row exists.
            Assert.True(YgDataAccess.Exists());
            Assert.Equal(yg.ygid, YgDataAccess.GetModelFilter(yg.yhid, "").Single().ygid);
            Assert.Null(YgDataAccess.GetModel(Support.NewId()));

            // Soft-deleting the YgRecord removes the employee from the view listing.
            YgRepository.Delete(yg.ygid);
            Assert.Empty(YgDataAccess.GetModelFilter(yg.yhid, ""));
        }

        [Fact]
        public void FaceFeaturesAreSplitIntoRowsSavedAndReadInBothOrders()
        {
            string ryid = Support.NewId();
            // The values are i/4, so element 1 is 0.25.
            float[] data = Enumerable.Range(0, 300).Select(i => i / 4f).ToArray();
            List<TzRecord> rows = TzDataAccess.GetDmrltz(ryid, "0000000001", "操作员", data);

            // Rows hold up to 128 values each: 128 + 128 + 44 = 300 gives three rows. xh counts
            // down from 3, so the first row returned holds the first 128 values.
            Assert.Equal(3, rows.Count);
            Assert.Equal(new byte[] { 3, 2, 1 }, rows.Select(r => r.xh));
            // Each value takes 16 hex characters, so 128 values make 2048 characters and the last
            // row 44 × 16 = 704.
            Assert.Equal(128 * 16, rows[0].dtz.Length);
            Assert.Equal(44 * 16, rows[2].dtz.Length);
            // Characters 16 to 31 of the first row hold the second value, 0.25.
            Assert.Equal(JGeneral.JString.DoubleToHexString(0.25), rows[0].dtz.Substring(16, 16));
            foreach (TzRecord row in rows)
            {
                DbHelper.ExecuteSql(TzDataAccess.AddSql(row));
            }

            // With false the rows come back by xh ascending, and with true descending. Descending
            // order joins into the same text as the split rows, so it rebuilds the original
            // sequence.
            Assert.Equal(new byte[] { 1, 2, 3 }, TzDataAccess.GetModel(ryid, false).Select(r => r.xh));
            List<TzRecord> desc = TzDataAccess.GetModel(ryid, true);
            Assert.Equal(new byte[] { 3, 2, 1 }, desc.Select(r => r.xh));
            Assert.Equal(string.Concat(rows.Select(r => r.dtz)), string.Concat(desc.Select(r => r.dtz)));
        }

        [Fact]
        public void FaceFeatureRowsAreStoredUpdatedListedAndSoftDeleted()
        {
            string ryid = Support.NewId();
            TzRecord tz = new TzRecord { tzid = Support.NewId(), ryid = ryid, xh = 1, dtz = "00FF", cjrq = DateTime.Now };
            TzDataAccess.Add(tz);
            Assert.True(TzDataAccess.Exists(tz.tzid));
            Assert.Equal("00FF", TzDataAccess.GetModel(tz.tzid).dtz);

            tz.dtz = "FF00";
            TzDataAccess.Update(tz);
            Assert.Equal("FF00", TzDataAccess.GetModel(tz.tzid).dtz);
            string yhid = Support.NewId();
            // Tags the feature rows of this ryid with yhid so that GetModelFilter can find them.
            Support.SetTenant(DbHelper._DataBaseWhgj + ".dbo.dm_tz", "ryid", ryid, yhid);
            Assert.Equal(tz.tzid, TzDataAccess.GetModelFilter(yhid, " and xh=1").Single().tzid);

            // After Delete, Exists, GetModel and the filtered list all skip the row.
            TzDataAccess.Delete(tz.tzid);
            Assert.False(TzDataAccess.Exists(tz.tzid));
            Assert.Null(TzDataAccess.GetModel(tz.tzid));
            Assert.Empty(TzDataAccess.GetModelFilter(yhid, ""));
        }

        [Fact]
        public void PhotosAreStoredUpdatedListedAndSoftDeleted()
        {
            string zj = Support.NewId();
            PhotoRecord photo = new PhotoRecord { bm = "jcsj", zj = zj, zdm = "jjjc", po = "AAAA", ytjmac = "M1", zpid = "Z1", cjrq = DateTime.Now };
            PhotoRecordStore.Add(photo);
            // Passing null for ytjmac matches the photo whatever its MAC, while a different MAC
            // does not match.
            Assert.True(PhotoRecordStore.Exists("jcsj", zj, "jjjc", "M1"));
            Assert.True(PhotoRecordStore.Exists("jcsj", zj, "jjjc", null));
            Assert.False(PhotoRecordStore.Exists("jcsj", zj, "jjjc", "M2"));
            // The three-key GetModel ignores ytjmac; the four-key overload requires it to match.
            Assert.Equal("AAAA", PhotoRecordStore.GetModel("jcsj", zj, "jjjc").po);
            Assert.Null(PhotoRecordStore.GetModel("jcsj", zj, "jjjc", "M2"));

            photo.po = "BBBB";
            PhotoRecordStore.Update(photo);
            Assert.Equal("BBBB", PhotoRecordStore.GetModel("jcsj", zj, "jjjc", "M1").po);
            photo.po = "CCCC";
            // The upsert updates the existing photo row instead of adding one.
            DbHelper.ExecuteSql(PhotoRecordStore.InsertUpdateSqlForValue(photo));
            Assert.Equal("CCCC", PhotoRecordStore.GetModel("jcsj", zj, "jjjc").po);

            string yhid = Support.NewId();
            // Only the M1 row exists when the tenant is set.
            Support.SetTenant(DbHelper._DataBasePhoto + ".dbo.sj_po", "zj", zj, yhid);
            PhotoRecord listed = PhotoRecordStore.GetModelFilter(yhid, "").Single();
            Assert.Equal("M1", listed.ytjmac);
            Assert.Equal("Z1", listed.zpid);
            // The list upsert with ytjmac M2 adds a separate row, since no M2 row existed for
            // these keys.
            DbHelper.ExecuteSql(PhotoRecordStore.InsertUpdateSqlForValue(new List<PhotoRecord> { new PhotoRecord { bm = "jcsj", zj = zj, zdm = "jjjc", po = "DDDD", ytjmac = "M2" } }));
            Assert.Equal("DDDD", PhotoRecordStore.GetModel("jcsj", zj, "jjjc", "M2").po);

            // After M1 is deleted the yhid listing is empty; the M2 row was added after SetTenant
            // ran.
            PhotoRecordStore.Delete("jcsj", zj, "jjjc", "M1");
            Assert.False(PhotoRecordStore.Exists("jcsj", zj, "jjjc", "M1"));
            Assert.Empty(PhotoRecordStore.GetModelFilter(yhid, ""));
        }

        [Fact]
        public void UpdateForReTestRewritesTheTestPhoto()
        {
            // A random number of at least 1000000 keys the test photo. UpdateForReTest takes it as
            // an int, while the photo stores it as the zj text.
            int numb = new Random().Next(1000000, int.MaxValue);
            PhotoRecordStore.Add(new PhotoRecord { bm = "jcsj", zj = numb.ToString(), zdm = "jjjc", po = "AAAA", dwguid = "D1", ytjmac = "M1" });

            // UpdateForReTest returns SQL that rewrites po, dwguid and ytjmac of the jcsj/jjjc
            // photo for that key. Afterwards the row is found under the new MAC, M2.
            DbHelper.ExecuteSql(PhotoRecordStore.UpdateForReTest(numb, new PhotoRecord { po = "BBBB", dwguid = "D2", ytjmac = "M2" }));

            PhotoRecord read = PhotoRecordStore.GetModel("jcsj", numb.ToString(), "jjjc", "M2");
            Assert.Equal("BBBB", read.po);
            Assert.Equal("D2", read.dwguid);
        }
    }
}
