// SQL Server 대역(stand-in): 실제 SQL Server가 아니다.
// System.Data.SqlClient(Mono)가 쓰는 TDS(PRELOGIN, LOGIN7, SQL 배치)만 127.0.0.1에서 받아
// 각 배치를 SQLite(Microsoft.Data.Sqlite)에서 실행하고 결과를 TDS 토큰으로 돌려준다.
// SQL Server 내장 함수 PwdEncrypt/PwdCompare는 이 대역 자체의 솔트 해시(SHA-256)이다.
// 사용법: dotnet run --project stubs/SqlServer -- PORT DBFILE [script.sql ...]
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace NorsaRio.Stubs
{
    static class Program
    {
        const byte DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10;
        const ushort CMD_SELECT = 0xC1, CMD_UPDATE = 0xC5;
        const int PACKET_SIZE = 4096;

        static readonly object _dbLock = new object();
        /// <summary>
        /// One SQLite connection serves every client under _dbLock, so all connections share one
        /// database state and batches run one at a time, unlike SQL Server, which gives each
        /// connection its own session.
        /// </summary>
        static SqliteConnection _db;

        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);

            _db = new SqliteConnection("Data Source=" + args[1]);
            _db.Open();
            _db.CreateFunction<string, string>("PwdEncrypt", PwdEncrypt, isDeterministic: false);
            _db.CreateFunction<string, string, int>("PwdCompare", PwdCompare);

            for (int i = 2; i < args.Length; i++)
            {
                using SqliteCommand cmd = _db.CreateCommand();
                cmd.CommandText = File.ReadAllText(args[i]);
                cmd.ExecuteNonQuery();
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server 대역: 127.0.0.1,{port} 대기 중 (DB: {args[1]})");

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        // 접속 하나: 요청 메시지를 받아 응답한다.
        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        byte[] message = ReadMessage(stream, out byte type);
                        // Only these three message types get a reply; any other, such as an
                        // attention, is read and ignored, whereas SQL Server answers an attention
                        // with a DONE token.
                        switch (type)
                        {
                            case 0x12: Send(stream, PreLogin()); break;
                            // Any LOGIN7 gets a login acknowledgement without being read, so the
                            // user name and password are never checked, unlike SQL Server, which
                            // rejects a wrong login.
                            case 0x10: Send(stream, LoginAck()); break;
                            case 0x01:
                                int headers = BitConverter.ToInt32(message, 0); // ALL_HEADERS 건너뜀
                                Send(stream, Batch(Encoding.Unicode.GetString(message, headers, message.Length - headers)));
                                break;
                        }
                    }
                }
                catch (IOException)
                {
                    // 클라이언트 접속 종료
                }
            }
        }

        // 패킷들을 EOM(0x01) 비트까지 이어 붙인다.
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(payload);
                message.Write(payload);
            } while ((header[1] & 0x01) == 0);

            type = header[0];
            return message.ToArray();
        }

        // 응답(유형 0x04)을 4096바이트 패킷으로 나누어 보낸다.
        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PACKET_SIZE - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                stream.Write(new byte[] { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }

        static byte[] PreLogin()
        {
            return new byte[]
            {
                0x00, 0, 11, 0, 6,      // VERSION: 위치 11, 6바이트
                0x01, 0, 17, 0, 1,      // ENCRYPTION: 위치 17, 1바이트
                0xFF,
                16, 0, 0, 0, 0, 0,      // 버전 16.0
                0x02                    // 암호화 지원 안 함
            };
        }

        static byte[] LoginAck()
        {
            return Tokens(w =>
            {
                WriteToken(w, 0xAD, t =>
                {
                    t.Write((byte)1);                              // SQL_TSQL
                    t.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                    WriteBVarChar(t, "NorsaRio SQL Server stand-in");
                    t.Write(new byte[] { 16, 0, 0, 0 });
                });
                WriteDone(w, 0, 0, 0);
            });
        }

        // SQL 배치를 SQLite에서 실행: 결과 집합은 NVARCHAR(MAX) 열로, 변경 건수는 DONE으로, 오류는 ERROR 토큰으로.
        static byte[] Batch(string sql)
        {
            lock (_dbLock)
            {
                try
                {
                    return Tokens(w =>
                    {
                        long before = TotalChanges();
                        bool selected = false;

                        using (SqliteCommand cmd = _db.CreateCommand())
                        {
                            cmd.CommandText = sql;
                            using SqliteDataReader reader = cmd.ExecuteReader();
                            do
                            {
                                if (reader.FieldCount == 0) continue;
                                selected = true;
                                WriteColumns(w, reader);

                                long rows = 0;
                                for (; reader.Read(); rows++) WriteRow(w, reader);
                                WriteDone(w, DONE_MORE | DONE_COUNT, CMD_SELECT, rows);
                            } while (reader.NextResult());
                        }

                        if (selected) WriteDone(w, 0, 0, 0);
                        else WriteDone(w, DONE_COUNT, CMD_UPDATE, TotalChanges() - before);
                    });
                }
                catch (SqliteException ex)
                {
                    return Tokens(w =>
                    {
                        WriteToken(w, 0xAA, t =>
                        {
                            // The error number is SQLite's error code, not a SQL Server error
                            // number. Any failure replaces the whole reply, which drops result
                            // sets already built for earlier statements in the batch.
                            t.Write(ex.SqliteErrorCode);
                            t.Write((byte)1);   // state
                            t.Write((byte)16);  // class
                            t.Write((ushort)ex.Message.Length);
                            t.Write(Encoding.Unicode.GetBytes(ex.Message));
                            WriteBVarChar(t, "stand-in");
                            WriteBVarChar(t, "");
                            t.Write(1);         // line
                        });
                        WriteDone(w, DONE_ERROR, 0, 0);
                    });
                }
            }
        }

        static long TotalChanges()
        {
            using SqliteCommand cmd = _db.CreateCommand();
            cmd.CommandText = "select total_changes()";
            return (long)cmd.ExecuteScalar();
        }

        static void WriteColumns(BinaryWriter w, SqliteDataReader reader)
        {
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                w.Write(0u);                                        // user type
                w.Write((ushort)0x0001);                            // nullable
                // Every column is described as nullable NVARCHAR(MAX), and every value is sent as
                // its invariant-culture text, whatever its SQLite type, whereas SQL Server reports
                // each column's own type.
                w.Write((byte)0xE7);                                // NVARCHAR
                w.Write((ushort)0xFFFF);                            // MAX
                w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); // collation
                WriteBVarChar(w, reader.GetName(i));
            }
        }

        static void WriteRow(BinaryWriter w, SqliteDataReader reader)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.IsDBNull(i))
                {
                    w.Write(ulong.MaxValue);                        // PLP NULL
                    continue;
                }

                byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                w.Write((ulong)value.Length);
                if (value.Length > 0)
                {
                    w.Write(value.Length);
                    w.Write(value);
                }
                w.Write(0);                                         // PLP 끝
            }
        }

        static void WriteDone(BinaryWriter w, ushort status, ushort curCmd, long rowCount)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write(curCmd);
            w.Write(rowCount);
        }

        static void WriteToken(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            byte[] data = Tokens(body);
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data);
        }

        static void WriteBVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        static byte[] Tokens(Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            write(new BinaryWriter(ms));
            return ms.ToArray();
        }

        // PwdEncrypt(평문): 16바이트 임의 솔트 + SHA-256(솔트 + UTF-8 평문), "0x" 16진 문자열
        static string PwdEncrypt(string clear)
        {
            // The hash is returned as text, whereas SQL Server's PWDENCRYPT returns varbinary.
            return clear == null ? null : SaltedHash(RandomNumberGenerator.GetBytes(16), clear);
        }

        // PwdCompare(평문, 해시): 해시의 솔트로 다시 계산해 같으면 1
        static int PwdCompare(string clear, string hash)
        {
            if (clear == null || hash == null || hash.Length != 98 || !hash.StartsWith("0x")) return 0;
            try
            {
                return SaltedHash(Convert.FromHexString(hash.Substring(2, 32)), clear) == hash ? 1 : 0;
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        static string SaltedHash(byte[] salt, string clear)
        {
            byte[] text = Encoding.UTF8.GetBytes(clear);
            byte[] data = new byte[salt.Length + text.Length];
            salt.CopyTo(data, 0);
            text.CopyTo(data, salt.Length);
            return "0x" + Convert.ToHexString(salt) + Convert.ToHexString(SHA256.HashData(data));
        }
    }
}
