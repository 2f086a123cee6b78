/*
 * Emails a crash report in two stages. CanConnectToMailServer first probes the SMTP host with a
 * TCP connect limited to two seconds. Upload then builds a message from the constructor's subject
 * and body. If the upload directory holds files, they are packed into an AES-256
 * password-protected zip under application data and attached. The message is sent over SMTP with
 * fixed credentials, and the upload directory is deleted afterwards. The probe learns when the
 * connect finishes through a single static event, which is reset at the start of each call.
 */
using Ionic.Zip;
using System;
using System.Net.Mail;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace CrashReporter
{
    public class CrashUploader
    {
        //need all this info for hosting
        private const string MAIL_HOST = "mail.crashreports.example";
        private const int MAIL_PORT = 25;
        private const string MAIL_TO_ADDR = "bugreports@crashreports.example";
        private const string MAIL_FROM_ADDR = "bugreports@crashreports.example";
        private const string MAIL_USER = "bugreports@crashreports.example";
        private const string MAIL_PASS = "<MAIL_PASSWORD>";

        private const string ZIP_FILE = "CrashData.zip";
        private const string ZIP_PASS = "<ZIP_PASSWORD>";

        /// <summary>
        /// ConnectCallback sets this event when BeginConnect completes, whether the connect
        /// succeeded or failed.
        /// </summary>
        private static ManualResetEvent testConnectionEvent = new ManualResetEvent(false);

        public string MailSubject { get; private set; }
        public string MailBody { get; private set; }
        public string UploadDataDirectory { get; private set; }

        public CrashUploader(string subject, string body, string uploadDataDirectory) {
            MailSubject = subject;
            MailBody = body;
            UploadDataDirectory = uploadDataDirectory;
        }


        /// <summary>
        /// Returns true only when the connect completes within 2000 ms and the socket ends up
        /// connected; a timeout, a refused connection or any thrown exception gives false.
        /// </summary>
        public static bool CanConnectToMailServer() {
            try {
                using(TcpClient tmpClient = new TcpClient()) {
                    testConnectionEvent.Reset();
                    tmpClient.BeginConnect(MAIL_HOST, MAIL_PORT, new AsyncCallback(ConnectCallback), null);

                    // On a timeout the method falls through, and the using block disposes the
                    // client while the connect is still pending.
                    if(testConnectionEvent.WaitOne(2000)) {
                        return tmpClient.Connected;
                    }
                }
            } catch {
            }
            return false;
        }

        /// <summary>
        /// Runs on a pool thread and only signals; the waiting caller checks tmpClient.Connected to
        /// learn the outcome.
        /// </summary>
        private static void ConnectCallback(IAsyncResult res) {
            testConnectionEvent.Set();
        }      


        /// <summary>
        /// When the directory has no files, the mail goes out without an attachment. If Send
        /// throws, the delete below is skipped and the report data stays on disk.
        /// </summary>
        public void Upload() {
            MailMessage message = CreateMailMessage();

            if(AnythingToAddToZipFile()) {
                CreateZipFile(UploadDataDirectory, GetZipFilePath());
                // The attachment is read from the fixed zip path, the same path CreateZipFile has
                // just written.
                message.Attachments.Add(new Attachment(GetZipFilePath()));                 
            }
                       
            SmtpClient client = CreateClient();            
            client.Send(message);

            Directory.Delete(UploadDataDirectory, true);
        }


        private bool AnythingToAddToZipFile() {
            if(Directory.Exists(UploadDataDirectory)) {
                // Only top-level files count, so a directory that holds nothing but subfolders is
                // treated as empty.
                if(Directory.GetFiles(UploadDataDirectory).Length > 0) {
                    return true;
                }
            }
            return false;
        }


        private string GetZipFilePath() {
            //the initial zip spot is the same each time. It gets overwritten each time because only the last error is worth showing
            string zipPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ZIP_FILE);
            return zipPath;
        }


        private void CreateZipFile(string directorySrc, string zipDest) {
            // The zip path is fixed, so it would otherwise still hold the previous crash's
            // archive.
            if(File.Exists(zipDest)) {
                File.Delete(zipDest);
            }

            using(ZipFile myZip = new ZipFile()) {
                // Password and Encryption are set before AddDirectory because DotNetZip applies
                // the current settings to entries as they are added.
                myZip.Password = ZIP_PASS;
                myZip.Encryption = EncryptionAlgorithm.WinZipAes256;
                myZip.Name = (zipDest);
                myZip.AddDirectory(directorySrc);
                myZip.Save();
            }            
        }
        
        
        private MailMessage CreateMailMessage() {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(MAIL_FROM_ADDR);
            mail.To.Add(new MailAddress(MAIL_TO_ADDR));
            mail.Subject = MailSubject;
            mail.Body = MailBody;
            return mail;
        }


        private SmtpClient CreateClient() {
            SmtpClient smtp = new SmtpClient();
            smtp.Host = MAIL_HOST;
            smtp.Port = MAIL_PORT;
            smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            // With default credentials off, the explicit account credentials below are used
            // instead of the Windows logon.
            smtp.UseDefaultCredentials = false;
            smtp.Credentials = new System.Net.NetworkCredential(MAIL_USER, MAIL_PASS);
            return smtp;
        }        
    }
}
