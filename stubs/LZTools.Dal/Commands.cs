// Stand-in for LZTools.Dal, the maker's data-access library, which no registry serves: only the
// members CommonSrv calls. The SqlClient provider does the work through System.Data.SqlClient;
// the WsdlClient provider (a web service) is not available here.
using System;
using System.Data;
using System.Data.SqlClient;

namespace LZTools.Dal
{
    public enum DataProviderType { SqlClient, WsdlClient }

    /// <summary>
    /// A named parameter value: First is the name, Second the value.
    /// </summary>
    public class Pair
    {
        public object First;
        public object Second;

        public Pair(object first, object second)
        {
            First = first;
            Second = second;
        }
    }

    public class ConfigSet
    {
        public DataProviderType ProviderType { get; private set; }
        public string ConnectionString { get; private set; }

        public ConfigSet(DataProviderType providerType, string connectionString)
        {
            ProviderType = providerType;
            ConnectionString = connectionString;
        }
    }

    public interface ICommands
    {
        int ExecuteNonQuery(ConfigSet config, string sql);
        int ExecuteNonQuery(ConfigSet config, string sql, CommandType type, Pair[] paramArray);
        DataSet ExecuteQuery(ConfigSet config, string sql);
    }

    public class Commands : ICommands
    {
        public Commands(ConfigSet config)
        {
            if (config.ProviderType != DataProviderType.SqlClient)
            {
                throw new NotSupportedException(config.ProviderType + " is not available.");
            }
        }

        public int ExecuteNonQuery(ConfigSet config, string sql)
        {
            return ExecuteNonQuery(config, sql, CommandType.Text, new Pair[0]);
        }

        public int ExecuteNonQuery(ConfigSet config, string sql, CommandType type, Pair[] paramArray)
        {
            using (SqlConnection cn = new SqlConnection(config.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, cn))
            {
                cmd.CommandType = type;
                foreach (Pair pair in paramArray)
                {
                    cmd.Parameters.AddWithValue(Convert.ToString(pair.First), pair.Second ?? DBNull.Value);
                }
                cn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public DataSet ExecuteQuery(ConfigSet config, string sql)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, config.ConnectionString))
            {
                adapter.Fill(ds);
            }
            return ds;
        }
    }
}
