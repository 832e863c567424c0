/*
 * Opens HTTP and HTTPS streams for the downloader. ProtocolProviderFactory picks a provider by URL
 * scheme. The provider builds a request with the optional Referer and proxy. It then either probes
 * the file with a plain GET that reports size and range support and hands back the body, or it
 * requests a byte range and returns that body stream.
 */
using System;
using System.IO;
using System.Net;

namespace DownloadMag.Core
{
    /// <summary>
    /// HTTP/HTTPS 协议提供程序
    /// </summary>
    public class HttpProtocolProvider : IProtocolProvider
    {
        public void Initialize()
        {
        }

        private HttpWebRequest CreateRequest(ResourceLocation location, ProxySettings proxy)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location.URL);
            if (!string.IsNullOrEmpty(location.Referer))
                request.Referer = location.Referer;
            // A null setting or an empty address falls back to the system proxy. Credentials are
            // attached only when a user name is given.
            if (proxy == null || string.IsNullOrEmpty(proxy.Address))
            {
                request.Proxy = WebRequest.GetSystemWebProxy();
            }
            else
            {
                WebProxy webProxy = new WebProxy(proxy.Address);
                if (!string.IsNullOrEmpty(proxy.UserName))
                    webProxy.Credentials = new NetworkCredential(proxy.UserName, proxy.Password);
                request.Proxy = webProxy;
            }
            return request;
        }

        /// <summary>
        /// 请求 [initialPosition, endPosition] 的数据(含结束位置),endPosition小于0时读到结尾
        /// </summary>
        public Stream CreateStream(ResourceLocation location, ProxySettings proxy, long initialPosition, long endPosition)
        {
            HttpWebRequest request = CreateRequest(location, proxy);
            // The range is inclusive: start 100 and end 199 asks for 100 bytes. A negative end
            // with a start above 0 sends an open-ended range. Start 0 with no end sends no Range
            // header and fetches the whole file.
            if (endPosition >= 0)
                request.AddRange(initialPosition, endPosition);
            else if (initialPosition > 0)
                request.AddRange(initialPosition);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // 服务器忽略Range时返回的是整个文件,不能写到这个分段的位置
            if (initialPosition > 0 && response.StatusCode != HttpStatusCode.PartialContent)
            {
                response.Close();
                throw new WebException("服务器不支持分段下载: " + location.URL);
            }
            return response.GetResponseStream();
        }

        public RemoteFileInfo GetFileInfo(ResourceLocation location, ProxySettings proxy, out Stream stream)
        {
            // No Range header is sent. The caller keeps reading the body from the returned stream
            // instead of opening a second connection. ContentLength is -1 when the server omits
            // it, which FileSize treats as unknown.
            HttpWebResponse response = (HttpWebResponse)CreateRequest(location, proxy).GetResponse();
            RemoteFileInfo info = new RemoteFileInfo();
            info.FileSize = response.ContentLength;
            // Range support is assumed either from a 206 reply or from an Accept-Ranges value of
            // "bytes", compared ignoring case.
            info.AcceptRanges = response.StatusCode == HttpStatusCode.PartialContent
                || string.Equals(response.Headers["Accept-Ranges"], "bytes", StringComparison.OrdinalIgnoreCase);
            stream = response.GetResponseStream();
            return info;
        }
    }

    /// <summary>
    /// 按URL的协议选择协议提供程序
    /// </summary>
    internal static class ProtocolProviderFactory
    {
        public static IProtocolProvider GetProvider(string url)
        {
            // new Uri throws on a relative or malformed URL, and any scheme other than http or
            // https ends in NotSupportedException.
            string scheme = new Uri(url).Scheme;
            if (scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps)
            {
                IProtocolProvider provider = new HttpProtocolProvider();
                provider.Initialize();
                return provider;
            }
            throw new NotSupportedException("不支持的协议: " + scheme);
        }
    }
}
