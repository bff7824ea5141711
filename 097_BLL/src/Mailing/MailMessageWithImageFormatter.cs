using System;

namespace BLL.Mailing
{
    public class MailMessageWithImageFormatter
    {
        /// <summary>
        /// Return an HTML with an image in Base64 encoded
        /// </summary>
        /// <param name="messageBody">The email message body</param>
        /// <param name="imageBase64">The image</param>
        /// <returns>Html with the image embedded</returns>
        public static string GetHtmlWithImageAsBase64(int idDashboard, string messageBody, string imageBase64)
        {
            string htmlWithImage = "";

            string urlDestination = DashboardBuildUrlToDirectAccess.BuildUrlToDirectAccess(idDashboard);
            messageBody = messageBody ?? "";
            // Newlines become <br /> here. The helpers repeat the replacement, but it has no
            // further effect because no newlines remain.
            messageBody = messageBody.Replace("\n", "<br />");

            if (string.IsNullOrEmpty(urlDestination))
            {
                htmlWithImage = getHtmlWithImageAsBase64WithoutLink(messageBody, imageBase64);
            }
            else
            {
                htmlWithImage = getHtmlWithImageAsBase64WithLink(messageBody, imageBase64, urlDestination);
            }

            return htmlWithImage;
        }

        /// <summary>
        /// Return the HTML with the image encoded in Base64 and with a LINK around the Image
        /// </summary>
        /// <param name="messageBody">The message body</param>
        /// <param name="imageBase64">The image</param>
        /// <param name="urlDestination">The URL Destination for the image</param>
        /// <returns>Html with an image with a link for an URL</returns>
        private static string getHtmlWithImageAsBase64WithLink(string messageBody, string imageBase64, string urlDestination)
        {
            // The body is inserted as raw HTML without encoding. The placeholders are {0} for the
            // image, {1} for the URL, and {2} for the body.
            string html = @"
<html>

<style>
</style>

<body>

    <div>
        {2}
    </div>
    <div>&nbsp;</div>
    <div>
        <a href='{1}' title='Click to see the dashboard on Selrifen'>
            <img src='data:image/png;base64,{0}' style='width: 100%; max-width: 1024px;' />
        </a>
    </div>

</body>
</html>
";
            messageBody = messageBody.Replace("\n", "<br />");
            // Braces in the body are only text arguments and do not affect formatting. Literal
            // braces in the template would need doubling.
            html = string.Format(html, imageBase64, urlDestination, messageBody);
            return html;
        }

        /// <summary>
        /// Return the HTML with the image encoded in Base64
        /// </summary>
        /// <param name="messageBody">The message body</param>
        /// <param name="imageBase64">The image</param>
        /// <returns>Html with an image</returns>
        private static string getHtmlWithImageAsBase64WithoutLink(string messageBody, string imageBase64)
        {
            // The placeholders are {0} for the image and {1} for the body.
            string html = @"
<html>

<style>
</style>

<body>

    <div>
        {1}
    </div>
    <div>&nbsp;</div>
    <div>
        <img src='data:image/png;base64,{0}' style='width: 100%; max-width: 1024px;' />
    </div>

</body>
</html>
";
            messageBody = messageBody.Replace("\n", "<br />");
            html = string.Format(html, imageBase64, messageBody);
            return html;
        }
    }
}
