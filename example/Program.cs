/*
 * Runs an end-to-end demo against the library. It adds two vehicle rows under one yhid and lists
 * them back through a filtered query. It then submits a company, a unit and a place that share one
 * dwid, and reads the unit and company back by that dwid. The exit code is 1 when SubmitDwxx
 * reports failure and 0 otherwise.
 */
using System;
using DataModels;
using DbSql;

namespace Example
{
    /// <summary>
    /// 示例：经库自身的类保存两辆车和一个单位，再读出打印(数据库为SQL Server替身，见README)
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            // The same yhid tags both vehicles and the unit, so the filter below can find the rows
            // just added.
            string yhid = "42010001";
            foreach (string platnumb in new[] { "蒙A12345", "蒙B67890" })
            {
                Dmvehicle.Add(new dm_vehicle { vehid = Guid.NewGuid().ToString("N"), yhid = yhid, platnumb = platnumb, brand = "解放", cjrq = DateTime.Now, last_modified = DateTime.Now });
            }
            // The second argument is passed as raw text with a leading space, and it asks for the
            // rows ordered by platnumb.
            foreach (dm_vehicle vehicle in Dmvehicle.GetModelFilter(yhid, " order by platnumb"))
            {
                Console.WriteLine("车辆 " + vehicle.platnumb + " " + vehicle.brand);
            }

            // Format "N" yields 32 hex digits with no hyphens; this one key links company, unit
            // and place and drives both reads below.
            string dwid = Guid.NewGuid().ToString("N");
            tblDicCompany company = new tblDicCompany { CompanyGuid = dwid, CompanySn = "0001", CompanyName = "第一运输公司", InsertDatetime = DateTime.Now };
            dm_dwdm unit = new dm_dwdm { dwid = dwid, dm = "0001", mc = "第一运输公司", yhid = yhid, cjrq = DateTime.Now, last_modified = DateTime.Now };
            dm_gsdm place = new dm_gsdm { dwid = dwid, lid = "01", lid_f = "0", zlxh = 1 };
            string errmsg;
            if (!Dmdwdm.SubmitDwxx("append", company, unit, place, out errmsg))
            {
                Console.WriteLine("单位未保存：" + errmsg);
                return 1;
            }
            dm_dwdm stored = Dmdwdm.GetModel(dwid);
            Console.WriteLine("单位 (" + stored.dm + ")" + stored.mc + " " + TblDicCompany.GetModel(dwid).CompanyName);
            return 0;
        }
    }
}
