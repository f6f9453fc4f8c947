<%@ WebHandler Language="C#" Class="Check" %>
// Tells whether an attached file in DirectMsgAttachPath is a CCD: Check.ashx?file=NAME
public class Check : System.Web.IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(System.Web.HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        context.Response.Write(new CCD.CDADocImport().CheckXMlTypeofCCD(context.Request.QueryString["file"]));
    }
}
