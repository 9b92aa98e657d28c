/*
 * Serializable carrier for one per-question row of a car inspection answer, holding the given and
 * right answers, the score and follow-up handling fields.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblCarInspectAnswerDetails（DataBaseRenvora）
    /// </summary>
    [Serializable]
    public class tblCarInspectAnswerDetails
    {
        public int ID { get; set; }
        public string CarInspectAnswerDetailsGuid { get; set; }
        /// <summary>
        /// Has the same name and type as tblCarInspectAnswer.CarInspectAnswerGuid, the value by
        /// which detail rows can be matched to their header.
        /// </summary>
        public string CarInspectAnswerGuid { get; set; }
        public string QuestionSn { get; set; }
        public string EmployeeSn { get; set; }
        public string UserAnswer { get; set; }
        public string RightAnswer { get; set; }
        public int Score { get; set; }
        public DateTime AnswerDatetime { get; set; }
        public DateTime InsertDatetime { get; set; }
        public bool isOk { get; set; }
        public string CarNo { get; set; }
        public string MAC { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public string Solution { get; set; }
        public DateTime SolvedDate { get; set; }
        public bool Finished { get; set; }
        public string HandlePerson { get; set; }
    }
}
