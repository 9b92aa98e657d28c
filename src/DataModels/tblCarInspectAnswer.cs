/*
 * Serializable carrier for one car inspection answer header row, with a start group and a stop
 * group of time, mileage, coordinates and address, plus answer counts and bookkeeping fields; it
 * has no behaviour of its own.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblCarInspectAnswer（DataBaseOwuhai）
    /// </summary>
    [Serializable]
    public class tblCarInspectAnswer
    {
        public int ID { get; set; }
        public string CarInspectAnswerGuid { get; set; }
        public string EmployeeSn { get; set; }
        public string head_no { get; set; }
        public int head_type_index { get; set; }
        public bool is_has_rear { get; set; }
        public int head_rear { get; set; }
        public string car_no { get; set; }
        public int car_type_index { get; set; }
        /// <summary>
        /// The _start properties here and the _stop properties below have the same shape; an unset
        /// datetime stays DateTime.MinValue, which SetFieldValue renders as SQL null.
        /// </summary>
        public DateTime datetime_start { get; set; }
        public double total_mile_start { get; set; }
        public double today_mile_start { get; set; }
        public double longitude_start { get; set; }
        public double latitude_start { get; set; }
        public string address_start { get; set; }
        public DateTime datetime_stop { get; set; }
        public double total_mile_stop { get; set; }
        public double today_mile_stop { get; set; }
        public double longitude_stop { get; set; }
        public double latitude_stop { get; set; }
        public string address_stop { get; set; }
        public int process_status_index { get; set; }
        public bool normal_back { get; set; }
        /// <summary>
        /// RightQty and TotalQty are independent ints; nothing here keeps RightQty at or below
        /// TotalQty.
        /// </summary>
        public int RightQty { get; set; }
        public int TotalQty { get; set; }
        public string MAC { get; set; }
        public DateTime AnswerDatetime { get; set; }
        public DateTime InsertDatetime { get; set; }
        public string DownloadUserName { get; set; }
        public int CompleteCheckQty { get; set; }
    }
}
