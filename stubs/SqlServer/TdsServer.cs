// Stand-in for SQL Server, which these machines lack: a small TDS 7.4 server on 127.0.0.1 that
// runs what it is sent on one in-memory SQLite database (Mono.Data.Sqlite). It speaks only the part
// of the protocol that Mono's SqlClient uses: PRELOGIN without encryption, LOGIN7 (the login is not
// checked), SQL batches and RPC (sp_executesql, and a stored procedure call, which runs
// SELECT * FROM the procedure's name). No TLS, MARS or cancel.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class TdsServer : IDisposable
    {
        /// <summary>
        /// Replies are always cut into packets of this size. The packet size the client asks for in
        /// LOGIN7 is not read, and no packet-size ENVCHANGE is sent, whereas SQL Server uses the
        /// negotiated size.
        /// </summary>
        const byte SqlBatch = 0x01, Rpc = 0x03, Login = 0x10, PreLogin = 0x12, Reply = 0x04;
        const int PacketSize = 4096;

        readonly TcpListener _listener;
        readonly SqliteConnection _database;
        readonly List<TcpClient> _clients = new List<TcpClient>();

        /// <summary>
        /// Opens the database and runs each seed file on it as SQLite SQL.
        /// </summary>
        public TdsServer(int port, params string[] seedFiles)
        {
            _database = new SqliteConnection("Data Source=:memory:");
            _database.Open();
            foreach (string seed in seedFiles)
            {
                using (var command = new SqliteCommand(File.ReadAllText(seed), _database))
                {
                    command.ExecuteNonQuery();
                }
            }
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients) client.Close();
            }
            lock (_database) _database.Dispose();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    lock (_clients) _clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        byte[] reply;
                        try
                        {
                            reply = Answer(type, message);
                        }
                        catch (Exception ex)
                        {
                            // The client raises SqlException and keeps the connection.
                            var error = new TokenWriter();
                            error.Error(ex.Message);
                            error.Done(0x02, 0, 0);
                            reply = error.ToArray();
                        }
                        if (reply != null) WriteMessage(stream, reply);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (_clients) _clients.Remove(client);
            }
        }

        /// <summary>
        /// Joins the packets of one message; null when the client has closed the connection.
        /// </summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(stream, body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        static void WriteMessage(Stream stream, byte[] payload)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + size == payload.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < payload.Length);
            stream.Flush();
        }

        byte[] Answer(byte type, byte[] message)
        {
            var reply = new TokenWriter();
            switch (type)
            {
                case PreLogin:
                    // Only the ENCRYPTION option, answered "not supported".
                    return new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 };
                case Login:
                    // The LOGIN7 body is never parsed, so any user and password are accepted and
                    // the database named there is ignored. Every connection works on the same
                    // in-memory database, while SQL Server checks the login and switches to the
                    // named database.
                    reply.LoginAck("SqlServer stand-in");
                    reply.CollationChange();
                    reply.Done(0, 0, 0);
                    return reply.ToArray();
                case SqlBatch:
                    Run(reply, Encoding.Unicode.GetString(message, AllHeadersLength(message), message.Length - AllHeadersLength(message)), new Dictionary<string, object>());
                    return reply.ToArray();
                case Rpc:
                    RunRpc(reply, message);
                    return reply.ToArray();
                default:
                    return null;
            }
        }

        static int AllHeadersLength(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        void RunRpc(TokenWriter reply, byte[] message)
        {
            var reader = new TdsReader(message, AllHeadersLength(message));
            string sql;
            int nameLength = reader.UInt16();
            bool executeSql = nameLength == 0xFFFF;
            if (executeSql)
            {
                reader.UInt16(); // the procedure id, 10 for sp_executesql
                sql = null;
            }
            else
            {
                sql = "SELECT * FROM " + reader.Unicode(nameLength);
            }
            reader.UInt16(); // option flags

            var parameters = new Dictionary<string, object>();
            int position = 0;
            while (!reader.AtEnd)
            {
                string name = reader.Unicode(reader.Byte());
                reader.Byte(); // status flags
                object value = reader.Value();
                if (executeSql && position == 0) sql = (string)value;
                else if (!executeSql || position > 1) parameters[name] = value;
                position++;
            }
            Run(reply, sql, parameters);
        }

        /// <summary>
        /// Runs the SQL under the lock of the shared connection: rows for each result, then the rows
        /// affected. A SQLite error throws, and Serve answers it with an error token.
        /// </summary>
        void Run(TokenWriter reply, string sql, Dictionary<string, object> parameters)
        {
            // All connections share this one SQLite connection and run one batch at a time, so a
            // transaction begun by one client also takes in the statements of every other client.
            // SQL Server keeps a separate session, with its own transactions, for each connection.
            lock (_database)
            {
                using (var command = new SqliteCommand(sql, _database))
                {
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        command.Parameters.Add(new SqliteParameter(parameter.Key, parameter.Value ?? DBNull.Value));
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0) WriteResult(reply, reader);
                        } while (reader.NextResult());
                        int affected = reader.RecordsAffected;
                        reply.Done(affected > 0 ? 0x10 : 0, 0xC3, Math.Max(affected, 0));
                    }
                }
            }
        }

        static void WriteResult(TokenWriter reply, SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }

            // Column types are inferred from the values returned, not from declared types. Values
            // of one kind give that kind. Mixed kinds make the column NVARCHAR: 1 then 2.5 gives
            // i, then f, so s. No non-null value also gives NVARCHAR. SQL Server sends each
            // column's declared type, even for an empty result.
            var kinds = new char[reader.FieldCount];
            var names = new string[reader.FieldCount];
            for (int i = 0; i < kinds.Length; i++)
            {
                names[i] = reader.GetName(i);
                kinds[i] = 'i';
                bool any = false;
                foreach (object[] row in rows)
                {
                    if (row[i] is DBNull) continue;
                    char kind = KindOf(row[i]);
                    kinds[i] = any && kind != kinds[i] ? 's' : kind;
                    any = true;
                }
                if (!any) kinds[i] = 's';
            }

            reply.ColumnMetadata(kinds, names);
            foreach (object[] row in rows) reply.Row(kinds, row);
            reply.Done(0x11, 0xC1, rows.Count);
        }

        /// <summary>
        /// i for integers (INTN 8), b for booleans (BITN), f for reals (FLTN 8), s for anything else
        /// (NVARCHAR).
        /// </summary>
        static char KindOf(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return 'b';
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: return 'i';
                // Decimal values go out as 8-byte floats, and types not listed, such as DateTime,
                // go out as NVARCHAR text, where SQL Server would send DECIMAL and DATETIME.
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: return 'f';
                default: return 's';
            }
        }
    }

    /// <summary>
    /// Reads the values of an RPC request.
    /// </summary>
    class TdsReader
    {
        readonly byte[] _data;
        int _position;

        public TdsReader(byte[] data, int position)
        {
            _data = data;
            _position = position;
        }

        public bool AtEnd { get { return _position >= _data.Length; } }

        public byte Byte() { return _data[_position++]; }

        public int UInt16() { int value = BitConverter.ToUInt16(_data, _position); _position += 2; return value; }

        public string Unicode(int characters)
        {
            string value = Encoding.Unicode.GetString(_data, _position, characters * 2);
            _position += characters * 2;
            return value;
        }

        byte[] Bytes(int count)
        {
            byte[] value = new byte[count];
            Buffer.BlockCopy(_data, _position, value, 0, count);
            _position += count;
            return value;
        }

        /// <summary>
        /// Reads a TYPE_INFO and the value that follows it.
        /// </summary>
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6E: // MONEYN
                case 0x6F: // DATETIMN
                case 0x24: // GUIDN
                    Byte();
                    int length = Byte();
                    return length == 0 ? null : Fixed(type, Bytes(length), 0, 0);
                case 0x6C: // NUMERICN
                    Byte();
                    byte precision = Byte(), scale = Byte();
                    int size = Byte();
                    return size == 0 ? null : Fixed(type, Bytes(size), precision, scale);
                case 0x62: // SSVARIANT: its length, the base type, the base type's properties, the value
                    _position += 4; // maximum length
                    int variantLength = BitConverter.ToInt32(_data, _position);
                    _position += 4;
                    if (variantLength == 0) return null;
                    byte baseType = Byte();
                    byte[] properties = Bytes(Byte());
                    byte[] value = Bytes(variantLength - 2 - properties.Length);
                    if (baseType == 0xE7 || baseType == 0xEF || baseType == 0xA7 || baseType == 0xAF) return Text(baseType, value);
                    return Fixed(baseType, value, properties.Length > 1 ? properties[0] : (byte)0, properties.Length > 1 ? properties[1] : (byte)0);
                case 0xAD: // BIGBINARY
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                    int maxLength = UInt16();
                    if (type != 0xAD) Bytes(5); // collation
                    byte[] data = maxLength == 0xFFFF ? PartiallyLengthPrefixed() : ShortLengthPrefixed();
                    if (data == null || type == 0xAD) return data;
                    return Text(type, data);
                default:
                    throw new NotSupportedException(string.Format("Parameter type 0x{0:X2} is not supported.", type));
            }
        }

        static string Text(byte type, byte[] text)
        {
            return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(text) : Encoding.GetEncoding(1252).GetString(text);
        }

        /// <summary>
        /// A value of fixed layout: decimal and money as decimal, datetime as the text the sample
        /// database keeps dates in, uniqueidentifier as its text, anything else as an integer of its length.
        /// </summary>
        static object Fixed(byte type, byte[] bytes, byte precision, byte scale)
        {
            switch (type)
            {
                case 0x68: return bytes[0] != 0;
                case 0x6D: return bytes.Length == 4 ? BitConverter.ToSingle(bytes, 0) : BitConverter.ToDouble(bytes, 0);
                case 0x6E: return (((long)BitConverter.ToInt32(bytes, 0) << 32) | BitConverter.ToUInt32(bytes, 4)) / 10000m;
                case 0x6F:
                case 0x3D: // DATETIME, a sql_variant's base type
                    DateTime date = new SqlDateTime(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4)).Value;
                    return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case 0x24: return new Guid(bytes).ToString();
                case 0x6C:
                    // A sign byte, 1 for positive, then the magnitude in up to four integers.
                    var magnitude = new int[4];
                    Buffer.BlockCopy(bytes, 1, magnitude, 0, bytes.Length - 1);
                    return new SqlDecimal(precision, scale, bytes[0] == 1, magnitude).Value;
                default:
                    return bytes.Length == 1 ? bytes[0] : bytes.Length == 2 ? BitConverter.ToInt16(bytes, 0) : bytes.Length == 4 ? BitConverter.ToInt32(bytes, 0) : BitConverter.ToInt64(bytes, 0);
            }
        }

        byte[] ShortLengthPrefixed()
        {
            int length = UInt16();
            return length == 0xFFFF ? null : Bytes(length);
        }

        byte[] PartiallyLengthPrefixed()
        {
            long total = BitConverter.ToInt64(_data, _position);
            _position += 8;
            if (total == -1) return null;
            var value = new MemoryStream();
            int chunk;
            while ((chunk = BitConverter.ToInt32(_data, _position)) != 0)
            {
                _position += 4;
                value.Write(Bytes(chunk), 0, chunk);
            }
            _position += 4;
            return value.ToArray();
        }
    }

    /// <summary>
    /// Builds the tokens of a reply.
    /// </summary>
    class TokenWriter
    {
        readonly MemoryStream _stream = new MemoryStream();
        readonly BinaryWriter _writer;

        public TokenWriter() { _writer = new BinaryWriter(_stream, Encoding.Unicode); }

        public byte[] ToArray() { _writer.Flush(); return _stream.ToArray(); }

        void ByteText(string text) { _writer.Write((byte)text.Length); _writer.Write(Encoding.Unicode.GetBytes(text)); }

        public void LoginAck(string program)
        {
            _writer.Write((byte)0xAD);
            _writer.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            _writer.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04 });
            ByteText(program);
            _writer.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
        }

        public void CollationChange()
        {
            _writer.Write(new byte[] { 0xE3, 0x08, 0x00, 0x07, 0x05, 0x09, 0x04, 0xD0, 0x00, 0x34, 0x00 });
        }

        public void Done(int status, int command, long rows)
        {
            _writer.Write((byte)0xFD);
            _writer.Write((ushort)status);
            _writer.Write((ushort)command);
            _writer.Write(rows);
        }

        public void Error(string message)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            // Every error goes out as number 50000 with state 1 and class 16, carrying only the
            // exception's message and empty server and procedure names. SQL Server gives each
            // error its own number, state and class.
            writer.Write(50000);
            writer.Write((byte)1);
            writer.Write((byte)16);
            writer.Write((ushort)message.Length);
            writer.Write(Encoding.Unicode.GetBytes(message));
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write(1);
            writer.Flush();
            _writer.Write((byte)0xAA);
            _writer.Write((ushort)body.Length);
            _writer.Write(body.ToArray());
        }

        public void ColumnMetadata(char[] kinds, string[] names)
        {
            _writer.Write((byte)0x81);
            _writer.Write((ushort)kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                _writer.Write(0);
                _writer.Write((ushort)0x0001);
                switch (kinds[i])
                {
                    case 'i': _writer.Write(new byte[] { 0x26, 0x08 }); break;
                    case 'b': _writer.Write(new byte[] { 0x68, 0x01 }); break;
                    case 'f': _writer.Write(new byte[] { 0x6D, 0x08 }); break;
                    default: _writer.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                }
                ByteText(names[i]);
            }
        }

        public void Row(char[] kinds, object[] row)
        {
            _writer.Write((byte)0xD1);
            for (int i = 0; i < kinds.Length; i++)
            {
                object value = row[i];
                if (kinds[i] == 's')
                {
                    if (value is DBNull) { _writer.Write((ushort)0xFFFF); continue; }
                    // Binary values are returned as Base64 text in an NVARCHAR column, where SQL
                    // Server would send VARBINARY.
                    byte[] text = Encoding.Unicode.GetBytes(value is byte[] ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture));
                    _writer.Write((ushort)text.Length);
                    _writer.Write(text);
                }
                else if (value is DBNull) _writer.Write((byte)0);
                else if (kinds[i] == 'i') { _writer.Write((byte)8); _writer.Write(Convert.ToInt64(value)); }
                else if (kinds[i] == 'b') { _writer.Write((byte)1); _writer.Write((byte)((bool)value ? 1 : 0)); }
                else { _writer.Write((byte)8); _writer.Write(Convert.ToDouble(value)); }
            }
        }
    }
}
