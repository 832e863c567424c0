namespace MelteLix
{
    /// <summary>
    /// 主窗体只创建它，不再使用。
    /// </summary>
    public class View
    {
        public View()
        {
        }
    }
}
