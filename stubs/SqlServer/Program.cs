// Stand-in for SQL Server, which can't be had on these machines. A small TDS listener on a loopback
// port that speaks the part of TDS 7.4 that SqlClient uses for this program: pre-login without
// encryption, login, SQL batches, sp_executesql calls with typed parameters, begin/commit/rollback
// transaction requests, row counts and errors. It rewrites the T-SQL that LINQ to SQL writes into
// PostgreSQL's SQL, runs it on PostgreSQL through Npgsql and answers with SQL Server types.
// Usage: SqlServer <port> <Npgsql connection string> [<T-SQL schema script, applied when its tables are missing>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    public static string Postgres;

    static void Main(string[] args)
    {
        Postgres = args[1];
        using (var pg = new NpgsqlConnection(Postgres))
        {
            pg.Open();
            Run(pg, Translator.Setup);
            if (args.Length > 2 && new NpgsqlCommand("SELECT to_regclass('dbo.\"PROJECT\"')::text", pg).ExecuteScalar() is DBNull)
            {
                Run(pg, Translator.Translate(File.ReadAllText(args[2])));
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            Task.Run(() => new Session(client).Run());
        }
    }

    static void Run(NpgsqlConnection pg, string sql)
    {
        using (var cmd = new NpgsqlCommand(sql, pg)) cmd.ExecuteNonQuery();
    }
}

static class Translator
{
    // bit columns are PostgreSQL booleans; LINQ to SQL compares them with 1 and 0.
    public const string Setup = @"CREATE SCHEMA IF NOT EXISTS dbo;
CREATE OR REPLACE FUNCTION dbo.bool_eq_int(boolean, integer) RETURNS boolean AS 'SELECT $1 = ($2 <> 0)' LANGUAGE sql IMMUTABLE;
CREATE OR REPLACE FUNCTION dbo.bool_ne_int(boolean, integer) RETURNS boolean AS 'SELECT $1 <> ($2 <> 0)' LANGUAGE sql IMMUTABLE;
DO $$ BEGIN
IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
CREATE OPERATOR dbo.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_eq_int);
CREATE OPERATOR dbo.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_ne_int);
END IF; END $$;";

    static readonly (Regex, string)[] Rules =
    {
        (new Regex(@"\bUniqueIdentifier\b", RegexOptions.IgnoreCase), "uuid"),
        (new Regex(@"\bN?VarChar\s*\(\s*MAX\s*\)|\bN?Text\b", RegexOptions.IgnoreCase), "text"),
        (new Regex(@"\bN?VarChar\s*\(", RegexOptions.IgnoreCase), "varchar("),
        (new Regex(@"\b(Var)?Binary\s*\(\s*(\d+|MAX)\s*\)", RegexOptions.IgnoreCase), "bytea"),
        (new Regex(@"\bDateTime2\s*(\(\s*\d\s*\))?", RegexOptions.IgnoreCase), "timestamp"),
        (new Regex(@"\bBit\b", RegexOptions.IgnoreCase), "boolean"),
        (new Regex(@"\bCOUNT\(\*\)", RegexOptions.IgnoreCase), "CAST(COUNT(*) AS integer)"),
        (new Regex(@"\bCOUNT_BIG\(\*\)", RegexOptions.IgnoreCase), "COUNT(*)"),
        (new Regex(@"\bLIKE\b", RegexOptions.IgnoreCase), "ILIKE"),
    };

    static readonly Regex Top = new Regex(@"\bTOP\s*(\(\s*([^)\s]+)\s*\)|(\d+))", RegexOptions.IgnoreCase);

    public static string Translate(string sql)
    {
        // Bracketed names become quoted names; string literals are left alone.
        var parts = Regex.Split(sql, @"('(?:[^']|'')*')");
        for (int i = 0; i < parts.Length; i += 2)
        {
            var text = Regex.Replace(parts[i], @"\[([^\]]*)\]", "\"$1\"");
            var names = Regex.Split(text, "(\"[^\"]*\")");
            for (int j = 0; j < names.Length; j += 2)
            {
                foreach (var (regex, replacement) in Rules) names[j] = regex.Replace(names[j], replacement);
            }
            parts[i] = String.Concat(names);
        }
        sql = String.Concat(parts);
        // TOP (n) becomes LIMIT n at the end of the same SELECT.
        for (var m = Top.Match(sql); m.Success; m = Top.Match(sql))
        {
            int depth = 0, end = m.Index + m.Length;
            for (; end < sql.Length; end++)
            {
                if (sql[end] == '(') depth++;
                else if (sql[end] == ')' && --depth < 0) break;
                else if (sql[end] == ';' && depth == 0) break;
            }
            var limit = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            sql = sql.Substring(0, m.Index) + sql.Substring(m.Index + m.Length, end - m.Index - m.Length) + " LIMIT " + limit + sql.Substring(end);
        }
        return sql;
    }
}

sealed class Session
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    // TYPE_INFO of the types answered with a length byte; every other type is answered as PLP
    // (nvarchar(max) or varbinary(max)).
    static readonly Dictionary<Type, byte[]> FixedTypes = new Dictionary<Type, byte[]>
    {
        [typeof(int)] = new byte[] { 0x26, 4 }, [typeof(long)] = new byte[] { 0x26, 8 }, [typeof(short)] = new byte[] { 0x26, 2 },
        [typeof(bool)] = new byte[] { 0x68, 1 }, [typeof(float)] = new byte[] { 0x6D, 4 }, [typeof(double)] = new byte[] { 0x6D, 8 },
        [typeof(decimal)] = new byte[] { 0x6D, 8 }, [typeof(Guid)] = new byte[] { 0x24, 16 }, [typeof(DateTime)] = new byte[] { 0x2A, 7 },
    };
    static long NextTransaction;

    readonly TcpClient _Client;
    readonly NetworkStream _Stream;
    readonly MemoryStream _Out = new MemoryStream();
    NpgsqlConnection _Pg;
    NpgsqlTransaction _Transaction;
    long _TransactionId;

    public Session(TcpClient client)
    {
        _Client = client;
        _Stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            _Pg = new NpgsqlConnection(Program.Postgres);
            _Pg.Open();
            for (var (type, data) = Receive(); data != null; (type, data) = Receive())
            {
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    // Any login is answered with success: the LOGIN7 packet, with its user name,
                    // password and requested database, is never read, where SQL Server checks the
                    // credentials and opens the database the client asked for.
                    case 0x10: Login(); break;
                    case 0x01: Execute(Encoding.Unicode.GetString(data, AllHeaders(data), data.Length - AllHeaders(data)), new List<NpgsqlParameter>(), false); break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: TransactionRequest(data); break;
                    // An attention is answered with a DONE marked as attended, but a query is
                    // never stopped by it: packets are read only after the previous request has
                    // been answered, unlike SQL Server, which cancels the running batch.
                    case 0x06: Done(0xFD, 0x20, 0); break;
                }
                Send();
            }
        }
        catch (IOException)
        {
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
        finally
        {
            _Pg?.Dispose();
            _Client.Dispose();
        }
    }

    (int, byte[]) Receive()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            if (!ReadFully(header)) return (0, null);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadFully(body)) return (0, null);
            message.Write(body, 0, body.Length);
            if ((header[1] & 0x01) != 0) return (header[0], message.ToArray());
        }
    }

    bool ReadFully(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
        {
            if ((n = _Stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        }
        return true;
    }

    void Send()
    {
        var data = _Out.ToArray();
        _Out.SetLength(0);
        byte packetId = 1;
        for (int offset = 0; offset < data.Length || offset == 0; offset += PacketSize - 8)
        {
            int length = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + length >= data.Length;
            _Stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 }, 0, 8);
            _Stream.Write(data, offset, length);
            if (last) break;
        }
    }

    static int AllHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    void PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
        byte[][] options = { new byte[] { 10, 50, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            _Out.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
            offset += options[i].Length;
        }
        _Out.WriteByte(0xFF);
        foreach (var option in options) _Out.Write(option);
    }

    void Login()
    {
        var ack = new MemoryStream();
        ack.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
        BVarChar(ack, "Microsoft SQL Server");
        ack.Write(new byte[] { 10, 50, 0x06, 0x40 });
        Token(0xAD, ack.ToArray());
        var database = new MemoryStream();
        database.WriteByte(1);
        // The database change names the PostgreSQL database of the connection string, not the
        // Initial Catalog the client asked for.
        BVarChar(database, _Pg.Database);
        BVarChar(database, "master");
        Token(0xE3, database.ToArray());
        Token(0xE3, new byte[] { 7, 5 }.Concat(Collation).Concat(new byte[] { 0 }).ToArray());
        Done(0xFD, 0, 0);
    }

    void TransactionRequest(byte[] data)
    {
        // Only begin, commit and rollback requests are handled; the isolation level sent with a
        // begin request is not read, so each transaction runs at PostgreSQL's default level, and
        // save-point requests get an error, which SQL Server carries out.
        int type = BitConverter.ToUInt16(data, AllHeaders(data));
        var descriptor = BitConverter.GetBytes(_TransactionId);
        if (type == 5)
        {
            _Transaction = _Pg.BeginTransaction();
            _TransactionId = System.Threading.Interlocked.Increment(ref NextTransaction);
            Token(0xE3, new byte[] { 8, 8 }.Concat(BitConverter.GetBytes(_TransactionId)).Concat(new byte[] { 0 }).ToArray());
        }
        else if (type == 7 || type == 8)
        {
            if (type == 7) _Transaction?.Commit(); else _Transaction?.Rollback();
            _Transaction?.Dispose();
            _Transaction = null;
            Token(0xE3, new byte[] { (byte)(type == 7 ? 9 : 10), 0, 8 }.Concat(descriptor).ToArray());
        }
        else
        {
            Error("Transaction request " + type + " is not supported.");
            Done(0xFD, 0x02, 0);
            return;
        }
        Done(0xFD, 0, 0);
    }

    void Rpc(byte[] data)
    {
        int pos = AllHeaders(data);
        int nameLength = BitConverter.ToUInt16(data, pos);
        pos += 2;
        string name = nameLength == 0xFFFF ? "#" + BitConverter.ToUInt16(data, pos) : Encoding.Unicode.GetString(data, pos, nameLength * 2);
        pos += nameLength == 0xFFFF ? 2 : nameLength * 2;
        pos += 2;
        var parameters = new List<NpgsqlParameter>();
        while (pos < data.Length && data[pos] != 0x80 && data[pos] != 0xFF)
        {
            var parameterName = Encoding.Unicode.GetString(data, pos + 1, data[pos] * 2);
            pos += 1 + data[pos] * 2 + 1;
            var parameter = ReadValue(data, ref pos);
            parameter.ParameterName = parameterName;
            parameters.Add(parameter);
        }
        // Any RPC other than sp_executesql, such as a stored procedure or sp_prepare, gets an
        // error here, where SQL Server would run it.
        if ((name != "#10" && !name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) || parameters.Count < 1)
        {
            Error("Only sp_executesql is supported, not " + name + ".");
            Done(0xFE, 0x02, 0);
            return;
        }
        // The second sp_executesql parameter, the declaration list, is skipped: each PostgreSQL
        // parameter type comes from that value's TYPE_INFO instead, so declared sizes and
        // precisions have no effect and output parameters get no value back.
        Execute((string)parameters[0].Value, parameters.Skip(2).ToList(), true);
    }

    static NpgsqlParameter ReadValue(byte[] d, ref int pos)
    {
        byte type = d[pos++];
        switch (type)
        {
            case 0x26: // INTN
            {
                pos++;
                int length = d[pos++];
                pos += length;
                switch (length)
                {
                    case 0: return Parameter(NpgsqlDbType.Integer, null);
                    case 1: return Parameter(NpgsqlDbType.Smallint, (short)d[pos - 1]);
                    case 2: return Parameter(NpgsqlDbType.Smallint, BitConverter.ToInt16(d, pos - 2));
                    case 4: return Parameter(NpgsqlDbType.Integer, BitConverter.ToInt32(d, pos - 4));
                    default: return Parameter(NpgsqlDbType.Bigint, BitConverter.ToInt64(d, pos - 8));
                }
            }
            case 0x68: // BITN
            {
                pos++;
                int length = d[pos++];
                pos += length;
                return Parameter(NpgsqlDbType.Boolean, length == 0 ? null : (object)(d[pos - 1] != 0));
            }
            case 0x6D: // FLTN
            {
                int size = d[pos++];
                int length = d[pos++];
                pos += length;
                if (size == 4) return Parameter(NpgsqlDbType.Real, length == 0 ? null : (object)BitConverter.ToSingle(d, pos - 4));
                return Parameter(NpgsqlDbType.Double, length == 0 ? null : (object)BitConverter.ToDouble(d, pos - 8));
            }
            case 0x24: // GUID
            {
                pos++;
                int length = d[pos++];
                pos += length;
                return Parameter(NpgsqlDbType.Uuid, length == 0 ? null : (object)new Guid(new ReadOnlySpan<byte>(d, pos - 16, 16)));
            }
            case 0x2A: // DATETIME2N
            {
                int scale = d[pos++];
                int length = d[pos++];
                if (length == 0) return Parameter(NpgsqlDbType.Timestamp, null);
                long time = 0;
                for (int i = length - 4; i >= 0; i--) time = time << 8 | d[pos + i];
                for (int i = scale; i < 7; i++) time *= 10;
                int days = d[pos + length - 3] | d[pos + length - 2] << 8 | d[pos + length - 1] << 16;
                pos += length;
                return Parameter(NpgsqlDbType.Timestamp, new DateTime(days * TimeSpan.TicksPerDay + time));
            }
            case 0x6F: // DATETIMN
            {
                pos++;
                int length = d[pos++];
                pos += length;
                if (length == 0) return Parameter(NpgsqlDbType.Timestamp, null);
                var date = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, pos - 8));
                return Parameter(NpgsqlDbType.Timestamp, date.AddTicks(BitConverter.ToUInt32(d, pos - 4) * TimeSpan.TicksPerSecond / 300));
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
            case 0xA5: case 0xAD: // VARBINARY, BINARY
            {
                int max = BitConverter.ToUInt16(d, pos);
                bool text = type != 0xA5 && type != 0xAD;
                pos += 2 + (text ? 5 : 0);
                var bytes = max == 0xFFFF ? ReadPlp(d, ref pos) : ReadShortLength(d, ref pos);
                return Parameter(text ? NpgsqlDbType.Text : NpgsqlDbType.Bytea, bytes == null ? null : text ? Decode(type, bytes) : (object)bytes);
            }
            case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
            {
                pos += 4 + (type != 0x22 ? 5 : 0);
                int length = BitConverter.ToInt32(d, pos);
                pos += 4;
                byte[] bytes = null;
                if (length >= 0)
                {
                    bytes = new byte[length];
                    Array.Copy(d, pos, bytes, 0, length);
                    pos += length;
                }
                return Parameter(type == 0x22 ? NpgsqlDbType.Bytea : NpgsqlDbType.Text, bytes == null ? null : type == 0x22 ? bytes : (object)Decode(type, bytes));
            }
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                pos++;
                int scale = d[pos + 1];
                pos += 2;
                int length = d[pos++];
                if (length == 0) return Parameter(NpgsqlDbType.Numeric, null);
                var magnitude = new System.Numerics.BigInteger(new ReadOnlySpan<byte>(d, pos + 1, length - 1), isUnsigned: true);
                var value = (decimal)magnitude / (decimal)Math.Pow(10, scale);
                value = d[pos] == 1 ? value : -value;
                pos += length;
                return Parameter(NpgsqlDbType.Numeric, value);
            }
            default:
                throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        }
    }

    static string Decode(byte type, byte[] bytes) => type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);

    static byte[] ReadShortLength(byte[] d, ref int pos)
    {
        int length = BitConverter.ToUInt16(d, pos);
        pos += 2;
        if (length == 0xFFFF) return null;
        var bytes = new byte[length];
        Array.Copy(d, pos, bytes, 0, length);
        pos += length;
        return bytes;
    }

    static byte[] ReadPlp(byte[] d, ref int pos)
    {
        ulong total = BitConverter.ToUInt64(d, pos);
        pos += 8;
        if (total == ulong.MaxValue) return null;
        var bytes = new MemoryStream();
        for (int chunk = BitConverter.ToInt32(d, pos); chunk != 0; chunk = BitConverter.ToInt32(d, pos))
        {
            bytes.Write(d, pos + 4, chunk);
            pos += 4 + chunk;
        }
        pos += 4;
        return bytes.ToArray();
    }

    static NpgsqlParameter Parameter(NpgsqlDbType type, object value) => new NpgsqlParameter { NpgsqlDbType = type, Value = value ?? DBNull.Value };

    void Execute(string sql, List<NpgsqlParameter> parameters, bool rpc)
    {
        byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
        try
        {
            using (var command = new NpgsqlCommand(Translator.Translate(sql), _Pg, _Transaction))
            {
                command.Parameters.AddRange(parameters.ToArray());
                using (var reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0) continue;
                        var types = Columns(reader);
                        long rows = 0;
                        while (reader.Read())
                        {
                            _Out.WriteByte(0xD1);
                            for (int i = 0; i < types.Length; i++) WriteValue(types[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
                            rows++;
                        }
                        Done(doneToken, 0x11, rows, 0xC1);
                    }
                    while (reader.NextResult());
                    if (reader.RecordsAffected >= 0) Done(doneToken, 0x11, reader.RecordsAffected, 0xC5);
                }
            }
            if (rpc)
            {
                Token(0x79, BitConverter.GetBytes(0), false);
                Done(0xFE, 0, 0);
            }
            else
            {
                Done(0xFD, 0, 0);
            }
        }
        catch (Exception ex) when (ex is NpgsqlException || ex is InvalidOperationException || ex is NotSupportedException)
        {
            Console.Error.WriteLine(ex.Message + "\n" + sql);
            Error(ex.Message);
            Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0);
        }
    }

    Type[] Columns(NpgsqlDataReader reader)
    {
        var types = new Type[reader.FieldCount];
        _Out.WriteByte(0x81);
        _Out.Write(BitConverter.GetBytes((ushort)types.Length));
        for (int i = 0; i < types.Length; i++)
        {
            var type = types[i] = reader.GetFieldType(i);
            _Out.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00 });
            byte[] info;
            if (FixedTypes.TryGetValue(type, out info)) _Out.Write(info);
            else if (type == typeof(byte[])) _Out.Write(new byte[] { 0xA5, 0xFF, 0xFF });
            else _Out.Write(new byte[] { 0xE7, 0xFF, 0xFF }.Concat(Collation).ToArray());
            BVarChar(_Out, reader.GetName(i));
        }
        return types;
    }

    void WriteValue(Type type, object value)
    {
        if (!FixedTypes.ContainsKey(type))
        {
            // PLP: total length, one chunk, terminator
            if (value == null)
            {
                _Out.Write(BitConverter.GetBytes(ulong.MaxValue));
                return;
            }
            var bytes = value as byte[] ?? Encoding.Unicode.GetBytes(value.ToString());
            _Out.Write(BitConverter.GetBytes((ulong)bytes.Length));
            if (bytes.Length > 0)
            {
                _Out.Write(BitConverter.GetBytes(bytes.Length));
                _Out.Write(bytes);
            }
            _Out.Write(BitConverter.GetBytes(0));
            return;
        }
        if (value == null)
        {
            _Out.WriteByte(0);
            return;
        }
        byte[] data;
        if (value is int i) data = BitConverter.GetBytes(i);
        else if (value is long l) data = BitConverter.GetBytes(l);
        else if (value is short s) data = BitConverter.GetBytes(s);
        else if (value is bool b) data = new[] { (byte)(b ? 1 : 0) };
        else if (value is float f) data = BitConverter.GetBytes(f);
        else if (value is Guid g) data = g.ToByteArray();
        else if (value is DateTime t)
        {
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(t.TimeOfDay.Ticks), data, 5);
            Array.Copy(BitConverter.GetBytes((int)(t.Date.Ticks / TimeSpan.TicksPerDay)), 0, data, 5, 3);
        }
        else data = BitConverter.GetBytes(Convert.ToDouble(value));
        _Out.WriteByte((byte)data.Length);
        _Out.Write(data);
    }

    void Error(string message)
    {
        var body = new MemoryStream();
        body.Write(BitConverter.GetBytes(50000));
        body.Write(new byte[] { 1, 16 });
        body.Write(BitConverter.GetBytes((ushort)message.Length));
        body.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(body, "SqlServer");
        BVarChar(body, "");
        body.Write(BitConverter.GetBytes(1));
        Token(0xAA, body.ToArray());
    }

    void Done(byte token, ushort status, long rows, ushort command = 0)
    {
        _Out.WriteByte(token);
        _Out.Write(BitConverter.GetBytes(status));
        _Out.Write(BitConverter.GetBytes(command));
        _Out.Write(BitConverter.GetBytes(rows));
    }

    void Token(byte token, byte[] body, bool withLength = true)
    {
        _Out.WriteByte(token);
        if (withLength) _Out.Write(BitConverter.GetBytes((ushort)body.Length));
        _Out.Write(body);
    }

    static void BVarChar(Stream stream, string text)
    {
        stream.WriteByte((byte)text.Length);
        stream.Write(Encoding.Unicode.GetBytes(text));
    }
}
