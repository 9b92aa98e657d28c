/*
 * Holds one dm_vehczja row as a serializable property bag with no logic. It links a vehid and an
 * sbid, both matching fields on SbzcRecord, and vehid also appears on dm_vehicle.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_vehczja（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class VehicleCheckRecord
    {
        public string sjid { get; set; }
        public string vehid { get; set; }
        public string sbid { get; set; }
        public DateTime adate { get; set; }
        public string aperson { get; set; }
        public bool unactive { get; set; }
        /// <summary>
        /// utim, like every DateTime here, reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime utim { get; set; }
        public string uperson { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
