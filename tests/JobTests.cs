/*
 * xUnit tests that drive the real forms and Data_Zwcj against the database in the configuration,
 * with the file named by FingerReaderFile serving as the reader's input. Each test adds fresh
 * accounts with random ids, so rows left by earlier runs do not interfere. Tests run one at a time
 * because they share that database and that file. Forms are shown non-modally so that their Load
 * handlers run, and their controls are then inspected by name.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bussiness;
using DaltaRia;
using Xunit;

// The tests share the SQL Server stand-in's database and the reader file: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// One is a single byte, which State reports as 未采集. Print is 300 bytes, 0 to 255 and then 0 to
    /// 43 after the byte cast wraps, and is reported as 已采集.
    /// </summary>
    static readonly byte[] One = { 99 };
    static readonly byte[] Print = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
    /// <summary>
    /// The relative setting is resolved against the current directory once, when the class is first
    /// used.
    /// </summary>
    static readonly string ReaderFile = Path.GetFullPath(ConfigurationManager.AppSettings["FingerReaderFile"]);

    /// <summary>
    /// Adds an account (a row of lz_users) and returns its id.
    /// </summary>
    static string NewAccount(string cname)
    {
        // The id is "u" plus 12 hex digits of a new Guid, so every call adds a distinct account.
        string id = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
        using (SqlConnection cn = new SqlConnection(ConfigurationManager.AppSettings["connstring"]))
        using (SqlCommand cmd = new SqlCommand("insert into lz_users (id, cname) values (@id, @cname)", cn))
        {
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@cname", cname);
            cn.Open();
            cmd.ExecuteNonQuery();
        }
        return id;
    }

    static T Find<T>(Form form, string name) where T : Control
    {
        // Searches the whole control tree; Single throws unless exactly one control has that name.
        return (T)form.Controls.Find(name, true).Single();
    }

    [Fact]
    public void StartListsEveryAccountAndSearchFiltersIt()
    {
        string first = NewAccount("甲"), second = NewAccount("乙");
        new Data_Zwcj().Add_Zwcj(second, Print, One, One, One, One, One, One, One, One, One);
        using (FormZWGL form = new FormZWGL())
        {
            form.Show();
            DataGridView grid = Find<DataGridView>(form, "gvResult");
            // Single also checks that the account appears exactly once in the grid.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["dgvtbAccount"].Value == second);
            Assert.Equal("已采集", row.Cells["dgvtZmz"].Value);
            Assert.Equal("未采集", row.Cells["dgvtZsz"].Value);
            Assert.Equal(new[] { "左拇指", "左食指" }, new[] { grid.Columns["dgvtZmz"].HeaderText, grid.Columns["dgvtZsz"].HeaderText });
            Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["dgvtbAccount"].Value == first && (string)r.Cells["dgvtYxz"].Value == "未采集");

            // The spaces around the id check that the search trims its input before filtering.
            Find<TextBox>(form, "txtAccount").Text = " " + first + " ";
            Find<Button>(form, "btnIsExists").PerformClick();
            Assert.Equal(first, grid.Rows.Cast<DataGridViewRow>().Single().Cells["dgvtbAccount"].Value);
        }
    }

    [Fact]
    public void EnrolmentOpensWithTheAccountNameAndStoredPrints()
    {
        string account = NewAccount("张三");
        new Data_Zwcj().Add_Zwcj(account, Print, One, One, One, One, One, One, One, One, Print);
        using (FormCj form = new FormCj())
        {
            form.UserName = account;
            form.Show();
            Assert.Equal("张三", Find<TextBox>(form, "txtAccount").Text);
            Assert.NotNull(Find<Button>(form, "btnZmz").Image);
            Assert.NotNull(Find<Button>(form, "btnYxz").Image);
            Assert.Null(Find<Button>(form, "btnZsz").Image);
        }
        // Opening and closing the form leaves the stored Zmz bytes exactly as they were added.
        Assert.Equal(Print, new Data_Zwcj().GetZwByUserName(account).Rows[0]["Zmz"]);
    }

    [Fact]
    public void CaptureReadsTheReaderAndAnAbsentReaderDoesNotOpen()
    {
        File.WriteAllBytes(ReaderFile, Print);
        try
        {
            using (FormZwcj dialog = new FormZwcj())
            {
                Assert.True(dialog.isSuccessZW);
                dialog.Show();
                Assert.Equal(Print, (byte[])dialog.GetRegTemplate);
            }
        }
        finally
        {
            File.Delete(ReaderFile);
        }
        // After the file is deleted, Open must report failure.
        using (FormZwcj dialog = new FormZwcj())
        {
            Assert.False(dialog.isSuccessZW);
        }
    }

    [Fact]
    public void SavingInsertsThenUpdatesTheAccountRow()
    {
        string account = NewAccount("李四");
        Data_Zwcj data = new Data_Zwcj();
        // The count goes from 0 to 1 on insert and stays 1 after the update, so an update never
        // adds a second row.
        Assert.Equal(0, data.Sel_Zwcj(account));
        Assert.True(data.Add_Zwcj(account, Print, One, One, One, One, One, One, One, One, One));
        Assert.Equal(1, data.Sel_Zwcj(account));

        // The first byte is set so that the stored 804-byte prefix can be told apart from an
        // all-zero value.
        byte[] large = new byte[900];
        large[0] = 7;
        // Zmz is overwritten with One, so it turns 未采集 even though it held Print before.
        Assert.True(data.Update_Zwcj(account, One, large, One, One, One, One, One, One, One, One));
        Assert.Equal(1, data.Sel_Zwcj(account));
        UserInfo user = data.GetAllUserSql(account).Single();
        Assert.Equal("未采集", user.Zmz);
        Assert.Equal("已采集", user.Zsz);
        // Image parameters of size 804 keep at most 804 bytes.
        byte[] stored = (byte[])data.GetZwByUserName(account).Rows[0]["Zsz"];
        Assert.Equal(large.Take(804), stored);
    }

    [Fact]
    public void AFailedInsertIsRolledBack()
    {
        Data_Zwcj data = new Data_Zwcj();
        // A null account is expected to make Add_Zwcj return false and to leave no row behind.
        Assert.False(data.Add_Zwcj(null, Print, One, One, One, One, One, One, One, One, One));
        Assert.Equal(0, data.Sel_Zwcj(null));
    }

    [Fact]
    public void DeletingRemovesThePrintsButKeepsTheAccount()
    {
        string account = NewAccount("王五");
        Data_Zwcj data = new Data_Zwcj();
        data.Add_Zwcj(account, Print, Print, One, One, One, One, One, One, One, One);
        Assert.True(data.Del_Zw(account));
        // A second delete finds nothing, so Del_Zw is expected to return false.
        Assert.False(data.Del_Zw(account));
        // The account still appears because GetAllUserSql starts from lz_users, but every finger
        // now reads 未采集.
        UserInfo user = data.GetAllUserSql(account).Single();
        Assert.Equal("未采集", user.Zmz);
        Assert.Equal("未采集", user.Zsz);
    }

    [Fact]
    public void AnUnknownDbHelperProviderGivesTheConfigurationError()
    {
        string config = Path.GetTempFileName();
        // Relies on the test configuration containing value="SqlClient" literally; otherwise
        // nothing is replaced.
        File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
            .Replace("value=\"SqlClient\"", "value=\"NoSuchProvider\""));
        AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
        // A separate domain keeps the failed static initialization there, and Unload discards it
        // so the other tests still see a working type.
        AppDomain domain = AppDomain.CreateDomain("bad provider", null, setup);
        try
        {
            domain.DoCallBack(GetUserNameInDomain);
            Assert.Contains("DbHelperProvider", (string)domain.GetData("error"));
        }
        finally
        {
            AppDomain.Unload(domain);
            File.Delete(config);
        }
    }

    static void GetUserNameInDomain()
    {
        try
        {
            new Data_Zwcj().GetUserName("x");
        }
        catch (TypeInitializationException e)
        {
            // Only the inner message crosses back, as domain data. If nothing throws, the data
            // stays null and the assertion fails.
            AppDomain.CurrentDomain.SetData("error", e.InnerException.Message);
        }
    }
}
