/*
 * Serializable carrier for one pre-duty test row: the measured values, device and startup data,
 * body and psychology status, inspection and diagnosis notes, and game and emotion results.
 */
using System;
namespace DataModels
{
    /// <summary>
    /// tblTestData：岗前检测数据(酒精、体温、血压、手眼平衡等)
    /// </summary>
    [Serializable]
    public class tblTestData
    {
        public int ID { get; set; }
        public int TestRecNumber { get; set; }
        public string EmployeeSn { get; set; }
        public string EmployeeICNo { get; set; }
        public DateTime TestDatetime { get; set; }
        /// <summary>
        /// Readings that can be fractional (test value, temperatures, face score) are decimal,
        /// while pressures, pulse, breathing and blood oxygen are int; SetFieldValue's decimal
        /// overload writes the former with invariant culture.
        /// </summary>
        public decimal TestValue { get; set; }
        public string TestUnitSn { get; set; }
        public string TestStatusSn { get; set; }
        public decimal TestTemperature { get; set; }
        public int TestSystolicPressure { get; set; }
        public int TestDiastolicPressure { get; set; }
        public int TestHeartPulse { get; set; }
        public decimal TestBodyTemperature { get; set; }
        public int TestBreathing { get; set; }
        public int TestBloodOxygen { get; set; }
        public string TestMAC { get; set; }
        public int TestStartupModel { get; set; }
        public string TestMemo { get; set; }
        public DateTime InsertDateTime { get; set; }
        public decimal TestFaceScore { get; set; }
        public bool TestUploaded { get; set; }
        public int SignTypeSn { get; set; }
        public int BodyStatus { get; set; }
        public string BodyStatusDescription { get; set; }
        public int PsychologyStatus { get; set; }
        public string PsychologyStatusDescription { get; set; }
        public string Inspector { get; set; }
        public string InspectionMemo { get; set; }
        public bool Reported { get; set; }
        public string DownloadUserName { get; set; }
        public string DiagnosisDoctor { get; set; }
        public string DiagnosisResult { get; set; }
        /// <summary>
        /// DiagnosisDate is not nullable, so a row without one keeps DateTime.MinValue, which
        /// SetFieldValue turns into SQL null.
        /// </summary>
        public DateTime DiagnosisDate { get; set; }
        public int GameValue { get; set; }
        public int GameTotal { get; set; }
        /// <summary>
        /// Game is a double beside the int GameValue and GameTotal; no code here derives it from
        /// them.
        /// </summary>
        public double Game { get; set; }
        public string EmotionStatusSn { get; set; }
        public string EmotionAnalyse { get; set; }
    }
}
