// Stand-in for SQL Server, which can't be had here: a small TDS 7.4 server on 127.0.0.1 that
// answers what the service's SqlClient sends (PRELOGIN, LOGIN7, SQL batches, RPC sp_executesql
// and transaction-manager requests) by handing the SQL to PostgreSQL, one PostgreSQL connection
// for each client connection, logged in with the client's user, password and database.
// Usage: SqlServer <port> <PostgreSQL connection string: host and port>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;

namespace SqlServer
{
    public class TdsSession
    {
        /// <summary>
        /// This stub always announces 4096 in the login reply and ignores the packet size the
        /// client asks for in LOGIN7, whereas SQL Server usually accepts the client's requested
        /// size.
        /// </summary>
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static long TransactionCount;
        private readonly NetworkStream objStream;
        private readonly string PgConnectionString;
        private readonly byte[] TransactionDescriptor = new byte[8];
        private NpgsqlConnection objPg;

        public TdsSession(TcpClient objClient, string PgConnectionString)
        {
            this.objStream = objClient.GetStream();
            this.PgConnectionString = PgConnectionString;
        }

        public static void Main(string[] Args)
        {
            TcpListener objListener = new TcpListener(IPAddress.Loopback, int.Parse(Args[0]));
            objListener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + Args[0]);
            while (true)
            {
                TdsSession objSession = new TdsSession(objListener.AcceptTcpClient(), Args[1]);
                new Thread(objSession.Run) { IsBackground = true }.Start();
            }
        }

        public void Run()
        {
            try
            {
                byte Type;
                byte[] Payload;
                while ((Payload = ReadMessage(out Type)) != null)
                {
                    MemoryStream objOut = new MemoryStream();
                    BinaryWriter objW = new BinaryWriter(objOut);
                    switch (Type)
                    {
                        // PRELOGIN: version 16, encryption not supported
                        case 0x12:
                            objW.Write(new byte[] { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02, 0, 0 });
                            break;
                        // LOGIN7
                        case 0x10:
                            Login(Payload, objW);
                            break;
                        // SQL batch, after its ALL_HEADERS
                        case 0x01:
                            int Skip = BitConverter.ToInt32(Payload, 0);
                            Execute(Translate(Encoding.Unicode.GetString(Payload, Skip, Payload.Length - Skip)), objW);
                            break;
                        // RPC
                        case 0x03:
                            // Every RPC request is handled as sp_executesql here, whatever
                            // procedure it names, while SQL Server runs the procedure the request
                            // names.
                            Execute(Translate(Rpc(Payload)), objW);
                            break;
                        // Transaction manager request
                        case 0x0E:
                            TransactionRequest(BitConverter.ToUInt16(Payload, BitConverter.ToInt32(Payload, 0)), objW);
                            break;
                        // Attention
                        default:
                            Done(objW, 0x20, 0);
                            break;
                    }
                    Send(objOut.ToArray());
                }
            }
            catch (Exception objEx)
            {
                Console.WriteLine("Connection closed: " + objEx.Message);
            }
            finally
            {
                objStream.Close();
                if (objPg != null) objPg.Dispose();
            }
        }

        private byte[] ReadMessage(out byte Type)
        {
            MemoryStream objMessage = new MemoryStream();
            byte[] Header = new byte[8];
            do
            {
                if (objStream.ReadAtLeast(Header, 8, false) < 8)
                {
                    Type = 0;
                    return null;
                }
                byte[] Body = new byte[(Header[2] << 8 | Header[3]) - 8];
                objStream.ReadExactly(Body);
                objMessage.Write(Body, 0, Body.Length);
            } while ((Header[1] & 0x01) == 0);
            Type = Header[0];
            return objMessage.ToArray();
        }

        private void Send(byte[] Data)
        {
            int Offset = 0;
            do
            {
                int Length = Math.Min(PacketSize - 8, Data.Length - Offset);
                byte[] Packet = new byte[Length + 8];
                Packet[0] = 0x04;
                Packet[1] = (byte)(Offset + Length == Data.Length ? 1 : 0);
                Packet[2] = (byte)((Length + 8) >> 8);
                Packet[3] = (byte)(Length + 8);
                // The packet ID stays 1 and the SPID bytes stay 0 on every packet in this stub,
                // whereas SQL Server counts the packet ID up and fills in the session's SPID.
                Packet[6] = 1;
                Buffer.BlockCopy(Data, Offset, Packet, 8, Length);
                objStream.Write(Packet, 0, Packet.Length);
                Offset += Length;
            } while (Offset < Data.Length);
        }

        private void Login(byte[] Payload, BinaryWriter objW)
        {
            NpgsqlConnectionStringBuilder objBuilder = new NpgsqlConnectionStringBuilder(PgConnectionString);
            objBuilder.Username = LoginField(Payload, 40);
            objBuilder.Password = LoginField(Payload, 44);
            objBuilder.Database = LoginField(Payload, 68);
            try
            {
                objPg = new NpgsqlConnection(objBuilder.ConnectionString);
                objPg.Open();
            }
            catch (Exception objEx)
            {
                Error(objW, 18456, 14, "Login failed for user '" + objBuilder.Username + "': " + objEx.Message);
                Done(objW, 0x02, 0);
                return;
            }
            EnvChange(objW, 1, Encoding.Unicode.GetBytes(objBuilder.Database), new byte[0], 2);
            EnvChange(objW, 7, Collation, new byte[0], 1);
            EnvChange(objW, 2, Encoding.Unicode.GetBytes("us_english"), new byte[0], 2);
            byte[] ProgName = Encoding.Unicode.GetBytes("SQL Server stand-in");
            objW.Write((byte)0xAD);
            objW.Write((ushort)(10 + ProgName.Length));
            objW.Write(new byte[] { 1, 0x74, 0, 0, 4, (byte)(ProgName.Length / 2) });
            objW.Write(ProgName);
            objW.Write(new byte[] { 16, 0, 0, 0 });
            EnvChange(objW, 4, Encoding.Unicode.GetBytes(PacketSize.ToString()), Encoding.Unicode.GetBytes(PacketSize.ToString()), 2);
            Done(objW, 0, 0);
        }

        // A LOGIN7 field: its offset and length in characters stand at Position; the password is scrambled.
        private static string LoginField(byte[] Payload, int Position)
        {
            byte[] Field = new byte[BitConverter.ToUInt16(Payload, Position + 2) * 2];
            Array.Copy(Payload, BitConverter.ToUInt16(Payload, Position), Field, 0, Field.Length);
            for (int i = 0; Position == 44 && i < Field.Length; i++)
            {
                int Unmasked = Field[i] ^ 0xA5;
                Field[i] = (byte)((Unmasked >> 4) | (Unmasked << 4));
            }
            return Encoding.Unicode.GetString(Field);
        }

        // sp_executesql: the statement with each @name replaced by its value as a quoted literal.
        private static string Rpc(byte[] Payload)
        {
            BinaryReader objR = new BinaryReader(new MemoryStream(Payload));
            objR.BaseStream.Position = BitConverter.ToInt32(Payload, 0);
            ushort NameLength = objR.ReadUInt16();
            // The procedure name, or the id that replaces it when the length is 0xFFFF, is read
            // past without being checked.
            objR.ReadBytes(NameLength == 0xFFFF ? 4 : NameLength * 2 + 2);
            List<string> Values = new List<string>();
            Dictionary<string, string> Named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            while (objR.BaseStream.Position < objR.BaseStream.Length)
            {
                string Name = Encoding.Unicode.GetString(objR.ReadBytes(objR.ReadByte() * 2));
                objR.ReadByte();
                string Value;
                // Only INTN parameters are decoded as numbers here; every other type is read as a
                // character value, unlike SQL Server, which decodes each TDS type.
                if (objR.ReadByte() == 0x26)
                {
                    objR.ReadByte();
                    Value = objR.ReadByte() == 0 ? null : objR.ReadInt32().ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    ushort MaxLength = objR.ReadUInt16();
                    objR.ReadBytes(5);
                    Value = MaxLength == 0xFFFF ? ReadPlp(objR) : ReadShortString(objR);
                }
                Values.Add(Value);
                if (Values.Count > 2) Named[Name] = Value;
            }
            // Parameters are substituted into the text as quoted literals here rather than bound
            // as typed values, so an int parameter arrives as a quoted string. The first value is
            // the statement and the second is the parameter declaration list.
            return Regex.Replace(Values[0], @"@\w+", objMatch => Named.ContainsKey(objMatch.Value) ? Quote(Named[objMatch.Value]) : objMatch.Value);
        }

        private static string ReadShortString(BinaryReader objR)
        {
            ushort Length = objR.ReadUInt16();
            return Length == 0xFFFF ? null : Encoding.Unicode.GetString(objR.ReadBytes(Length));
        }

        private static string ReadPlp(BinaryReader objR)
        {
            if (objR.ReadUInt64() == ulong.MaxValue) return null;
            MemoryStream objValue = new MemoryStream();
            for (uint Chunk = objR.ReadUInt32(); Chunk != 0; Chunk = objR.ReadUInt32())
            {
                objValue.Write(objR.ReadBytes((int)Chunk));
            }
            return Encoding.Unicode.GetString(objValue.ToArray());
        }

        private static string Quote(string Value)
        {
            return Value == null ? "NULL" : "'" + Value.Replace("'", "''") + "'";
        }

        // T-SQL to PostgreSQL, no further than the service's statements need.
        private static string Translate(string Sql)
        {
            Sql = Sql.Trim();
            Match objExec = Regex.Match(Sql, @"^exec(?:ute)?\s+(\w+)\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (objExec.Success) return "select * from " + objExec.Groups[1].Value + "(" + objExec.Groups[2].Value + ")";
            Match objTop = Regex.Match(Sql, @"^select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (objTop.Success) return "select " + objTop.Groups[2].Value + " limit " + objTop.Groups[1].Value;
            return Sql;
        }

        private void Execute(string Sql, BinaryWriter objW)
        {
            try
            {
                using (NpgsqlCommand objCommand = new NpgsqlCommand(Sql, objPg))
                using (NpgsqlDataReader objReader = objCommand.ExecuteReader())
                {
                    do
                    {
                        if (objReader.FieldCount == 0) continue;
                        objW.Write((byte)0x81);
                        objW.Write((ushort)objReader.FieldCount);
                        for (int i = 0; i < objReader.FieldCount; i++)
                        {
                            // Every column is described as nvarchar(max) and each value is sent as
                            // its invariant-culture text, whatever the PostgreSQL type. SQL Server
                            // sends each column's own type.
                            objW.Write(new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0xFF, 0xFF });
                            objW.Write(Collation);
                            byte[] Name = Encoding.Unicode.GetBytes(objReader.GetName(i));
                            objW.Write((byte)(Name.Length / 2));
                            objW.Write(Name);
                        }
                        long Rows = 0;
                        for (; objReader.Read(); Rows++)
                        {
                            objW.Write((byte)0xD1);
                            for (int i = 0; i < objReader.FieldCount; i++)
                            {
                                WritePlp(objW, objReader.IsDBNull(i) ? null : Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture));
                            }
                        }
                        Done(objW, 0x11, Rows);
                    } while (objReader.NextResult());
                    Done(objW, (ushort)(objReader.RecordsAffected >= 0 ? 0x10 : 0), Math.Max(objReader.RecordsAffected, 0));
                }
            }
            catch (PostgresException objEx)
            {
                // Every PostgreSQL error is reported as number 50000, class 16, where SQL Server
                // gives each error its own number and severity. Other exceptions end the
                // connection.
                Error(objW, 50000, 16, objEx.MessageText);
                Done(objW, 0x02, 0);
            }
        }

        private static void WritePlp(BinaryWriter objW, string Value)
        {
            if (Value == null)
            {
                objW.Write(ulong.MaxValue);
                return;
            }
            byte[] Bytes = Encoding.Unicode.GetBytes(Value);
            objW.Write((ulong)Bytes.Length);
            if (Bytes.Length > 0)
            {
                objW.Write(Bytes.Length);
                objW.Write(Bytes);
            }
            objW.Write(0);
        }

        // Begin (5), commit (7) and rollback (8) on the PostgreSQL connection.
        private void TransactionRequest(ushort Request, BinaryWriter objW)
        {
            // Any request other than 5 or 7, such as a save point (9), runs ROLLBACK in this stub,
            // and transaction names and isolation levels are ignored.
            using (NpgsqlCommand objCommand = new NpgsqlCommand(Request == 5 ? "BEGIN" : Request == 7 ? "COMMIT" : "ROLLBACK", objPg))
            {
                objCommand.ExecuteNonQuery();
            }
            if (Request == 5)
            {
                BitConverter.GetBytes(Interlocked.Increment(ref TransactionCount)).CopyTo(TransactionDescriptor, 0);
                EnvChange(objW, 8, TransactionDescriptor, new byte[0], 1);
            }
            else
            {
                EnvChange(objW, (byte)(Request == 7 ? 9 : 10), new byte[0], TransactionDescriptor, 1);
            }
            Done(objW, 0, 0);
        }

        private static void EnvChange(BinaryWriter objW, byte Type, byte[] NewValue, byte[] OldValue, int Unit)
        {
            objW.Write((byte)0xE3);
            objW.Write((ushort)(3 + NewValue.Length + OldValue.Length));
            objW.Write(Type);
            objW.Write((byte)(NewValue.Length / Unit));
            objW.Write(NewValue);
            objW.Write((byte)(OldValue.Length / Unit));
            objW.Write(OldValue);
        }

        private static void Error(BinaryWriter objW, int Number, byte Class, string Message)
        {
            byte[] Text = Encoding.Unicode.GetBytes(Message);
            objW.Write((byte)0xAA);
            objW.Write((ushort)(14 + Text.Length));
            objW.Write(Number);
            objW.Write(new byte[] { 1, Class });
            objW.Write((ushort)(Text.Length / 2));
            objW.Write(Text);
            objW.Write(new byte[] { 0, 0, 1, 0, 0, 0 });
        }

        private static void Done(BinaryWriter objW, ushort Status, long Count)
        {
            objW.Write((byte)0xFD);
            objW.Write(Status);
            objW.Write((ushort)0xC1);
            objW.Write(Count);
        }
    }
}
