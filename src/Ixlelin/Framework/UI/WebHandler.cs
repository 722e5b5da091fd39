/*
 * Maps a request path to a screen class by its file name, then drives that screen through init,
 * processing and HTML rendering into the response.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Serves a screen: NAME.aspx creates Ixlelin.UserPanel.NAMEUI and runs OnInit, Process and Render.
    /// </summary>
    public class WebHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            string lcPage = Path.GetFileNameWithoutExtension(objHttpContext.Request.FilePath);
            // For Orders.aspx this loads Ixlelin.UserPanel.OrdersUI. The throw flag makes an
            // unknown page fail with an exception, and the cast requires the class to be a
            // BaseAction.
            BaseAction objAction = (BaseAction)Activator.CreateInstance(Type.GetType("Ixlelin.UserPanel." + lcPage + "UI", true));
            objHttpContext.Response.ContentType = "text/html";
            objAction.OnInit(objHttpContext);
            objAction.Process();
            HtmlTextWriter objWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            objAction.Render(objWriter);
            objWriter.Flush();
        }
    }
}
