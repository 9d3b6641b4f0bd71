/*
 * Runs pending SQL script files from a work folder against a database through a native library
 * call. Each script is deleted once it has been passed on.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MainExecute.Helper
{
    class DbHelper
    {
        private static string DbName = "fg4600.dll";

        private static string DbPwd = "";
        [DllImport("Invoice.dll", EntryPoint = "elraniaModifyDb", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private extern static int ModifyDb(string dbName, string pwd, string strSql, StringBuilder retOut);

        public static int elraniaModifyDb(string dbName, string pwd, string strSql, StringBuilder retOut)
        {
            int iResult = 0;
            // Serialises calls into the native function across threads by locking on a string
            // literal, which the language interns, so every caller shares the same lock object.
            lock ("Jxfp")
            {
                iResult = ModifyDb(dbName, pwd, strSql, retOut);
            }
            return iResult;
        }

        public static void ShellSQL(string workpath)
        {
            // Scripts run in sorted path order, so a file whose name sorts earlier runs first. The
            // returned code is not inspected, and each file is deleted after its call.
            var fileList = FileHelper.CheckFileEx(workpath, ".sql").OrderBy(i => i).ToArray();

            StringBuilder builder = new StringBuilder(1024);

            foreach (string path in fileList)
            {
                string sqlcmd = File.ReadAllText(path);

                elraniaModifyDb(DbName, DbPwd, sqlcmd, builder);
                File.Delete(path);
            }
        }

    }
}
