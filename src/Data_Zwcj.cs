/*
 * Extends Data_ZwcjBase with two queries that each open their own SQL Server connection from the
 * inherited constr. Update_Zwcj overwrites all ten image columns of one user's Zwcj row.
 * GetAllUserSql left-joins lz_users to Zwcj and turns each of the ten columns into a
 * collected/not-collected string through State.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// 指纹数据：Data_ZwcjBase 加上指纹管理的用户列表和指纹修改。
/// </summary>
public class Data_Zwcj : Data_ZwcjBase
{
    /// <summary>
    /// 修改指纹，参数同 Add_Zwcj
    /// </summary>
    public virtual bool Update_Zwcj(string User_Name, byte[] Zmz, byte[] Zsz, byte[] Zzz, byte[] Zwmz, byte[] Zxz,
        byte[] Ymz, byte[] Ysz, byte[] Yzz, byte[] Ywmz, byte[] Yxz)
    {
        // The names and values arrays are paired by index, so both must keep the same order and
        // the same length of ten.
        string[] names = { "@Zmz", "@Zsz", "@Zzz", "@Zwmz", "@Zxz", "@Ymz", "@Ysz", "@Yzz", "@Ywmz", "@Yxz" };
        byte[][] values = { Zmz, Zsz, Zzz, Zwmz, Zxz, Ymz, Ysz, Yzz, Ywmz, Yxz };
        using (SqlConnection cn = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand("update Zwcj set Zmz=@Zmz,Zsz=@Zsz,Zzz=@Zzz,Zwmz=@Zwmz,Zxz=@Zxz,Ymz=@Ymz,Ysz=@Ysz,Yzz=@Yzz,Ywmz=@Ywmz,Yxz=@Yxz where [User_Name] = @username", cn))
        {
            for (int i = 0; i < names.Length; i++)
            {
                // Each value is bound as Image with size 804, and SqlClient sends at most that
                // many bytes. A 900-byte template is stored as its first 804 bytes, as the tests
                // check.
                cmd.Parameters.Add(new SqlParameter(names[i], SqlDbType.Image, 804)).Value = values[i];
            }
            cmd.Parameters.AddWithValue("@username", User_Name);
            cn.Open();
            // A failed update throws, so FormCj shows the error instead of its success message.
            return cmd.ExecuteNonQuery() > 0;
        }
    }

    /// <summary>
    /// 获取全部用户（lz_users）及其指纹状态；账号不为空时只取该账号，没有指纹记录的用户十指都是未采集
    /// </summary>
    public virtual List<UserInfo> GetAllUserSql(string User_Name)
    {
        List<UserInfo> list = new List<UserInfo>();
        using (SqlConnection cn = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand("select u.id,z.zmz,z.zzz,z.zsz,z.zwmz,z.zxz,z.ymz,z.yzz,z.ysz,z.Ywmz,z.yxz from lz_users u left join Zwcj z on z.[User_Name] = u.id", cn))
        {
            // A null or empty name lists every user. Otherwise the WHERE clause appended below,
            // which is valid because the base query has none, keeps only that lz_users id.
            if (!string.IsNullOrEmpty(User_Name))
            {
                cmd.CommandText += " where u.id = @username";
                cmd.Parameters.AddWithValue("@username", User_Name);
            }
            cn.Open();
            using (SqlDataReader rs = cmd.ExecuteReader())
            {
                while (rs.Read())
                {
                    UserInfo userinfo = new UserInfo();
                    // The account comes from lz_users.id, so users with no Zwcj row still appear.
                    // A user with several Zwcj rows appears once per row, because the join is not
                    // grouped.
                    userinfo.UserName = Convert.ToString(rs["id"]);
                    userinfo.Zmz = State(rs["zmz"]);
                    userinfo.Zzz = State(rs["zzz"]);
                    userinfo.Zsz = State(rs["zsz"]);
                    userinfo.Zwmz = State(rs["zwmz"]);
                    userinfo.Zxz = State(rs["zxz"]);
                    userinfo.Ymz = State(rs["ymz"]);
                    userinfo.Yzz = State(rs["yzz"]);
                    userinfo.Ysz = State(rs["ysz"]);
                    userinfo.Ywmz = State(rs["Ywmz"]);
                    userinfo.Yxz = State(rs["yxz"]);
                    list.Add(userinfo);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Data_ZwcjBase 的一字节规则；没有指纹记录（NULL）也是未采集
    /// </summary>
    static string State(object zw)
    {
        byte[] value = zw as byte[];
        // Null and one-byte values count as not collected; any other length counts as collected.
        // For example, { 99 } gives 未采集, a 300-byte template gives 已采集, and an empty array also
        // gives 已采集.
        return value == null || value.Length == 1 ? "未采集" : "已采集";
    }
}
