using System.IO;

namespace DownloadMag.Core
{
    /// <summary>
    /// Contract that a download protocol implements to open ranged streams and query remote file
    /// details.
    /// </summary>
    public interface IProtocolProvider
    {

		/// <summary>
		/// 初始化协议提供程序。
		/// </summary>
        /// <remarks>
        /// 如果要继承该类，请参考如下几点注意事项：
        /// <list type="bullet">
        /// <item>
        /// <description>
        /// 什么地方不能直接用到
        /// Application.StarupPath,如果这样使用会导致使用这个协议提供程序的程序加载的资源文件
        /// 为该程序的资源文件，从而导致访问不到预先设置的资源。
		/// 必须用到如下方法使用：
		/// </description>
		/// <description>
        /// System.Reflection.Assembly.GetCallingAssembly().Location ,
		/// 再通过Path.GetDirectoryName取得调用该方法的程序集所在路径
        /// </description>
        /// </item>
        /// </list>
        /// </remarks>
		void Initialize();

        /// <summary>
        /// 创建流
        /// </summary>
        /// <param name="location">资源地址</param>
        /// <param name="proxy">代理设置,如果为null，则用GetSystemWebProxy()</param>
        /// <param name="initialPosition">初始位置</param>
        /// <param name="endPosition">结束位置</param>
        /// <returns></returns>
        Stream CreateStream(ResourceLocation location,
                ProxySettings proxy,
                long initialPosition, long endPosition
            );

        /// <summary>
        /// 获取远程文件信息
        /// </summary>
        /// <param name="location">资源地址</param>
        /// <param name="proxy">代理设置,如果为null，则用GetSystemWebProxy()</param>
        /// <param name="stream">输出文件流</param>
        /// <returns></returns>
        RemoteFileInfo GetFileInfo(ResourceLocation location,
            ProxySettings proxy,
            out Stream stream
        );
    }
}
