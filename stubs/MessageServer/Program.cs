// A stand-in for the outside OA, OC, IM and CAS servers that JalriMex.ApplicationServices calls
// (IOAService, IOCService, IMService); the real ones can't be had. One process on 127.0.0.1 answers
// the operations the code calls: SOAP 1.1 for the .asmx proxies (ICUObj, DataSvc, MessageWS,
// ImMessageService) on any path, the CAS page .../serviceValidate.ashx (ticket "ST-" + a user code
// of its directory), and IM's IHttpMsg.SendMsgData (WSHttpBinding without security) at /IM.
// It keeps and prints what it is sent, and serves its own small OA directory for GetAllData.
// Start: mono MessageServer.exe [port]   (port 8090 if none is given)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace MessageServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8090);
            Console.WriteLine("MessageServer on " + server.BaseUrl + " (IM at " + server.BaseUrl + "IM)");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// One call that reached the stand-in: the operation and its parameters (arrays joined by ",").
    /// </summary>
    public class Message
    {
        public string Operation { get; set; }
        public Dictionary<string, string> Values { get; set; }
    }

    [ServiceContract(Namespace = "http://www.imservice.example")]
    public interface IHttpMsg
    {
        [OperationContract]
        void SendMsgData(string key, string fromUserId, string[] toUserIds, string msg, int msgType);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class Server : IHttpMsg, IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        // The OA directory: departments (id, name, parent) and users (code, name, department, SIP).
        static readonly string[][] Depts = { new[] { "D01", "总部", "" }, new[] { "D02", "财务部", "D01" }, new[] { "D03", "信息部", "D01" } };
        static readonly string[][] Users = { new[] { "U001", "张三", "D02", "zhangsan" }, new[] { "U002", "李四", "D02", "lisi" }, new[] { "U003", "王五", "D03", "wangwu" } };

        readonly HttpListener listener = new HttpListener();
        readonly ServiceHost host;
        public List<Message> Received { get; } = new List<Message>();
        public string BaseUrl { get; }

        public Server(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
            host = new ServiceHost(this);
            // What WSHttpBinding without security sends (SOAP 1.2, WS-Addressing), on a transport that
            // compares host names exactly: Mono's WSHttpBinding listens on every address, and its
            // transaction flow element leaves a transaction current on the thread that opens the host.
            CustomBinding binding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8),
                new HttpTransportBindingElement { HostNameComparisonMode = HostNameComparisonMode.Exact });
            host.AddServiceEndpoint(typeof(IHttpMsg), binding, BaseUrl + "IM");
            host.Open();
        }

        public void SendMsgData(string key, string fromUserId, string[] toUserIds, string msg, int msgType)
        {
            Keep("SendMsgData", new Dictionary<string, string> { { "key", key }, { "fromUserId", fromUserId },
                { "toUserIds", string.Join(",", toUserIds) }, { "msg", msg }, { "msgType", msgType.ToString() } });
        }

        void Keep(string operation, Dictionary<string, string> values)
        {
            lock (Received) Received.Add(new Message { Operation = operation, Values = values });
            Console.WriteLine(operation + ": " + string.Join("; ", values.Select(v => v.Key + "=" + v.Value)));
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (HttpListenerException) { return; }
                string body;
                try { body = Answer(context.Request); context.Response.ContentType = "text/xml; charset=utf-8"; }
                catch (Exception ex) { body = ex.Message; context.Response.StatusCode = 500; }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        string Answer(HttpListenerRequest request)
        {
            if (request.Url.AbsolutePath.EndsWith("serviceValidate.ashx"))
            {
                string ticket = request.QueryString["ticket"] ?? "";
                Keep("serviceValidate", new Dictionary<string, string> { { "ticket", ticket } });
                string[] user = Users.FirstOrDefault(u => "ST-" + u[0] == ticket);
                if (user == null) return "ValidateTicket fail";
                XNamespace cas = "http://www.yale.edu/tp/cas";
                return new XElement(cas + "serviceResponse", new XAttribute(XNamespace.Xmlns + "cas", cas),
                    new XElement(cas + "authenticationSuccess", new XElement(cas + "user", user[0]))).ToString();
            }
            XElement call = XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First();
            string op = call.Name.LocalName;
            XNamespace ns = call.Name.Namespace;
            Dictionary<string, string> values = call.Elements().ToDictionary(e => e.Name.LocalName,
                e => e.HasElements ? string.Join(",", e.Elements().Select(x => x.Value)) : e.Value);
            Keep(op, values);
            object result;
            switch (op)
            {
                case "SendICUMsgByCode": // 0: sent to known users
                    bool known = values["strToUserCodes"].Split(',').All(c => Users.Any(u => u[0] == c));
                    result = new object[] { new XElement(ns + "SendICUMsgByCodeResult", known ? 0 : -1), new XElement(ns + "strICU", values["strICU"]) };
                    break;
                case "GetAllData": // "d": departments, "u": users
                    XElement root = values["strType"] == "d"
                        ? new XElement("root", Depts.Select(d => new XElement("Dept", new XElement("DeptID", d[0]), new XElement("DeptName", d[1]), new XElement("ParentID", d[2]))))
                        : new XElement("root", Users.Select(u => new XElement("User", new XElement("UserCode", u[0]), new XElement("UserName", u[1]), new XElement("DeptID", u[2]), new XElement("SIP", u[3]))));
                    result = new XElement(ns + "GetAllDataResult", new XElement(ns + "XML", root.ToString(SaveOptions.DisableFormatting)));
                    break;
                case "GetUserADObject":
                    string[] ad = Users.FirstOrDefault(u => u[3] == values["sip"]);
                    result = ad == null ? null : new XElement(ns + "GetUserADObjectResult", new XElement(ns + "DisplayName", ad[1]),
                        new XElement(ns + "DistinguishedName", "CN=" + ad[1] + ",OU=" + ad[2]), new XElement(ns + "SurName", ad[1].Substring(0, 1)),
                        new XElement(ns + "Name", ad[0]), new XElement(ns + "SIP", ad[3]));
                    break;
                case "SendOneMessage2":
                    result = null;
                    break;
                default: // ImMessageService: every operation returns a string
                    result = new XElement(ns + (op + "Result"), "0");
                    break;
            }
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", new XElement(ns + (op + "Response"), result)))).ToString();
        }

        public void Dispose()
        {
            host.Close();
            listener.Close();
        }
    }
}
