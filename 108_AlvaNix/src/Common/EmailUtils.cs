/*
 * Builds one UTF-8 mail message and sends it through the SMTP server named by the EmailServer
 * option, with SendEmail passing no attachments. Recipients come from a single string split on
 * separators. Attachments are either each listed file or, when a zip name is given, a zip of the
 * whole directory of the first listed file. That zip is written into a new folder beside that
 * directory.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Net.Mime;
using AlvaNix.BrGlobals;

namespace AlvaNix.Common
{
    public static class EmailUtils
    {
        public static void SendEmail(string fromAddress, string toAddress, string subject, string body)
        {
            EmailUtils.SendEmailWithAttachement(fromAddress, toAddress, subject, body, null);
        }

        public static void SendEmailWithAttachement( string FromAddress, string ToAddress, 
                                                     string Subject, string Body, string[] FileList, string ZipFileName = "")
        {
            SmtpClient smtpClient = new SmtpClient(BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.EmailServer));
            MailAddress from = new MailAddress(FromAddress, FromAddress, System.Text.Encoding.UTF8);
            MailMessage mailMessage = new MailMessage();
            mailMessage.From = from;

            string[] recipientList = ToAddress.Split(new char[] { ',', ';', '\r', '\n', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string recipient in recipientList)
            {
                mailMessage.To.Add(recipient);
            }

            mailMessage.Body = Body;
            mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            mailMessage.Subject = Subject;
            mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;

            if (FileList != null)
            {
                // A blank or whitespace-only zip name attaches each file as it is, and a null
                // FileList attaches nothing at all.
                if (String.IsNullOrWhiteSpace(ZipFileName))
                {
                    foreach (string fileName in FileList)
                    {
                        mailMessage.Attachments.Add(new Attachment(fileName));
                    }
                }
                else
                {
                    if (FileList.Length > 0)
                    {
                        ContentType mediaType = new ContentType("application/zip");
                        string sourcePath = Path.GetDirectoryName(FileList[0]);
                        // The parent path runs up to and including the last backslash, so for
                        // C:\data\out it is C:\data\. The new folder then sits beside the source
                        // folder, which keeps the archive out of the directory being zipped.
                        string parentPath = sourcePath.Substring(0, sourcePath.LastIndexOf("\\") + 1);
                        string destinationDirectory = parentPath + Guid.NewGuid().ToString("N");
                        Directory.CreateDirectory(destinationDirectory);

                        string destinationFile = (destinationDirectory + "\\" + ZipFileName);
                        // Zips everything in the first file's directory, not just the listed
                        // files, and the other entries' directories play no part.
                        ZipFile.CreateFromDirectory(sourcePath, destinationFile);
                        mailMessage.Attachments.Add(new Attachment(destinationFile, mediaType));
                    }
                }
            }

            smtpClient.Send(mailMessage);
        }
    }
}
