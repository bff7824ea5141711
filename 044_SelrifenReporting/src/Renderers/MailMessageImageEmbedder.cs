using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Puts an exported HTML report into a mail body with its pictures carried as inline
    /// attachments: the status icons the e-mail renderers name as "cid:" + ContentPrefix + index,
    /// and every picture the page holds as a data URI. Disposing releases the picture streams, so
    /// the message must be sent first.
    /// </summary>
    public class MailMessageImageEmbedder : IDisposable
    {
        public const string ContentPrefix = "selrifen_icon_";

        private const string MessagePlaceholder = "<!-- MESSAGE PLACEHOLDER -->";

        private static readonly Regex DataUri = new Regex("data:image/(?<type>[a-zA-Z+]+);base64,(?<data>[A-Za-z0-9+/=]+)", RegexOptions.Compiled);

        private readonly List<Stream> streams = new List<Stream>();
        private readonly HashSet<string> embedded = new HashSet<string>();
        private int pictureCount;

        /// <summary>
        /// The status icons, in the order of their cid indexes in EmailHtmlRenderer.GetImageTag.
        /// </summary>
        private static Bitmap StatusIcon(int index)
        {
            switch (index)
            {
                case 0: return Resources.redx;
                case 1: return Resources.greencheck;
                case 2: return Resources.yellowdash;
                case 3: return Resources.graycheck;
                case 4: return Resources.note_18x18;
                case 5: return Resources.ip_failed;
                case 6: return Resources.ip_queued;
                case 7: return Resources.ip_inprogress;
                case 8: return Resources.ip_missedwindow;
                case 9: return Resources.ip_future;
                case 10: return Resources.ip_restarted;
                case 11: return Resources.ip_severed;
                case 12: return Resources.ip_success;
                case 13: return Resources.ip_partial;
                default: return null;
            }
        }

        /// <summary>
        /// The first page (appendToBody false) becomes the body, with the message's text put where
        /// the page holds the message placeholder; a later page (true) has its body content added
        /// to the end of the current body. is2020Export says the page comes from the 2020
        /// renderers, whose status cells name the icons by content id.
        /// </summary>
        public void ConvertHtmlToInline(ref MailMessage message, string html, bool is2020Export, bool appendToBody = false)
        {
            html = html ?? "";
            string body;
            if (!appendToBody || string.IsNullOrEmpty(message.Body))
            {
                body = html.Contains(MessagePlaceholder) ? html.Replace(MessagePlaceholder, message.Body ?? "") : (message.Body ?? "") + html;
            }
            else
            {
                var match = Regex.Match(html, "<body[^>]*>(?<inner>.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                string inner = match.Success ? match.Groups["inner"].Value : html;
                int end = message.Body.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                body = end >= 0 ? message.Body.Insert(end, inner) : message.Body + inner;
            }

            var mail = message;
            body = DataUri.Replace(body, m => "cid:" + AddPicture(mail, Convert.FromBase64String(m.Groups["data"].Value), "image/" + m.Groups["type"].Value));

            if (is2020Export)
            {
                for (int i = 0; i <= 13; i++)
                {
                    string id = ContentPrefix + i;
                    if (embedded.Contains(id) || !body.Contains("cid:" + id + "\"")) continue;
                    using (var icon = StatusIcon(i))
                    using (var png = new MemoryStream())
                    {
                        icon.Save(png, ImageFormat.Png);
                        AddAttachment(mail, png.ToArray(), "image/png", id);
                    }
                }
            }

            message.Body = body;
            message.IsBodyHtml = true;
            message.BodyEncoding = Encoding.UTF8;
        }

        private string AddPicture(MailMessage message, byte[] data, string mediaType)
        {
            string id = ContentPrefix + "picture" + (++pictureCount);
            AddAttachment(message, data, mediaType, id);
            return id;
        }

        private void AddAttachment(MailMessage message, byte[] data, string mediaType, string contentId)
        {
            var stream = new MemoryStream(data);
            streams.Add(stream);
            var attachment = new Attachment(stream, contentId + "." + mediaType.Substring(mediaType.IndexOf('/') + 1), mediaType)
            {
                ContentId = contentId
            };
            attachment.ContentDisposition.Inline = true;
            message.Attachments.Add(attachment);
            embedded.Add(contentId);
        }

        public void Dispose()
        {
            foreach (var stream in streams) stream.Dispose();
            streams.Clear();
        }
    }
}
