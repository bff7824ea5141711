/*
 * Shows a user-facing message on the error page based on the exceptions recorded for the current
 * request, logging each one. Page_Load sets the default text and then lets matching exceptions
 * replace it. FormatException turns an exception and its inner chain into nested HTML.
 */
using System;
using System.Web;
using TormeVan.CommonUI;
using Common;
using System.ServiceModel;
using AppServer.FaultContracts;

namespace TormeVan
{
    public partial class Error : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This default stays when no recorded exception matches. InnerText encodes the text,
            // so the resource is shown literally.
            UserText.InnerText = Resources.Exceptions.UnknownException;
            if (HttpContext.Current.AllErrors != null)
            {
                // Each error is checked in turn and later matches overwrite text set by earlier
                // ones, so the last matching exception decides the message.
                foreach (Exception e2 in HttpContext.Current.AllErrors)
                {
                    Log.Error("Displaying exception in Error.aspx", e2);
                    if (ExceptionHelper.FindExceptionOfType<SecurityAccessDeniedException>(e2) != null)
                    {
                        // CRLF becomes "<br/>" so a multi-line resource keeps its line breaks once
                        // rendered as HTML.
                        UserText.InnerHtml = Resources.Exceptions.AccessDenied.Replace("\r\n", "<br/>\r\n");
                    }
                    FaultException<InvalidUIXMLMetadataFault> i = ExceptionHelper.FindExceptionOfType<FaultException<InvalidUIXMLMetadataFault>>(e2);
                    if (i != null)
                    {
                        UserText.InnerHtml =
                            String.Format("Invalid UI meta-data: {0}", i.Detail.Message);
                        // The invalid XML is HTML-encoded so its tags show as text instead of
                        // being parsed as markup.
                        UserDetailText.InnerHtml =
                            String.Format("<h3>Invalid XML:</h3><div style='margin-left:1em;'>{0}</div>",
                                          HttpUtility.HtmlEncode(i.Detail.InvalidXml));
                    }
                }
            }
        }

        string FormatException(Exception ex)
        {
            string e;
            // With a null or empty stack trace, only the type and message are written, with no
            // indented block.
            if (String.IsNullOrEmpty(ex.StackTrace))
            {
                e = String.Format("{0}: {1}<br/>", ex.GetType(), ex.Message);
            }
            else
            {
                e = String.Format("{0}: {1}<br/><div style='margin-left:4em;'>{2}</div><br/>", ex.GetType(), ex.Message, ex.StackTrace.Replace("\r\n", "<br/>\r\n"));
            }
            if (ex.InnerException != null)
            {
                // Recursion appends each inner exception after its outer one, so a chain of three
                // gives three blocks in outer-to-inner order.
                e += "Inner exception " + FormatException(ex.InnerException);
            }
            return e;
        }
    }
}
