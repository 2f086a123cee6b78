// Stand-in for the crash report mail server (mail.crashreports.example:25): an SMTP server on 127.0.0.1 that writes each message to a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SmtpServer
{
    /// <summary>
    /// Accepts any session, with or without AUTH (PLAIN or LOGIN, any user and password). Each message
    /// is written as message-N.eml, and each base64 attachment in it as message-N/name.
    /// </summary>
    static class Program
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static string folder;
        private static int messageCount = 0;
        private static readonly object saveLock = new object();

        static int Main(string[] args) {
            if(args.Length < 2) {
                Console.Error.WriteLine("usage: SmtpServer.exe <port> <folder>");
                return 2;
            }
            int port = int.Parse(args[0]);
            folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(folder);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:{0}, writing to {1}", port, folder);
            while(true) {
                TcpClient client = listener.AcceptTcpClient();
                Thread session = new Thread(() => RunSession(client));
                session.IsBackground = true;
                session.Start();
            }
        }

        private static void RunSession(TcpClient client) {
            try {
                using(client)
                using(NetworkStream stream = client.GetStream()) {
                    StreamReader reader = new StreamReader(stream, Latin1);
                    StreamWriter writer = new StreamWriter(stream, Latin1);
                    writer.NewLine = "\r\n";
                    writer.AutoFlush = true;

                    string user = null;
                    string from = null;
                    List<string> to = new List<string>();
                    writer.WriteLine("220 127.0.0.1 SMTP stand-in ready");
                    string line;
                    while((line = reader.ReadLine()) != null) {
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        string arg = line.Length > verb.Length ? line.Substring(verb.Length + 1) : "";
                        if(verb == "EHLO") {
                            writer.WriteLine("250-127.0.0.1");
                            writer.WriteLine("250-AUTH PLAIN LOGIN");
                            writer.WriteLine("250 8BITMIME");
                        } else if(verb == "HELO") {
                            writer.WriteLine("250 127.0.0.1");
                        } else if(verb == "AUTH") {
                            user = Authenticate(arg, reader, writer);
                            // Answers 235 whatever the credentials are, where a real SMTP server
                            // answers 535 when authentication fails.
                            writer.WriteLine("235 2.7.0 Authentication successful");
                        } else if(verb == "MAIL") {
                            from = arg;
                            to.Clear();
                            writer.WriteLine("250 OK");
                        } else if(verb == "RCPT") {
                            // Recipients are taken even before any MAIL command, where a real SMTP
                            // server answers 503 for the bad sequence of commands.
                            to.Add(arg);
                            writer.WriteLine("250 OK");
                        } else if(verb == "DATA") {
                            // DATA is accepted even when no MAIL or RCPT came first, where a real
                            // SMTP server answers 503 when it has no valid recipient.
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            string name = SaveMessage(ReadData(reader));
                            Console.WriteLine("{0}: {1} {2} (auth user: {3})", name, from, string.Join(" ", to), user ?? "none");
                            writer.WriteLine("250 OK");
                        } else if(verb == "RSET") {
                            from = null;
                            to.Clear();
                            writer.WriteLine("250 OK");
                        } else if(verb == "NOOP") {
                            writer.WriteLine("250 OK");
                        } else if(verb == "QUIT") {
                            writer.WriteLine("221 Bye");
                            return;
                        } else {
                            writer.WriteLine("502 Command not implemented");
                        }
                    }
                }
            } catch(IOException) {
            }
        }

        // AUTH PLAIN [initial] or AUTH LOGIN [user]; every password is accepted. Returns the user name.
        private static string Authenticate(string arg, StreamReader reader, StreamWriter writer) {
            string[] parts = arg.Split(' ');
            if(parts[0].ToUpperInvariant() == "PLAIN") {
                string response = parts.Length > 1 ? parts[1] : Ask("", reader, writer);
                return Encoding.UTF8.GetString(Convert.FromBase64String(response)).Split('\0')[1];
            }
            string user = parts.Length > 1 ? parts[1] : Ask("VXNlcm5hbWU6", reader, writer);
            Ask("UGFzc3dvcmQ6", reader, writer);
            return Encoding.UTF8.GetString(Convert.FromBase64String(user));
        }

        private static string Ask(string challenge, StreamReader reader, StreamWriter writer) {
            writer.WriteLine("334 " + challenge);
            return reader.ReadLine();
        }

        // Lines up to the lone ".", with the leading dot of stuffed lines removed.
        private static string ReadData(StreamReader reader) {
            StringBuilder data = new StringBuilder();
            string line;
            while((line = reader.ReadLine()) != null && line != ".") {
                data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
            }
            return data.ToString();
        }

        private static string SaveMessage(string message) {
            string name;
            // numbered on from messages already in the folder
            lock(saveLock) {
                do {
                    name = "message-" + (++messageCount);
                } while(File.Exists(Path.Combine(folder, name + ".eml")));
                // written whole, then moved into place, so a reader never sees a part of it (as a mail drop delivers)
                File.WriteAllText(Path.Combine(folder, name + ".tmp"), message, Latin1);
                File.Move(Path.Combine(folder, name + ".tmp"), Path.Combine(folder, name + ".eml"));
            }

            // The parts of a multipart message; a part with a file name and base64 content is an attachment.
            Match boundary = Regex.Match(message, "boundary=\"?([^\";\r\n]+)\"?", RegexOptions.IgnoreCase);
            if(boundary.Success) {
                foreach(string part in message.Split(new string[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None)) {
                    int bodyStart = part.IndexOf("\r\n\r\n");
                    if(bodyStart < 0) {
                        continue;
                    }
                    string headers = Regex.Replace(part.Substring(0, bodyStart), "\r\n[ \t]+", " ");
                    Match fileName = Regex.Match(headers, "(?:file)?name=\"?([^\";\r\n]+)\"?", RegexOptions.IgnoreCase);
                    if(fileName.Success && Regex.IsMatch(headers, "Content-Transfer-Encoding:\\s*base64", RegexOptions.IgnoreCase)) {
                        string dir = Path.Combine(folder, name);
                        Directory.CreateDirectory(dir);
                        byte[] content = Convert.FromBase64String(Regex.Replace(part.Substring(bodyStart), "\\s", ""));
                        File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(fileName.Groups[1].Value)), content);
                    }
                }
            }
            return name;
        }
    }
}
