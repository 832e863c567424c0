/*
 * Holds the saved state of download tasks: the source, target names, thread count, expected
 * checksum, remote file info, proxy and per-segment progress, plus a wrapper for the whole task
 * list. The types are plain get/set holders for XmlSerializer. The only logic is in the computed
 * properties. URL, FileSize and AcceptRanges read through Location and RemoteFile and fall back to
 * null, 0 and false when those are unset. TmpFileName and ConfigFileName derive a default from
 * FileName on first read.
 */
using System.Collections.Generic;

namespace DownloadMag.Core
{
    /// <summary>
    /// 下载任务的数据,用XmlSerializer保存到任务列表和任务配置文件
    /// </summary>
    public class DTaskData
    {
        /// <summary>
        /// Cached backing value: once it is derived from FileName it is kept, so changing FileName
        /// later leaves the temporary name as it was.
        /// </summary>
        private string m_TmpFileName;
        private string m_ConfigFileName;
        /// <summary>
        /// Created here so a new task has a list to add segments to before any setter runs.
        /// </summary>
        private List<DTaskConfigData> m_TaskConfigDatas = new List<DTaskConfigData>();

        /// <summary>
        /// Defaults are one thread and overwrite mode.
        /// </summary>
        public DTaskData()
        {
            Num = 1;
            SaveMode = true;
        }

        public string Name { get; set; }
        public ResourceLocation Location { get; set; }
        /// <summary>
        /// 下载完成后的文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 线程数
        /// </summary>
        public int Num { get; set; }
        public string URL
        {
            get { return Location == null ? null : Location.URL; }
        }
        /// <summary>
        /// 临时文件名,未设置时为 FileName+".tmp"
        /// </summary>
        public string TmpFileName
        {
            get
            {
                // Derived on first read. With FileName "a.zip" it stores and returns "a.zip.tmp".
                // While FileName is null it returns null and caches nothing, so a later read can
                // still derive the name.
                if (m_TmpFileName == null && FileName != null)
                    m_TmpFileName = FileName + ".tmp";
                return m_TmpFileName;
            }
            set { m_TmpFileName = value; }
        }
        /// <summary>
        /// 任务配置文件名,未设置时为 FileName+".cfg";取得一次之后不再随FileName改变
        /// </summary>
        public string ConfigFileName
        {
            get
            {
                if (m_ConfigFileName == null && FileName != null)
                    m_ConfigFileName = FileName + ".cfg";
                return m_ConfigFileName;
            }
            set { m_ConfigFileName = value; }
        }
        /// <summary>
        /// true:覆盖已存在的文件;false:另取新文件名 name(1).ext
        /// </summary>
        public bool SaveMode { get; set; }
        /// <summary>
        /// 期望的CRC32,0为不校验
        /// </summary>
        public ulong CRC32 { get; set; }
        public string UserInfo { get; set; }
        /// <summary>
        /// 已写入临时文件的字节数
        /// </summary>
        public long DownloadSize { get; set; }
        public long FileSize
        {
            // Returns 0 while no remote info is known, and RemoteFileInfo treats 0 or less as an
            // unknown size.
            get { return RemoteFile == null ? 0 : RemoteFile.FileSize; }
        }
        public bool AcceptRanges
        {
            get { return RemoteFile != null && RemoteFile.AcceptRanges; }
        }
        public RemoteFileInfo RemoteFile { get; set; }
        /// <summary>
        /// 代理设置,null为系统代理
        /// </summary>
        public ProxySettings Proxy { get; set; }
        public List<DTaskConfigData> TaskConfigDatas
        {
            get { return m_TaskConfigDatas; }
            set { m_TaskConfigDatas = value; }
        }
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    public class DTaskDataList
    {
        private List<DTaskData> m_TaskDataList = new List<DTaskData>();
        public List<DTaskData> TaskDataList
        {
            get { return m_TaskDataList; }
            set { m_TaskDataList = value; }
        }
    }

    /// <summary>
    /// 一个分段的数据:起止位置(含结束位置,-1为读到结尾)和已写入文件的字节数
    /// </summary>
    public class DTaskConfigData
    {
        /// <summary>
        /// Offset in the target file where the segment begins; the next write lands at
        /// StartPosition + DownloadSize.
        /// </summary>
        public long StartPosition { get; set; }
        public long EndPosition { get; set; }
        public long DownloadSize { get; set; }
    }

    public class ResourceLocation
    {
        public string URL { get; set; }
        public string Referer { get; set; }
    }

    /// <summary>
    /// 远程文件信息,FileSize小于等于0为未知
    /// </summary>
    public class RemoteFileInfo
    {
        public long FileSize { get; set; }
        public bool AcceptRanges { get; set; }
    }

    /// <summary>
    /// 代理设置,Address 如 http://host:port
    /// </summary>
    public class ProxySettings
    {
        public string Address { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    internal class UserInfo
    {
        private string m_Info;
        public UserInfo(string info)
        {
            m_Info = info;
        }
    }
}
