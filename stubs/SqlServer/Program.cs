// Stand-in for SQL Server: a small TDS 7.4 server on loopback that hands every statement to one
// SQLite database file. It speaks only what the program's SqlClient calls send: PRELOGIN without
// encryption, LOGIN7, SQL batches, sp_executesql with NVARCHAR and IMAGE parameters and
// transaction-manager begin/commit/rollback. Usage: SqlServer [port] [database file] [schema file].
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string file = args.Length > 1 ? args[1] : "zwcj.db";
string schema = args.Length > 2 ? args[2] : "src/zwcj.sql";
string connString = new SqliteConnectionStringBuilder { DataSource = file }.ToString();
if (!File.Exists(file))
{
    using var db = new SqliteConnection(connString);
    db.Open();
    using var create = db.CreateCommand();
    create.CommandText = File.ReadAllText(schema);
    create.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, database {Path.GetFullPath(file)}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new TdsSession(client, connString).Run()) { IsBackground = true }.Start();
}

class TdsSession(TcpClient client, string connString)
{
    const int PacketSize = 4096;
    readonly Stream net = client.GetStream();
    readonly SqliteConnection db = new(connString);
    readonly MemoryStream reply = new();
    /// <summary>
    /// Every transaction in every session uses this one fixed descriptor, whereas SQL Server issues
    /// a distinct descriptor for each transaction.
    /// </summary>
    readonly byte[] transaction = BitConverter.GetBytes(1L);
    bool inTransaction;

    public void Run()
    {
        using (client)
        using (db)
        {
            db.Open();
            try
            {
                while (ReadMessage(out byte type, out byte status, out byte[] body))
                {
                    // RESETCONNECTION: a pooled connection comes back clean, without its transaction.
                    if ((status & 0x08) != 0 && inTransaction) RunSql("ROLLBACK");
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(); break;
                        case 0x01: Execute(Encoding.Unicode.GetString(body, AllHeaders(body), body.Length - AllHeaders(body)), []); break;
                        case 0x03: Rpc(body); break;
                        case 0x0E: Transact(BitConverter.ToUInt16(body, AllHeaders(body))); break;
                        default: Done(0x20, 0, 0); break; // attention: acknowledged
                    }
                    Send();
                }
            }
            catch (IOException) { }
        }
    }

    static int AllHeaders(byte[] body) => BitConverter.ToInt32(body, 0);

    bool ReadMessage(out byte type, out byte status, out byte[] body)
    {
        var message = new MemoryStream();
        type = status = 0;
        byte[] header = new byte[8];
        for (bool first = true; ; first = false)
        {
            if (!ReadExactly(header)) { body = []; return false; }
            if (first) { type = header[0]; status = header[1]; }
            byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(payload)) { body = []; return false; }
            message.Write(payload);
            if ((header[1] & 0x01) != 0) break;
        }
        body = message.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buffer)
    {
        try { net.ReadExactly(buffer); return true; }
        catch (EndOfStreamException) { return false; }
    }

    void Send()
    {
        byte[] data = reply.ToArray();
        reply.SetLength(0);
        int offset = 0;
        do
        {
            int size = Math.Min(PacketSize - 8, data.Length - offset);
            int length = size + 8;
            bool last = offset + size == data.Length;
            net.Write([0x04, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, 1, 0]);
            net.Write(data, offset, size);
            offset += size;
        } while (offset < data.Length);
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION = not supported, INSTOPT = ok, MARS = off, terminator.
        byte[] options = [0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF];
        reply.Write(options);
        reply.Write([11, 0, 0, 0, 0, 0, 2, 0, 0]);
    }

    /// <summary>
    /// Replies without reading the LOGIN7 body, so the user, password and requested database are
    /// all ignored and the session is always reported in master. SQL Server checks the login and
    /// switches to the requested database.
    /// </summary>
    void Login()
    {
        EnvChange(1, BVarChar("master"), BVarChar("master"));
        EnvChange(7, [5, 0x09, 0x04, 0xD0, 0x00, 0x34], [0]);
        EnvChange(4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        var ack = new MemoryStream();
        ack.Write([1, 0x74, 0x00, 0x00, 0x04]);
        ack.Write(BVarChar("SqlServer stand-in"));
        ack.Write([11, 0, 0, 0]);
        Token(0xAD, ack.ToArray());
        Done(0, 0, 0);
    }

    void RunSql(string sql)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
        inTransaction = sql == "BEGIN";
    }

    void Transact(ushort request)
    {
        byte[] descriptor = [8, .. transaction];
        try
        {
            // Any request other than 5 or 7 is treated as a rollback, and the rest of the request
            // body is never read. SQL Server handles each request type separately.
            RunSql(request == 5 ? "BEGIN" : request == 7 ? "COMMIT" : "ROLLBACK");
        }
        catch (SqliteException e)
        {
            Error(e.Message);
            return;
        }
        if (request == 5) EnvChange(8, descriptor, [0]);
        else EnvChange(request == 7 ? (byte)9 : (byte)10, [0], descriptor);
        Done(0, 0, 0);
    }

    void Rpc(byte[] body)
    {
        int pos = AllHeaders(body);
        // Only sp_executesql (proc id 10) is sent by the program's parameterized commands.
        if (BitConverter.ToUInt16(body, pos) != 0xFFFF || BitConverter.ToUInt16(body, pos + 2) != 10)
        {
            Error("Only sp_executesql is supported.");
            return;
        }
        pos += 6;
        var parameters = new List<SqliteParameter>();
        string sql = "";
        for (int index = 0; pos < body.Length; index++)
        {
            string name = Encoding.Unicode.GetString(body, pos + 1, body[pos] * 2);
            pos += 1 + body[pos] * 2 + 1;
            byte dataType = body[pos++];
            object? value;
            if (dataType == 0xE7)
            {
                pos += 2 + 5;
                int length = BitConverter.ToUInt16(body, pos);
                pos += 2;
                value = length == 0xFFFF ? null : Encoding.Unicode.GetString(body, pos, length);
                if (value != null) pos += length;
            }
            else if (dataType == 0x22)
            {
                pos += 4;
                uint length = BitConverter.ToUInt32(body, pos);
                pos += 4;
                value = length == uint.MaxValue ? null : body[pos..(pos + (int)length)];
                if (value != null) pos += (int)length;
            }
            else
            {
                Error($"Parameter type 0x{dataType:X2} is not supported.");
                return;
            }
            // The first two are @stmt and @params (the declarations, not needed by SQLite).
            if (index == 0) sql = (string)value!;
            else if (index > 1) parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
        }
        Execute(sql, parameters);
    }

    void Execute(string sql, List<SqliteParameter> parameters)
    {
        try
        {
            using var cmd = db.CreateCommand();
            // The statement text goes to SQLite unchanged, with no T-SQL translation, so it
            // succeeds or fails by SQLite's dialect rather than SQL Server's.
            cmd.CommandText = sql;
            cmd.Parameters.AddRange(parameters);
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                Done(0x10, 0xC3, reader.RecordsAffected);
                return;
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            // A column's type is that of its first non-null value: integer → int, blob → varbinary,
            // anything else → nvarchar.
            var types = new byte[reader.FieldCount];
            var meta = new MemoryStream();
            meta.Write(BitConverter.GetBytes((ushort)reader.FieldCount));
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object? first = rows.Select(r => r[i]).FirstOrDefault(v => v is not DBNull);
                types[i] = first is long ? (byte)0x26 : first is byte[] ? (byte)0xA5 : (byte)0xE7;
                meta.Write([0, 0, 0, 0, 0x01, 0x00, types[i]]);
                if (types[i] == 0x26) meta.WriteByte(4);
                else meta.Write([0x40, 0x1F]);
                if (types[i] == 0xE7) meta.Write([0x09, 0x04, 0xD0, 0x00, 0x34]);
                meta.Write(BVarChar(reader.GetName(i)));
            }
            Token(0x81, meta.ToArray(), false);
            foreach (var row in rows)
            {
                reply.WriteByte(0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (row[i] is DBNull)
                        reply.Write(types[i] == 0x26 ? [0] : [0xFF, 0xFF]);
                    else if (types[i] == 0x26)
                    {
                        reply.WriteByte(4);
                        reply.Write(BitConverter.GetBytes(Convert.ToInt32(row[i])));
                    }
                    else
                    {
                        byte[] data = types[i] == 0xA5 && row[i] is byte[] bytes ? bytes : Encoding.Unicode.GetBytes(Convert.ToString(row[i])!);
                        reply.Write(BitConverter.GetBytes((ushort)data.Length));
                        reply.Write(data);
                    }
                }
            }
            Done(0x10, 0xC1, rows.Count);
        }
        catch (Exception e) when (e is SqliteException or InvalidOperationException)
        {
            Error(e.Message);
        }
    }

    void Error(string message)
    {
        var error = new MemoryStream();
        // Every failure is reported with the same fixed error number, state and severity, whatever
        // SQLite raised; SQL Server gives each error its own number.
        error.Write(BitConverter.GetBytes(50000));
        error.Write([1, 16]);
        error.Write(BitConverter.GetBytes((ushort)message.Length));
        error.Write(Encoding.Unicode.GetBytes(message));
        error.Write(BVarChar("localhost"));
        error.Write([0, 0, 0, 0, 0]);
        Token(0xAA, error.ToArray());
        Done(0x02, 0, 0);
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(0xE3, [type, .. newValue, .. oldValue]);

    void Token(byte token, byte[] data, bool withLength = true)
    {
        reply.WriteByte(token);
        if (withLength) reply.Write(BitConverter.GetBytes((ushort)data.Length));
        reply.Write(data);
    }

    void Done(ushort status, ushort command, long rows)
    {
        reply.WriteByte(0xFD);
        reply.Write(BitConverter.GetBytes(status));
        reply.Write(BitConverter.GetBytes(command));
        reply.Write(BitConverter.GetBytes(rows));
    }

    static byte[] BVarChar(string text) => [(byte)text.Length, .. Encoding.Unicode.GetBytes(text)];
}
