// Stand-in for the publisher's article web service (SeldeVelArticleService), which can't be had
// here. A console program that serves SOAP 1.1 (document/literal) over HttpListener on this
// machine: the ten methods the program calls, answered from data/articles.xml, plus plain GETs of
// data/images/* and of the update package. SetUserInfo, SetError_New and
// SetApplicationDownloadCount are printed and appended to records.log beside the program.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ArticleService
{
    class Article
    {
        public int Nsid;
        public string Category, Title, Content, Thumb;
        public int ImageCount { get { return Content.Split(new[] { "<img>" }, StringSplitOptions.None).Length - 1; } }
    }

    static class Program
    {
        const string Ns = "http://seldevel.example/articleService/";
        static readonly string[] NewsCategories = { "연예", "스포츠", "라이프", "시사정치" };
        static readonly string Home = AppDomain.CurrentDomain.BaseDirectory;
        static List<Article> articles;

        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"];
            articles = XDocument.Load(Path.Combine(Home, "data", "articles.xml")).Root.Elements("article")
                .Select(a => new Article
                {
                    Nsid = (int)a.Attribute("nsid"),
                    Category = (string)a.Attribute("category"),
                    Thumb = (string)a.Attribute("thumb"),
                    Title = (string)a.Element("title"),
                    Content = (string)a.Element("content"),
                })
                .OrderByDescending(a => a.Nsid).ToList();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("SeldeVelArticleService stand-in on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Serve(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        static void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string root = "http://" + request.Url.Authority + "/";
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            if (request.HttpMethod == "GET")
            {
                string file = path.StartsWith("/images/") ? Path.Combine(Home, "data", "images", Path.GetFileName(path))
                    : path == "/download/" + ConfigurationManager.AppSettings["Package"] ? Path.Combine(Home, Path.GetFileName(path)) : null;
                if (file == null || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                byte[] bytes = File.ReadAllBytes(file);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                return;
            }

            XmlDocument envelope = new XmlDocument();
            envelope.Load(request.InputStream);
            XmlElement call = envelope.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].ChildNodes.OfType<XmlElement>().First();
            Func<string, string> arg = name => call[name, Ns] == null ? "" : call[name, Ns].InnerText;
            Func<string, int> number = name => Convert.ToInt32(arg(name));
            object result = Answer(call.LocalName, arg, number, root);

            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter w = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                w.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                w.WriteStartElement(call.LocalName + "Response", Ns);
                if (result != null)
                {
                    w.WriteStartElement(call.LocalName + "Result", Ns);
                    DataSet ds = result as DataSet;
                    if (ds != null)
                    {
                        ds.WriteXmlSchema(w);
                        ds.WriteXml(w, XmlWriteMode.DiffGram);
                    }
                    else
                    {
                        w.WriteString(result.ToString());
                    }
                    w.WriteEndElement();
                }
                w.WriteEndDocument();
            }
        }

        static object Answer(string method, Func<string, string> arg, Func<string, int> number, string root)
        {
            switch (method)
            {
                case "ArticleListPaging":
                    if (arg("category") == "Today")
                    {
                        DataSet today = new DataSet("NewDataSet");
                        foreach (string category in NewsCategories)
                        {
                            AddRows(today, InList(category).Take(number("pageCount") / 4 + 1), root, false);
                        }
                        return today;
                    }
                    return Page(InList(arg("category")), number("page"), number("pageCount"), root);
                case "ArticlePhotoListPaging":
                    return Page(InList("포토"), number("page"), number("pageCount"), root);
                case "ArticleView":
                    DataSet view = new DataSet("NewDataSet");
                    AddRows(view, articles.Where(a => a.Nsid == number("nsid")), root, true);
                    return view;
                case "GetPrevArticle":
                    return InList(arg("category")).Where(a => a.Nsid > number("nsid")).Select(a => a.Nsid).DefaultIfEmpty(0).Min();
                case "GetNextArticle":
                    return InList(arg("category")).Where(a => a.Nsid < number("nsid")).Select(a => a.Nsid).DefaultIfEmpty(0).Max();
                case "ArticleList":
                    DataSet list = new DataSet("NewDataSet");
                    AddRows(list, InList(arg("category")).Take(number("count")), root, true);
                    return list;
                case "GetCurrentVersionURL":
                    DataSet version = new DataSet("NewDataSet");
                    DataTable table = version.Tables.Add("Table");
                    table.Columns.Add("version");
                    table.Columns.Add("url");
                    table.Rows.Add(ConfigurationManager.AppSettings["Version"], root + "download/" + ConfigurationManager.AppSettings["Package"]);
                    return version;
                case "SetUserInfo":
                case "SetError_New":
                case "SetApplicationDownloadCount":
                    string record = DateTime.Now.ToString("s") + " " + method + " " + string.Join(" | ",
                        new[] { "name", "email", "phoneNumber", "imei", "version", "nsid", "page", "message", "url" }
                        .Where(n => arg(n) != "").Select(n => n + "=" + arg(n)));
                    Console.WriteLine(record);
                    File.AppendAllText(Path.Combine(Home, "records.log"), record + Environment.NewLine);
                    return null;
                default:
                    throw new ArgumentException("unknown method " + method);
            }
        }

        // A category's articles newest first; "포토" is every article that carries a photo.
        static IEnumerable<Article> InList(string category)
        {
            return articles.Where(a => category == "포토" ? a.ImageCount > 0 : a.Category == category);
        }

        // Table 0: one row, column 1 the page count (at least 1); table 1: that page's rows.
        static DataSet Page(IEnumerable<Article> list, int page, int pageCount, string root)
        {
            DataSet ds = new DataSet("NewDataSet");
            DataTable count = ds.Tables.Add("Table");
            count.Columns.Add("totalCount", typeof(int));
            count.Columns.Add("pageCount", typeof(int));
            count.Rows.Add(list.Count(), Math.Max(1, (list.Count() + pageCount - 1) / pageCount));
            AddRows(ds, list.Skip((page - 1) * pageCount).Take(pageCount), root, false);
            return ds;
        }

        static void AddRows(DataSet ds, IEnumerable<Article> rows, string root, bool whole)
        {
            DataTable t = ds.Tables.Add("Table" + ds.Tables.Count);
            t.Columns.Add("nsid", typeof(int));
            t.Columns.Add("title");
            t.Columns.Add("imageThumbURL");
            if (whole)
            {
                t.Columns.Add("content");
                t.Columns.Add("contentImageCount", typeof(int));
            }
            foreach (Article a in rows)
            {
                string thumb = a.Thumb == "" ? "" : root + "images/" + a.Thumb;
                if (whole)
                    t.Rows.Add(a.Nsid, a.Title, thumb, a.Content.Replace("<img>", "<img>" + root + "images/"), a.ImageCount);
                else
                    t.Rows.Add(a.Nsid, a.Title, thumb);
            }
        }
    }
}
