/*
 * Serializable carrier for one tester device dictionary row: identity, owning company and
 * department, network address, heartbeat time and installed or uploaded app versions.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblDicAlcoholTester（DataBaseOwuhai）
    /// </summary>
    [Serializable]
    public class tblDicAlcoholTester
    {
        public int ID { get; set; }
        public string AlcoholTesterGuid { get; set; }
        public string AlcoholTesterSn { get; set; }
        public string CompanyGuid { get; set; }
        public string DepartmentGuid { get; set; }
        public string AlcoholTesterMAC { get; set; }
        public string AlcoholTesterAddress { get; set; }
        public string FaceActiveFile { get; set; }
        public string AlcoholTesterMemo { get; set; }
        /// <summary>
        /// The heartbeat and upload/download datetimes are non-nullable, so a value never set stays
        /// DateTime.MinValue; RomFreeSpace is a plain int with no unit given here.
        /// </summary>
        public DateTime HeartbeatDatetime { get; set; }
        public DateTime InsertDatetime { get; set; }
        public string AlcoholTesterType { get; set; }
        public string ServerApkVersion { get; set; }
        public string ClientApkVersion { get; set; }
        public string ServerApkPath { get; set; }
        public DateTime ServerApkUploadDatetime { get; set; }
        public DateTime ClientApkDownloadDatetime { get; set; }
        public int RomFreeSpace { get; set; }
        public string AppVersion { get; set; }
    }
}
