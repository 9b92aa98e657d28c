/*
 * Holds one dm_vehyg row as a serializable property bag with no logic. It links a vehid as on
 * dm_vehicle to a ygid as on YgRecord, laid out like VehicleCheckRecord except that the time field
 * here is utime.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_vehyg（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class VehygRecord
    {
        public string sjid { get; set; }
        public string vehid { get; set; }
        public string ygid { get; set; }
        public DateTime adate { get; set; }
        public string aperson { get; set; }
        /// <summary>
        /// unactive reads false when unset, and utime reads DateTime.MinValue.
        /// </summary>
        public bool unactive { get; set; }
        public DateTime utime { get; set; }
        public string uperson { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
