/*
 * Round-trip tests for four repository pairs: the question bank, quiz answers with their details,
 * vehicle inspections with their details, and the tenant question bank links. Each test makes a
 * fresh yhid, and often a fresh EmployeeSn, with Support.NewId, so counts from GetModelFilter see
 * only that test's rows. Builder helpers create models with fixed values that later assertions
 * compare after a database read. Answer and inspection models carry no yhid, so those tests call
 * Support.SetTenant after every batch of writes and before filtering by yhid. Upserts are checked
 * by passing the SQL text from InsertUpdateSqlForValue to DbHelper.ExecuteSql.
 */
using System;
using System.Collections.Generic;
using DataModels;
using DbSql;
using JDBGeneral;
using Xunit;

namespace Tests
{
    public class QuizTests
    {
        /// <summary>
        /// Builds a question that passes ValidChechk: two options, answer B and OptionQty 2. It
        /// gets a new QuestionBankGuid on every call, so two calls never clash on the key.
        /// InsertDatetime is fixed so the read-back assertion can compare exact values.
        /// </summary>
        private static tblDicQuestionBank NewQuestion(string yhid, string sn)
        {
            return new tblDicQuestionBank
            {
                QuestionBankGuid = Support.NewId(),
                QuestionSn = sn,
                QuestionValidFlag = 1,
                QuestionGroupGuid = "G1",
                QuestionTypeGuid = "T1",
                Question = "酒后可以驾驶车辆吗？",
                RightAnswer = "B",
                OptionQty = 2,
                Option0 = "可以",
                Option1 = "不可以",
                InsertDatetime = new DateTime(2024, 6, 1, 9, 0, 0),
                yhid = yhid,
                last_modified = DateTime.Now
            };
        }

        [Fact]
        public void QuestionsAreStoredListedUpdatedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            // Serial numbers 1 to 3 under one yhid give the filter tests below a known set: three
            // rows in all, and one row with QuestionSn 2.
            tblDicQuestionBank first = NewQuestion(yhid, "1");
            tblDicQuestionBank second = NewQuestion(yhid, "2");
            tblDicQuestionBank third = NewQuestion(yhid, "3");
            TblDicQuestionBank.Add(first);
            // The list overload of Add stores the other two rows, so both Add forms are covered
            // before any read.
            TblDicQuestionBank.Add(new List<tblDicQuestionBank> { second, third });

            tblDicQuestionBank read = TblDicQuestionBank.GetModel(first.QuestionBankGuid);
            Assert.Equal("不可以", read.Option1);
            Assert.Equal(2, read.OptionQty);
            Assert.Equal(new DateTime(2024, 6, 1, 9, 0, 0), read.InsertDatetime);
            Assert.True(TblDicQuestionBank.Exists(first.QuestionBankGuid));
            // An empty filter string returns every row for the yhid. The count of 3 holds only
            // because the yhid was created for this test.
            Assert.Equal(3, TblDicQuestionBank.GetModelFilter(yhid, "").Count);
            // The filter argument is SQL text appended after the yhid condition, so it must begin
            // with " and".
            Assert.Single(TblDicQuestionBank.GetModelFilter(yhid, " and QuestionSn='2'"));

            read.Question = "饮酒后多久可以驾驶？";
            TblDicQuestionBank.Update(read);
            Assert.Equal("饮酒后多久可以驾驶？", TblDicQuestionBank.GetModel(first.QuestionBankGuid).Question);
            second.RightAnswer = "A";
            // The list overload of Update is tested on a model that was never read back. Its key
            // came from NewQuestion and was kept through Add.
            TblDicQuestionBank.Update(new List<tblDicQuestionBank> { second });
            Assert.Equal("A", TblDicQuestionBank.GetModel(second.QuestionBankGuid).RightAnswer);

            TblDicQuestionBank.Delete(first.QuestionBankGuid);
            // After Delete, GetModel returns null and Exists returns false for the same key.
            Assert.Null(TblDicQuestionBank.GetModel(first.QuestionBankGuid));
            Assert.False(TblDicQuestionBank.Exists(first.QuestionBankGuid));
            TblDicQuestionBank.Delete(new List<tblDicQuestionBank> { second });
            // Of the three rows, the first was deleted by key and the second by the list overload,
            // so only the third must remain.
            tblDicQuestionBank left = Assert.Single(TblDicQuestionBank.GetModelFilter(yhid, ""));
            Assert.Equal(third.QuestionBankGuid, left.QuestionBankGuid);
        }

        [Fact]
        public void QuestionUpsertsUpdateStoredAndInsertNew()
        {
            string yhid = Support.NewId();
            tblDicQuestionBank stored = NewQuestion(yhid, "1");
            // The row does not exist yet, so this first upsert must insert it. Exists confirms
            // that.
            DbHelper.ExecuteSql(TblDicQuestionBank.InsertUpdateSqlForValue(stored));
            Assert.True(TblDicQuestionBank.Exists(stored.QuestionBankGuid));

            stored.Option0 = "当然可以";
            // The same GUID run a second time must update the stored row, not add a second one.
            // The Option0 change shows the update went through.
            DbHelper.ExecuteSql(TblDicQuestionBank.InsertUpdateSqlForValue(stored));
            Assert.Equal("当然可以", TblDicQuestionBank.GetModel(stored.QuestionBankGuid).Option0);

            stored.QuestionSn = "9";
            tblDicQuestionBank added = NewQuestion(yhid, "2");
            // The list holds one stored row, whose QuestionSn changed to 9, and one new row. The
            // count of 2 shows that one batch both updates and inserts.
            DbHelper.ExecuteSql(TblDicQuestionBank.InsertUpdateSqlForValue(new List<tblDicQuestionBank> { stored, added }));
            Assert.Equal("9", TblDicQuestionBank.GetModel(stored.QuestionBankGuid).QuestionSn);
            Assert.True(TblDicQuestionBank.Exists(added.QuestionBankGuid));
            Assert.Equal(2, TblDicQuestionBank.GetModelFilter(yhid, "").Count);
        }

        [Fact]
        public void ValidChechkRefusesIncompleteOrConflictingQuestions()
        {
            // The question stored under this yhid with QuestionSn 1 is the base for the
            // duplicate-number checks that follow.
            string yhid = Support.NewId();
            tblDicQuestionBank stored = NewQuestion(yhid, "1");
            TblDicQuestionBank.Add(stored);
            string errmsg;
            // 自己的题号不算重复
            Assert.True(TblDicQuestionBank.ValidChechk(stored, true, out errmsg));
            // On success errmsg comes back as an empty string, not null.
            Assert.Equal("", errmsg);

            tblDicQuestionBank q = NewQuestion(yhid, "2");
            q.Question = "";
            // An empty question text fails validation. The assertion checks only that errmsg
            // contains the message, so other messages may be joined with it.
            Assert.False(TblDicQuestionBank.ValidChechk(q, true, out errmsg));
            Assert.Contains("题目不能为空", errmsg);

            q = NewQuestion(yhid, "1");
            // A new GUID with the stored QuestionSn under the same yhid is a duplicate.
            Assert.False(TblDicQuestionBank.ValidChechk(q, true, out errmsg));
            Assert.Contains("题号已经存在", errmsg);
            // The same QuestionSn under another yhid passes, so the duplicate check is limited to
            // one yhid.
            Assert.True(TblDicQuestionBank.ValidChechk(NewQuestion(Support.NewId(), "1"), true, out errmsg));

            q = NewQuestion(yhid, "2");
            // With OptionQty 2, a value in Option2 is refused. The message gives the 1-based
            // position 3.
            q.Option2 = "看情况";
            Assert.False(TblDicQuestionBank.ValidChechk(q, true, out errmsg));
            Assert.Contains("第 3 选项不应设置", errmsg);
            // With OptionQty 4, Option2 is now allowed, but Option3 is empty, so the message names
            // option 4.
            q.OptionQty = 4;
            Assert.False(TblDicQuestionBank.ValidChechk(q, true, out errmsg));
            Assert.Contains("第 4 选项还没有设置", errmsg);
            // Eight options is over the limit, whatever the option fields hold.
            q.OptionQty = 8;
            Assert.False(TblDicQuestionBank.ValidChechk(q, true, out errmsg));
            Assert.Contains("选项数不能大于", errmsg);

            q = NewQuestion(yhid, "2");
            q.RightAnswer = null;
            Assert.False(TblDicQuestionBank.ValidChechk(q, true, out errmsg));
            Assert.Contains("参考答案不能为空", errmsg);
            // The same question with a null RightAnswer passes when the second argument is false.
            Assert.True(TblDicQuestionBank.ValidChechk(q, false, out errmsg));
        }

        /// <summary>
        /// Builds a detail row tied to its answer through QuestionAnswerGuid, EmployeeSn,
        /// AnswerDatetime and MAC. The correct answer is always B, so Score is 10 for "B" and 0 for
        /// any other answer. No ID is set.
        /// </summary>
        private static tblQuestionAnswerDetails NewAnswerDetail(tblQuestionAnswer answer, string questionSn, string userAnswer)
        {
            return new tblQuestionAnswerDetails
            {
                QuestionAnswerGuid = answer.QuestionAnswerGuid,
                QuestionSn = questionSn,
                EmployeeSn = answer.EmployeeSn,
                UserAnswer = userAnswer,
                RightAnswer = "B",
                Score = userAnswer == "B" ? 10 : 0,
                AnswerDatetime = answer.AnswerDatetime,
                MAC = answer.MAC
            };
        }

        [Fact]
        public void QuizAnswersAreStoredListedUpdatedAndUpserted()
        {
            string yhid = Support.NewId();
            string sn = Support.NewId();
            // Answers and their details are in two different databases, so SetTenant needs the
            // full database.dbo.table name for each.
            string answers = DbHelper._DataBaseRenvora + ".dbo.tblQuestionAnswer";
            string details = DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails";
            tblQuestionAnswer answer = new tblQuestionAnswer
            {
                QuestionAnswerGuid = Support.NewId(),
                EmployeeSn = sn,
                RightQty = 1,
                TotalQty = 2,
                MAC = "AA-01",
                AnswerDatetime = new DateTime(2024, 6, 1, 8, 30, 0),
                InsertDatetime = DateTime.Now
            };
            // The answer's ID is not set here. The test learns it from the row read back at the
            // Assert.Single below.
            TblQuestionAnswer.Add(answer);
            TblQuestionAnswerDetails.Add(NewAnswerDetail(answer, "1", "B"));
            TblQuestionAnswerDetails.Add(new List<tblQuestionAnswerDetails> { NewAnswerDetail(answer, "2", "A") });
            // SetTenant matches rows on the new EmployeeSn, so it tags only the rows this test
            // wrote.
            Support.SetTenant(answers, "EmployeeSn", sn, yhid);
            Support.SetTenant(details, "EmployeeSn", sn, yhid);

            tblQuestionAnswer read = Assert.Single(TblQuestionAnswer.GetModelFilter(yhid, ""));
            Assert.Equal(new DateTime(2024, 6, 1, 8, 30, 0), read.AnswerDatetime);
            Assert.True(TblQuestionAnswer.Exists(read.ID));
            // No row is expected to hold the largest int ID, so Exists must return false.
            Assert.False(TblQuestionAnswer.Exists(int.MaxValue));
            read.RightQty = 2;
            TblQuestionAnswer.Update(read);
            Assert.Equal(2, TblQuestionAnswer.GetModel(read.ID).RightQty);
            read.TotalQty = 3;
            TblQuestionAnswer.Update(new List<tblQuestionAnswer> { read });
            Assert.Equal(3, TblQuestionAnswer.GetModel(read.ID).TotalQty);

            List<tblQuestionAnswerDetails> rows = TblQuestionAnswerDetails.GetModelFilter(yhid, " order by QuestionSn");
            // Ordering by QuestionSn puts question 1, answered B and worth 10, before question 2,
            // answered A and worth 0.
            Assert.Equal(new[] { 10, 0 }, new[] { rows[0].Score, rows[1].Score });
            Assert.True(TblQuestionAnswerDetails.Exists(rows[1].ID));
            rows[1].UserAnswer = "B";
            TblQuestionAnswerDetails.Update(rows[1]);
            Assert.Equal("B", TblQuestionAnswerDetails.GetModel(rows[1].ID).UserAnswer);
            rows[1].Score = 10;
            TblQuestionAnswerDetails.Update(new List<tblQuestionAnswerDetails> { rows[1] });
            Assert.Equal(10, TblQuestionAnswerDetails.GetModel(rows[1].ID).Score);

            // 已有的按主键更新，新的插入
            read.MAC = "AA-02";
            DbHelper.ExecuteSql(TblQuestionAnswer.InsertUpdateSqlForValue(read));
            Assert.Equal("AA-02", TblQuestionAnswer.GetModel(read.ID).MAC);
            read.RightQty = 3;
            // ID is left unset and the GUID is new, so the list upsert below must insert this row
            // next to the update of read.
            tblQuestionAnswer another = new tblQuestionAnswer { QuestionAnswerGuid = Support.NewId(), EmployeeSn = sn, TotalQty = 1 };
            DbHelper.ExecuteSql(TblQuestionAnswer.InsertUpdateSqlForValue(new List<tblQuestionAnswer> { read, another }));
            rows[0].UserAnswer = "C";
            DbHelper.ExecuteSql(TblQuestionAnswerDetails.InsertUpdateSqlForValue(rows[0]));
            rows[1].UserAnswer = "D";
            // The new detail belongs to another, which raises the detail count for this yhid from
            // 2 to 3 once the second SetTenant runs.
            DbHelper.ExecuteSql(TblQuestionAnswerDetails.InsertUpdateSqlForValue(new List<tblQuestionAnswerDetails> { rows[1], NewAnswerDetail(another, "1", "B") }));
            // The rows just inserted have no yhid yet, so the tenant columns are written again
            // before the counts by yhid are checked.
            Support.SetTenant(answers, "EmployeeSn", sn, yhid);
            Support.SetTenant(details, "EmployeeSn", sn, yhid);

            Assert.Equal(3, TblQuestionAnswer.GetModel(read.ID).RightQty);
            // The two answers are read and another.
            Assert.Equal(2, TblQuestionAnswer.GetModelFilter(yhid, "").Count);
            Assert.Equal("C", TblQuestionAnswerDetails.GetModel(rows[0].ID).UserAnswer);
            Assert.Equal("D", TblQuestionAnswerDetails.GetModel(rows[1].ID).UserAnswer);
            // The filter is built by joining the GUID into the SQL text, and matches the one
            // detail created for another.
            Assert.Single(TblQuestionAnswerDetails.GetModelFilter(yhid, " and QuestionAnswerGuid='" + another.QuestionAnswerGuid + "'"));
            Assert.Equal(3, TblQuestionAnswerDetails.GetModelFilter(yhid, "").Count);

            // 没有 ID 的按 GUID（明细按 GUID 和题号）更新已有的
            tblQuestionAnswer byGuid = new tblQuestionAnswer { QuestionAnswerGuid = read.QuestionAnswerGuid, EmployeeSn = sn, RightQty = 4 };
            DbHelper.ExecuteSql(TblQuestionAnswer.InsertUpdateSqlForValue(byGuid));
            Assert.Equal(4, TblQuestionAnswer.GetModel(read.ID).RightQty);
            byGuid.RightQty = 5;
            DbHelper.ExecuteSql(TblQuestionAnswer.InsertUpdateSqlForValue(new List<tblQuestionAnswer> { byGuid }));
            Assert.Equal(5, TblQuestionAnswer.GetModel(read.ID).RightQty);
            // The builder gives a detail with no ID for answer GUID and question 1, the same pair
            // as rows[0]. rows[0] changes from C to E.
            DbHelper.ExecuteSql(TblQuestionAnswerDetails.InsertUpdateSqlForValue(NewAnswerDetail(answer, "1", "E")));
            Assert.Equal("E", TblQuestionAnswerDetails.GetModel(rows[0].ID).UserAnswer);
        }

        /// <summary>
        /// Builds a detail with its own new GUID for one inspection item. A passing item gets
        /// answer A and no Description. A failing item gets answer B and a description of the
        /// fault. RightAnswer is always A.
        /// </summary>
        private static tblCarInspectAnswerDetails NewInspectDetail(tblCarInspectAnswer answer, string questionSn, bool isOk)
        {
            return new tblCarInspectAnswerDetails
            {
                CarInspectAnswerDetailsGuid = Support.NewId(),
                CarInspectAnswerGuid = answer.CarInspectAnswerGuid,
                QuestionSn = questionSn,
                EmployeeSn = answer.EmployeeSn,
                UserAnswer = isOk ? "A" : "B",
                RightAnswer = "A",
                isOk = isOk,
                CarNo = answer.car_no,
                Description = isOk ? null : "左前轮胎压不足"
            };
        }

        [Fact]
        public void VehicleInspectionsAreStoredListedUpdatedAndUpserted()
        {
            string yhid = Support.NewId();
            string sn = Support.NewId();
            // The database roles are the reverse of the quiz tables: the inspection head table is
            // in _DataBaseOwuhai and its details are in _DataBaseRenvora.
            string answers = DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer";
            string details = DbHelper._DataBaseRenvora + ".dbo.tblCarInspectAnswerDetails";
            tblCarInspectAnswer answer = new tblCarInspectAnswer
            {
                CarInspectAnswerGuid = Support.NewId(),
                EmployeeSn = sn,
                head_no = "蒙A12345",
                is_has_rear = true,
                car_no = "蒙A6789挂",
                datetime_start = new DateTime(2024, 6, 1, 7, 0, 0),
                total_mile_start = 10234.5,
                longitude_start = 109.84,
                CompleteCheckQty = 2
            };
            TblCarInspectAnswer.Add(answer);
            TblCarInspectAnswerDetails.Add(NewInspectDetail(answer, "1", true));
            TblCarInspectAnswerDetails.Add(new List<tblCarInspectAnswerDetails> { NewInspectDetail(answer, "2", false) });
            Support.SetTenant(answers, "EmployeeSn", sn, yhid);
            Support.SetTenant(details, "EmployeeSn", sn, yhid);

            tblCarInspectAnswer read = Assert.Single(TblCarInspectAnswer.GetModelFilter(yhid, ""));
            Assert.True(read.is_has_rear);
            // Exact equality on the doubles checks that the mileage comes back unchanged from
            // storage.
            Assert.Equal(10234.5, read.total_mile_start);
            Assert.Equal(new DateTime(2024, 6, 1, 7, 0, 0), read.datetime_start);
            Assert.True(TblCarInspectAnswer.Exists(read.ID));
            read.normal_back = true;
            read.datetime_stop = new DateTime(2024, 6, 1, 18, 0, 0);
            TblCarInspectAnswer.Update(read);
            Assert.True(TblCarInspectAnswer.GetModel(read.ID).normal_back);
            read.total_mile_stop = 10500.25;
            TblCarInspectAnswer.Update(new List<tblCarInspectAnswer> { read });
            Assert.Equal(10500.25, TblCarInspectAnswer.GetModel(read.ID).total_mile_stop);

            // isOk=0 picks out the one failing item, question 2. That is the row later marked as
            // fixed.
            tblCarInspectAnswerDetails fault = Assert.Single(TblCarInspectAnswerDetails.GetModelFilter(yhid, " and isOk=0"));
            Assert.Equal("左前轮胎压不足", fault.Description);
            Assert.True(TblCarInspectAnswerDetails.Exists(fault.ID));
            fault.Finished = true;
            fault.SolvedDate = new DateTime(2024, 6, 2);
            TblCarInspectAnswerDetails.Update(fault);
            Assert.True(TblCarInspectAnswerDetails.GetModel(fault.ID).Finished);
            fault.HandlePerson = "张三";
            TblCarInspectAnswerDetails.Update(new List<tblCarInspectAnswerDetails> { fault });
            Assert.Equal("张三", TblCarInspectAnswerDetails.GetModel(fault.ID).HandlePerson);

            // 已有的按主键更新，新的插入
            read.address_stop = "乌海";
            DbHelper.ExecuteSql(TblCarInspectAnswer.InsertUpdateSqlForValue(read));
            Assert.Equal("乌海", TblCarInspectAnswer.GetModel(read.ID).address_stop);
            read.CompleteCheckQty = 3;
            // This row has a new GUID and no ID, so the batch upsert inserts it. It can be found
            // later by its car_no.
            tblCarInspectAnswer another = new tblCarInspectAnswer { CarInspectAnswerGuid = Support.NewId(), EmployeeSn = sn, car_no = "蒙B1111" };
            DbHelper.ExecuteSql(TblCarInspectAnswer.InsertUpdateSqlForValue(new List<tblCarInspectAnswer> { read, another }));
            fault.Solution = "已充气";
            DbHelper.ExecuteSql(TblCarInspectAnswerDetails.InsertUpdateSqlForValue(fault));
            fault.Score = 5;
            // The batch updates fault by key and inserts a new passing item for another. That
            // makes three details in all for this yhid.
            DbHelper.ExecuteSql(TblCarInspectAnswerDetails.InsertUpdateSqlForValue(new List<tblCarInspectAnswerDetails> { fault, NewInspectDetail(another, "1", true) }));
            Support.SetTenant(answers, "EmployeeSn", sn, yhid);
            Support.SetTenant(details, "EmployeeSn", sn, yhid);

            Assert.Equal(3, TblCarInspectAnswer.GetModel(read.ID).CompleteCheckQty);
            Assert.Single(TblCarInspectAnswer.GetModelFilter(yhid, " and car_no='蒙B1111'"));
            tblCarInspectAnswerDetails fixedFault = TblCarInspectAnswerDetails.GetModel(fault.ID);
            Assert.Equal("已充气", fixedFault.Solution);
            Assert.Equal(5, fixedFault.Score);
            // The details are two for answer and one for another.
            Assert.Equal(3, TblCarInspectAnswerDetails.GetModelFilter(yhid, "").Count);

            // 没有 ID 的按 GUID 更新已有的
            tblCarInspectAnswer byGuid = new tblCarInspectAnswer { CarInspectAnswerGuid = read.CarInspectAnswerGuid, EmployeeSn = sn, CompleteCheckQty = 4 };
            DbHelper.ExecuteSql(TblCarInspectAnswer.InsertUpdateSqlForValue(byGuid));
            Assert.Equal(4, TblCarInspectAnswer.GetModel(read.ID).CompleteCheckQty);
            byGuid.CompleteCheckQty = 5;
            DbHelper.ExecuteSql(TblCarInspectAnswer.InsertUpdateSqlForValue(new List<tblCarInspectAnswer> { byGuid }));
            Assert.Equal(5, TblCarInspectAnswer.GetModel(read.ID).CompleteCheckQty);
            tblCarInspectAnswerDetails detailByGuid = NewInspectDetail(answer, "2", false);
            // The builder made a new details GUID, so it is replaced with fault's GUID. The upsert
            // then updates that row, not a new one.
            detailByGuid.CarInspectAnswerDetailsGuid = fault.CarInspectAnswerDetailsGuid;
            detailByGuid.Solution = "已更换";
            DbHelper.ExecuteSql(TblCarInspectAnswerDetails.InsertUpdateSqlForValue(detailByGuid));
            Assert.Equal("已更换", TblCarInspectAnswerDetails.GetModel(fault.ID).Solution);
        }

        [Fact]
        public void TenantQuestionBanksAreStoredListedUpdatedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            // Unlike the answer tables, this record sets yhid itself, so no SetTenant call is
            // needed before GetModelFilter.
            YhtkRecord link = new YhtkRecord { sjid = Support.NewId(), yhid = yhid, tkid = "TK01", ly = "平台", cjrq = DateTime.Now };
            YhtkRepository.Add(link);
            Assert.True(YhtkRepository.Exists(link.sjid));
            Assert.Equal("TK01", YhtkRepository.GetModel(link.sjid).tkid);

            link.tkid = "TK02";
            YhtkRepository.Update(link);
            Assert.Equal("TK02", YhtkRepository.GetModel(link.sjid).tkid);

            link.ly = "自建";
            // The added record sets only sjid, yhid and tkid. The upsert must insert it with the
            // other fields unset.
            YhtkRecord added = new YhtkRecord { sjid = Support.NewId(), yhid = yhid, tkid = "TK03" };
            DbHelper.ExecuteSql(YhtkRepository.InsertUpdateSqlForValue(link));
            DbHelper.ExecuteSql(YhtkRepository.InsertUpdateSqlForValue(added));
            Assert.Equal("自建", YhtkRepository.GetModel(link.sjid).ly);
            Assert.Equal(2, YhtkRepository.GetModelFilter(yhid, "").Count);

            YhtkRepository.Delete(link.sjid);
            Assert.Null(YhtkRepository.GetModel(link.sjid));
            Assert.False(YhtkRepository.Exists(link.sjid));
            // Once link is deleted, only the row added by the upsert is left for this yhid, and it
            // still holds TK03.
            Assert.Equal("TK03", Assert.Single(YhtkRepository.GetModelFilter(yhid, "")).tkid);
        }
    }
}
