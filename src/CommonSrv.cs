/*
 * Static data-access layer. Its static constructor runs once: it reads the provider name and
 * connection string from AppSettings, then builds a single ConfigSet and a single Commands object.
 * Every method passes raw SQL text plus that shared ConfigSet to Commands. A configuration error
 * thrown here reaches callers as a TypeInitializationException on their first use of any member,
 * and the class stays unusable for the rest of that application domain.
 */
using System;
using System.Data;
using LZTools.Dal;
using System.Configuration;

namespace BL.SRV
{
    class CommonSrv
    {
        static ICommands cmd = null;
        static ConfigSet config = null;

        static CommonSrv()
        {
            //创建数据库访问参数对象
            string dbType = ConfigurationManager.AppSettings["DbHelperProvider"];
            // A missing or empty setting falls back to SqlClient, so only a name that is present
            // but cannot be parsed reaches the catch below.
            if (string.IsNullOrEmpty(dbType))
            {
                dbType = "SqlClient";
            }
            DataProviderType dbprovType = DataProviderType.SqlClient;
            try
            {
                // Parsing ignores case, so "sqlclient" works. Enum.Parse also accepts numeric
                // strings, so "1" parses as WsdlClient.
                dbprovType = (DataProviderType)Enum.Parse(typeof(DataProviderType), dbType, true);
            }
            catch
            {
                // Every parse failure is replaced by this exception with the configuration
                // message; the original exception is not kept.
                throw new NullReferenceException("配置文件中AppSettings中DbHelperProvider连接类型配置错误！\r\n请检查配置文件。");
            }
            string connString = ConfigurationManager.AppSettings["MainConnectionString"];
            // WsdlClient reads its own key, and the empty check below applies to whichever key was
            // read.
            if (dbprovType == DataProviderType.WsdlClient)
            {
                connString = ConfigurationManager.AppSettings["MainConnectionStringWSDL"];
            }
            if (string.IsNullOrEmpty(connString))
            {
                throw new NullReferenceException("配置文件中AppSettings中MainConnectionString连接字符串配置错误！\r\n请检查配置文件。");
            }

            // This ConfigSet and Commands are shared by every call in the process.
            config = new ConfigSet(dbprovType, connString);
            //创建数据库访问工具类对象
            cmd = new Commands(config);
        }

        /// <summary>
        /// 删除对应的记录
        /// </summary>
        /// <param name="sql"></param>
        public static void DelRecord(string sql)
        {        
            //执行SQL语句
            cmd.ExecuteNonQuery(config, sql);
        }


        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="sql"></param>
        public static void AddRecord(string sql)
        {
            //执行SQL语句
            cmd.ExecuteNonQuery(config, sql);
        }

        /// <summary>
        /// The pairs are bound as named parameters of the SQL text; the command type is always
        /// Text.
        /// </summary>
        public static void AddRecord(string sql, Pair[] paramArray)
        {
            //执行SQL语句
            cmd.ExecuteNonQuery(config, sql, CommandType.Text, paramArray);
        }

        /// <summary>
        /// 获取记录集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataSet GetRecord(string sql)
        {
            //执行SQL语句
            return cmd.ExecuteQuery(config, sql);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="sql"></param>
        public static void ModifyRecord(string sql)
        {
            cmd.ExecuteNonQuery(config, sql);
        }

        /// <summary>
        /// 获取记录表
        /// </summary>
        public static DataTable ExecuteQuery(string sql)
        {
            // Throws if the SQL produced no result set, because the DataSet then holds no table 0.
            return GetRecord(sql).Tables[0];
        }

        /// <summary>
        /// 获取第一行第一列的值，没有记录时为null
        /// </summary>
        public static string ExecuteScalarStr(string sql)
        {
            DataTable dt = ExecuteQuery(sql);
            // A DBNull first cell gives an empty string, not null, because
            // Convert.ToString(DBNull.Value) returns "". Only a query with no rows returns null.
            return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]) : null;
        }
    }
}
