// A stand-in for SQL Server, not SQL Server: a small TDS server, written from the protocol's
// documentation (MS-TDS), for the phone book's SqlHelper. It listens on 127.0.0.1, accepts any
// login, and runs each stored-procedure call (an RPC request) as the PostgreSQL function of that
// name through Npgsql, passing the call's parameters by name. A parameter that SqlClient sends as
// "default" is left out, so that the function's default applies. Rows come back as TDS rows, and a
// failure as an error token, which SqlClient raises as SqlException.
//   dotnet SqlServer.dll PORT "NPGSQL CONNECTION STRING"
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

// Serves TDS on the loopback port given as the first argument and runs the work in PostgreSQL,
// using the connection string given as the second. Each accepted client runs as its own TdsSession
// task on the thread pool. All sessions share the one Npgsql data source, which opens a connection
// for each call. A session reads messages, answers prelogin and login, and turns each RPC into a
// function call whose rows go back as TDS tokens.
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
var postgres = NpgsqlDataSource.Create(args[1]);
listener.Start();
Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0]);
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client, postgres).RunAsync());
}

/// <summary>
/// One client connection: requests come as TDS messages, and each gets one message back.
/// </summary>
class TdsSession
{
    #region Protocol constants
    const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
    const byte IntN = 0x26, BitN = 0x68, DateTimeN = 0x6F, BigVarBinary = 0xA5, BigVarChar = 0xA7, NVarChar = 0xE7;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    const ulong PlpNull = ulong.MaxValue;
    // SQL_Latin1_General_CP1_CI_AS: the collation of the server, its text columns and parameters.
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
    static readonly Regex Identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
    #endregion

    readonly TcpClient _client;
    readonly NetworkStream _stream;
    readonly NpgsqlDataSource _postgres;
    int _packetSize = 4096;

    public TdsSession(TcpClient client, NpgsqlDataSource postgres)
    {
        _client = client;
        _stream = client.GetStream();
        _postgres = postgres;
    }

    public async Task RunAsync()
    {
        using (_client)
        {
            try
            {
                while (await ReadMessageAsync() is (byte type, byte[] payload))
                {
                    var reply = new TokenWriter();
                    switch (type)
                    {
                        case PreLogin: WritePreLogin(reply); break;
                        case Login7: WriteLoginAck(reply, payload); break;
                        case Rpc: await CallAsync(reply, payload); break;
                        case Attention: reply.Done(0xFD, DoneAttention, 0, 0); break;
                        case SqlBatch:
                            reply.Error("This stand-in runs stored procedures only.");
                            reply.Done(0xFD, DoneError, 0, 0);
                            break;
                        default: return;
                    }
                    await SendAsync(reply.ToArray());
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }

    #region Packets
    /// <summary>
    /// Reads packets up to the one marked end of message; null when the client has gone.
    /// </summary>
    async Task<(byte, byte[])?> ReadMessageAsync()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        byte type;
        bool last;
        do
        {
            if (!await ReadExactlyAsync(header)) return null;
            type = header[0];
            last = (header[1] & 0x01) != 0;
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!await ReadExactlyAsync(body)) return null;
            message.Write(body);
        } while (!last);
        return (type, message.ToArray());
    }

    async Task<bool> ReadExactlyAsync(byte[] buffer)
    {
        try { await _stream.ReadExactlyAsync(buffer); return true; }
        catch (EndOfStreamException) { return false; }
    }

    async Task SendAsync(byte[] data)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int size = Math.Min(_packetSize - 8, data.Length - offset);
            bool last = offset + size == data.Length;
            var packet = new byte[size + 8];
            packet[0] = Reply;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((size + 8) >> 8);
            packet[3] = (byte)(size + 8);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, size);
            await _stream.WriteAsync(packet);
            offset += size;
        } while (offset < data.Length);
    }
    #endregion

    #region Login
    /// <summary>
    /// Version 15.0, no encryption (so no TLS follows), the default instance, no MARS.
    /// </summary>
    static void WritePreLogin(TokenWriter w)
    {
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] ids = { 0x00, 0x01, 0x02, 0x04 };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            w.Byte(ids[i]);
            w.UInt16BigEndian(offset);
            w.UInt16BigEndian(options[i].Length);
            offset += options[i].Length;
        }
        w.Byte(0xFF);
        foreach (var option in options) w.Bytes(option);
    }

    /// <summary>
    /// Any login is taken: the database, collation and packet size, the acknowledgement, done.
    /// </summary>
    void WriteLoginAck(TokenWriter w, byte[] login)
    {
        _packetSize = Math.Clamp(BitConverter.ToInt32(login, 8), 512, 32767);
        // The database is always reported as PhoneBook, whatever the login asked for, while SQL
        // Server switches to the database named in the login or refuses the login.
        w.EnvChange(1, w.BVarChar("PhoneBook"), w.BVarChar("master"));
        w.EnvChange(7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 });
        w.EnvChange(4, w.BVarChar(_packetSize.ToString()), w.BVarChar("4096"));
        var ack = new TokenWriter();
        ack.Byte(1);
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Bytes(ack.BVarChar("PhoneBook SQL Server stand-in"));
        ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Byte(0xAD);
        w.UInt16(ack.Length);
        w.Bytes(ack.ToArray());
        w.Done(0xFD, 0, 0, 0);
    }
    #endregion

    #region Stored procedure calls
    /// <summary>
    /// Runs "SELECT * FROM name(param => $1, ...)" and sends its rows as one result set.
    /// </summary>
    async Task CallAsync(TokenWriter reply, byte[] payload)
    {
        var result = new TokenWriter();
        try
        {
            var request = new RpcReader(payload);
            var (name, parameters) = request.ReadCall();
            var sql = new StringBuilder("SELECT * FROM ").Append(CheckIdentifier(name)).Append('(');
            await using var connection = await _postgres.OpenConnectionAsync();
            await using var command = new NpgsqlCommand { Connection = connection };
            foreach (var (paramName, value) in parameters)
            {
                if (command.Parameters.Count > 0) sql.Append(", ");
                sql.Append(CheckIdentifier(paramName)).Append(" => $").Append(command.Parameters.Count + 1);
                // Values go as untyped text, so that PostgreSQL takes each as the type of the
                // function's parameter; only binary goes as bytea.
                command.Parameters.Add(value is byte[]
                    ? new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Bytea, Value = value }
                    : new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = AsText(value) });
            }
            command.CommandText = sql.Append(')').ToString();

            await using var reader = await command.ExecuteReaderAsync();
            // A date column comes as DateOnly, and goes on as datetime.
            var types = Enumerable.Range(0, reader.FieldCount).Select(reader.GetFieldType)
                .Select(t => t == typeof(DateOnly) ? typeof(DateTime) : t).ToArray();
            result.ColumnMetadata(types, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray());
            long rows = 0;
            while (await reader.ReadAsync())
            {
                result.Byte(0xD1);
                for (int i = 0; i < types.Length; i++)
                    result.Value(types[i], await reader.IsDBNullAsync(i) ? null
                        : types[i] == typeof(DateTime) ? reader.GetDateTime(i) : reader.GetValue(i));
                rows++;
            }
            result.Done(0xFF, DoneMore | DoneCount, 0xC1, rows);
            // The return status is always 0 and no output-parameter values are sent back, whereas
            // SQL Server returns the procedure's RETURN value and its output parameters.
            result.Byte(0x79);
            result.Int32(0);
            result.Done(0xFE, 0, 0xE0, 0);
            reply.Bytes(result.ToArray());
        }
        catch (Exception e)
        {
            reply.Error(e is PostgresException pg ? pg.MessageText : e.Message);
            reply.Done(0xFE, DoneError, 0xE0, 0);
        }
    }

    static string CheckIdentifier(string name)
    {
        // Only a bare name passes, so a schema-qualified name such as dbo.Name, which SQL Server
        // accepts, fails here.
        if (!Identifier.IsMatch(name)) throw new NotSupportedException("Not a procedure or parameter name: " + name);
        return name;
    }

    static object AsText(object value) => value switch
    {
        null => DBNull.Value,
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff"),
        bool b => b ? "true" : "false",
        _ => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
    };
    #endregion

    /// <summary>
    /// Reads an RPC request: the headers, the procedure's name, its options, then the parameters.
    /// </summary>
    class RpcReader
    {
        readonly byte[] _data;
        int _pos;

        public RpcReader(byte[] data)
        {
            _data = data;
            _pos = BitConverter.ToInt32(data, 0);
        }

        public (string, List<(string, object)>) ReadCall()
        {
            int nameLength = UInt16();
            if (nameLength == 0xFFFF) throw new NotSupportedException("Procedures are called by name here.");
            string name = Unicode(nameLength * 2);
            UInt16();
            var parameters = new List<(string, object)>();
            while (_pos < _data.Length && _data[_pos] != 0x80 && _data[_pos] != 0xFF)
            {
                string paramName = Unicode(_data[_pos++] * 2).TrimStart('@');
                byte status = _data[_pos++];
                object value = ReadValue();
                if ((status & 0x02) == 0) parameters.Add((paramName, value));
            }
            return (name, parameters);
        }

        object ReadValue()
        {
            byte type = _data[_pos++];
            switch (type)
            {
                case IntN:
                case BitN:
                case DateTimeN:
                    _pos++;
                    int length = _data[_pos++];
                    var bytes = Take(length);
                    if (length == 0) return null;
                    if (type == BitN) return bytes[0] != 0;
                    if (type == IntN) return length switch { 1 => bytes[0], 2 => BitConverter.ToInt16(bytes), 4 => BitConverter.ToInt32(bytes), _ => BitConverter.ToInt64(bytes) };
                    return length == 4
                        ? SqlEpoch.AddDays(BitConverter.ToUInt16(bytes, 0)).AddMinutes(BitConverter.ToUInt16(bytes, 2))
                        : SqlEpoch.AddDays(BitConverter.ToInt32(bytes, 0)).AddMilliseconds(BitConverter.ToUInt32(bytes, 4) / 0.3);
                case NVarChar:
                case BigVarChar:
                case BigVarBinary:
                    int maxLength = UInt16();
                    if (type != BigVarBinary) _pos += 5;
                    var data = maxLength == 0xFFFF ? Plp() : Short();
                    if (data == null || type == BigVarBinary) return data;
                    return type == NVarChar ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                default:
                    throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported by this stand-in.");
            }
        }

        byte[] Short()
        {
            int length = UInt16();
            return length == 0xFFFF ? null : Take(length);
        }

        byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(Take(8));
            if (total == PlpNull) return null;
            var data = new MemoryStream();
            for (int chunk; (chunk = BitConverter.ToInt32(Take(4))) != 0;) data.Write(Take(chunk));
            return data.ToArray();
        }

        int UInt16() => BitConverter.ToUInt16(Take(2));

        string Unicode(int byteCount) => Encoding.Unicode.GetString(Take(byteCount));

        byte[] Take(int count)
        {
            var bytes = _data.AsSpan(_pos, count).ToArray();
            _pos += count;
            return bytes;
        }
    }

    /// <summary>
    /// Builds a reply's token stream, little-endian as TDS wants.
    /// </summary>
    class TokenWriter
    {
        readonly MemoryStream _out = new MemoryStream();

        public int Length => (int)_out.Length;
        public byte[] ToArray() => _out.ToArray();
        public void Byte(int b) => _out.WriteByte((byte)b);
        public void Bytes(byte[] b) => _out.Write(b);
        public void UInt16(int v) => Bytes(BitConverter.GetBytes((ushort)v));
        public void UInt16BigEndian(int v) { Byte(v >> 8); Byte(v); }
        public void Int32(int v) => Bytes(BitConverter.GetBytes(v));

        public byte[] BVarChar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();

        void USVarChar(string s)
        {
            UInt16(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UInt16(1 + newValue.Length + oldValue.Length);
            Byte(type);
            Bytes(newValue);
            Bytes(oldValue);
        }

        public void Done(int token, int status, int command, long rows)
        {
            Byte(token);
            UInt16(status);
            UInt16(command);
            Bytes(BitConverter.GetBytes(rows));
        }

        public void Error(string message)
        {
            var body = new TokenWriter();
            // Every error carries number 50000, state 1 and class 16, unlike SQL Server, where
            // each error has its own number and severity.
            body.Int32(50000);
            body.Byte(1);
            body.Byte(16);
            body.USVarChar(message);
            body.Bytes(body.BVarChar("PhoneBook"));
            body.Byte(0);
            body.Int32(1);
            Byte(0xAA);
            UInt16(body.Length);
            Bytes(body.ToArray());
        }

        /// <summary>
        /// Integers as intN, dates as datetime, bytes as varbinary(max), anything else as
        /// nvarchar(max) text; every column nullable.
        /// </summary>
        public void ColumnMetadata(Type[] types, string[] names)
        {
            Byte(0x81);
            UInt16(types.Length);
            for (int i = 0; i < types.Length; i++)
            {
                Int32(0);
                UInt16(0x0001);
                var t = types[i];
                // Types come from the .NET field types Npgsql reports, so a decimal column reaches
                // the client as nvarchar(max) text, where SQL Server would describe it as decimal.
                if (t == typeof(int) || t == typeof(long) || t == typeof(short)) { Byte(IntN); Byte(IntegerSize(t)); }
                else if (t == typeof(bool)) { Byte(BitN); Byte(1); }
                else if (t == typeof(DateTime)) { Byte(DateTimeN); Byte(8); }
                else if (t == typeof(byte[])) { Byte(BigVarBinary); UInt16(0xFFFF); }
                else { Byte(NVarChar); UInt16(0xFFFF); Bytes(Collation); }
                Bytes(BVarChar(names[i]));
            }
        }

        public void Value(Type t, object value)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(bool) || t == typeof(DateTime))
            {
                if (value == null) { Byte(0); return; }
                if (t == typeof(bool)) { Byte(1); Byte((bool)value ? 1 : 0); return; }
                if (t == typeof(DateTime))
                {
                    var d = (DateTime)value;
                    long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                    int days = (d.Date - SqlEpoch).Days + (int)(ticks / 25920000);
                    Byte(8);
                    Int32(days);
                    Bytes(BitConverter.GetBytes((uint)(ticks % 25920000)));
                    return;
                }
                Byte(IntegerSize(t));
                long v = Convert.ToInt64(value);
                Bytes(BitConverter.GetBytes(v).AsSpan(0, IntegerSize(t)).ToArray());
                return;
            }
            var data = value == null ? null
                : value is byte[] bytes ? bytes
                : Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            if (data == null) { Bytes(BitConverter.GetBytes(PlpNull)); return; }
            Bytes(BitConverter.GetBytes((ulong)data.Length));
            if (data.Length > 0) { Int32(data.Length); Bytes(data); }
            Int32(0);
        }

        static int IntegerSize(Type t) => t == typeof(long) ? 8 : t == typeof(short) ? 2 : 4;
    }
}
