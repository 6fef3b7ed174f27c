// Stand-in for Microsoft SQL Server, which can't be had on these machines: it listens on 127.0.0.1,
// speaks enough of SQL Server's wire protocol (TDS 7.4) for System.Data.SqlClient, and does the
// work on an in-memory SQLite database. It handles what this project's DAL sends, and no more.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Server
    {
        /// <summary>
        /// Data lives in one in-memory SQLite connection and is lost when the process ends, whereas
        /// SQL Server keeps it on disk.
        /// </summary>
        static readonly SqliteConnection Db = new SqliteConnection("Data Source=:memory:");
        static readonly byte[] Collation = Convert.FromHexString("0904D02400"); // UTF-8 bit set: varchar comes as UTF-8
        const RegexOptions Ci = RegexOptions.IgnoreCase;

        // dotnet run --project stubs/SqlServer -- <port> <schema file>
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        // Creates the schema's tables (its procedures are carried out in Run) and accepts clients.
        public static void Start(int port, string schemaFile)
        {
            Db.Open();
            // Batches that create procedures are skipped, so unlike SQL Server no stored procedure
            // exists; only the paging calls matched in Run work, and any other exec fails in
            // SQLite.
            foreach (var batch in Regex.Split(File.ReadAllText(schemaFile), @"^\s*GO\s*$", RegexOptions.Multiline | Ci))
                if (batch.Trim() != "" && !Regex.IsMatch(batch, @"create\s+proc", Ci))
                {
                    using var cmd = Db.CreateCommand();
                    cmd.CommandText = Regex.Replace(batch, @"bigint\s+identity\s*\([^)]*\)\s*primary\s+key", "integer primary key autoincrement", Ci);
                    cmd.ExecuteNonQuery();
                }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var s = client.GetStream();
                    while (true)
                    {
                        var (type, msg) = ReadMessage(s);
                        var r = new BinaryReader(new MemoryStream(msg));
                        var o = new BinaryWriter(new MemoryStream());
                        switch (type)
                        {
                            case 0x12: // PRELOGIN: version, encryption not supported
                                o.Write(Convert.FromHexString("00000B00060100110001FF0F0007D0000002"));
                                break;
                            // Login credentials are never checked here, while SQL Server rejects a
                            // wrong login.
                            case 0x10: // LOGIN7: not checked
                                o.Write((byte)0xAD); o.Write((short)(1 + 4 + 1 + 2 * 7 + 4)); o.Write((byte)1);
                                o.Write(Convert.FromHexString("74000004")); BVarChar(o, "StandIn"); o.Write(Convert.FromHexString("10000000"));
                                o.Write(Convert.FromHexString("E308000705")); o.Write(Collation); o.Write((byte)0); // ENVCHANGE collation
                                Done(o, 0, 0);
                                break;
                            case 0x01: // SQL batch
                                r.ReadBytes(r.ReadInt32() - 4);
                                Run(o, Encoding.Unicode.GetString(r.ReadBytes(msg.Length)), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
                                break;
                            case 0x03: // RPC: sp_executesql
                                Rpc(r, o);
                                break;
                            case 0x06: // attention
                                Done(o, 0x20, 0);
                                break;
                        }
                        WriteMessage(s, ((MemoryStream)o.BaseStream).ToArray());
                    }
                }
            }
            catch (IOException) { }
        }

        static (int, byte[]) ReadMessage(Stream s)
        {
            var msg = new MemoryStream();
            var h = new byte[8];
            do
            {
                s.ReadExactly(h);
                var body = new byte[(h[2] << 8 | h[3]) - 8];
                s.ReadExactly(body);
                msg.Write(body);
            } while ((h[1] & 1) == 0);
            return (h[0], msg.ToArray());
        }

        static void WriteMessage(Stream s, byte[] data)
        {
            int at = 0, id = 1;
            do
            {
                int n = Math.Min(4088, data.Length - at);
                s.Write(new byte[] { 4, (byte)(at + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
                s.Write(data, at, n);
                at += n;
            } while (at < data.Length);
        }

        static void Rpc(BinaryReader r, BinaryWriter o)
        {
            r.ReadBytes(r.ReadInt32() - 4 + 6); // ALL_HEADERS, FFFF 0A00, option flags
            var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            string sql = null;
            for (int i = 0; r.BaseStream.Position < r.BaseStream.Length; i++)
            {
                var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status
                var value = ReadValue(r);
                if (i == 0) sql = (string)value;
                else if (i > 1) ps[name] = value;
            }
            Run(o, sql, ps);
        }

        static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            if (type == 0xE7 || type == 0xA7) // NVARCHAR, VARCHAR
            {
                int max = r.ReadUInt16();
                r.ReadBytes(5);
                var enc = type == 0xE7 ? Encoding.Unicode : Encoding.UTF8;
                if (max != 0xFFFF)
                {
                    int n = r.ReadUInt16();
                    return n == 0xFFFF ? null : enc.GetString(r.ReadBytes(n));
                }
                if (r.ReadUInt64() == ulong.MaxValue) return null;
                var b = new MemoryStream();
                for (int n; (n = r.ReadInt32()) > 0;) b.Write(r.ReadBytes(n));
                return enc.GetString(b.ToArray());
            }
            r.ReadByte(); // max length
            byte scale = type == 0x6C ? r.ReadBytes(2)[1] : (byte)0;
            int len = r.ReadByte();
            if (len == 0) return null;
            if (type == 0x6C) // NUMERICN: sign, 16-byte integer
            {
                bool negative = r.ReadByte() == 0;
                var d = new decimal(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), negative, scale);
                r.ReadBytes(len - 13);
                return d;
            }
            if (type == 0x6F) // DATETIMEN: days since 1900, 1/300 s
                return new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(r.ReadUInt32() * 10 / 3.0);
            return len switch { 1 => r.ReadByte(), 2 => r.ReadInt16(), 4 => r.ReadInt32(), _ => r.ReadInt64() }; // INTN, BITN
        }

        // Runs T-SQL on SQLite; the paging procedures become a select with limit and offset.
        static void Run(BinaryWriter o, string sql, Dictionary<string, object> ps)
        {
            var m = Regex.Match(sql, @"^\s*exec\s+UP_GetRecordByPage(Order)?\b", Ci);
            if (m.Success)
            {
                bool order = m.Groups[1].Success;
                var where = ps["@strWhere"] as string ?? "";
                sql = "select " + (order ? ps["@fldName"] : "*") + " from " + ps["@tblName"] + (where.Trim() != "" ? " where " + where : "")
                    + " order by " + ps[order ? "@OrderfldName" : "@fldName"] + (Convert.ToInt64(ps["@OrderType"]) != 0 ? " desc" : " asc")
                    + " limit @PageSize offset @Skip";
                ps["@Skip"] = (Convert.ToInt64(ps["@PageIndex"]) - 1) * Convert.ToInt64(ps["@PageSize"]);
            }
            sql = Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", Ci);
            sql = Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)(.*)$", "select$2 limit $1", Ci | RegexOptions.Singleline);
            // Every session shares this one connection under a lock, so requests run one at a
            // time, unlike SQL Server's concurrent sessions.
            lock (Db)
                try
                {
                    using var cmd = Db.CreateCommand();
                    cmd.CommandText = sql;
                    foreach (var p in ps) cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                    using var reader = cmd.ExecuteReader();
                    do
                        if (reader.FieldCount > 0) WriteResult(o, reader);
                    while (reader.NextResult());
                    Done(o, reader.RecordsAffected < 0 ? 0 : 0x10, Math.Max(reader.RecordsAffected, 0));
                }
                catch (Exception e)
                {
                    var text = Encoding.Unicode.GetBytes(e.Message);
                    // Every error goes out as number 50000, state 1, severity 16 with SQLite's
                    // message, whereas SQL Server sends the real error number and its own text.
                    o.Write((byte)0xAA); o.Write((short)(14 + text.Length)); o.Write(50000); o.Write((byte)1); o.Write((byte)16);
                    o.Write((short)(text.Length / 2)); o.Write(text); o.Write((short)0); o.Write(0);
                    Done(o, 0x02, 0);
                }
        }

        // COLMETADATA and ROWs: integers as bigint, reals as float, the rest as nvarchar(max).
        static void WriteResult(BinaryWriter o, SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var v = new object[reader.FieldCount];
                reader.GetValues(v);
                rows.Add(v);
            }
            var kinds = new byte[reader.FieldCount];
            o.Write((byte)0x81); o.Write((short)kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                // The type is picked from the values of all rows, so a column holding only nulls
                // counts as integer, and decimal or datetime columns that SQL Server would report
                // as such arrive as float or text.
                kinds[i] = (byte)(rows.All(v => v[i] is long or DBNull) ? 0x26 : rows.All(v => v[i] is long or double or DBNull) ? 0x6D : 0xE7);
                o.Write(0); o.Write((short)1); o.Write(kinds[i]);
                if (kinds[i] == 0xE7) { o.Write((short)-1); o.Write(Collation); } else o.Write((byte)8);
                BVarChar(o, reader.GetName(i));
            }
            foreach (var v in rows)
            {
                o.Write((byte)0xD1);
                for (int i = 0; i < v.Length; i++)
                    if (v[i] is DBNull) { if (kinds[i] == 0xE7) o.Write(-1L); else o.Write((byte)0); }
                    else if (kinds[i] == 0xE7)
                    {
                        var b = Encoding.Unicode.GetBytes(Convert.ToString(v[i], CultureInfo.InvariantCulture));
                        o.Write((long)b.Length);
                        if (b.Length > 0) { o.Write(b.Length); o.Write(b); }
                        o.Write(0);
                    }
                    else { o.Write((byte)8); if (kinds[i] == 0x26) o.Write((long)v[i]); else o.Write(Convert.ToDouble(v[i])); }
            }
            Done(o, 0x01, 0);
        }

        static void BVarChar(BinaryWriter o, string s)
        {
            o.Write((byte)s.Length);
            o.Write(Encoding.Unicode.GetBytes(s));
        }

        static void Done(BinaryWriter o, int status, long rows)
        {
            o.Write((byte)0xFD); o.Write((short)status); o.Write((short)0); o.Write(rows);
        }
    }
}
