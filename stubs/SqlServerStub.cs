// Stand-in for SQL Server, not SQL Server itself: a small TDS 7.4 listener on 127.0.0.1 that hands
// each statement to SQLite (Microsoft.Data.Sqlite), one SQLite file per database name. It lets the
// program's System.Data.SqlClient code run unchanged on machines that have no SQL Server. It knows
// only what the program sends: PRELOGIN without encryption, LOGIN7, SQL batches, sp_executesql with
// NVARCHAR/INT/NULL parameters, and BEGIN/COMMIT/ROLLBACK transaction requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace Stubs
{
    public class SqlServerStub
    {
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly object createLock = new object();
        private readonly string dataDir;
        private readonly Dictionary<string, string> scripts;

        /// <param name="dataDir">folder of the SQLite files</param>
        /// <param name="scripts">database name to the T-SQL script run when that database is created</param>
        public SqlServerStub(string dataDir, Dictionary<string, string> scripts)
        {
            this.dataDir = dataDir;
            this.scripts = scripts;
            Directory.CreateDirectory(dataDir);
        }

        public void Run(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port + ", data in " + Path.GetFullPath(dataDir));
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                // Each connection gets its own thread and SQLite connection with no limit.
                // Concurrent writers wait on SQLite's whole-file lock, up to the 30 s timeout,
                // where SQL Server locks rows.
                new Thread(() => new Session(this, client).Serve()) { IsBackground = true }.Start();
            }
        }

        private SqliteConnection Open(string database)
        {
            lock (createLock)
            {
                string path = Path.Combine(dataDir, database + ".db");
                bool create = !File.Exists(path);
                SqliteConnection db = new SqliteConnection("Data Source=" + path + ";Default Timeout=30");
                db.Open();
                try
                {
                    // A database that doesn't exist is created at its first login and filled from
                    // its script, whereas SQL Server refuses a login to an unknown database.
                    if (create)
                    {
                        Exec(db, "PRAGMA journal_mode=WAL");
                        if (scripts.TryGetValue(database, out string script))
                        {
                            foreach (string batch in SplitGo(File.ReadAllText(script)))
                            {
                                Exec(db, Translate(batch));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    db.Dispose();
                    SqliteConnection.ClearAllPools();
                    File.Delete(path);
                    throw;
                }
                return db;
            }
        }

        private static void Exec(SqliteConnection db, string sql)
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Splits a script into the batches between lines that hold only GO.</summary>
        public static List<string> SplitGo(string sql)
        {
            List<string> batches = new List<string>();
            foreach (string part in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (part.Trim().Length > 0)
                {
                    batches.Add(part);
                }
            }
            return batches;
        }

        /// <summary>The T-SQL that SQLite lacks, as far as the program and its schema use it.</summary>
        public static string Translate(string sql)
        {
            // NOLOCK hints are dropped rather than honoured. TRUNCATE TABLE becomes a DELETE,
            // which, unlike SQL Server's truncate, leaves the AUTOINCREMENT counter where it was.
            // N prefixes on literals are stripped.
            sql = Regex.Replace(sql, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\btruncate\s+table\b", "DELETE FROM", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            return sql;
        }

        private class Session
        {
            private readonly SqlServerStub server;
            private readonly TcpClient client;
            private readonly NetworkStream stream;
            private SqliteConnection db;
            private bool inTransaction;
            private long transactionId;

            public Session(SqlServerStub server, TcpClient client)
            {
                this.server = server;
                this.client = client;
                stream = client.GetStream();
            }

            public void Serve()
            {
                try
                {
                    byte status;
                    byte type;
                    byte[] body;
                    while ((body = ReadMessage(out type, out status)) != null)
                    {
                        // The reset-connection flag only rolls back an open transaction here,
                        // while SQL Server also resets the session's other state.
                        if ((status & 0x08) != 0 && inTransaction)
                        {
                            EndTransaction(false);
                        }
                        switch (type)
                        {
                            case 18: Send(PreloginResponse()); break;
                            case 16: Send(Login(body)); break;
                            case 1: Send(Batch(body)); break;
                            case 3: Send(Rpc(body)); break;
                            case 14: Send(Transaction(body)); break;
                            // An attention is only acknowledged; nothing is cancelled, because
                            // each request has already finished before the next message is read.
                            case 6: Send(new Tokens().Done(0xFD, 0x20, 0, 0).ToArray()); break;
                            default: Console.WriteLine("SQL stand-in: message type " + type + " not handled"); return;
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                }
                catch (Exception e)
                {
                    Console.WriteLine("SQL stand-in: " + e);
                }
                finally
                {
                    db?.Dispose();
                    client.Close();
                }
            }

            private byte[] ReadMessage(out byte type, out byte status)
            {
                MemoryStream message = new MemoryStream();
                type = 0;
                status = 0;
                while (true)
                {
                    byte[] header = ReadExact(8);
                    if (header == null)
                    {
                        return null;
                    }
                    if (message.Length == 0)
                    {
                        type = header[0];
                        status = header[1];
                    }
                    int length = (header[2] << 8) | header[3];
                    byte[] data = ReadExact(length - 8);
                    if (data == null)
                    {
                        return null;
                    }
                    message.Write(data, 0, data.Length);
                    if ((header[1] & 0x01) != 0)
                    {
                        return message.ToArray();
                    }
                }
            }

            private byte[] ReadExact(int count)
            {
                byte[] buffer = new byte[count];
                int read = 0;
                while (read < count)
                {
                    int n = stream.Read(buffer, read, count - read);
                    if (n == 0)
                    {
                        return null;
                    }
                    read += n;
                }
                return buffer;
            }

            /// <summary>Sends a reply as tabular-result packets of at most 4096 bytes.</summary>
            private void Send(byte[] data)
            {
                const int size = 4096 - 8;
                int offset = 0;
                byte id = 1;
                do
                {
                    int n = Math.Min(size, data.Length - offset);
                    byte[] packet = new byte[n + 8];
                    packet[0] = 4;
                    packet[1] = (byte)(offset + n >= data.Length ? 1 : 0);
                    packet[2] = (byte)((n + 8) >> 8);
                    packet[3] = (byte)(n + 8);
                    packet[6] = id++;
                    Buffer.BlockCopy(data, offset, packet, 8, n);
                    stream.Write(packet, 0, packet.Length);
                    offset += n;
                } while (offset < data.Length);
            }

            /// <summary>
            /// Encryption is always declined, whereas SQL Server can negotiate TLS, so a client
            /// that requires encryption cannot connect.
            /// </summary>
            private static byte[] PreloginResponse()
            {
                // VERSION, ENCRYPTION = 2 (not supported), INSTOPT, THREADID, MARS, then the data.
                byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
                MemoryStream ms = new MemoryStream();
                int offset = options.Length * 5 + 1;
                for (int i = 0; i < options.Length; i++)
                {
                    ms.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length }, 0, 5);
                    offset += options[i].Length;
                }
                ms.WriteByte(0xFF);
                foreach (byte[] option in options)
                {
                    ms.Write(option, 0, option.Length);
                }
                return ms.ToArray();
            }

            private byte[] Login(byte[] body)
            {
                // Only the database name is read from LOGIN7. User name and password are ignored,
                // so any credentials log in, which SQL Server would check.
                int offset = BitConverter.ToUInt16(body, 68);
                int length = BitConverter.ToUInt16(body, 70);
                string database = length > 0 ? Encoding.Unicode.GetString(body, offset, length * 2) : "master";
                db = server.Open(database);
                Tokens t = new Tokens();
                t.EnvChange(1, database, "master");
                t.Byte(0xE3).UShort(8).Byte(7).Byte(5).Bytes(Collation).Byte(0);
                // The packet size is fixed at 4096 whatever the client requests.
                t.EnvChange(4, "4096", "4096");
                byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
                t.Byte(0xAD).UShort(1 + 4 + 1 + name.Length + 4).Byte(1).Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 })
                    .BVarChar("SQL Server stand-in").Bytes(new byte[] { 15, 0, 7, 0xD0 });
                t.Done(0xFD, 0, 0, 0);
                return t.ToArray();
            }

            private static int SkipAllHeaders(byte[] body)
            {
                return (int)BitConverter.ToUInt32(body, 0);
            }

            private byte[] Batch(byte[] body)
            {
                int start = SkipAllHeaders(body);
                string sql = Encoding.Unicode.GetString(body, start, body.Length - start);
                return Execute(sql, new Dictionary<string, object>(), false);
            }

            private byte[] Rpc(byte[] body)
            {
                int pos = SkipAllHeaders(body);
                int nameLength = BitConverter.ToUInt16(body, pos);
                pos += 2;
                string proc = "sp_executesql";
                if (nameLength == 0xFFFF)
                {
                    proc = BitConverter.ToUInt16(body, pos) == 10 ? "sp_executesql" : "proc " + BitConverter.ToUInt16(body, pos);
                    pos += 2;
                }
                else
                {
                    proc = Encoding.Unicode.GetString(body, pos, nameLength * 2);
                    pos += nameLength * 2;
                }
                pos += 2;
                List<object> values = new List<object>();
                List<string> names = new List<string>();
                while (pos < body.Length)
                {
                    int len = body[pos++];
                    names.Add(Encoding.Unicode.GetString(body, pos, len * 2));
                    bool notSupplied = (body[pos + len * 2] & 0x02) != 0;
                    pos += len * 2 + 1;
                    values.Add(ReadValue(body, ref pos));
                    if (notSupplied)
                    {
                        return new Tokens().Error("The parameterized query expects the parameter '" + names[names.Count - 1] + "', which was not supplied.").Done(0xFE, 0x02, 0, 0).ToArray();
                    }
                }
                // Only sp_executesql runs; any other procedure gets an error instead of being
                // executed.
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
                {
                    return new Tokens().Error("SQL stand-in: only sp_executesql is supported, not " + proc).Done(0xFE, 0x02, 0, 0).ToArray();
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // Values 0 and 1 are the statement and its parameter declarations. The declared
                // types are ignored, and values bind by name with SQLite's loose typing.
                for (int i = 2; i < values.Count; i++)
                {
                    parameters[names[i]] = values[i];
                }
                return Execute((string)values[0], parameters, true);
            }

            /// <summary>Reads one RPC parameter's TYPE_INFO and value: NVARCHAR (NULL included) or INT, as the program sends them.</summary>
            private static object ReadValue(byte[] b, ref int pos)
            {
                byte type = b[pos++];
                if (type == 0x26)
                {
                    int size = b[pos + 1];
                    pos += 2 + size;
                    return size == 0 ? null : size == 4 ? BitConverter.ToInt32(b, pos - 4) : (object)BitConverter.ToInt64(b, pos - 8);
                }
                if (type != 0xE7)
                {
                    throw new NotSupportedException("SQL stand-in: parameter type 0x" + type.ToString("X2"));
                }
                int max = BitConverter.ToUInt16(b, pos);
                pos += 2 + 5;
                if (max != 0xFFFF)
                {
                    int len = BitConverter.ToUInt16(b, pos);
                    pos += 2;
                    if (len == 0xFFFF)
                    {
                        return null;
                    }
                    pos += len;
                    return Encoding.Unicode.GetString(b, pos - len, len);
                }
                // nvarchar(max), sent in chunks
                ulong total = BitConverter.ToUInt64(b, pos);
                pos += 8;
                if (total == ulong.MaxValue)
                {
                    return null;
                }
                MemoryStream ms = new MemoryStream();
                int chunk;
                while ((chunk = (int)BitConverter.ToUInt32(b, pos)) != 0)
                {
                    ms.Write(b, pos + 4, chunk);
                    pos += 4 + chunk;
                }
                pos += 4;
                return Encoding.Unicode.GetString(ms.ToArray());
            }

            private byte[] Transaction(byte[] body)
            {
                int pos = SkipAllHeaders(body);
                int request = BitConverter.ToUInt16(body, pos);
                Tokens t = new Tokens();
                if (request == 5)
                {
                    // BEGIN IMMEDIATE takes SQLite's write lock on the whole database, and the
                    // isolation level in the request is ignored.
                    Exec(db, "BEGIN IMMEDIATE");
                    inTransaction = true;
                    t.Byte(0xE3).UShort(11).Byte(8).Byte(8).Bytes(BitConverter.GetBytes(++transactionId)).Byte(0);
                }
                else if (request == 7 || request == 8)
                {
                    EndTransaction(request == 7);
                    t.Byte(0xE3).UShort(11).Byte((byte)(request == 7 ? 9 : 10)).Byte(0).Byte(8).Bytes(BitConverter.GetBytes(transactionId));
                }
                return t.Done(0xFD, 0, 0, 0).ToArray();
            }

            private void EndTransaction(bool commit)
            {
                if (inTransaction)
                {
                    Exec(db, commit ? "COMMIT" : "ROLLBACK");
                }
                inTransaction = false;
            }

            /// <summary>Runs the statements and writes their results, row counts or error as TDS tokens.</summary>
            private byte[] Execute(string sql, Dictionary<string, object> parameters, bool rpc)
            {
                Tokens t = new Tokens();
                byte done = rpc ? (byte)0xFF : (byte)0xFD;
                try
                {
                    foreach (string batch in SplitGo(Translate(sql)))
                    {
                        using (SqliteCommand cmd = db.CreateCommand())
                        {
                            cmd.CommandText = batch;
                            foreach (KeyValuePair<string, object> p in parameters)
                            {
                                if (Regex.IsMatch(batch, Regex.Escape(p.Key) + @"\b", RegexOptions.IgnoreCase))
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                                }
                            }
                            using (SqliteDataReader reader = cmd.ExecuteReader())
                            {
                                do
                                {
                                    if (reader.FieldCount > 0)
                                    {
                                        WriteResult(t, reader, done);
                                    }
                                } while (reader.NextResult());
                                if (reader.RecordsAffected >= 0)
                                {
                                    t.Done(done, 0x11, 0xC5, reader.RecordsAffected);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("SQL stand-in: " + e.Message + " in: " + sql);
                    t.Error(e.Message);
                    return (rpc ? t.Done(0xFE, 0x02, 0, 0) : t.Done(0xFD, 0x02, 0, 0)).ToArray();
                }
                if (rpc)
                {
                    return t.Byte(0x79).Int(0).Done(0xFE, 0, 0xE0, 0).ToArray();
                }
                return t.Done(0xFD, 0, 0, 0).ToArray();
            }

            /// <summary>COLMETADATA, ROWs and a DONE for one SELECT. Integer columns whose values fit go as INT.</summary>
            private static void WriteResult(Tokens t, SqliteDataReader reader, byte done)
            {
                int count = reader.FieldCount;
                List<object[]> rows = new List<object[]>();
                while (reader.Read())
                {
                    object[] row = new object[count];
                    reader.GetValues(row);
                    rows.Add(row);
                }
                // A column goes as INT when every value is an integer that fits (or, with no values, when
                // it is declared so); anything else goes as NVARCHAR text.
                bool[] ints = new bool[count];
                for (int i = 0; i < count; i++)
                {
                    bool any = rows.Exists(row => !(row[i] is DBNull));
                    // Columns go out only as INT or NVARCHAR text. Decimals, dates and integers
                    // beyond the int range arrive as text, whereas SQL Server sends each column's
                    // own type.
                    ints[i] = any ? rows.TrueForAll(row => row[i] is DBNull || (row[i] is long l && l >= int.MinValue && l <= int.MaxValue))
                        : (reader.GetDataTypeName(i) ?? "").ToUpperInvariant().Contains("INT");
                }
                t.Byte(0x81).UShort(count);
                for (int i = 0; i < count; i++)
                {
                    t.Int(0).UShort(0x0001);
                    if (ints[i])
                    {
                        t.Byte(0x26).Byte(4);
                    }
                    else
                    {
                        t.Byte(0xE7).UShort(8000).Bytes(Collation);
                    }
                    t.BVarChar(reader.GetName(i));
                }
                foreach (object[] row in rows)
                {
                    t.Byte(0xD1);
                    for (int i = 0; i < count; i++)
                    {
                        object v = row[i];
                        if (v is DBNull)
                        {
                            t.Bytes(ints[i] ? new byte[] { 0 } : new byte[] { 0xFF, 0xFF });
                        }
                        else if (ints[i])
                        {
                            t.Byte(4).Int((int)(long)v);
                        }
                        else
                        {
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            // Text longer than 8000 bytes (4000 characters) is cut off, where SQL
                            // Server would return the whole value.
                            t.UShort(Math.Min(text.Length, 8000)).Bytes(text, Math.Min(text.Length, 8000));
                        }
                    }
                }
                t.Done(done, 0x11, 0xC1, rows.Count);
            }
        }

        /// <summary>Writes TDS tokens, little-endian.</summary>
        private class Tokens
        {
            private readonly MemoryStream ms = new MemoryStream();

            public Tokens Byte(byte b) { ms.WriteByte(b); return this; }
            public Tokens Bytes(byte[] b, int count = -1) { ms.Write(b, 0, count < 0 ? b.Length : count); return this; }
            public Tokens UShort(int v) { return Bytes(BitConverter.GetBytes((ushort)v)); }
            public Tokens Int(int v) { return Bytes(BitConverter.GetBytes(v)); }
            public Tokens BVarChar(string s) { Byte((byte)s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }
            public Tokens UsVarChar(string s) { UShort(s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }
            public byte[] ToArray() { return ms.ToArray(); }

            public Tokens EnvChange(byte type, string newValue, string oldValue)
            {
                return Byte(0xE3).UShort(3 + 2 * (newValue.Length + oldValue.Length)).Byte(type).BVarChar(newValue).BVarChar(oldValue);
            }

            public Tokens Done(byte token, int status, int command, long rows)
            {
                return Byte(token).UShort(status).UShort(command).Bytes(BitConverter.GetBytes(rows));
            }

            public Tokens Error(string message)
            {
                if (message.Length > 2000)
                {
                    message = message.Substring(0, 2000);
                }
                string server = "stand-in";
                Byte(0xAA).UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
                // Every error goes out as number 50000, severity 16, state 1 with SQLite's
                // message, so code that checks SQL Server error numbers never sees them.
                return Int(50000).Byte(1).Byte(16).UsVarChar(message).BVarChar(server).Byte(0).Int(1);
            }
        }
    }
}
