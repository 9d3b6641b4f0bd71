/*
 * Stores and reads tax device records and upload bookkeeping. It builds SQL text and passes it,
 * together with the database name and password constants, to ImportFunctions.dxhyModifyDb for
 * writes or dxhySelectReJson for reads. Reads treat a return of 0 as success and parse the filled
 * StringBuilder as JSON with a "row" count and a "data" array, using only the first element.
 * SPINFO rows are keyed by NSRSBH plus SPBH; InsertSpInfo looks a pair up to choose INSERT or
 * UPDATE and then reads the row back. String values go through Escape before being placed between
 * single quotes.
 */
using ZalvoTec.Helper;
using ZalvoTec.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace ZalvoTec.BusinessModule
{
    /// <summary>
    /// All members are static and share only the two constants below, so no instance state carries
    /// between calls; ordering matters only where one method reads a row another wrote.
    /// </summary>
    class DbOperation
    {

        /// <summary>
        /// Relative path passed as the database argument to every dxhy call in this class.
        /// </summary>
        private const string dbName = "../fg4600.dll";
        private const string pwd = "";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string Escape(string value)
        {
            // Doubles each single quote so a value like a'b is written as a''b inside its quoted
            // literal; null stays null, and concatenating null into the SQL produces an empty
            // literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 登录时插入数据
        /// </summary>
        /// <param name="spInfo"></param>
        /// <returns></returns>
        public static SpInfo InsertSpInfo(SpInfo spInfo, ref string errMsg)
        {
            try
            {
                // Only for this device type is the software version refreshed before saving; other
                // types keep whatever mrjbb the caller supplied.
                if (spInfo.mSplx == SKDEV.DV_JSP)//金税盘服务
                {                   
                    // The version is then read from the static KpVersionHelper.version field, so
                    // this call has to run before the assignment below.
                    KpVersionHelper.GetVersion3(spInfo.mTaxno,spInfo.mFjh);
                    spInfo.mrjbb = KpVersionHelper.version;
                }
                // An empty or null area is looked up from mSwjgdm; a non-empty one is kept as
                // given.
                if (string.IsNullOrEmpty(spInfo.mArea))
                {
                    spInfo.mArea = DeviceMonitor.ReadArea(spInfo.mSwjgdm);
                }
                string sql = "";
                // The lookup on the NSRSBH+SPBH pair picks INSERT for a new pair and UPDATE for a
                // known one. When it returns null it also writes a not-found message into errMsg,
                // which is the normal path for a new pair.
                if (SelectDataByTaxNo(spInfo.mTaxno, spInfo.mSph, ref errMsg) == null)
                {
                    // SPPWD, CERPWD, PTPWD and PATH are not set here; the Save* methods below
                    // write them afterwards.
                    sql = @"INSERT INTO SPINFO (
                       NSRSBH,
                       FJH,
                       SPTYPE,
                       SPBH,                                      
                       QYNAME,
                       KPVER,
                       LASTTIME,
                       AREA,
                       SWJGDM
                   )
                   VALUES(
                       '" + Escape(spInfo.mTaxno) + @"',
                       '" + Escape(spInfo.mFjh) + @"',
                       '" + Escape(spInfo.mSplx) + @"',
                       '" + Escape(spInfo.mSph) + @"',                                         
                       '" + Escape(spInfo.mTaxname) + @"',
                       '" + Escape(spInfo.mrjbb) + @"',
                       '"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+ @"',
                       '" + Escape(spInfo.mArea) + @"',
                       '" + Escape(spInfo.mSwjgdm) + @"'
                     );  ";
                }
                else
                {
                    // Stored passwords and path are left untouched while LASTTIME is refreshed,
                    // which makes this record the one SelectData returns next.
                    sql = @"UPDATE SPINFO SET                      
                       FJH='" + Escape(spInfo.mFjh) + @"'
                        ,SPTYPE='" + Escape(spInfo.mSplx) + @"'
                        ,SPBH='" + Escape(spInfo.mSph) + @"'
                        ,QYNAME='" + Escape(spInfo.mTaxname) + @"'                      
                        ,KPVER='" + Escape(spInfo.mrjbb) + @"'
                        ,AREA='" + Escape(spInfo.mArea) + @"'
                        ,SWJGDM='" + Escape(spInfo.mSwjgdm) + @"'
                        , LASTTIME='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + @"'
                       WHERE NSRSBH = '" + Escape(spInfo.mTaxno) + @"' AND SPBH ='" + Escape(spInfo.mSph) + "'";
                }

                // 1048576-character buffer passed as the output argument; nothing reads it after a
                // modify call.
                StringBuilder sb = new StringBuilder(1048576);
                ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb);
                // The modify return code is ignored; success is judged by reading the row back, so
                // a write that left no row surfaces as null with the lookup's errMsg.
                return SelectDataByTaxNo(spInfo.mTaxno, spInfo.mSph, ref errMsg);
            }
            catch (Exception ex)
            {
                // Any exception, including from the version or area lookups, ends in null with the
                // message in errMsg.
                errMsg = ex.Message;
                LogHelper.Logger(ex);
            }
            return null;
        }

        /// <summary>
        /// 删除发票查询下传sql
        /// </summary>
        /// <returns></returns>
        public static int DeleteSales(string taxNo, string sph)
        {

            // Removes every DATA_SALES_UPLOAD row for the pair and returns the dxhyModifyDb status
            // unchanged; 0 is what the rest of this class treats as success.
            string sql = @"DELETE from DATA_SALES_UPLOAD where NSRSBH='" + Escape(taxNo) + "' and SPH='"+Escape(sph)+"'";
            StringBuilder sb = new StringBuilder(1024);
            return ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb);

        }


        /// <summary>
        /// 查询开票信息
        /// </summary>
        /// <param name="taxNo"></param>
        /// <param name="sph"></param>
        /// <param name="zcm"></param>
        /// <param name="lastTime"></param>
        /// <returns></returns>
        public static int SelectKpInfo(string taxNo, string sph,ref string zcm,ref string lastTime)
        {
            // ZCM comes from SPINFO and UPLOADLASTTIME from DATA_SALES_UPLOAD, both matched by
            // taxpayer and device number; the two queries run independently, so one value can be
            // found without the other.
            string sql = @"select ZCM from SPINFO where nsrsbh = '" + Escape(taxNo) + "' and spbh = '"+Escape(sph)+"'";
            string sql2 = @"select UPLOADLASTTIME from DATA_SALES_UPLOAD where nsrsbh = '" + Escape(taxNo) + "' and sph = '" + Escape(sph) + "'";
            StringBuilder sb = new StringBuilder(1048576);
            if (ImportFunctions.dxhySelectReJson(dbName, pwd, sql, sb) == 0)
            {
                JObject jo = JObject.Parse(sb.ToString());
                // A missing "row" key gives null, which is not "0", so the code goes on to check
                // "data"; only an explicit "0" skips it.
                if (jo["row"]?.ToString() != "0")
                {
                    JToken jt = jo["data"];
                    if (jt != null)
                    {
                        // Only the first returned row is used; if none matches, zcm keeps the
                        // value the caller passed in.
                        zcm = jt[0]["ZCM"].ToString();       
            }
                }
            }
            // The buffer is reused for the second query, so it is emptied first.
            sb.Clear();
            if (ImportFunctions.dxhySelectReJson(dbName, pwd, sql2, sb) == 0)
            {
                JObject jo = JObject.Parse(sb.ToString());
                if (jo["row"]?.ToString() != "0")
                {
                    JToken jt = jo["data"];
                    if (jt != null)
                    {
                        // lastTime is left as passed in when no upload row exists.
                        lastTime = jt[0]["UPLOADLASTTIME"].ToString();
                    }
                }
            }
            // Always returns 0; callers learn what was found only from the ref values.
            return 0;
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <returns></returns>
        public static SpInfo SelectData(ref string errMsg)
        {
            try
            {
                // LASTTIME is stored as yyyy-MM-dd HH:mm:ss, fixed width and zero padded, so it
                // sorts as text in time order and DESC with LIMIT 1 yields the most recently
                // written device.
                string sql = @"SELECT NSRSBH,FJH,SPTYPE,SPBH,SPPWD,CERPWD,ZCM,QYNAME,KPVER,LASTTIME,ZCZT, PATH, PTPWD,AREA, SWJGDM FROM SPINFO ORDER BY LASTTIME DESC LIMIT 1";
                StringBuilder sb = new StringBuilder(1048576);
                if (ImportFunctions.dxhySelectReJson(dbName, pwd, sql, sb) == 0)
                {
                    JObject jo = JObject.Parse(sb.ToString());
                    if (jo["row"]?.ToString() != "0")
                    {
                        JToken jt = jo["data"];
                        if (jt != null)
                        {
                            // mOnLine is always false on a row read from the database; ZCM,
                            // LASTTIME and ZCZT are selected but not mapped into the result.
                            return new SpInfo()
                            {
                                mArea=jt[0]["AREA"].ToString(),
                                mFjh = jt[0]["FJH"].ToString(),
                                mOnLine = false,
                                mptpwd = jt[0]["PTPWD"].ToString(),
                                mrjbb = jt[0]["KPVER"].ToString(),
                                mrjlj = jt[0]["PATH"].ToString(),
                                mSph = jt[0]["SPBH"].ToString(),
                                mSplx = jt[0]["SPTYPE"].ToString(),
                                msppwd = jt[0]["SPPWD"].ToString(),
                                mTaxname = jt[0]["QYNAME"].ToString(),
                                mTaxno = jt[0]["NSRSBH"].ToString(),
                                mzspwd = jt[0]["CERPWD"].ToString(),
                                mSwjgdm = jt[0]["SWJGDM"].ToString()
                            };
                        }
                    }
                }
                // Reached when the call returns non-zero, row is "0" or data is absent.
                errMsg = "未查询到最近使用的税盘信息";
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                LogHelper.Logger(ex);
            }
            return null;
        }




  
        /// <summary>
        /// 查询数据(按纳税人号+设别编码)
        /// </summary>
        /// <returns></returns>
        public static SpInfo SelectDataByTaxNo(string taxNo,string sph,ref string errMsg)
        {
            try
            {
                // Same columns and mapping as SelectData, narrowed to one NSRSBH+SPBH pair;
                // InsertSpInfo relies on null here to mean the pair is new.
                string sql = @"SELECT NSRSBH,FJH,SPTYPE,SPBH,SPPWD,CERPWD,ZCM,QYNAME,KPVER,LASTTIME,ZCZT, PATH, PTPWD,AREA,SWJGDM FROM SPINFO WHERE NSRSBH='" + Escape(taxNo) + "' AND SPBH ='"+Escape(sph)+ "' ORDER BY LASTTIME DESC LIMIT 1";
                StringBuilder sb = new StringBuilder(1048576);
                if (ImportFunctions.dxhySelectReJson(dbName, pwd, sql, sb) == 0)
                {
                    JObject jo = JObject.Parse(sb.ToString());
                    if (jo["row"]?.ToString() != "0")
                    {
                        JToken jt = jo["data"];
                        if (jt != null)
                        {
                            return new SpInfo()
                            {
                                mArea = jt[0]["AREA"].ToString(),
                                mFjh = jt[0]["FJH"].ToString(),
                                mOnLine = false,
                                mptpwd = jt[0]["PTPWD"].ToString(),
                                mrjbb = jt[0]["KPVER"].ToString(),
                                mrjlj = jt[0]["PATH"].ToString(),
                                mSph = jt[0]["SPBH"].ToString(),
                                mSplx = jt[0]["SPTYPE"].ToString(),
                                msppwd = jt[0]["SPPWD"].ToString(),
                                mTaxname = jt[0]["QYNAME"].ToString(),
                                mTaxno = jt[0]["NSRSBH"].ToString(),
                                mzspwd = jt[0]["CERPWD"].ToString(),
                                mSwjgdm = jt[0]["SWJGDM"].ToString()
                            };
                        }
                    }
                }
                // Null with this message means no matching row, as opposed to an exception message
                // set in the catch.
                errMsg = "未查询到数据";
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                LogHelper.Logger(ex);
            }
            return null;
        }


        /// <summary>
        /// 保存配置数据
        /// </summary>
        /// <returns></returns>
        public static bool SavePtPwd(string mTaxno, string mSph, string mptpwd, ref string errMsg)
        {
            try
            {
                // Each Save* update here also bumps LASTTIME, so the device becomes the one
                // SelectData returns.
                string sql = @"UPDATE SPINFO
                               SET LASTTIME = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sql += ",PTPWD = '"+Escape(mptpwd)+"'";
                // No space is needed before WHERE because the closing quote already ends the
                // previous literal.
                sql += "WHERE NSRSBH = '" + Escape(mTaxno) + "' AND SPBH='"+Escape(mSph)+"';";
                StringBuilder sb = new StringBuilder(1024*10);
                // Any non-zero status becomes false with a generic not-found message in errMsg.
                if (ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb) == 0)
                {
                    return true;
                }
                errMsg = "未查询到数据";
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                LogHelper.Logger(ex);
            }
            return false;
        }

        /// <summary>
        /// 保存配置数据
        /// </summary>
        /// <returns></returns>
        public static bool SaveCertPwd(string mTaxno, string mSph,string mzspwd, ref string errMsg)
        {
            try
            {
                string sql = @"UPDATE SPINFO
                               SET LASTTIME = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                // Writes only the certificate password column, with the same LASTTIME refresh and
                // key match as SavePtPwd.
                sql += ",CERPWD = '" + Escape(mzspwd) + "'";
                sql += "WHERE NSRSBH = '" + Escape(mTaxno) + "' AND SPBH='"+Escape(mSph)+"';";
                StringBuilder sb = new StringBuilder(1024 * 10);
                if (ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb) == 0)
                {
                    return true;
                }
                errMsg = "未查询到数据";
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                LogHelper.Logger(ex);
            }
            return false;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public static bool SaveSpPwd(string mTaxno,string mSph, string msppwd, ref string errMsg)
        {
            try
            {
                string sql = @"UPDATE SPINFO
                               SET    LASTTIME = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sql += ",SPPWD = '" + Escape(msppwd) + "'";                
                sql += "WHERE NSRSBH = '" + Escape(mTaxno) + "' AND SPBH='"+Escape(mSph)+"'";
                StringBuilder sb = new StringBuilder(1048576);
                if (ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb) == 0)
                {
                    return true;
                }
                errMsg = "未查询到数据";
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                LogHelper.Logger(ex);
            }
            return false;
        }


        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public static bool SavePath(string nsrsbh, string sph, string path)
        {
            try
            {
                // NSRSBH is set to the same value the WHERE clause matches, so the key does not
                // change.
                string sql = @"UPDATE SPINFO
                               SET NSRSBH = '" + Escape(nsrsbh) +"' \r\n" +
                               @",LASTTIME = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                // An empty or null path leaves the stored PATH as it is rather than blanking it.
                if (!string.IsNullOrEmpty(path))
                {
                    sql += ",PATH = '" + Escape(path) + "'";   
                }
                sql += "WHERE NSRSBH = '" + Escape(nsrsbh) + "' AND SPBH='"+Escape(sph)+"'";
                StringBuilder sb = new StringBuilder(1048576);
                if (ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; callers see false with no message.
                LogHelper.Logger(ex);
            }
            return false;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public static bool SaveAll(string nsrsbh, string sph, string path, string msppwd, string mzspwd, string mptpwd)
        {
            try
            {
                string sql = @"UPDATE SPINFO
                               SET NSRSBH = '" + Escape(nsrsbh) + "' \r\n" +
                               @",LASTTIME = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                if (!string.IsNullOrEmpty(path))
                {
                    sql += ",PATH = '" + Escape(path) + "'";
                }
                // SPPWD and CERPWD are written unconditionally, so a null or empty argument stores
                // ''; only PATH and PTPWD are skipped when empty.
                sql += ",SPPWD = '" + Escape(msppwd) + "'";
                sql += ",CERPWD = '" + Escape(mzspwd) + "'";
                if (!string.IsNullOrEmpty(mptpwd))
                {
                    sql += ",PTPWD = '" + Escape(mptpwd) + "'";
                }
                sql += "WHERE NSRSBH = '" + Escape(nsrsbh) + "' AND SPBH='" + Escape(sph) + "'";
                StringBuilder sb = new StringBuilder(1048576);
                if (ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
            return false;
        }



        /// <summary>
        /// 查询进项下传日期
        /// </summary>
        /// <param name="taxNo"></param>
        /// <param name="lastTime"></param>
        /// <returns></returns>
        public static int SelectInputCjDate(string taxNo,ref string lastTime)
        {
            // Matches on taxpayer number only, without a device number; the first row returned is
            // used if several exist.
            string sql = @"select CJTIME from DATA_INPUT_UPLOAD where nsrsbh = '" + Escape(taxNo) + "'";
            StringBuilder sb = new StringBuilder(1024);
            if (ImportFunctions.dxhySelectReJson(dbName, pwd, sql, sb) == 0)
            {
                JObject jo = JObject.Parse(sb.ToString());
                if (jo["row"]?.ToString() != "0")
                {
                    JToken jt = jo["data"];
                    if (jt != null)
                    {
                        lastTime = jt[0]["CJTIME"].ToString();
                    }
                }
            }
            // Returns 0 whether or not a date was found.
            return 0;
        }

        /// <summary>
        /// 保存进项归集时间
        /// </summary>
        /// <returns></returns>
        public static bool SaveCollectDate( string nsrsbh,string collectDate)
        {
            try
            {
                // Updates CJTIME on every DATA_INPUT_UPLOAD row for the taxpayer; if none exists,
                // no row is created.
                string sql = @"UPDATE DATA_INPUT_UPLOAD
                               SET CJTIME = '" + Escape(collectDate) + "' ";
                sql += " WHERE NSRSBH = '" + Escape(nsrsbh) + "'";
                StringBuilder sb = new StringBuilder(1024);
                if (ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
            return false;
        }

        /// <summary>
        /// 按纳税人识别号删除进项下传数据
        /// </summary>
        /// <returns></returns>
        public static int DeleteInput(string taxNo)
        {

            // Removes all input upload rows for the taxpayer and returns the raw dxhyModifyDb
            // status.
            string sql = @"DELETE from DATA_INPUT_UPLOAD where NSRSBH='" + Escape(taxNo) + "'";
            StringBuilder sb = new StringBuilder(1024);
            return ImportFunctions.dxhyModifyDb(dbName, pwd, sql, sb);

        }

        /// <summary>
        /// 按纳税人识别号查询是否存在进项下传数据
        /// </summary>
        /// <returns></returns>
        public static bool SelectInput(string taxNo)
        {

            // True whenever the query returns 0 and row is anything but "0", including a missing
            // row key; a non-zero return gives false.
            string sql = @"select * from DATA_INPUT_UPLOAD where nsrsbh = '" + Escape(taxNo) + "'";
            StringBuilder sb = new StringBuilder(1024);
            if (ImportFunctions.dxhySelectReJson(dbName, pwd, sql, sb) == 0)
            {
                JObject jo = JObject.Parse(sb.ToString());
                if (jo["row"]?.ToString() != "0")
                {
                    return true;
                }
            }
            return false;
        }
    }
    }
