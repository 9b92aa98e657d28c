/*
 * Integration tests that run the data-access classes against the configured databases and check
 * the alert flow through a stub message gateway. The first tests cover storing, reading, updating,
 * upserting and deleting test records, attendance, tenant settings, enabled functions, standard
 * message items, subscriptions and the message log. The later tests seed a tenant with NewSite,
 * Subscribe, UseFunction and AddOpenid, call SjMsgSendDao.BuildTestdataMsg, and then check both
 * the gateway's received messages and the stored sj_msg_send rows. The gateway is one object
 * shared by every test in the class. Each test therefore builds its rows from fresh Support.NewId
 * values and filters what the gateway received by a phone number that only that test created.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using DataModels;
using DbSql;
using JDBGeneral;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 消息网关替身：整个测试类共用一个，监听 MsgsendUrlWx
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        /// <summary>
        /// The gateway is built from the MsgsendUrlWx app setting, so the code under test must post
        /// to that same address for these tests to see its messages.
        /// </summary>
        public readonly MessageGateway Gateway = new MessageGateway(ConfigurationManager.AppSettings["MsgsendUrlWx"]);

        public void Dispose()
        {
            // xUnit calls this once, after every test in the class has run.
            Gateway.Dispose();
        }
    }

    /// <summary>
    /// xUnit creates GatewayFixture once for the class and passes the same instance to each test's
    /// constructor, so every test shares the gateway and what it has received.
    /// </summary>
    public class AlertTests : IClassFixture<GatewayFixture>
    {
        private readonly MessageGateway gateway;

        public AlertTests(GatewayFixture fixture)
        {
            gateway = fixture.Gateway;
        }

        #region 准备数据：单位、员工、管理员、消息开关

        /// <summary>
        /// 一个用户(租户)：上级单位里的管理员，下级单位里的员工
        /// </summary>
        private sealed class Site
        {
            /// <summary>
            /// The two phone fields stay null when NewSite is called with phones false.
            /// </summary>
            public string Yhid, EmployeeSn, EmployeePhone, ManagerRyid, ManagerPhone;
        }

        /// <summary>
        /// Seeds one tenant for the alert tests: a parent unit holding the manager, a child unit
        /// holding the employee, the link from the employee to the tenant, and the tenant's message
        /// switches. For example, NewSite("gldx,grwx", "all", false) sets gldx and grwx to "1",
        /// glwx and grdx to "0", grlr to "all", and gives neither person a phone. The alert tests
        /// call it before BuildTestdataMsg because the alert code reads all of these rows.
        /// </summary>
        private static Site NewSite(string switchesOn, string grlr, bool phones)
        {
            var s = new Site { Yhid = Support.NewId(), EmployeeSn = Support.NewId(), ManagerRyid = Support.NewId() };
            // Without phones, RefusedSmsIsLoggedAsFailedWithTheGatewaysReason can check the logged
            // failure, and Sent returns nothing for these people.
            if (phones)
            {
                s.EmployeePhone = Support.NewId();
                s.ManagerPhone = Support.NewId();
            }
            string managerDwid = Support.NewId(), dwid = Support.NewId(), lid = Support.NewId();
            // Top-level unit for the manager, with lid_f "0". The child unit below gets lid +
            // "01", and its lid_f points back to this lid.
            // DrinkingTestAlertsTheCoveringManagerAndTheEmployee relies on this link: a manager in
            // an unrelated top-level unit gets nothing.
            DbHelper.ExecuteSql(Dmgsdm.InsertUpdateSqlForValue(new dm_gsdm { dwid = managerDwid, lid = lid, lid_f = "0" }));
            DbHelper.ExecuteSql(Dmgsdm.InsertUpdateSqlForValue(new dm_gsdm { dwid = dwid, lid = lid + "01", lid_f = lid }));
            // The company name is what the glwx log row later carries as gsdwmc.
            TblDicCompany.Add(new tblDicCompany { CompanyGuid = dwid, CompanyName = "一车间" });
            string guid = Support.NewId();
            // The employee record and the yg row share guid, and that is how NeedSendMsg gets from
            // EmployeeSn to s.Yhid and the name 张三.
            TblDicEmployee.Add(new tblDicEmployee { EmployeeGuid = guid, EmployeeSn = s.EmployeeSn, EmployeeName = "张三", CompanyGuid = dwid, EmployeeMobilePhone = s.EmployeePhone });
            YgRepository.Add(new YgRecord { ygid = Support.NewId(), guid = guid, yhid = s.Yhid });
            PersonnelDataAccess.Add(new PersonnelRecord { ryid = s.ManagerRyid, dwid = managerDwid, xm = "李队长", lxdh = s.ManagerPhone, yhid = s.Yhid });
            foreach (string sw in new[] { "glwx", "gldx", "grwx", "grdx" })
            {
                // This is a substring test on the comma-joined argument, so an empty string turns
                // every switch off.
                Setting(s.Yhid, "pub_sendmsg_" + sw, switchesOn.Contains(sw) ? "1" : "0");
            }
            Setting(s.Yhid, "pub_sendmsg_grlr", grlr);
            return s;
        }

        private static void Setting(string yhid, string dm, string dqz)
        {
            // Each setting gets a fresh sjid, so repeated calls for one tenant add rows rather
            // than overwriting them.
            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = Support.NewId(), dm = dm, dqz = dqz });
        }

        private static void Subscribe(string ryid, string xxid, bool wx, bool dx)
        {
            // One personal subscription of a manager (ryid) to a message id, with separate wx and
            // dx flags.
            DmGrXxdyDataAccess.Add(new DmGrXxdyRecord { ryid = ryid, xxid = xxid, wx = wx, dx = dx, cjrq = DateTime.Now });
        }

        private static void UseFunction(string yhid, string dm)
        {
            // Enables function dm for the tenant. GetUsedFunc lists only rows with qy set, as
            // GqjcFunctionsAreStoredListedUsedAndSoftDeleted shows.
            GqjcDataAccess.Add(new GqjcSettingRecord { sjid = Support.NewId(), yhid = yhid, dm = dm, qy = true });
        }

        /// <summary>
        /// 微信用户库(Wx)里登记手机号的openid：库中没有写它的调用，测试经provider直接写入
        /// </summary>
        private static void AddOpenid(string phone)
        {
            // Uses the provider named in the Wx connection string through DbProviderFactories, so
            // the insert works with whichever ADO.NET provider the configuration names.
            ConnectionStringSettings wx = ConfigurationManager.ConnectionStrings["Wx"];
            DbProviderFactory factory = DbProviderFactories.GetFactory(wx.ProviderName);
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = wx.ConnectionString;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                // The openid is "oid" + phone. The alert tests rely on that to compare each log
                // row's wx_openid with the person's phone.
                cmd.CommandText = "insert into sj_wx_userInfo(openid,telnumber) values(@openid,@tel)";
                // Each inner array is a parameter name followed by its value.
                foreach (var p in new[] { new[] { "@openid", "oid" + phone }, new[] { "@tel", phone } })
                {
                    DbParameter parameter = factory.CreateParameter();
                    parameter.ParameterName = p[0];
                    parameter.Value = p[1];
                    cmd.Parameters.Add(parameter);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A test record for the site's employee at a fixed timestamp. Pass systolic and diastolic
        /// as 0 for a record that carries no blood pressure.
        /// </summary>
        private static tblTestData Record(Site s, int recNumber, string status, decimal value, int systolic, int diastolic)
        {
            return new tblTestData
            {
                TestRecNumber = recNumber, EmployeeSn = s.EmployeeSn, TestDatetime = new DateTime(2024, 6, 3, 7, 45, 0),
                TestStatusSn = status, TestValue = value, TestSystolicPressure = systolic, TestDiastolicPressure = diastolic
            };
        }

        private List<Dictionary<string, object>> Sent(string phone)
        {
            // The null check keeps a site built without phones from matching received messages
            // whose lxdh is also null.
            return gateway.Received.Where(m => phone != null && (m["lxdh"] as string) == phone).ToList();
        }

        private static sj_msg_send Log(List<sj_msg_send> logs, string lb)
        {
            // Assert.Single fails unless exactly one log has category lb, so each Log call also
            // checks that no category was logged twice.
            return Assert.Single(logs, x => x.lb == lb);
        }

        #endregion

        #region 检测记录、考勤

        /// <summary>
        /// Employee number and MAC are derived from mac, and the timestamp's seconds equal
        /// recNumber. So recNumber 1 gives 07:30:01, and a recNumber above 59 makes the DateTime
        /// constructor throw.
        /// </summary>
        private static tblTestData NewTest(string mac, int recNumber)
        {
            return new tblTestData
            {
                TestRecNumber = recNumber, EmployeeSn = "E" + mac, TestMAC = mac, TestDatetime = new DateTime(2024, 6, 3, 7, 30, recNumber),
                TestStatusSn = "0", TestTemperature = 36.5m, TestSystolicPressure = 118, TestDiastolicPressure = 76, TestUploaded = true, Game = 0.85
            };
        }

        /// <summary>
        /// 一台检测仪的记录：库不写tblTestData.yhid(记录来自检测仪)，测试以仪器号为租户写上后按租户列出
        /// </summary>
        private static List<tblTestData> TestsOf(string mac)
        {
            // Stamps the tenant column of this MAC's rows with the MAC itself, so that
            // GetModelFilter, which lists by tenant, can find them. Rows inserted later are not
            // stamped, which is why the tests call TestsOf again after each insert.
            Support.SetTenant(DbHelper._DataBaseRenvora + ".dbo.tblTestData", "TestMAC", mac, mac);
            return TblTestData.GetModelFilter(mac, " order by TestRecNumber");
        }

        [Fact]
        public void TestRecordsAreStoredReadAndUpdated()
        {
            string mac = Support.NewId();
            TblTestData.Add(NewTest(mac, 1));
            TblTestData.Add(NewTest(mac, 2));
            List<tblTestData> tests = TestsOf(mac);
            Assert.Equal(2, tests.Count);
            // Because of the order by TestRecNumber, tests[0] is the record with number 1.
            tblTestData read = TblTestData.GetModel(tests[0].ID);
            Assert.Equal(36.5m, read.TestTemperature);
            Assert.Equal(118, read.TestSystolicPressure);
            Assert.Equal(0.85, read.Game);
            Assert.True(read.TestUploaded);
            // Seconds of 1 come from recNumber 1 in NewTest.
            Assert.Equal(new DateTime(2024, 6, 3, 7, 30, 1), read.TestDatetime);
            Assert.True(TblTestData.Exists(read.ID));

            read.TestMemo = "复测";
            // Both the single-record and the list overload of Update are exercised, one for each
            // record.
            TblTestData.Update(read);
            tests[1].TestValue = 12.5m;
            TblTestData.Update(new List<tblTestData> { tests[1] });
            Assert.Equal("复测", TblTestData.GetModel(read.ID).TestMemo);
            Assert.Equal(12.5m, TblTestData.GetModel(tests[1].ID).TestValue);
        }

        [Fact]
        public void TestRecordUpsertsInsertNewRecordsAndUpdateStoredOnes()
        {
            string mac = Support.NewId();
            // The first upsert has no stored row to match, so it inserts.
            DbHelper.ExecuteSql(TblTestData.InsertUpdateSqlForValue(NewTest(mac, 1)));
            Assert.Single(TestsOf(mac));
            // 检测仪重传的记录没有ID：按仪器号和记录号(或员工、记录号和时间)更新
            tblTestData first = NewTest(mac, 1);
            first.TestValue = 20m;
            // The same MAC and record number with no ID update the stored row. The final count of
            // 3 shows that no duplicate was added.
            DbHelper.ExecuteSql(TblTestData.InsertUpdateSqlForValue(first));
            // The _cz variant first inserts record 2, then updates that row with the memo.
            DbHelper.ExecuteSql(TblTestData.InsertUpdateSqlForValue_cz(NewTest(mac, 2)));
            tblTestData second = NewTest(mac, 2);
            second.TestMemo = "补传";
            DbHelper.ExecuteSql(TblTestData.InsertUpdateSqlForValue_cz(second));
            // Re-read so the record carries its stored ID, and the list upsert below updates it in
            // place while inserting record 3.
            second = TestsOf(mac)[1];
            second.Reported = true;
            DbHelper.ExecuteSql(TblTestData.InsertUpdateSqlForValue(new List<tblTestData> { second, NewTest(mac, 3) }));

            List<tblTestData> tests = TestsOf(mac);
            Assert.Equal(3, tests.Count);
            Assert.Equal(20m, tests[0].TestValue);
            Assert.Equal("补传", tests[1].TestMemo);
            Assert.True(tests[1].Reported);
        }

        [Fact]
        public void AlcoholResultUpdatesOnlyARecordWaitingForIt()
        {
            string mac = Support.NewId();
            tblTestData waiting = NewTest(mac, 1);
            // Only this record is given status "3". The second keeps status "0" from NewTest.
            waiting.TestStatusSn = "3";
            TblTestData.Add(waiting);
            TblTestData.Add(NewTest(mac, 2));
            // The result carries no ID or MAC. It only supplies the values that UpdateAlcoTestData
            // writes into the record named by its ID argument.
            var result = new tblTestData { TestDatetime = new DateTime(2024, 6, 3, 7, 31, 0), TestValue = 25.3m, TestUnitSn = "mg/100ml", TestStatusSn = "1", TestTemperature = 36.8m };

            List<tblTestData> tests = TestsOf(mac);
            foreach (tblTestData t in tests)
            {
                // Applied to both records, yet the asserts show that only the status "3" record
                // takes the new values.
                DbHelper.ExecuteSql(TblTestData.UpdateAlcoTestData(t.ID, result));
            }

            tblTestData updated = TblTestData.GetModel(tests[0].ID);
            Assert.Equal("1", updated.TestStatusSn);
            Assert.Equal(25.3m, updated.TestValue);
            Assert.Equal("mg/100ml", updated.TestUnitSn);
            Assert.Equal("0", TblTestData.GetModel(tests[1].ID).TestStatusSn);
        }

        [Fact]
        public void AttendanceIsStoredReadUpdatedAndUpserted()
        {
            string guid = Support.NewId();
            var morning = new DateTime(2024, 6, 3, 7, 0, 0);
            TblAttendance.Add(new tblAttendance { EmployeeGuid = guid, SignDatetime = morning, SignTypeSn = 1, AttendanceMemo = "上班", SignMAC = "m1" });
            // GetModelFilter takes a raw where clause here, and the null first argument means no
            // tenant filter.
            tblAttendance read = Assert.Single(TblAttendance.GetModelFilter(null, "EmployeeGuid='" + guid + "'"));
            Assert.Equal(morning, TblAttendance.GetModel(read.ID).SignDatetime);
            Assert.True(TblAttendance.Exists(read.ID));

            read.AttendanceMemo = "迟到";
            TblAttendance.Update(read);
            Assert.Equal("迟到", TblAttendance.GetModel(read.ID).AttendanceMemo);
            read.SignTypeSn = 2;
            read.SignDatetime = morning.AddMinutes(5);
            // An upsert carrying the ID updates that row even though SignTypeSn and SignDatetime
            // have changed, so the match is by ID.
            DbHelper.ExecuteSql(TblAttendance.InsertUpdateSqlForValue(read));
            Assert.Equal(2, TblAttendance.GetModel(read.ID).SignTypeSn);
            read.AttendanceMemo = "补签";
            read.SignDatetime = morning.AddMinutes(10);
            DbHelper.ExecuteSql(TblAttendance.InsertUpdateSqlForValue(new List<tblAttendance> { read }));
            // There is no ID, so this inserts a second row nine hours later.
            DbHelper.ExecuteSql(TblAttendance.InsertUpdateSqlForValue(new tblAttendance { EmployeeGuid = guid, SignDatetime = morning.AddHours(9), SignTypeSn = 3 }));
            // Same employee, time and sign type as the row just inserted. The _cz upsert updates
            // its memo, leaving two rows in total.
            DbHelper.ExecuteSql(TblAttendance.InsertUpdateSqlForValue_cz(new tblAttendance { EmployeeGuid = guid, SignDatetime = morning.AddHours(9), SignTypeSn = 3, AttendanceMemo = "下班" }));

            // Ordered by time: the morning row, now at +10 minutes, comes first, and the +9 hours
            // row comes second.
            List<tblAttendance> all = TblAttendance.GetModelFilter(null, "EmployeeGuid='" + guid + "' order by SignDatetime");
            Assert.Equal(2, all.Count);
            Assert.Equal(2, all[0].SignTypeSn);
            Assert.Equal("补签", all[0].AttendanceMemo);
            Assert.Equal("下班", all[1].AttendanceMemo);
        }

        #endregion

        #region 设置

        [Fact]
        public void SettingsAreStoredReadUpdatedAndUpserted()
        {
            string yhid = Support.NewId();
            var modified = new DateTime(2024, 1, 1);
            // A setting is keyed by tenant and sjid, which is what GetModel, Exists and Delete
            // take.
            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = "001_013", mkid = 1, dm = "xyjc_gy_excepnumber", mc = "高压异常值", dqz = "150", mrz = "160", last_modified = modified });
            dm_xtsz read = UserSettingsStore.GetModel(yhid, "001_013");
            Assert.Equal("高压异常值", read.mc);
            Assert.Equal("160", read.mrz);
            Assert.True(UserSettingsStore.Exists(yhid, "001_013"));
            Assert.False(UserSettingsStore.Exists(yhid, "001_014"));

            read.dqz = "155";
            UserSettingsStore.Update(read);
            Assert.Equal("155", UserSettingsStore.GetModel(yhid, "001_013").dqz);
            read.dqz = "145";
            // The existing key updates dqz. The second upsert, with a new sjid, inserts.
            DbHelper.ExecuteSql(UserSettingsStore.InsertUpdateSqlForValue(read));
            DbHelper.ExecuteSql(UserSettingsStore.InsertUpdateSqlForValue(new dm_xtsz { yhid = yhid, sjid = "001_014", dm = "xyjc_dy_excepnumber", dqz = "95" }));
            // Sorting by sjid puts 001_013 (145) before 001_014 (95).
            Assert.Equal(new[] { "145", "95" }, UserSettingsStore.GetModelFilter(yhid, " order by sjid").Select(x => x.dqz));

            UserSettingsStore.Delete(yhid, "001_013");
            Assert.Null(UserSettingsStore.GetModel(yhid, "001_013"));
            // The list overload deletes every row returned by an empty filter, which is all of the
            // tenant's settings.
            UserSettingsStore.Delete(UserSettingsStore.GetModelFilter(yhid, ""));
            Assert.Empty(UserSettingsStore.GetModelFilter(yhid, ""));
        }

        [Fact]
        public void TenantSettingsGiveThresholdsTheContentSwitchAndPressureDefaults()
        {
            string yhid = Support.NewId();
            double gy, dy;
            // With no settings stored, the pressure thresholds fall back to 160 and 100.
            UserSettingsStore.GetYcxydy(yhid, out gy, out dy);
            Assert.Equal(160, gy);
            Assert.Equal(100, dy);

            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = "001_013", dm = "xyjc_gy_excepnumber", dqz = "150" });
            // Stored without dqz, so the diastolic threshold stays at its default of 100 and is
            // left out of the threshold map.
            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = "001_014", dm = "xyjc_dy_excepnumber" });
            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = "001_015", dm = "twjc_excepnumber", dqz = "37.3", ty = true });
            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = "001_016", dm = "syph_excepnumber", dqz = "0.6" });
            UserSettingsStore.Add(new dm_xtsz { yhid = yhid, sjid = "001_020", dm = "pub_sendmsg_grlr", dqz = "all" });

            UserSettingsStore.GetYcxydy(yhid, out gy, out dy);
            Assert.Equal(150, gy);
            Assert.Equal(100, dy);
            // Only xyjc_gy_excepnumber and syph_excepnumber come back. twjc_excepnumber, stored
            // with ty set, and the dqz-less diastolic row are left out.
            Dictionary<string, double> thresholds = UserSettingsStore.GetYhsysconfigForExcepnumb(yhid);
            Assert.Equal(2, thresholds.Count);
            Assert.Equal(150, thresholds["xyjc_gy_excepnumber"]);
            Assert.Equal(0.6, thresholds["syph_excepnumber"]);
            // Only the pub_sendmsg_grlr row counts as an other setting here.
            Assert.Equal("all", Assert.Single(UserSettingsStore.GetYhsysconfigForOther(yhid)).Value);

            UserSettingsStore.Delete(yhid, "001_013");
            UserSettingsStore.Delete(yhid, "001_020");
            // Deleting the systolic setting brings back the default 160. The syph threshold
            // remains, and no other settings are left.
            UserSettingsStore.GetYcxydy(yhid, out gy, out dy);
            Assert.Equal(160, gy);
            Assert.Single(UserSettingsStore.GetYhsysconfigForExcepnumb(yhid));
            Assert.Empty(UserSettingsStore.GetYhsysconfigForOther(yhid));
        }

        [Fact]
        public void NeedSendMsgReadsTheEmployeesTenantNameAndSwitches()
        {
            Site s = NewSite("gldx,grwx", "all", false);
            bool send;
            // send is true when at least one of the four switches is "1".
            dm_yh_msgdefine def = UserSettingsStore.NeedSendMsg(s.EmployeeSn, out send);
            Assert.True(send);
            Assert.Equal(s.Yhid, def.yhid);
            Assert.Equal("张三", def.ygxm);
            Assert.Equal("pub_sendmsg_gldx", def.gldx_dm);
            // "gldx,grwx" with "all" gives glwx false, gldx true, grwx true, grdx false and
            // grlr_all true.
            Assert.Equal(new[] { false, true, true, false, true }, new[] { def.glwx, def.gldx, def.grwx, def.grdx, def.grlr_all });

            // All switches off with grlr "yc" gives send false and grlr_all false.
            def = UserSettingsStore.NeedSendMsg(NewSite("", "yc", false).EmployeeSn, out send);
            Assert.False(send);
            Assert.False(def.grlr_all);
            // An employee number that is not stored gives null and send false.
            Assert.Null(UserSettingsStore.NeedSendMsg(Support.NewId(), out send));
            Assert.False(send);
        }

        [Fact]
        public void GqjcFunctionsAreStoredListedUsedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            var xyjc = new GqjcSettingRecord { sjid = Support.NewId(), yhid = yhid, dm = "xyjc", mc = "血压检测", idx = 2, qy = true, trytimes = 3, cjrq = DateTime.Now };
            // qy is not set, so GetUsedFunc at first lists only xyjc.
            var syph = new GqjcSettingRecord { sjid = Support.NewId(), yhid = yhid, dm = "syph", mc = "手眼平衡", idx = 3 };
            GqjcDataAccess.Add(xyjc);
            GqjcDataAccess.Add(syph);
            GqjcSettingRecord read = GqjcDataAccess.GetModel(xyjc.sjid);
            Assert.Equal(3, read.trytimes);
            Assert.True(read.qy);
            Assert.True(GqjcDataAccess.Exists(xyjc.sjid));
            Assert.Equal(2, GqjcDataAccess.GetModelFilter(yhid, "").Count);
            Assert.Equal(new[] { "xyjc" }, GqjcDataAccess.GetUsedFunc(yhid));

            syph.qy = true;
            GqjcDataAccess.Update(syph);
            DbHelper.ExecuteSql(GqjcDataAccess.InsertUpdateSqlForValue(new GqjcSettingRecord { sjid = Support.NewId(), yhid = yhid, dm = "jjjc", qy = true }));
            // The upsert inserts jjjc as enabled. Sorting makes the comparison independent of the
            // order GetUsedFunc returns.
            Assert.Equal(new[] { "jjjc", "syph", "xyjc" }, GqjcDataAccess.GetUsedFunc(yhid).OrderBy(x => x));

            // After Delete, both GetModel and Exists treat the row as gone.
            GqjcDataAccess.Delete(xyjc.sjid);
            Assert.Null(GqjcDataAccess.GetModel(xyjc.sjid));
            Assert.False(GqjcDataAccess.Exists(xyjc.sjid));

            // 由数据行读取：空列(frm、tyrq)读作未设置
            DataRow row = DbHelper.Query("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where sjid=@sjid", DbHelper.MakeInParam("@sjid", syph.sjid)).Tables[0].Rows[0];
            GqjcSettingRecord fromRow = GqjcDataAccess.GetModel(row);
            Assert.Equal("手眼平衡", fromRow.mc);
            Assert.True(fromRow.qy);
            Assert.Null(fromRow.frm);
            Assert.Equal(DateTime.MinValue, fromRow.tyrq);
        }

        #endregion

        #region 消息定义、订阅、发送记录

        [Fact]
        public void MessageLogIsStoredReadUpdatedAndUpserted()
        {
            string yhid = Support.NewId();
            var log = new sj_msg_send { sjid = Support.NewId(), yhid = yhid, dyb = "gqjc", dybid = "00000009", lb = "grdx", lxdh = "13800000000", xx_bt = "岗前检测异常", cjrq = DateTime.Now, fssj = DateTime.Now, bz = "短信发送失败" };
            SjMsgSendDao.Add(log);
            sj_msg_send read = SjMsgSendDao.GetModel(log.sjid);
            Assert.Equal("13800000000", read.lxdh);
            // fscg was never set, so it reads back false.
            Assert.False(read.fscg);
            Assert.True(SjMsgSendDao.Exists(log.sjid));
            Assert.False(SjMsgSendDao.Exists(Support.NewId()));

            read.fscg = true;
            SjMsgSendDao.Update(read);
            Assert.True(SjMsgSendDao.GetModel(log.sjid).fscg);
            read.xx_lr = "姓名：张三";
            // The sjid already exists, so this updates xx_lr. The next upsert, with a new sjid,
            // inserts a second row.
            DbHelper.ExecuteSql(SjMsgSendDao.InsertUpdateSqlForValue(read));
            DbHelper.ExecuteSql(SjMsgSendDao.InsertUpdateSqlForValue(new sj_msg_send { sjid = Support.NewId(), yhid = yhid, lb = "grwx" }));

            List<sj_msg_send> all = SjMsgSendDao.GetModelFilter(yhid, " order by lb");
            // Ordered by lb: "grdx" sorts before "grwx".
            Assert.Equal(new[] { "grdx", "grwx" }, all.Select(x => x.lb));
            Assert.Equal("姓名：张三", all[0].xx_lr);

            SjMsgSendDao.Delete(log.sjid);
            Assert.Null(SjMsgSendDao.GetModel(log.sjid));
            // The list overload removes the rows still in all. The first of them was already
            // deleted above.
            SjMsgSendDao.Delete(all);
            Assert.Empty(SjMsgSendDao.GetModelFilter(yhid, ""));
        }

        [Fact]
        public void StandardMessageItemsAreStoredListedByKindAndSoftDeleted()
        {
            string xxlb = Support.NewId();
            var drink = new bz_dyxx { xxid = Support.NewId(), xxlb = xxlb, xxdm = "01001", xxmc = "饮酒", wx = true, dx = true, cjrq = DateTime.Now };
            // wx is not set here, so the item has dx only.
            var pressure = new bz_dyxx { xxid = Support.NewId(), xxlb = xxlb, xxdm = "01007", xxmc = "血压检测不合格", dx = true };
            BzDyxxRepository.Add(drink);
            BzDyxxRepository.Add(pressure);
            Assert.Equal("饮酒", BzDyxxRepository.GetModel(drink.xxid).xxmc);
            Assert.True(BzDyxxRepository.Exists(drink.xxid));

            pressure.xxjx = "血压";
            BzDyxxRepository.Update(pressure);
            drink.xxmc = "检测出饮酒";
            DbHelper.ExecuteSql(BzDyxxRepository.InsertUpdateSqlForValue(drink));
            DbHelper.ExecuteSql(BzDyxxRepository.InsertUpdateSqlForValue(new bz_dyxx { xxid = Support.NewId(), xxlb = xxlb, xxdm = "01011", xxmc = "发烧" }));
            // GetDyxxForlb lists every item of the kind, including the one inserted by upsert. The
            // ids are sorted before comparing.
            Assert.Equal(new[] { "01001", "01007", "01011" }, BzDyxxRepository.GetDyxxForlb(xxlb).Select(x => x.xxdm).OrderBy(x => x));
            Assert.Equal("血压", BzDyxxRepository.GetModel(pressure.xxid).xxjx);
            Assert.Equal("检测出饮酒", BzDyxxRepository.GetModel(drink.xxid).xxmc);
            // GetModelFilter filters by the tenant column, so that column is stamped with xxlb
            // first, in the same way TestsOf does for MACs.
            Support.SetTenant(DbHelper._DataBaseWhgj + ".dbo.bz_dyxx", "xxlb", xxlb, xxlb);
            Assert.Equal(3, BzDyxxRepository.GetModelFilter(xxlb, "").Count);

            BzDyxxRepository.Delete(pressure.xxid);
            Assert.Null(BzDyxxRepository.GetModel(pressure.xxid));
            Assert.False(BzDyxxRepository.Exists(pressure.xxid));
            // After deleting pressure, it is missing from GetModel, Exists and the kind listing.
            Assert.Equal(2, BzDyxxRepository.GetDyxxForlb(xxlb).Count);
        }

        [Fact]
        public void TenantSubscriptionsAreStoredAndJoinedToTheStandardItems()
        {
            string yhid = Support.NewId(), xxlb = Support.NewId();
            var drink = new bz_dyxx { xxid = Support.NewId(), xxlb = xxlb, xxdm = "01001", xxmc = "饮酒" };
            var pressure = new bz_dyxx { xxid = Support.NewId(), xxlb = xxlb, xxdm = "01007", xxmc = "血压检测不合格" };
            // The list overload of Add inserts both standard items.
            BzDyxxRepository.Add(new List<bz_dyxx> { drink, pressure });
            var sub = new DyxxRecord { yhid = yhid, xxid = drink.xxid, xxlb = xxlb, xxmc = "饮酒", wx = true, dyr = "管理员", cjrq = DateTime.Now };
            DyxxDataAccess.Add(sub);
            Assert.True(DyxxDataAccess.GetModel(yhid, drink.xxid).wx);
            Assert.True(DyxxDataAccess.Exists(yhid, drink.xxid));

            // 用户未订阅的标准消息也列出，不带用户
            List<DyxxRecord> items = DyxxDataAccess.GetDyxxForyh(yhid, xxlb).OrderBy(x => x.xxdm).ToList();
            // Sorted by xxdm, 01001 comes before 01007, so the subscribed item is first.
            Assert.Equal(new[] { "饮酒", "血压检测不合格" }, items.Select(x => x.xxmc));
            Assert.Equal(yhid, items[0].yhid);
            Assert.True(items[0].wx);
            // The unsubscribed item comes back with its standard fields but a null yhid.
            Assert.Null(items[1].yhid);

            sub.dx = true;
            DyxxDataAccess.Update(sub);
            Assert.True(DyxxDataAccess.GetModel(yhid, drink.xxid).dx);
            // The upsert inserts a second subscription. Delete then removes it, leaving one.
            DbHelper.ExecuteSql(DyxxDataAccess.InsertUpdateSqlForValue(new DyxxRecord { yhid = yhid, xxid = pressure.xxid, xxlb = xxlb, dx = true }));
            Assert.Equal(2, DyxxDataAccess.GetModelFilter(yhid, "").Count);
            DyxxDataAccess.Delete(yhid, pressure.xxid);
            Assert.False(DyxxDataAccess.Exists(yhid, pressure.xxid));
            Assert.Single(DyxxDataAccess.GetModelFilter(yhid, ""));
        }

        [Fact]
        public void PersonalSubscriptionsAreStoredAndSubmitted()
        {
            string ryid = Support.NewId();
            DmGrXxdyDataAccess.Add(new DmGrXxdyRecord { ryid = ryid, xxid = "01001", wx = true, cjrq = DateTime.Now, cjczyxm = "管理员" });
            DmGrXxdyRecord read = DmGrXxdyDataAccess.GetModel(ryid, "01001");
            Assert.True(read.wx);
            // dx was not set, so it reads back false.
            Assert.False(read.dx);
            Assert.True(DmGrXxdyDataAccess.Exists(ryid, "01001"));

            read.dx = true;
            DmGrXxdyDataAccess.Update(read);
            Assert.True(DmGrXxdyDataAccess.GetModel(ryid, "01001").dx);
            DbHelper.ExecuteSql(DmGrXxdyDataAccess.InsertUpdateSqlForValue(new DmGrXxdyRecord { ryid = ryid, xxid = "01002", dx = true }));
            Assert.Equal(2, DmGrXxdyDataAccess.GetModelFilter(ryid, "").Count);
            // 订阅没有删除标记：删除只记下变更时间
            DmGrXxdyDataAccess.Delete(ryid, "01002");
            // The record is still returned after Delete. Only its last_modified moves to the
            // current time.
            Assert.True(DmGrXxdyDataAccess.GetModel(ryid, "01002").last_modified > DateTime.Now.AddMinutes(-1));

            string msg;
            // Submit upserts each record: 01001 with both flags off overwrites the stored wx, and
            // 01007 is inserted.
            Assert.True(DmGrXxdyDataAccess.Submit(new List<DmGrXxdyRecord>
            {
                new DmGrXxdyRecord { ryid = ryid, xxid = "01001" },
                new DmGrXxdyRecord { ryid = ryid, xxid = "01007", wx = true, dx = true }
            }, out msg));
            Assert.Equal("保存完毕！", msg);
            DmGrXxdyRecord off = DmGrXxdyDataAccess.GetModel(ryid, "01001");
            Assert.False(off.wx || off.dx);
            Assert.True(DmGrXxdyDataAccess.GetModel(ryid, "01007").dx);
            // Three rows remain, 01001, 01002 and 01007, because the earlier Delete kept 01002.
            Assert.Equal(3, DmGrXxdyDataAccess.GetModelFilter(ryid, "").Count);
        }

        #endregion

        #region 健康消息

        [Fact]
        public void DrinkingTestAlertsTheCoveringManagerAndTheEmployee()
        {
            // All four switches are on and grlr is "yc", and both people have phones and openids,
            // so every channel can send.
            Site s = NewSite("glwx,gldx,grwx,grdx", "yc", true);
            AddOpenid(s.ManagerPhone);
            AddOpenid(s.EmployeePhone);
            Subscribe(s.ManagerRyid, "01001", true, true);
            // 订阅了同一消息、但单位不覆盖员工单位的管理员收不到
            string otherDwid = Support.NewId(), otherPhone = Support.NewId(), otherRyid = Support.NewId();
            // A separate top-level unit whose lid is unrelated to the site's units, so it does not
            // cover the employee's unit.
            DbHelper.ExecuteSql(Dmgsdm.InsertUpdateSqlForValue(new dm_gsdm { dwid = otherDwid, lid = Support.NewId(), lid_f = "0" }));
            PersonnelDataAccess.Add(new PersonnelRecord { ryid = otherRyid, dwid = otherDwid, xm = "王队长", lxdh = otherPhone, yhid = s.Yhid });
            Subscribe(otherRyid, "01001", false, true);

            // Record number 7 with status "1" and value 35.5 and no blood pressure.
            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(s, 7, "1", 35.5m, 0, 0) });

            // The manager receives the WeChat message first and the SMS second, which is why the
            // asserts index them.
            Dictionary<string, object>[] toManager = Sent(s.ManagerPhone).ToArray();
            Assert.Equal(2, toManager.Length);
            Assert.True((bool)toManager[0]["wxsend"]);
            Assert.Equal("张三", toManager[0]["key1"]);
            Assert.Equal("饮酒", toManager[0]["key4"]);
            Assert.True((bool)toManager[1]["gmssend"]);
            Assert.Contains("检测出饮酒", (string)toManager[1]["gmsinfo"]);
            Dictionary<string, object>[] toEmployee = Sent(s.EmployeePhone).ToArray();
            Assert.Equal(2, toEmployee.Length);
            // key3 is the item name and value followed by a semicolon.
            Assert.Equal("饮酒:35.5;", toEmployee[0]["key3"]);
            Assert.Contains("岗前检测异常", (string)toEmployee[1]["gmsinfo"]);
            Assert.Empty(Sent(otherPhone));

            List<sj_msg_send> logs = SjMsgSendDao.GetModelFilter(s.Yhid, "");
            // Four logs, one for each of glwx, gldx, grwx and grdx. dybid is the record number
            // written as eight digits, so 7 becomes 00000007.
            Assert.Equal(4, logs.Count);
            Assert.All(logs, x => Assert.True(x.fscg));
            Assert.All(logs, x => Assert.Equal("00000007", x.dybid));
            Assert.Equal("oid" + s.ManagerPhone, Log(logs, "glwx").wx_openid);
            Assert.Equal("一车间", Log(logs, "glwx").gsdwmc);
            Assert.Equal(s.ManagerRyid, Log(logs, "gldx").ryid);
            Assert.Equal("oid" + s.EmployeePhone, Log(logs, "grwx").wx_openid);
            Assert.Equal(s.EmployeePhone, Log(logs, "grdx").lxdh);
        }

        [Fact]
        public void BloodPressureOverTheTenantsThresholdsAlertsAndARecordWithoutPressureDoesNot()
        {
            // Only gldx is on, so only the manager's SMS can be sent.
            Site s = NewSite("gldx", "yc", true);
            UseFunction(s.Yhid, "xyjc");
            // With thresholds at 140 and 90, record 1's 150/95 exceeds both, while record 2 (0/0)
            // carries no pressure and raises nothing.
            Setting(s.Yhid, "xyjc_gy_excepnumber", "140");
            Setting(s.Yhid, "xyjc_dy_excepnumber", "90");
            Subscribe(s.ManagerRyid, "01007", false, true);

            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(s, 1, "0", 0, 150, 95), Record(s, 2, "0", 0, 0, 0) });

            var sms = Assert.Single(Sent(s.ManagerPhone));
            Assert.Contains("血压检测不合格", (string)sms["gmsinfo"]);
            Assert.Contains("150(高压)；95(低压)；", (string)sms["gmsinfo"]);
            sj_msg_send log = Assert.Single(SjMsgSendDao.GetModelFilter(s.Yhid, ""));
            Assert.Equal("gldx", log.lb);
            // Record number 1 gives dybid 00000001.
            Assert.Equal("00000001", log.dybid);
            Assert.True(log.fscg);
            Assert.Empty(Sent(s.EmployeePhone));

            // 同一记录饮酒又高血压：管理员的微信模板写血压
            Site w = NewSite("glwx", "yc", true);
            AddOpenid(w.ManagerPhone);
            UseFunction(w.Yhid, "xyjc");
            Subscribe(w.ManagerRyid, "01003", true, false);
            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(w, 6, "1", 35.5m, 150, 95) });
            var wx = Assert.Single(Sent(w.ManagerPhone));
            // key3 names the blood-pressure item, and key5 holds the two readings without the
            // trailing separator.
            Assert.Equal("血压", wx["key3"]);
            Assert.Equal("150(高压)；95(低压)", wx["key5"]);
        }

        [Fact]
        public void NormalTestSendsTheEmployeeAllDataAndManagersNothing()
        {
            // grlr is "all" and grdx is on but grwx is off, so the employee gets one SMS and no
            // WeChat message.
            Site s = NewSite("glwx,gldx,grdx", "all", true);
            UseFunction(s.Yhid, "xyjc");
            Subscribe(s.ManagerRyid, "01001", true, true);

            // Status "0" with 120/80 raises no alert, so the managers receive nothing even though
            // the switches are on and there is a subscription.
            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(s, 3, "0", 0, 120, 80) });

            Assert.Empty(Sent(s.ManagerPhone));
            var sms = Assert.Single(Sent(s.EmployeePhone));
            Assert.False((bool)sms["wxsend"]);
            sj_msg_send log = Assert.Single(SjMsgSendDao.GetModelFilter(s.Yhid, ""));
            Assert.Equal("grdx", log.lb);
            Assert.True(log.fscg);
            Assert.Contains("岗前检测数据", log.xx_bt);
            // With grlr "all", the content lists every item, including the normal ones.
            Assert.Contains("酒测：正常", log.xx_lr);
            Assert.Contains("血压：120(高压)；80(低压)；", log.xx_lr);

            // 内容设置删除后个人消息只发异常
            UserSettingsStore.Delete(UserSettingsStore.GetModelFilter(s.Yhid, " and dm='pub_sendmsg_grlr'"));
            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(s, 4, "1", 35.5m, 120, 80) });
            // Index 1 because the first message to this phone came from the earlier call.
            Assert.Contains("岗前检测异常", (string)Sent(s.EmployeePhone)[1]["gmsinfo"]);
        }

        [Fact]
        public void NoAlertWhenTheTenantsSwitchesAreOff()
        {
            // Every switch is off, so neither the subscription nor the openid leads to a message
            // or a log.
            Site s = NewSite("", "all", true);
            AddOpenid(s.ManagerPhone);
            Subscribe(s.ManagerRyid, "01001", true, true);

            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(s, 4, "2", 80m, 0, 0) });

            Assert.Empty(Sent(s.ManagerPhone));
            Assert.Empty(Sent(s.EmployeePhone));
            Assert.Empty(SjMsgSendDao.GetModelFilter(s.Yhid, ""));
        }

        [Fact]
        public void RefusedSmsIsLoggedAsFailedWithTheGatewaysReason()
        {
            // Built without phones: Sent cannot see these people, so only the log rows are
            // checked.
            Site s = NewSite("glwx,gldx,grwx,grdx", "yc", false);
            Subscribe(s.ManagerRyid, "01002", true, true);

            SjMsgSendDao.BuildTestdataMsg(new List<tblTestData> { Record(s, 5, "2", 90m, 0, 0) });

            // 没有手机号：不发微信(查不到openid)，短信被网关拒绝
            List<sj_msg_send> logs = SjMsgSendDao.GetModelFilter(s.Yhid, "");
            // Only the gldx and grdx rows are written. The WeChat categories leave no row.
            Assert.Equal(2, logs.Count);
            foreach (sj_msg_send log in new[] { Log(logs, "gldx"), Log(logs, "grdx") })
            {
                Assert.False(log.fscg);
                Assert.StartsWith("短信发送失败：没有手机号码", log.bz);
            }
        }

        #endregion
    }
}
