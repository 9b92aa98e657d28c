/*
 * Checks the stores for tester records, the device rows in YtjDataAccess, and the link,
 * registration, vehicle-link and vehicle-check tables against the database reached through
 * DbHelper. Each test makes its keys with Support.NewId and scopes filtered counts by a yhid made
 * for that test alone. Rows go in through Add, or through the SQL text that
 * InsertUpdateSqlForValue returns and DbHelper.ExecuteSql runs, and come back through GetModel,
 * Exists and GetModelFilter. Where the record built by the test sets no yhid, the test calls
 * Support.SetTenant on the stored rows before it asserts a count from GetModelFilter.
 */
using System;
using System.Collections.Generic;
using DataModels;
using DbSql;
using JDBGeneral;
using Xunit;

namespace Tests
{
    public class TesterTests
    {
        /// <summary>
        /// The insert time and the RomFreeSpace of 512 are fixed so the first test can check that a
        /// date and a number survive a round trip. Passing an empty sn is how the refusal test hits
        /// the empty-serial message.
        /// </summary>
        private static tblDicAlcoholTester NewTester(string sn)
        {
            return new tblDicAlcoholTester
            {
                AlcoholTesterGuid = Support.NewId(),
                AlcoholTesterSn = sn,
                CompanyGuid = Support.NewId(),
                AlcoholTesterMAC = "00:11:22:33:44:55",
                AlcoholTesterAddress = "一号门岗",
                InsertDatetime = new DateTime(2024, 3, 1, 8, 0, 0),
                RomFreeSpace = 512
            };
        }

        /// <summary>
        /// ytguid comes from the caller so a device row can share its key with a tester's
        /// AlcoholTesterGuid, which lets the SubmitOneYtj tests find the device by the tester guid.
        /// yhid is set on the record, so the device tests need no SetTenant.
        /// </summary>
        private static YtjRecord NewYtj(string ytguid, string yhid)
        {
            return new YtjRecord
            {
                ytguid = ytguid,
                sbbh = Support.NewId(),
                xhmc = "JD-200",
                ly = "采购",
                yhid = yhid,
                zc = true,
                xzsj = new DateTime(2024, 3, 2, 9, 30, 0),
                cjrq = DateTime.Now
            };
        }

        /// <summary>
        /// Two testers are stored so that both the list overload of Update and a count of exactly 2
        /// under one yhid can be checked.
        /// </summary>
        [Fact]
        public void TestersAreStoredFoundBySnAndGuidAndUpdated()
        {
            string yhid = Support.NewId();
            tblDicAlcoholTester first = NewTester(Support.NewId());
            tblDicAlcoholTester second = NewTester(Support.NewId());
            TblDicAlcoholTester.Add(first);
            TblDicAlcoholTester.Add(second);

            // As used in these tests, the bool argument picks the key: false looks up by
            // AlcoholTesterGuid and true by AlcoholTesterSn.
            tblDicAlcoholTester read = TblDicAlcoholTester.GetModel(first.AlcoholTesterGuid, false);
            Assert.Equal(first.AlcoholTesterSn, read.AlcoholTesterSn);
            Assert.Equal(new DateTime(2024, 3, 1, 8, 0, 0), read.InsertDatetime);
            Assert.Equal(512, read.RomFreeSpace);
            // NewTester never sets ID, so the test expects the store to assign a positive ID on
            // insert.
            Assert.True(read.ID > 0);
            Assert.Equal(first.AlcoholTesterGuid, TblDicAlcoholTester.GetModel(first.AlcoholTesterSn, true).AlcoholTesterGuid);
            Assert.True(TblDicAlcoholTester.Exists(first.AlcoholTesterSn));
            // A fresh id used as a serial number must not match any stored tester.
            Assert.False(TblDicAlcoholTester.Exists(Support.NewId()));

            read.AlcoholTesterAddress = "二号门岗";
            TblDicAlcoholTester.Update(read);
            Assert.Equal("二号门岗", TblDicAlcoholTester.GetModel(first.AlcoholTesterGuid, false).AlcoholTesterAddress);
            first.AlcoholTesterMemo = "甲";
            second.AlcoholTesterMemo = "乙";
            // The batch updates both memos. Only the second memo is checked here, by serial; the
            // first is checked by the filtered query at the end.
            TblDicAlcoholTester.Update(new List<tblDicAlcoholTester> { first, second });
            Assert.Equal("乙", TblDicAlcoholTester.GetModel(second.AlcoholTesterSn, true).AlcoholTesterMemo);

            // Both rows are tied to the new yhid, so the empty filter below is expected to return
            // these two rows and no others.
            Support.SetTenant(DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester", "AlcoholTesterGuid", first.AlcoholTesterGuid, yhid);
            Support.SetTenant(DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester", "AlcoholTesterGuid", second.AlcoholTesterGuid, yhid);
            Assert.Equal(2, TblDicAlcoholTester.GetModelFilter(yhid, "").Count);
            // The extra filter text starts with " and " and narrows the yhid query to one serial.
            // Reading back the first memo shows that the batch Update also wrote the first tester.
            Assert.Equal("甲", TblDicAlcoholTester.GetModelFilter(yhid, " and AlcoholTesterSn='" + first.AlcoholTesterSn + "'")[0].AlcoholTesterMemo);
        }

        /// <summary>
        /// InsertUpdateSqlForValue is expected to produce SQL that updates a row already stored and
        /// inserts one that is not, for a single record and for a list.
        /// </summary>
        [Fact]
        public void TesterUpsertsUpdateOneAndInsertAnother()
        {
            tblDicAlcoholTester stored = NewTester(Support.NewId());
            TblDicAlcoholTester.Add(stored);
            stored.AlcoholTesterMemo = "单条";
            tblDicAlcoholTester added = NewTester(Support.NewId());
            // stored is already in the table, so this statement must update its memo rather than
            // insert a second row. added is new, so the next statement inserts it.
            DbHelper.ExecuteSql(TblDicAlcoholTester.InsertUpdateSqlForValue(stored));
            DbHelper.ExecuteSql(TblDicAlcoholTester.InsertUpdateSqlForValue(added));
            Assert.Equal("单条", TblDicAlcoholTester.GetModel(stored.AlcoholTesterGuid, false).AlcoholTesterMemo);
            Assert.True(TblDicAlcoholTester.Exists(added.AlcoholTesterSn));

            stored.AlcoholTesterMemo = "批量";
            tblDicAlcoholTester third = NewTester(Support.NewId());
            // A mixed batch: stored exists and third does not, so one statement list both updates
            // and inserts.
            DbHelper.ExecuteSql(TblDicAlcoholTester.InsertUpdateSqlForValue(new List<tblDicAlcoholTester> { stored, third }));
            Assert.Equal("批量", TblDicAlcoholTester.GetModel(stored.AlcoholTesterSn, true).AlcoholTesterMemo);
            Assert.NotNull(TblDicAlcoholTester.GetModel(third.AlcoholTesterGuid, false));
            // sameSn has a new guid but reuses third's serial. The test expects the batch upsert
            // to match on the serial and keep the stored guid. For example, if third is stored
            // under guid G3 with serial S3, sameSn has guid G4, serial S3 and company C4;
            // afterwards the row at G3 holds C4.
            tblDicAlcoholTester sameSn = NewTester(third.AlcoholTesterSn);
            DbHelper.ExecuteSql(TblDicAlcoholTester.InsertUpdateSqlForValue(new List<tblDicAlcoholTester> { sameSn }));
            Assert.Equal(sameSn.CompanyGuid, TblDicAlcoholTester.GetModel(third.AlcoholTesterGuid, false).CompanyGuid);
        }

        /// <summary>
        /// Covers the device row on its own, without SubmitOneYtj.
        /// </summary>
        [Fact]
        public void YtjIsStoredFilteredUpdatedAndUpserted()
        {
            string yhid = Support.NewId();
            YtjRecord ytj = NewYtj(Support.NewId(), yhid);
            YtjDataAccess.Add(ytj);

            YtjRecord read = YtjDataAccess.GetModel(ytj.ytguid);
            Assert.Equal(ytj.sbbh, read.sbbh);
            Assert.True(read.zc);
            Assert.Equal(new DateTime(2024, 3, 2, 9, 30, 0), read.xzsj);
            Assert.True(YtjDataAccess.Exists(ytj.ytguid));
            read.xhmc = "JD-300";
            YtjDataAccess.Update(read);
            // Only one device is stored under this yhid at this point, so index 0 is the row just
            // updated.
            Assert.Equal("JD-300", YtjDataAccess.GetModelFilter(yhid, "")[0].xhmc);

            read.ly = "租用";
            YtjRecord added = NewYtj(Support.NewId(), yhid);
            // read already exists, so its ly is updated. added is new and inserted under the same
            // yhid, which makes the filtered count 2.
            DbHelper.ExecuteSql(YtjDataAccess.InsertUpdateSqlForValue(read));
            DbHelper.ExecuteSql(YtjDataAccess.InsertUpdateSqlForValue(added));
            Assert.Equal("租用", YtjDataAccess.GetModel(ytj.ytguid).ly);
            Assert.Equal(2, YtjDataAccess.GetModelFilter(yhid, "").Count);
        }

        /// <summary>
        /// SubmitOneYtj is expected to store the tester and the device in one call. ytj reuses the
        /// tester guid as ytguid, so GetModel with that guid finds the device.
        /// </summary>
        [Fact]
        public void SubmitOneYtjSavesTesterAndDeviceTogether()
        {
            string yhid = Support.NewId();
            tblDicAlcoholTester tester = NewTester(Support.NewId());
            YtjRecord ytj = NewYtj(tester.AlcoholTesterGuid, yhid);
            string errmsg;

            // errmsg is passed as the assertion message so a failed submit shows the reason it
            // gave.
            Assert.True(YtjDataAccess.SubmitOneYtj(tester, ytj, out errmsg), errmsg);
            Assert.Equal(string.Empty, errmsg);
            Assert.Equal(tester.AlcoholTesterSn, TblDicAlcoholTester.GetModel(tester.AlcoholTesterGuid, false).AlcoholTesterSn);
            Assert.Equal(ytj.sbbh, YtjDataAccess.GetModel(tester.AlcoholTesterGuid).sbbh);

            tester.AlcoholTesterAddress = "三号门岗";
            // Submitting the same tester again, with the same guid and serial, is expected to
            // succeed and update it rather than be refused as a duplicate serial.
            Assert.True(YtjDataAccess.SubmitOneYtj(tester, ytj, out errmsg), errmsg);
            Assert.Equal("三号门岗", TblDicAlcoholTester.GetModel(tester.AlcoholTesterSn, true).AlcoholTesterAddress);
        }

        /// <summary>
        /// An empty serial, a null MAC and an empty ly each add a message. The expected text joins
        /// them in that order with no separator.
        /// </summary>
        [Fact]
        public void SubmitOneYtjRefusesEmptyFieldsAndADuplicateSn()
        {
            string yhid = Support.NewId();
            tblDicAlcoholTester tester = NewTester("");
            tester.AlcoholTesterMAC = null;
            YtjRecord ytj = NewYtj(tester.AlcoholTesterGuid, yhid);
            ytj.ly = "";
            string errmsg;
            Assert.False(YtjDataAccess.SubmitOneYtj(tester, ytj, out errmsg));
            Assert.Equal("设备编号不能为空！MAC地址不能为空！设备来源不能为空！", errmsg);
            // After validation fails, no device row may be stored under the tester guid.
            Assert.Null(YtjDataAccess.GetModel(ytj.ytguid));

            // holder owns the serial, and other reuses it under a new guid. The test expects a
            // refusal naming the serial followed by " 重复", with neither the tester nor the device
            // stored.
            tblDicAlcoholTester holder = NewTester(Support.NewId());
            TblDicAlcoholTester.Add(holder);
            tblDicAlcoholTester other = NewTester(holder.AlcoholTesterSn);
            YtjRecord otherYtj = NewYtj(other.AlcoholTesterGuid, yhid);
            Assert.False(YtjDataAccess.SubmitOneYtj(other, otherYtj, out errmsg));
            Assert.Contains(holder.AlcoholTesterSn + " 重复", errmsg);
            Assert.Null(TblDicAlcoholTester.GetModel(other.AlcoholTesterGuid, false));
            Assert.False(YtjDataAccess.Exists(otherYtj.ytguid));
        }

        /// <summary>
        /// After Delete, the link must no longer come back from GetModel, Exists or the filter.
        /// </summary>
        [Fact]
        public void YtjYgLinksAreStoredUpdatedUpsertedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            string ygid = Support.NewId();
            YtjYgRecord first = new YtjYgRecord { sjid = Support.NewId(), ygid = ygid, ytguid = Support.NewId(), cjrq = DateTime.Now };
            YtjYgRecord second = new YtjYgRecord { sjid = Support.NewId(), ygid = ygid, ytguid = Support.NewId(), cjrq = DateTime.Now };
            YtjYgDataAccess.Add(first);
            Assert.Equal(first.ytguid, YtjYgDataAccess.GetModel(first.sjid).ytguid);
            Assert.True(YtjYgDataAccess.Exists(first.sjid));

            first.cjczyxm = "张三";
            YtjYgDataAccess.Update(first);
            DbHelper.ExecuteSql(YtjYgDataAccess.InsertUpdateSqlForValue(second));
            // SetTenant is keyed by ygid here, and both links share one ygid, so one call ties
            // both to yhid.
            Support.SetTenant(DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg", "ygid", ygid, yhid);
            Assert.Equal("张三", YtjYgDataAccess.GetModel(first.sjid).cjczyxm);
            Assert.Equal(2, YtjYgDataAccess.GetModelFilter(yhid, "").Count);

            YtjYgDataAccess.Delete(first.sjid);
            Assert.Null(YtjYgDataAccess.GetModel(first.sjid));
            Assert.Single(YtjYgDataAccess.GetModelFilter(yhid, ""));
            // The list overload of Delete removes the second link, which leaves the filter empty.
            YtjYgDataAccess.Delete(new List<YtjYgRecord> { second });
            Assert.False(YtjYgDataAccess.Exists(second.sjid));
            Assert.Empty(YtjYgDataAccess.GetModelFilter(yhid, ""));
        }

        /// <summary>
        /// second sets no reged or mdate, so the insert must accept a record without them. Both
        /// records carry yhid, so no SetTenant call is needed.
        /// </summary>
        [Fact]
        public void SbzcRecordsAreStoredUpdatedUpsertedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            SbzcRecord first = new SbzcRecord { zcid = Support.NewId(), sbid = Support.NewId(), name = "酒测仪", yhid = yhid, reged = true, mdate = new DateTime(2023, 12, 1) };
            SbzcRecord second = new SbzcRecord { zcid = Support.NewId(), sbid = Support.NewId(), name = "摄像头", yhid = yhid };
            SbzcDataAccess.Add(first);
            SbzcRecord read = SbzcDataAccess.GetModel(first.zcid);
            Assert.True(read.reged);
            Assert.Equal(new DateTime(2023, 12, 1), read.mdate);
            Assert.True(SbzcDataAccess.Exists(first.zcid));

            read.name = "酒精测试仪";
            SbzcDataAccess.Update(read);
            DbHelper.ExecuteSql(SbzcDataAccess.InsertUpdateSqlForValue(second));
            Assert.Equal("酒精测试仪", SbzcDataAccess.GetModel(first.zcid).name);
            Assert.Equal(2, SbzcDataAccess.GetModelFilter(yhid, "").Count);
            // The extra filter selects by name inside the yhid scope, so exactly one of the two
            // rows matches.
            Assert.Single(SbzcDataAccess.GetModelFilter(yhid, " and name='摄像头'"));

            // After Delete, the row must be gone from GetModel, Exists and the yhid filter, which
            // leaves one row.
            SbzcDataAccess.Delete(first.zcid);
            Assert.Null(SbzcDataAccess.GetModel(first.zcid));
            Assert.False(SbzcDataAccess.Exists(first.zcid));
            Assert.Single(SbzcDataAccess.GetModelFilter(yhid, ""));
        }

        /// <summary>
        /// Both links share a ygid. GetVehids(ygid) must list both vehids, and after one link is
        /// deleted it must list only the one that is kept.
        /// </summary>
        [Fact]
        public void VehicleLinksAreStoredAndGetVehidsLeavesOutDeletedOnes()
        {
            string yhid = Support.NewId();
            string ygid = Support.NewId();
            VehygRecord kept = new VehygRecord { sjid = Support.NewId(), vehid = Support.NewId(), ygid = ygid, adate = DateTime.Now, aperson = "张三" };
            VehygRecord dropped = new VehygRecord { sjid = Support.NewId(), vehid = Support.NewId(), ygid = ygid, adate = DateTime.Now };
            VehygDataAccess.Add(kept);
            DbHelper.ExecuteSql(VehygDataAccess.InsertUpdateSqlForValue(dropped));
            Assert.Equal("张三", VehygDataAccess.GetModel(kept.sjid).aperson);
            List<string> vehids = VehygDataAccess.GetVehids(ygid);
            Assert.Equal(2, vehids.Count);
            Assert.Contains(dropped.vehid, vehids);

            kept.aperson = "李四";
            VehygDataAccess.Update(kept);
            // Keyed by ygid, so one call ties both links to yhid. The filter then picks the kept
            // link by sjid.
            Support.SetTenant(DbHelper._DataBaseWhgj + ".dbo.dm_vehyg", "ygid", ygid, yhid);
            Assert.Equal("李四", VehygDataAccess.GetModelFilter(yhid, " and sjid='" + kept.sjid + "'")[0].aperson);

            VehygDataAccess.Delete(dropped.sjid);
            Assert.False(VehygDataAccess.Exists(dropped.sjid));
            // Exact list equality: after the deletion, only kept's vehid remains for this ygid,
            // with no extra entries.
            Assert.Equal(new List<string> { kept.vehid }, VehygDataAccess.GetVehids(ygid));
        }

        /// <summary>
        /// SetTenant below is keyed by vehid, and both checks share one vehid, so one call ties
        /// both to yhid. second omits unactive and adate, so those are optional on insert.
        /// </summary>
        [Fact]
        public void VehicleChecksAreStoredUpdatedUpsertedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            string vehid = Support.NewId();
            VehicleCheckRecord first = new VehicleCheckRecord { sjid = Support.NewId(), vehid = vehid, sbid = Support.NewId(), unactive = true, adate = new DateTime(2024, 4, 1) };
            VehicleCheckRecord second = new VehicleCheckRecord { sjid = Support.NewId(), vehid = vehid, sbid = Support.NewId() };
            VehicleCheckDao.Add(first);
            VehicleCheckRecord read = VehicleCheckDao.GetModel(first.sjid);
            Assert.True(read.unactive);
            Assert.Equal(new DateTime(2024, 4, 1), read.adate);

            read.uperson = "王五";
            VehicleCheckDao.Update(read);
            DbHelper.ExecuteSql(VehicleCheckDao.InsertUpdateSqlForValue(second));
            Support.SetTenant(DbHelper._DataBaseWhgj + ".dbo.dm_vehczja", "vehid", vehid, yhid);
            Assert.Equal("王五", VehicleCheckDao.GetModel(first.sjid).uperson);
            Assert.Equal(2, VehicleCheckDao.GetModelFilter(yhid, "").Count);

            VehicleCheckDao.Delete(first.sjid);
            Assert.False(VehicleCheckDao.Exists(first.sjid));
            Assert.Single(VehicleCheckDao.GetModelFilter(yhid, ""));
        }
    }
}
