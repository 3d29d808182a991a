// Stand-in for the rooms' controllers (中控), not a real device: each controller has an address of
// its own in 127.0.0.0/8 (its room's ZKIP). It prints each command that the program sends to it on
// the command port, answers each "server#" datagram with its status report, sent from its own
// address to the sender's port 90, and on a typed line connects from its address to the program's
// TCP port 90 and sends a card swipe or any bytes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class ControllerStub
    {
        /// <summary>The program's TcpUtil.PORT.</summary>
        public const int CommandPort = 8899;
        /// <summary>The program's UdpUtil.PORT.</summary>
        public const int StatusPort = 8898;
        /// <summary>The program's own TCP and UDP port.</summary>
        public const int ProgramPort = 90;

        private static readonly object printLock = new object();
        private readonly Dictionary<string, string> reports;
        private readonly string programIp;

        /// <param name="controllers">each controller's address and its status report (hex)</param>
        /// <param name="programIp">where the program's TCP port 90 is</param>
        public ControllerStub(Dictionary<string, string> controllers, string programIp)
        {
            reports = controllers;
            this.programIp = programIp;
        }

        public void Run()
        {
            foreach (string ip in reports.Keys)
            {
                TcpListener listener = new TcpListener(IPAddress.Parse(ip), CommandPort);
                listener.Start();
                new Thread(() => Listen(ip, listener)) { IsBackground = true }.Start();
            }
            new Thread(AnswerStatus) { IsBackground = true }.Start();
            Print("controllers " + string.Join(" ", reports.Keys) + " ready: commands on TCP " + CommandPort + ", status on UDP " + StatusPort);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Command(line.Trim());
                }
                catch (Exception e)
                {
                    Print("error: " + e.Message);
                }
            }
        }

        private static void Print(string text)
        {
            lock (printLock)
            {
                Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + text);
            }
        }

        /// <summary>
        /// Typed lines: "report IP HEX" sets a controller's status report; "card IP HEX" sends a card
        /// swipe (FB 0D 07 and the card bytes) from IP to the program; "send IP HEX" sends any bytes.
        /// </summary>
        private void Command(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3 || !reports.ContainsKey(parts[1]))
            {
                Print("usage: report|card|send <controller ip> <hex>");
                return;
            }
            string hex = parts[2].Replace(" ", "").ToUpperInvariant();
            if (parts[0] == "report")
            {
                lock (reports)
                {
                    reports[parts[1]] = hex;
                }
                Print(parts[1] + " report set: " + hex);
                return;
            }
            byte[] data = FromHex((parts[0] == "card" ? "FB0D07" : "") + hex);
            using (TcpClient client = new TcpClient(new IPEndPoint(IPAddress.Parse(parts[1]), 0)))
            {
                client.Connect(programIp, ProgramPort);
                client.GetStream().Write(data, 0, data.Length);
                client.Client.Shutdown(SocketShutdown.Send);
                Thread.Sleep(200);
            }
            Print(parts[1] + " sent to " + programIp + ":" + ProgramPort + ": " + BitConverter.ToString(data).Replace("-", " "));
        }

        private void Listen(string ip, TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() =>
                {
                    using (client)
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = new byte[1024];
                        int n;
                        while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            Print(ip + " received command: " + BitConverter.ToString(buffer, 0, n).Replace("-", " "));
                        }
                    }
                }) { IsBackground = true }.Start();
            }
        }

        private void AnswerStatus()
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, StatusPort));
            while (true)
            {
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                byte[] data = udp.Receive(ref sender);
                string text = Encoding.UTF8.GetString(data);
                Print("UDP from " + sender.Address + ": " + text);
                if (text != "server#")
                {
                    continue;
                }
                List<KeyValuePair<string, string>> all;
                lock (reports)
                {
                    all = new List<KeyValuePair<string, string>>(reports);
                }
                foreach (KeyValuePair<string, string> controller in all)
                {
                    using (UdpClient from = new UdpClient(new IPEndPoint(IPAddress.Parse(controller.Key), 0)))
                    {
                        byte[] report = FromHex(controller.Value);
                        from.Send(report, report.Length, new IPEndPoint(sender.Address, ProgramPort));
                    }
                    Print(controller.Key + " report sent to " + sender.Address + ":" + ProgramPort);
                }
            }
        }

        private static byte[] FromHex(string hex)
        {
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }
    }
}
