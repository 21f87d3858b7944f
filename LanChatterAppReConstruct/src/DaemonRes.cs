using System.Drawing;

namespace LanChatterApp_ReConstruct_
{
    /// <summary>
    /// 窗体资源类：表情按钮的图片（Resources\Laugh.png，空白占位图）
    /// </summary>
    internal static class DaemonRes
    {
        public static Image Laugh
        {
            get
            {
                return Image.FromStream(typeof(DaemonRes).Assembly.GetManifestResourceStream("Laugh.png"));
            }
        }
    }
}
