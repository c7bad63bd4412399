// A small stand-in for SQL Server (see README): it speaks enough of TDS, the protocol that
// System.Data.SqlClient speaks, to log in, run SQL batches and RPCs (sp_executesql and stored
// procedures), and hands each statement on to PostgreSQL through Npgsql.
// Usage: TdsServer <port> <Npgsql connection string>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

int port = int.Parse(args[0]);
string pgConnStr = args[1];
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("TDS stand-in listening on 127.0.0.1:" + port);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new TdsSession(client, pgConnStr).Run()) { IsBackground = true }.Start();
}

/// <summary>One client connection: one PostgreSQL connection behind it.</summary>
class TdsSession
{
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string pgConnStr;
    NpgsqlConnection pg;
    int packetSize = 4096;
    byte packetId;

    // A value the client sent: its TYPE_INFO bytes (to echo for output parameters) and its value.
    record Param(string Name, bool Output, byte Type, byte[] TypeInfo, object Value);

    public TdsSession(TcpClient client, string pgConnStr)
    {
        this.client = client;
        this.pgConnStr = pgConnStr;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage();
                if (type < 0) break;
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x06: Send(Done(0xFD, 0x20, 0, 0)); break;
                    // Any other message type gets an error here. That includes the transaction
                    // manager requests (0x0E) that SqlClient sends for BeginTransaction, which SQL
                    // Server carries out.
                    default: Send(Error("Message type " + type + " is not supported.", 0xFD)); break;
                }
            }
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException) { }
        catch (Exception ex) { Console.Error.WriteLine(ex); }
        finally
        {
            pg?.Dispose();
            client.Close();
        }
    }

    (int, byte[]) ReadMessage()
    {
        var msg = new MemoryStream();
        int type = -1;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) return (-1, null);
            type = header[0];
            int len = (header[2] << 8) | header[3];
            var body = new byte[len - 8];
            if (!ReadExactly(body)) return (-1, null);
            msg.Write(body);
            if ((header[1] & 0x01) != 0) return (type, msg.ToArray());
        }
    }

    bool ReadExactly(byte[] buf)
    {
        int off = 0;
        while (off < buf.Length)
        {
            int n = stream.Read(buf, off, buf.Length - off);
            if (n <= 0) return false;
            off += n;
        }
        return true;
    }

    /// <summary>Sends one message as packets of type 0x04, split at the packet size.</summary>
    void Send(byte[] data)
    {
        int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var pkt = new byte[n + 8];
            pkt[0] = 0x04;
            pkt[1] = (byte)(off + n >= data.Length ? 0x01 : 0x00);
            pkt[2] = (byte)((n + 8) >> 8);
            pkt[3] = (byte)(n + 8);
            pkt[6] = ++packetId;
            Array.Copy(data, off, pkt, 8, n);
            stream.Write(pkt);
            off += n;
        } while (off < data.Length);
    }

    void PreLogin()
    {
        // VERSION at offset 11 (6 bytes), ENCRYPTION at 17 (1 byte: 2 = not supported).
        Send(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02 });
    }

    /// <summary>
    /// Unlike SQL Server, the login name, password and database in the LOGIN7 record are never
    /// checked or used. Each client gets a connection from the command-line string, and the
    /// reported database is always master.
    /// </summary>
    void Login(byte[] data)
    {
        int requested = BitConverter.ToInt32(data, 8);
        try
        {
            pg = new NpgsqlConnection(pgConnStr);
            pg.Open();
        }
        catch (Exception ex)
        {
            Send(Error("Login failed: " + ex.Message, 0xFD));
            return;
        }
        var w = new BinaryWriter(new MemoryStream());
        EnvChange(w, 1, BVarChar("symelin"), BVarChar("master"));
        EnvChange(w, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
        var ack = new BinaryWriter(new MemoryStream());
        ack.Write((byte)1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Write(BVarChar("TDS stand-in"));
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        var ackBytes = ((MemoryStream)ack.BaseStream).ToArray();
        w.Write((byte)0xAD);
        w.Write((ushort)ackBytes.Length);
        w.Write(ackBytes);
        string oldSize = packetSize.ToString();
        if (requested >= 512 && requested <= 32767) packetSize = requested;
        EnvChange(w, 4, BVarChar(packetSize.ToString()), BVarChar(oldSize));
        w.Write(Done(0xFD, 0, 0, 0));
        Send(((MemoryStream)w.BaseStream).ToArray());
    }

    static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write(newValue);
        w.Write(oldValue);
    }

    static byte[] BVarChar(string s)
    {
        var b = Encoding.Unicode.GetBytes(s ?? "");
        var r = new byte[b.Length + 1];
        r[0] = (byte)(s ?? "").Length;
        b.CopyTo(r, 1);
        return r;
    }

    static byte[] Done(byte token, ushort status, ushort curCmd, long count)
    {
        var r = new byte[13];
        r[0] = token;
        BitConverter.GetBytes(status).CopyTo(r, 1);
        BitConverter.GetBytes(curCmd).CopyTo(r, 3);
        BitConverter.GetBytes(count).CopyTo(r, 5);
        return r;
    }

    static byte[] Error(string message, byte doneToken)
    {
        var body = new BinaryWriter(new MemoryStream());
        body.Write(50000);
        body.Write((byte)1);
        body.Write((byte)16);
        body.Write((ushort)message.Length);
        body.Write(Encoding.Unicode.GetBytes(message));
        body.Write(BVarChar("symelin"));
        body.Write(BVarChar(""));
        body.Write(1);
        var b = ((MemoryStream)body.BaseStream).ToArray();
        var w = new BinaryWriter(new MemoryStream());
        w.Write((byte)0xAA);
        w.Write((ushort)b.Length);
        w.Write(b);
        w.Write(Done(doneToken, 0x02, 0, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static int SkipAllHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    /// <summary>The translation: square brackets are dropped, nothing else.</summary>
    static string Translate(string sql) => sql.Replace("[", "").Replace("]", "");

    /// <summary>
    /// When PostgreSQL fails, any result sets already written for the batch are dropped and only
    /// the error is sent, while SQL Server sends earlier results before the error. Other exceptions
    /// end the session in Run.
    /// </summary>
    void Batch(byte[] data)
    {
        int start = SkipAllHeaders(data);
        string sql = Encoding.Unicode.GetString(data, start, data.Length - start);
        var w = new BinaryWriter(new MemoryStream());
        try
        {
            Execute(w, Translate(sql), new List<Param>(), 0xFD);
            w.Write(Done(0xFD, 0x10, 0, lastCount));
        }
        catch (PostgresException ex)
        {
            Send(Error(ex.MessageText, 0xFD));
            return;
        }
        Send(((MemoryStream)w.BaseStream).ToArray());
    }

    long lastCount;

    /// <summary>A PostgreSQL command whose parameters go as text of unknown type, so that it infers them.</summary>
    NpgsqlCommand Command(string sql, IEnumerable<Param> parms)
    {
        var cmd = new NpgsqlCommand(sql, pg);
        foreach (var p in parms)
            cmd.Parameters.Add(new NpgsqlParameter(p.Name.TrimStart('@'), NpgsqlDbType.Unknown) { Value = p.Value == null ? DBNull.Value : Text(p.Value) });
        return cmd;
    }

    /// <summary>A stored procedure runs as SELECT * FROM name(p => @p, ...).</summary>
    static string ProcCall(string proc, IEnumerable<Param> inputs) =>
        "SELECT * FROM " + Translate(proc) + "(" + string.Join(", ", inputs.Select(p => p.Name.TrimStart('@') + " => " + p.Name)) + ")";

    /// <summary>Runs the statements, writing each result set; doneToken ends each one.</summary>
    void Execute(BinaryWriter w, string sql, List<Param> parms, byte doneToken)
    {
        using var cmd = Command(sql, parms);
        using var reader = cmd.ExecuteReader();
        do
        {
            if (reader.FieldCount > 0)
            {
                long rows = WriteResultSet(w, reader);
                w.Write(Done(doneToken, 0x11, 0xC1, rows));
            }
        } while (reader.NextResult());
        lastCount = Math.Max(reader.RecordsAffected, 0);
    }

    /// <summary>
    /// Only int, short, long and bool columns keep a numeric or bit type, with short widened to
    /// int. Every other type, dates and decimals included, goes as NVARCHAR(MAX) text, so
    /// SqlDataReader getters such as GetDateTime or GetDecimal throw on them.
    /// </summary>
    static long WriteResultSet(BinaryWriter w, NpgsqlDataReader reader)
    {
        int n = reader.FieldCount;
        var kinds = new char[n];
        w.Write((byte)0x81);
        w.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            var t = reader.GetFieldType(i);
            w.Write(0);                // user type
            w.Write((ushort)0x0001);   // flags: nullable
            if (t == typeof(int) || t == typeof(short)) { kinds[i] = 'i'; w.Write((byte)0x26); w.Write((byte)4); }
            else if (t == typeof(long)) { kinds[i] = 'l'; w.Write((byte)0x26); w.Write((byte)8); }
            else if (t == typeof(bool)) { kinds[i] = 'b'; w.Write((byte)0x68); w.Write((byte)1); }
            else { kinds[i] = 's'; w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); }
            w.Write(BVarChar(reader.GetName(i)));
        }
        long rows = 0;
        while (reader.Read())
        {
            rows++;
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++)
                WriteValue(w, kinds[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
        }
        return rows;
    }

    static void WriteValue(BinaryWriter w, char kind, object v)
    {
        switch (kind)
        {
            case 'i':
                if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write(Convert.ToInt32(v)); }
                break;
            case 'l':
                if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToInt64(v)); }
                break;
            case 'b':
                if (v == null) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); }
                break;
            default:
                if (v == null) { w.Write(ulong.MaxValue); break; }
                var b = Encoding.Unicode.GetBytes(Text(v));
                w.Write((ulong)b.Length);
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
                break;
        }
    }

    static string Text(object v) => v switch
    {
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture)
    };

    /// <summary>
    /// Parameters are read before the try, so an unsupported parameter type ends the whole session
    /// in Run rather than giving the client an error as SQL Server would.
    /// </summary>
    void Rpc(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        r.BaseStream.Position = SkipAllHeaders(data);
        int nameLen = r.ReadUInt16();
        string proc = null;
        int procId = 0;
        if (nameLen == 0xFFFF) procId = r.ReadUInt16();
        else proc = Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
        r.ReadUInt16(); // option flags
        var parms = new List<Param>();
        while (r.BaseStream.Position < data.Length)
            parms.Add(ReadParam(r));

        var w = new BinaryWriter(new MemoryStream());
        try
        {
            var outputs = parms.Where(p => p.Output).ToList();
            // Only procedure id 10, sp_executesql, is handled, and other ids SQL Server accepts
            // give an error. Its declaration list is ignored, so PostgreSQL infers each type, and
            // its output parameters are never sent back.
            if (procId == 10)
            {
                string stmt = Convert.ToString(parms[0].Value);
                Execute(w, Translate(stmt), parms.Skip(2).ToList(), 0xFF);
                w.Write(Done(0xFF, 0x11, 0, lastCount));
                w.Write((byte)0x79);
                w.Write(0);
            }
            else if (proc != null && outputs.Count > 0)
            {
                var inputs = parms.Where(p => !p.Output).ToList();
                var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = Command(ProcCall(proc, inputs), inputs))
                {
                    using var reader = cmd.ExecuteReader();
                    if (reader.Read())
                        for (int i = 0; i < reader.FieldCount; i++)
                            values[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }
                // The return status is always 0, not a procedure's RETURN value.
                w.Write((byte)0x79);
                w.Write(0);
                for (int i = 0; i < parms.Count; i++)
                    if (parms[i].Output)
                    {
                        values.TryGetValue(parms[i].Name.TrimStart('@'), out var v);
                        WriteReturnValue(w, i, parms[i], v);
                    }
            }
            else if (proc != null)
            {
                Execute(w, ProcCall(proc, parms), parms, 0xFF);
                w.Write((byte)0x79);
                w.Write(0);
            }
            else
                throw new NotSupportedException("Procedure id " + procId + " is not supported.");
            w.Write(Done(0xFE, 0, 0, 0));
        }
        catch (Exception ex) when (ex is PostgresException || ex is NotSupportedException)
        {
            Send(Error(ex is PostgresException pe ? pe.MessageText : ex.Message, 0xFD));
            return;
        }
        Send(((MemoryStream)w.BaseStream).ToArray());
    }

    static void WriteReturnValue(BinaryWriter w, int ordinal, Param p, object v)
    {
        w.Write((byte)0xAC);
        w.Write((ushort)ordinal);
        w.Write(BVarChar(p.Name));
        w.Write((byte)0x01);
        w.Write(0);
        w.Write((ushort)0x0001);
        w.Write(p.Type);
        w.Write(p.TypeInfo);
        if (p.Type == 0x26)
        {
            int len = p.TypeInfo[0];
            if (v == null) w.Write((byte)0);
            else if (len == 8) { w.Write((byte)8); w.Write(Convert.ToInt64(v)); }
            else { w.Write((byte)len); w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, len); }
        }
        else if (p.Type == 0x68)
            WriteValue(w, 'b', v);
        else
        {
            // NVARCHAR: the client's TYPE_INFO holds its maximum length (0xFFFF = MAX, sent in chunks).
            if (BitConverter.ToUInt16(p.TypeInfo, 0) == 0xFFFF) WriteValue(w, 's', v);
            else if (v == null) w.Write((ushort)0xFFFF);
            else { var b = Encoding.Unicode.GetBytes(Text(v)); w.Write((ushort)b.Length); w.Write(b); }
        }
    }

    /// <summary>Reads one RPC parameter: name, status, TYPE_INFO and value.</summary>
    static Param ReadParam(BinaryReader r)
    {
        int nameLen = r.ReadByte();
        string name = Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
        bool output = (r.ReadByte() & 0x01) != 0;
        byte type = r.ReadByte();
        long infoStart = r.BaseStream.Position;
        object value;
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: // INTN, BITN, FLTN, DATETIMN, MONEYN, GUID
            {
                r.ReadByte();
                int len = r.ReadByte();
                value = len == 0 ? null : Fixed(type, r.ReadBytes(len));
                break;
            }
            case 0x30: value = Fixed(0x26, r.ReadBytes(1)); break;
            case 0x32: value = Fixed(0x68, r.ReadBytes(1)); break;
            case 0x34: value = Fixed(0x26, r.ReadBytes(2)); break;
            case 0x38: value = Fixed(0x26, r.ReadBytes(4)); break;
            case 0x7F: value = Fixed(0x26, r.ReadBytes(8)); break;
            case 0x3E: value = Fixed(0x6D, r.ReadBytes(8)); break;
            case 0x3D: value = Fixed(0x6F, r.ReadBytes(8)); break;
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                r.ReadByte(); r.ReadByte();
                int scale = r.ReadByte();
                int len = r.ReadByte();
                if (len == 0) { value = null; break; }
                int sign = r.ReadByte();
                var mag = new System.Numerics.BigInteger(r.ReadBytes(len - 1), isUnsigned: true);
                value = ((sign == 1 ? mag : -mag) / System.Numerics.BigInteger.Pow(10, scale)).ToString() +
                    (scale > 0 ? "." + (System.Numerics.BigInteger.Abs(mag) % System.Numerics.BigInteger.Pow(10, scale)).ToString().PadLeft(scale, '0') : "");
                break;
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
            {
                int max = r.ReadUInt16();
                bool text = type != 0xA5 && type != 0xAD;
                if (text) r.ReadBytes(5);
                byte[] bytes;
                if (max == 0xFFFF)
                {
                    ulong total = r.ReadUInt64();
                    if (total == ulong.MaxValue) bytes = null;
                    else
                    {
                        var ms = new MemoryStream();
                        for (int chunk = r.ReadInt32(); chunk > 0; chunk = r.ReadInt32())
                            ms.Write(r.ReadBytes(chunk));
                        bytes = ms.ToArray();
                    }
                }
                else
                {
                    int len = r.ReadUInt16();
                    bytes = len == 0xFFFF ? null : r.ReadBytes(len);
                }
                if (bytes == null) value = null;
                else if (type == 0xE7 || type == 0xEF) value = Encoding.Unicode.GetString(bytes);
                else if (text) value = Encoding.Latin1.GetString(bytes);
                else value = Convert.ToHexString(bytes);
                break;
            }
            default:
                throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        }
        // TYPE_INFO bytes, kept for output parameters (length byte, or length and collation).
        var s = r.BaseStream.Position;
        r.BaseStream.Position = infoStart;
        int infoLen = type switch { 0x26 or 0x68 or 0x6D or 0x6F or 0x6E or 0x24 => 1, 0xE7 or 0xEF or 0xA7 or 0xAF => 7, 0xA5 or 0xAD => 2, 0x6A or 0x6C => 3, _ => 0 };
        var info = r.ReadBytes(infoLen);
        r.BaseStream.Position = s;
        return new Param(name, output, type, info, value);
    }

    static object Fixed(byte type, byte[] b)
    {
        switch (type)
        {
            case 0x26:
                return b.Length switch { 1 => (object)(long)b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
            case 0x68: return b[0] != 0 ? "true" : "false";
            case 0x6D: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case 0x6E: return (b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
            case 0x24: return new Guid(b);
            default: // DATETIMN: days since 1900 and 1/300 seconds, or minutes for the 4-byte kind
                if (b.Length == 4)
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2)).ToString("yyyy-MM-dd HH:mm:ss");
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
    }
}
