/*
 * A typed SOAP client for the article web service. Each public method passes its arguments, in
 * parameter order, to SoapHttpClientProtocol.Invoke as one document/literal call. The DataSet and
 * int methods cast the first returned value, while the void methods ignore any reply. The endpoint
 * is read once from appSettings into a static field and copied into Url by the constructor; a
 * missing key leaves Url null.
 */
using System.Configuration;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace SeldeVel.articleService
{
    /// <summary>
    /// 기사 웹서비스 클라이언트 (SOAP 1.1, document/literal). 주소는 SeldeVel.exe.config 의 appSettings.
    /// </summary>
    [WebServiceBinding(Name = "SeldeVelArticleServiceSoap", Namespace = SeldeVelArticleService.Namespace)]
    public class SeldeVelArticleService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Serves both as the binding namespace and as the prefix of every SOAPAction, for example
        /// Namespace + "ArticleView", so it must match the server's namespace exactly.
        /// </summary>
        public const string Namespace = "http://seldevel.example/articleService/";

        // 설정은 처음 한 번 읽는다 (SoapHttpClientProtocol 이 설정을 다시 불러오기 전에)
        static readonly string ServiceUrl = ConfigurationManager.AppSettings["SeldeVel.articleService.SeldeVelArticleService"];

        public SeldeVelArticleService()
        {
            this.Url = ServiceUrl;
        }

        [SoapDocumentMethod(Namespace + "ArticleListPaging")]
        public DataSet ArticleListPaging(string category, int page, int pageCount)
        {
            // Invoke pairs the object array with the method's parameters by position, so the array
            // order must follow the signature. The method's return value is element 0 of the
            // result.
            return (DataSet)this.Invoke("ArticleListPaging", new object[] { category, page, pageCount })[0];
        }

        [SoapDocumentMethod(Namespace + "ArticlePhotoListPaging")]
        public DataSet ArticlePhotoListPaging(int page, int pageCount)
        {
            return (DataSet)this.Invoke("ArticlePhotoListPaging", new object[] { page, pageCount })[0];
        }

        [SoapDocumentMethod(Namespace + "ArticleView")]
        public DataSet ArticleView(int nsid, string category)
        {
            return (DataSet)this.Invoke("ArticleView", new object[] { nsid, category })[0];
        }

        [SoapDocumentMethod(Namespace + "GetPrevArticle")]
        public int GetPrevArticle(int nsid, string category)
        {
            return (int)this.Invoke("GetPrevArticle", new object[] { nsid, category })[0];
        }

        [SoapDocumentMethod(Namespace + "GetNextArticle")]
        public int GetNextArticle(int nsid, string category)
        {
            return (int)this.Invoke("GetNextArticle", new object[] { nsid, category })[0];
        }

        [SoapDocumentMethod(Namespace + "ArticleList")]
        public DataSet ArticleList(string category, int count)
        {
            return (DataSet)this.Invoke("ArticleList", new object[] { category, count })[0];
        }

        [SoapDocumentMethod(Namespace + "GetCurrentVersionURL")]
        public DataSet GetCurrentVersionURL()
        {
            // The operation takes no arguments, so an empty array is sent.
            return (DataSet)this.Invoke("GetCurrentVersionURL", new object[0])[0];
        }

        [SoapDocumentMethod(Namespace + "SetApplicationDownloadCount")]
        public void SetApplicationDownloadCount(string version, string url)
        {
            // No return value is read; the call only delivers the arguments.
            this.Invoke("SetApplicationDownloadCount", new object[] { version, url });
        }

        [SoapDocumentMethod(Namespace + "SetUserInfo")]
        public void SetUserInfo(string name, string email, string phoneNumber, string imei, string version)
        {
            this.Invoke("SetUserInfo", new object[] { name, email, phoneNumber, imei, version });
        }

        [SoapDocumentMethod(Namespace + "SetError_New")]
        public void SetError_New(string phoneNumber, string nsid, string page, string message)
        {
            this.Invoke("SetError_New", new object[] { phoneNumber, nsid, page, message });
        }
    }
}
