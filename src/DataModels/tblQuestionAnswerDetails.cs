/*
 * Serializable carrier for one per-question answer row; its QuestionAnswerGuid has the same name
 * and type as tblQuestionAnswer's, the value by which rows are grouped under a sheet.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblQuestionAnswerDetails（DataBaseOwuhai）
    /// </summary>
    [Serializable]
    public class tblQuestionAnswerDetails
    {
        public int ID { get; set; }
        public string QuestionAnswerGuid { get; set; }
        public string QuestionSn { get; set; }
        public string EmployeeSn { get; set; }
        public string UserAnswer { get; set; }
        public string RightAnswer { get; set; }
        public int Score { get; set; }
        public DateTime AnswerDatetime { get; set; }
        public DateTime InsertDatetime { get; set; }
        public string MAC { get; set; }
    }
}
