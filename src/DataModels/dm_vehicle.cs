/*
 * Holds one dm_vehicle row as a serializable property bag with no logic. The example program sets
 * vehid to a fresh 32-digit hex Guid and fills yhid, platnumb, brand, cjrq and last_modified. It
 * adds the record with Dmvehicle.Add and reads rows back through Dmvehicle.GetModelFilter by yhid.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// dm_vehicle（DataBaseWhgj）
    /// </summary>
    [Serializable]
    public class dm_vehicle
    {
        public string vehid { get; set; }
        public string code { get; set; }
        public string platnumb { get; set; }
        public string mototype { get; set; }
        public string motokind { get; set; }
        public string brand { get; set; }
        public string brandkind { get; set; }
        /// <summary>
        /// buytime and the other DateTime fields are non-nullable, so an instance built without
        /// them holds DateTime.MinValue.
        /// </summary>
        public DateTime buytime { get; set; }
        public string companyguid { get; set; }
        public bool used { get; set; }
        public DateTime udate { get; set; }
        public bool unactive { get; set; }
        public string uareason { get; set; }
        public DateTime uatime { get; set; }
        public string uaperson { get; set; }
        public string yhid { get; set; }
        public bool taxi { get; set; }
        public string owner { get; set; }
        public string owner_name { get; set; }
        public string owner_sex { get; set; }
        public DateTime owner_birthday { get; set; }
        public string owner_cardid { get; set; }
        public string owner_tel { get; set; }
        public DateTime owner_time { get; set; }
        public string owner_agent { get; set; }
        /// <summary>
        /// owner_cost is a decimal paired by name with the owner_costunit string; nothing here ties
        /// the two together.
        /// </summary>
        public decimal owner_cost { get; set; }
        public string owner_costunit { get; set; }
        public byte zt { get; set; }
        public DateTime cjrq { get; set; }
        public string cjczyxm { get; set; }
        public DateTime scrq { get; set; }
        public string scczyxm { get; set; }
        public DateTime last_modified { get; set; }
    }
}
