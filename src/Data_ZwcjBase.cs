/*
 * Reads and writes table Zwcj, which keeps an account name and ten image columns of fingerprint
 * data per row. Methods that use SqlConnection directly open a new connection from the
 * "connstring" app setting on each call and store it in the shared field cn. The two list queries
 * turn each finger column into a status text: a stored value of exactly one byte counts as not
 * captured. GetZwByUserName and GetUserName instead build SQL text and hand it to
 * BL.SRV.CommonSrv.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Windows.Forms;

public class Data_ZwcjBase
{

    /// <summary>
    /// 连接字符串
    /// </summary>
    protected static readonly string constr = ConfigurationManager.AppSettings["connstring"];

    /// <summary>
    /// Holds the connection of whichever call is running. Each using block reassigns it and
    /// disposes it at the end, so it carries nothing between calls.
    /// </summary>
    SqlConnection cn = null;

    /// <summary>
    /// 安装指纹
    /// </summary>
    /// <param name="User_Name">账号</param>
    /// <param name="Zmz">左拇指</param>
    /// <param name="Zsz">左食指</param>
    /// <param name="Zzz">左中指</param>
    /// <param name="Zwmz">左无名指</param>
    /// <param name="Zxz">左小指</param>
    /// <param name="Ymz">右拇指</param>
    /// <param name="Ysz">右食指</param>
    /// <param name="Yzz">右中指</param>
    /// <param name="Ywmz">右无名指</param>
    /// <param name="Yxz">右小指</param>
    public virtual bool Add_Zwcj(string User_Name, byte[] Zmz, byte[] Zsz, byte[] Zzz, byte[] Zwmz, byte[] Zxz,
        byte[] Ymz, byte[] Ysz, byte[] Yzz, byte[] Ywmz, byte[] Yxz)
    {

        // Inserts one row inside a transaction and returns true only after a commit. Opening the
        // connection is outside the try, so a failure there throws instead of returning false.
        using (cn = new SqlConnection(constr))
        {
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.Transaction = trans;
            // Parameters 0–4 are the left-hand fingers and 5–9 the right-hand fingers, added in
            // the same order as the indexed assignments below.
            cmd.Parameters.Add(new SqlParameter("@Zmz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Zsz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Zzz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Zwmz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Zxz", SqlDbType.Image, 804));

            cmd.Parameters.Add(new SqlParameter("@Ymz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Ysz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Yzz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Ywmz", SqlDbType.Image, 804));
            cmd.Parameters.Add(new SqlParameter("@Yxz", SqlDbType.Image, 804));

            // These assignments go by position, so changing the order of the Add calls above would
            // store fingers in the wrong parameters.
            cmd.Parameters[0].Value = Zmz;
            cmd.Parameters[1].Value = Zsz;
            cmd.Parameters[2].Value = Zzz;
            cmd.Parameters[3].Value = Zwmz;
            cmd.Parameters[4].Value = Zxz;

            cmd.Parameters[5].Value = Ymz;
            cmd.Parameters[6].Value = Ysz;
            cmd.Parameters[7].Value = Yzz;
            cmd.Parameters[8].Value = Ywmz;
            cmd.Parameters[9].Value = Yxz;

            try
            {
                // The insert has no column list, so the values must follow the table's column
                // order: a new GUID string, the account, then the ten fingers. @username is added
                // after the others, but parameters bind by name, so that order does not matter.
                cmd.CommandText = "insert into Zwcj values ('" + Guid.NewGuid().ToString() + "',@username,@Zmz,@Zsz,@Zzz,@Zwmz,@Zxz,@Ymz,@Ysz,@Yzz,@Ywmz,@Yxz)";
                cmd.Parameters.AddWithValue("@username", User_Name);
                // If no row is affected, false is returned with the transaction neither committed
                // nor rolled back here. Disposing the connection at the end of the using block
                // rolls it back.
                if (cmd.ExecuteNonQuery() > 0)
                {
                    trans.Commit();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any error in the insert rolls back and returns false, and the exception itself
                // is discarded.
                trans.Rollback();
                return false;
            }
            finally
            {
                cmd.Dispose();
                cn.Close();
            }

        }
    }

    /// <summary>
    /// 用户账号
    /// </summary>
    public virtual int Sel_Zwcj(string User_Name)
    {
        // Returns the number of Zwcj rows for the account: 0 if none, and -1 if the query throws.
        // count(*) comes back as an int, which makes the cast valid.
        using (cn = new SqlConnection(constr))
        {
            cn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.CommandText = "select count(*) from Zwcj where [User_Name] = @username";
            cmd.Parameters.AddWithValue("@username", User_Name);
            try
            {
                return (int)cmd.ExecuteScalar();
            }
            catch
            {
                return -1;
            }
            finally
            {
                cmd.Dispose();
                cn.Close();
            }

        }

    }

    /// <summary>
    /// 根据账号查询指纹
    /// </summary>
    public virtual List<UserInfo> ZwcjGetByUserName(string User_Name)
    {
        UserInfo userinfo = null;
        List<UserInfo> list = new List<UserInfo>();
        // "where 1=1" lets the optional filter be appended with "and". A null or empty name
        // returns every row, while "abc" returns only the rows for abc.
        string ssql = "select User_Name,zmz,zzz,zsz,zwmz,zxz,ymz,yzz,ysz,Ywmz,yxz from Zwcj where 1=1";
        if (!string.IsNullOrEmpty(User_Name))
        {
            ssql += " and User_Name = @username";
        }
        using (cn = new SqlConnection(constr))
        {
            cn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.CommandText = ssql;
            // The parameter is added under the same condition that appended the filter clause, so
            // the SQL text and the parameters stay in step.
            if (!string.IsNullOrEmpty(User_Name))
            {
                cmd.Parameters.AddWithValue("@username", User_Name);
            }
            // CloseConnection ties the connection to the reader, and the using block disposes the
            // connection after the loop either way.
            SqlDataReader rs = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            while (rs.Read())
            {
                userinfo = new UserInfo();
                userinfo.UserName = Convert.ToString(rs["User_Name"]);
                // Exactly one stored byte shows 未采集 and any other length shows 已采集. For example, a
                // 1-byte value gives 未采集 and an 804-byte value gives 已采集.
                userinfo.Zmz = (rs["zmz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zzz = (rs["zzz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zsz = (rs["zsz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zwmz = (rs["zwmz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zxz = (rs["zxz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Ymz = (rs["ymz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Yzz = (rs["yzz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Ysz = (rs["ysz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Ywmz = (rs["Ywmz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Yxz = (rs["yxz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                list.Add(userinfo);
            }

        }
        return list;
    }

    /// <summary>
    /// 根据账号查询指纹
    /// </summary>
    public virtual DataTable GetZwByUserName(string UserName)
    {
        // Single quotes are doubled before being placed in the literal, so O'Neil becomes
        // 'O''Neil'. A null name formats as an empty string, which gives user_name = ''.
        string strSql = string.Format("select * from zwcj where user_name = '{0}'", UserName == null ? null : UserName.Replace("'", "''"));
        return BL.SRV.CommonSrv.ExecuteQuery(strSql);
    }

    /// <summary>
    /// 根据用户ID获取用户名称
    /// </summary>
    public virtual string GetUserName(string UserId)
    {
        // Looks up cname in lz_users by id, with the id quoted the same way as in GetZwByUserName.
        string strSql = string.Format("select cname from lz_users where id='{0}'", UserId == null ? null : UserId.Replace("'", "''"));
        return BL.SRV.CommonSrv.ExecuteScalarStr(strSql);
    }


    /// <summary>
    /// 根据账号删除指纹
    /// </summary>
    /// <param name="User_Name">账号</param>
    public virtual bool Del_Zw(string User_Name)
    {
        bool result = false;

        // Deletes every Zwcj row for the account and returns true if at least one row went. Errors
        // during execution return false, but a failure to open the connection throws.
        using (cn = new SqlConnection(constr))
        {
            cn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.CommandText = "delete from Zwcj where  [User_Name] = @username";
            cmd.Parameters.AddWithValue("@username", User_Name);
            try
            {
                result = cmd.ExecuteNonQuery() > 0;
            }
            catch
            {
                result = false;
            }
            finally
            {
                cmd.Dispose();
                cn.Close();
            }

        }
        return result;

    }

    /// <summary>
    /// 获取全部的指纹信息
    /// </summary>
    public virtual List<UserInfo> GetAllUser()
    {
        List<UserInfo> list = new List<UserInfo>();
        UserInfo userinfo = null;
        using (cn = new SqlConnection(constr))
        {
            cn.Open();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            // Reads every row with no filter and maps each finger column to a status text by the
            // same one-byte rule as ZwcjGetByUserName.
            cmd.CommandText = "select User_Name,zmz,zzz,zsz,zwmz,zxz,ymz,yzz,ysz,Ywmz,yxz from Zwcj";
            SqlDataReader rs = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            while (rs.Read())
            {
                userinfo = new UserInfo();
                userinfo.UserName = Convert.ToString(rs["User_Name"]);
                userinfo.Zmz = (rs["zmz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zzz = (rs["zzz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zsz = (rs["zsz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zwmz = (rs["zwmz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Zxz = (rs["zxz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Ymz = (rs["ymz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Yzz = (rs["yzz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Ysz = (rs["ysz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Ywmz = (rs["Ywmz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                userinfo.Yxz = (rs["yxz"] as byte[]).Length == 1 ? "未采集" : "已采集";
                list.Add(userinfo);
            }

        }

        return list;

    }
}
