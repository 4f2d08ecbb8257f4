// Stand-in for Microsoft SQL Server, for running and testing the POS where no SQL Server runs.
// It is not SQL Server: it listens on 127.0.0.1, speaks the part of TDS 7.4 that
// System.Data.SqlClient uses (prelogin without encryption, login, SQL batches, RPC sp_executesql
// with parameters, result sets, row counts, errors) and hands every statement to SQLite on one
// database file, which it creates from schema.sql when the file is missing.
// Usage: SqlServer [port=1433] [database file=pos.db] [schema=schema.sql beside this program]
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

// Opens the SQLite file, creating it from the schema when it is missing, then accepts loopback
// connections forever and serves each one on its own background thread through a Session. A
// Session reads one TDS message at a time and dispatches on its packet type. It writes the reply
// tokens into a memory buffer and sends them in packets of at most 4096 bytes. All sessions share
// the one SqliteConnection, and Execute locks it, so statements from different clients run one at
// a time, unlike SQL Server, which runs sessions concurrently.
int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
string dbFile = Path.GetFullPath(args.Length > 1 ? args[1] : "pos.db");
string schema = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "schema.sql");
bool created = !File.Exists(dbFile);
var db = new SqliteConnection("Data Source=" + dbFile);
db.Open();
if (created)
{
    using var cmd = db.CreateCommand();
    cmd.CommandText = File.ReadAllText(schema);
    cmd.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, database {dbFile}{(created ? " (created)" : "")}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client.GetStream(), db).Serve()) { IsBackground = true }.Start();
}

class Session(NetworkStream stream, SqliteConnection db)
{
    const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS

    public void Serve()
    {
        try
        {
            while (Receive() is (byte type, byte[] data))
            {
                var o = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                switch (type)
                {
                    case 0x12: Prelogin(o); break;
                    case 0x10: Login(o, data); break;
                    case 0x01: Execute(o, Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0)), [], false); break;
                    case 0x03: Rpc(o, data); break;
                    case 0x06: Done(o, 0xFD, DoneAttn, 0, 0); break;
                    default: Error(o, $"TDS packet type {type} is not served by this stand-in"); Done(o, 0xFD, DoneError, 0, 0); break;
                }
                Send(((MemoryStream)o.BaseStream).ToArray());
            }
        }
        catch (IOException) { }
        stream.Close();
    }

    // One message: the payloads of its packets, up to the one marked end of message.
    (byte, byte[])? Receive()
    {
        var message = new MemoryStream();
        byte type;
        byte[] header = new byte[8];
        do
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(body)) return null;
            message.Write(body);
        } while ((header[1] & 1) == 0);
        return (type, message.ToArray());
    }

    bool ReadExactly(byte[] buffer)
    {
        try { stream.ReadExactly(buffer); return true; }
        catch (EndOfStreamException) { return false; }
    }

    void Send(byte[] payload)
    {
        const int size = 4096 - 8;
        byte packetId = 1;
        for (int offset = 0; offset < payload.Length || offset == 0; offset += size)
        {
            int n = Math.Min(size, payload.Length - offset);
            bool last = offset + n >= payload.Length;
            stream.Write([0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, packetId++, 0]);
            stream.Write(payload, offset, n);
            if (last) break;
        }
    }

    static void Prelogin(BinaryWriter o)
    {
        // Options: VERSION, ENCRYPTION (not supported), INSTOPT (instance matches), MARS (off).
        byte[][] values = { [15, 0, 0x07, 0xD0, 0, 0], [2], [0], [0] };
        byte[] tokens = { 0, 1, 2, 4 };
        int offset = tokens.Length * 5 + 1;
        for (int i = 0; i < tokens.Length; i++)
        {
            o.Write(tokens[i]);
            WriteBE(o, (ushort)offset);
            WriteBE(o, (ushort)values[i].Length);
            offset += values[i].Length;
        }
        o.Write((byte)0xFF);
        foreach (var v in values) o.Write(v);
    }

    /// <summary>
    /// Accepts any login because the user name and password are never read, whereas SQL Server
    /// rejects wrong credentials. The database named at login is only echoed back, and the same
    /// SQLite file serves every database name.
    /// </summary>
    static void Login(BinaryWriter o, byte[] login)
    {
        int dbOffset = BitConverter.ToUInt16(login, 68), dbLength = BitConverter.ToUInt16(login, 70);
        string database = Encoding.Unicode.GetString(login, dbOffset, dbLength * 2);
        EnvChange(o, 1, BVarChar(database), BVarChar("master"));
        EnvChange(o, 7, [5, .. Collation], [0]);
        EnvChange(o, 4, BVarChar("4096"), BVarChar("4096"));
        byte[] name = BVarChar("SQL Server stand-in");
        o.Write((byte)0xAD);
        o.Write((ushort)(1 + 4 + name.Length + 4));
        o.Write((byte)1);
        o.Write(new byte[] { 0x74, 0, 0, 4 });
        o.Write(name);
        o.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Done(o, 0xFD, 0, 0, 0);
    }

    static void EnvChange(BinaryWriter o, byte type, byte[] newValue, byte[] oldValue)
    {
        o.Write((byte)0xE3);
        o.Write((ushort)(1 + newValue.Length + oldValue.Length));
        o.Write(type);
        o.Write(newValue);
        o.Write(oldValue);
    }

    static byte[] BVarChar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];

    // RPC: sp_executesql (by id 10 or by name) with @stmt, @params and the values.
    void Rpc(BinaryWriter o, byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
        r.BaseStream.Position = r.ReadInt32();
        ushort nameLength = r.ReadUInt16();
        string proc = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
        r.ReadUInt16();
        var parameters = new List<(string Name, object? Value)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte();
            parameters.Add((name, ReadValue(r)));
        }
        if (proc != "#10" && !proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            Error(o, $"Procedure {proc} is not served by this stand-in");
            Done(o, 0xFE, DoneError, 0, 0);
            return;
        }
        Execute(o, (string)parameters[0].Value!, parameters.Skip(2).ToList(), true);
    }

    static object? ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: // INTN, BITN, FLTN, DATETIMN
                r.ReadByte();
                int length = r.ReadByte();
                if (length == 0) return null;
                byte[] b = r.ReadBytes(length);
                return type switch
                {
                    0x26 => length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) },
                    0x68 => b[0] != 0,
                    0x6D => length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
                    _ => (length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0)).ToString("yyyy-MM-dd HH:mm:ss.fff"),
                };
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                r.ReadByte(); r.ReadByte();
                byte scale = r.ReadByte();
                int size = r.ReadByte();
                if (size == 0) return null;
                bool positive = r.ReadByte() == 1;
                byte[] magnitude = r.ReadBytes(size - 1);
                decimal d = (decimal)new System.Numerics.BigInteger(magnitude, isUnsigned: true) / (decimal)Math.Pow(10, scale);
                // Decimal and numeric parameters reach SQLite as double and are rounded to double
                // precision, unlike SQL Server, which keeps the exact decimal value.
                return (double)(positive ? d : -d);
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
                ushort max = r.ReadUInt16();
                r.ReadBytes(5);
                byte[]? text = max == 0xFFFF ? ReadPlp(r) : r.ReadUInt16() is ushort n && n != 0xFFFF ? r.ReadBytes(n) : null;
                return text == null ? null : type is 0xE7 or 0xEF ? Encoding.Unicode.GetString(text) : Encoding.Latin1.GetString(text);
            case 0x63: case 0x23: // NTEXT, TEXT
                r.ReadInt32();
                r.ReadBytes(5);
                int count = r.ReadInt32();
                if (count < 0) return null;
                return type == 0x63 ? Encoding.Unicode.GetString(r.ReadBytes(count)) : Encoding.Latin1.GetString(r.ReadBytes(count));
            default:
                throw new NotSupportedException($"parameter type 0x{type:X2} is not served by this stand-in");
        }
    }

    static byte[]? ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var b = new MemoryStream();
        for (int n; (n = r.ReadInt32()) != 0;) b.Write(r.ReadBytes(n));
        return b.ToArray();
    }

    // Runs the statements on SQLite and writes their result sets, row count or error.
    void Execute(BinaryWriter o, string sql, List<(string Name, object? Value)> parameters, bool inProc)
    {
        byte done = inProc ? (byte)0xFF : (byte)0xFD;
        lock (db)
        {
            try
            {
                using var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount > 0) ResultSet(o, reader, done);
                } while (reader.NextResult());
                int affected = reader.RecordsAffected;
                if (affected >= 0) Done(o, done, (ushort)(DoneCount | (inProc ? DoneMore : 0)), 0, affected);
                else if (!inProc) Done(o, done, 0, 0, 0);
            }
            catch (Exception e) when (e is SqliteException or InvalidOperationException)
            {
                Error(o, e.Message);
                Done(o, inProc ? (byte)0xFE : done, DoneError, 0, 0);
                return;
            }
        }
        if (inProc)
        {
            o.Write((byte)0x79);
            o.Write(0);
            Done(o, 0xFE, 0, 0, 0);
        }
    }

    static void ResultSet(BinaryWriter o, SqliteDataReader reader, byte done)
    {
        var rows = new List<object?[]>();
        while (reader.Read())
        {
            var row = new object?[reader.FieldCount];
            for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            rows.Add(row);
        }
        // Each column is typed from its values: integer, real or text; with no values, from its declared type.
        var kinds = new char[reader.FieldCount];
        for (int i = 0; i < kinds.Length; i++)
        {
            var values = rows.Select(row => row[i]).Where(v => v != null).ToList();
            string declared = reader.GetDataTypeName(i).ToUpperInvariant();
            kinds[i] = values.Count == 0 ? (declared.Contains("INT") ? 'i' : declared.Contains("REAL") || declared.Contains("FLOA") ? 'r' : 't')
                : values.All(v => v is long) ? 'i' : values.All(v => v is long or double) ? 'r' : 't';
        }
        o.Write((byte)0x81);
        o.Write((ushort)kinds.Length);
        // Columns go out only as bigint, float or nvarchar(max), so SqlClient fills DataTables
        // with Int64, Double and String columns. SQL Server would instead give each column its
        // declared type, such as int, bit, decimal or datetime.
        for (int i = 0; i < kinds.Length; i++)
        {
            o.Write(0);
            o.Write((ushort)1);
            if (kinds[i] == 't') { o.Write((byte)0xE7); o.Write((ushort)0xFFFF); o.Write(Collation); }
            else { o.Write(kinds[i] == 'i' ? (byte)0x26 : (byte)0x6D); o.Write((byte)8); }
            o.Write(BVarChar(reader.GetName(i)));
        }
        foreach (var row in rows)
        {
            o.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object? v = row[i];
                if (kinds[i] != 't')
                {
                    if (v == null) { o.Write((byte)0); continue; }
                    o.Write((byte)8);
                    if (kinds[i] == 'i') o.Write((long)v); else o.Write(Convert.ToDouble(v));
                }
                else if (v == null) o.Write(ulong.MaxValue);
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(v is byte[] b ? Convert.ToBase64String(b) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)!);
                    o.Write((ulong)text.Length);
                    if (text.Length > 0) { o.Write(text.Length); o.Write(text); }
                    o.Write(0);
                }
            }
        }
        Done(o, done, DoneMore | DoneCount, 0xC1, rows.Count);
    }

    static void Done(BinaryWriter o, byte token, ushort status, ushort command, long count)
    {
        o.Write(token);
        o.Write(status);
        o.Write(command);
        o.Write(count);
    }

    static void Error(BinaryWriter o, string message)
    {
        byte[] server = BVarChar("stand-in");
        o.Write((byte)0xAA);
        o.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + 1 + 4));
        // Every error carries number 50000, state 1 and severity 16, whereas SQL Server reports
        // the number, state and severity of the actual error.
        o.Write(50000);
        o.Write((byte)1);
        o.Write((byte)16);
        o.Write((ushort)message.Length);
        o.Write(Encoding.Unicode.GetBytes(message));
        o.Write(server);
        o.Write((byte)0);
        o.Write(1);
    }

    static void WriteBE(BinaryWriter o, ushort value)
    {
        o.Write((byte)(value >> 8));
        o.Write((byte)value);
    }
}
