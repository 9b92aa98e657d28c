/*
 * Serializable carrier for one question bank row: the question text, its right answer, up to seven
 * option texts, and status and audit fields.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblDicQuestionBank（DataBaseRenvora）
    /// </summary>
    [Serializable]
    public class tblDicQuestionBank
    {
        public int ID { get; set; }
        public string QuestionBankGuid { get; set; }
        public string QuestionSn { get; set; }
        public int QuestionValidFlag { get; set; }
        public string QuestionGroupGuid { get; set; }
        public string QuestionTypeGuid { get; set; }
        public string Question { get; set; }
        public string RightAnswer { get; set; }
        /// <summary>
        /// OptionQty sits beside seven fixed slots, Option0 to Option6; nothing in this class ties
        /// the count to how many slots hold text.
        /// </summary>
        public int OptionQty { get; set; }
        public string Option0 { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Option5 { get; set; }
        public string Option6 { get; set; }
        /// <summary>
        /// InsertDatetime and scrq are nullable, so a missing value stays null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? InsertDatetime { get; set; }
        public string yhid { get; set; }
        public byte zt { get; set; }
        public DateTime last_modified { get; set; }
        public string cjczyxm { get; set; }
        public DateTime? scrq { get; set; }
        public DateTime? scczyxm { get; set; }
    }
}
