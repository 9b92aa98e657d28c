/*
 * Serializable carrier for one answer-sheet header row: who answered, on which device, how many
 * questions were right out of how many, and when.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblQuestionAnswer（DataBaseRenvora）
    /// </summary>
    [Serializable]
    public class tblQuestionAnswer
    {
        public int ID { get; set; }
        public string QuestionAnswerGuid { get; set; }
        public string EmployeeSn { get; set; }
        public int RightQty { get; set; }
        public int TotalQty { get; set; }
        public string MAC { get; set; }
        public DateTime AnswerDatetime { get; set; }
        public DateTime InsertDatetime { get; set; }
        public string DownloadUserName { get; set; }
    }
}
