// Stand-in for the meeting-room host device. It is not the device's own program: it does only the
// device's side of the client's protocol, from a state of its own, so that the client can connect,
// receive and upload a picture without the hardware.
//
// The client sends 5-byte frames: 254, command, two parameters, 252. This program keeps the values
// the client's parser (Login.ParseMsg) reads, answers the three queries with them at the offsets
// the parser reads, applies the commands that change them and sends each command back, so the
// client sees the change. A picture sent by Y-Modem after 头 over a serial port is written to a file.
//
//   dotnet run --project stubs/Device [PORT | SERIAL-PORT]
//
// PORT (default 5000) listens on 127.0.0.1; a serial port name (COM3, /dev/ttyS0) opens that port at
// 9600 8N1. A line typed as "c5 CODE ID" (hex code, decimal ID) sends a front-desk request.
using System.Globalization;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
    const byte STX = 0x02, EOT = 0x04, ACK = 0x06, NAK = 0x15, CRC_MODE = 0x43;

    static readonly object sendLock = new object();
    // The connection now served; null while no client is there.
    static Stream link;

    // The host's state, as the 0xCA, 0xCB and 0xCC replies carry it.
    static byte scene = 0, count = 1, input = 10, output = 10;
    static byte xinDao = 1, xinDaoMk = 0;
    // Flags A to F: 0 enabled, 1 disabled.
    static readonly byte[] flags = new byte[6];
    static byte camType = 0, camAddr = 1, baud = 0;

    static void Main(string[] args)
    {
        string where = args.Length > 0 ? args[0] : "5000";
        new Thread(ReadConsole) { IsBackground = true }.Start();
        if (int.TryParse(where, out int port))
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Host stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Console.WriteLine("client connected");
                    Serve(client.GetStream(), false);
                    Console.WriteLine("client gone");
                }
            }
        }
        using (SerialPort sp = new SerialPort(where, 9600, Parity.None, 8, StopBits.One))
        {
            sp.Open();
            Console.WriteLine("Host stand-in on " + where + " at 9600 8N1");
            Serve(sp.BaseStream, true);
        }
    }

    static void Serve(Stream s, bool serial)
    {
        link = s;
        try
        {
            while (true)
            {
                Handle(s, ReadFrame(s), serial);
            }
        }
        catch (Exception e) when (e is IOException || e is EndOfStreamException)
        {
        }
        finally
        {
            link = null;
        }
    }

    /// <summary>
    /// Skips to a 254 and takes it with the next four bytes; a frame that does not end in 252 is
    /// dropped.
    /// </summary>
    static byte[] ReadFrame(Stream s)
    {
        while (true)
        {
            int b = s.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }
            if (b != 254)
            {
                continue;
            }
            byte[] f = new byte[5];
            f[0] = 254;
            s.ReadExactly(f, 1, 4);
            if (f[4] == 252)
            {
                return f;
            }
        }
    }

    static void Handle(Stream s, byte[] f, bool serial)
    {
        Console.WriteLine("<- " + BitConverter.ToString(f));
        byte p1 = f[2], p2 = f[3];
        switch (f[1])
        {
            case 202: // 查A
                Send(Frame(0xCA, scene, count, input, output, xinDao, xinDaoMk,
                    flags[0], flags[1], flags[2], flags[3], flags[4], flags[5]));
                return;
            case 203: // 查B
                Send(Frame(0xCB, camType, camAddr, baud));
                return;
            case 204: // 查C
                Send(Frame(0xCC, xinDao, xinDaoMk, flags[0], flags[1], flags[2], flags[3], flags[4], flags[5]));
                return;
            case 198: // 头: the picture follows by Y-Modem
                if (serial)
                {
                    ReceivePicture(s);
                    return;
                }
                break;
            case 193: // 发言模式
                scene = p1;
                count = p2;
                break;
            case 194: // 输入音量 / 输出音量
                if (p1 == 0x01)
                {
                    input = p2;
                }
                else
                {
                    output = p2;
                }
                break;
            case 195: // camera: 3 address, 4 protocol, 5 baud byte; the rest are actions
                if (p1 == 0x03)
                {
                    camAddr = p2;
                }
                else if (p1 == 0x04)
                {
                    camType = p2;
                }
                else if (p1 == 0x05)
                {
                    baud = p2;
                }
                break;
            case 201: // channels: 1 XinDao, 2 XinDaoMk, 3 one flag (value / 2 picks it, odd disables)
                if (p1 == 0x01)
                {
                    xinDao = p2;
                }
                else if (p1 == 0x02)
                {
                    xinDaoMk = p2;
                }
                else if (p1 == 0x03 && p2 < 12)
                {
                    flags[p2 / 2] = (byte)(p2 % 2);
                }
                break;
        }
        Send(f);
    }

    static byte[] Frame(byte command, params byte[] data)
    {
        byte[] f = new byte[data.Length + 3];
        f[0] = 254;
        f[1] = command;
        data.CopyTo(f, 2);
        f[f.Length - 1] = 252;
        return f;
    }

    static void Send(params byte[] bytes)
    {
        lock (sendLock)
        {
            Stream s = link;
            if (s == null)
            {
                Console.WriteLine("no client connected");
                return;
            }
            s.Write(bytes, 0, bytes.Length);
            s.Flush();
        }
        Console.WriteLine("-> " + BitConverter.ToString(bytes));
    }

    #region Y-Modem
    /// <summary>
    /// Asks for CRC mode with 'C', takes the name and length from packet 0, acknowledges each 1024-
    /// byte packet, the repeated EOT and the closing packet; then writes the file cut to its length.
    /// </summary>
    static void ReceivePicture(Stream s)
    {
        Send(CRC_MODE);
        byte[] head = s.ReadByte() == STX ? ReadPacket(s, 0) : null;
        if (head == null)
        {
            Send(NAK);
            return;
        }
        int nameEnd = Array.IndexOf(head, (byte)0);
        int lengthEnd = Array.IndexOf(head, (byte)0, nameEnd + 1);
        string name = Path.GetFileName(Encoding.ASCII.GetString(head, 0, nameEnd));
        int length = int.Parse(Encoding.ASCII.GetString(head, nameEnd + 1, lengthEnd - nameEnd - 1), CultureInfo.InvariantCulture);
        Send(ACK, CRC_MODE);

        MemoryStream file = new MemoryStream();
        byte number = 1;
        int b;
        while ((b = s.ReadByte()) == STX)
        {
            byte[] data = ReadPacket(s, number);
            if (data == null)
            {
                Send(NAK);
                return;
            }
            file.Write(data, 0, data.Length);
            number++;
            Send(ACK);
        }
        // The first EOT is NAKed and the second ACKed, as the Y-Modem receiver does; 'C' then asks
        // for the closing packet.
        if (b != EOT)
        {
            Send(NAK);
            return;
        }
        Send(NAK);
        if (s.ReadByte() != EOT)
        {
            Send(NAK);
            return;
        }
        Send(ACK, CRC_MODE);
        if (s.ReadByte() != STX || ReadPacket(s, 0) == null)
        {
            Send(NAK);
            return;
        }
        Send(ACK);
        File.WriteAllBytes(name, file.ToArray().Take(length).ToArray());
        Console.WriteLine("received " + name + ", " + length + " bytes");
    }

    /// <summary>
    /// Reads the rest of a packet after its STX: number, complement, 1024 bytes, CRC high byte
    /// first. Returns the data, or null when the number or the CRC is wrong.
    /// </summary>
    static byte[] ReadPacket(Stream s, byte number)
    {
        byte[] p = new byte[1024 + 4];
        s.ReadExactly(p, 0, p.Length);
        byte[] data = p.Skip(2).Take(1024).ToArray();
        int crc = (p[1026] << 8) | p[1027];
        if (p[0] != number || p[0] + p[1] != 255 || Crc16(data) != crc)
        {
            return null;
        }
        return data;
    }

    /// <summary>
    /// CRC-16 with polynomial 0x1021, starting at zero, most significant bit first.
    /// </summary>
    static int Crc16(byte[] data)
    {
        int crc = 0;
        foreach (byte d in data)
        {
            crc ^= d << 8;
            for (int i = 0; i < 8; i++)
            {
                crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
            }
        }
        return crc;
    }
    #endregion

    /// <summary>
    /// "c5 CODE ID" sends the front-desk frame 254 197 CODE ID 252.
    /// </summary>
    static void ReadConsole()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 3 && w[0] == "c5"
                && byte.TryParse(w[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte code)
                && byte.TryParse(w[2], out byte id))
            {
                Send(Frame(0xC5, code, id));
            }
            else if (w.Length > 0)
            {
                Console.WriteLine("usage: c5 CODE ID   (code in hex, ID in decimal)");
            }
        }
    }
}
