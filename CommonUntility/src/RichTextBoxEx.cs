using System.Windows.Forms;
using System.Drawing;

namespace CommonUntility
{
    /// <summary>
    /// RichTextBox扩展类
    /// 用于定义RichTextBox的扩展方法
    /// </summary>
    public static class RichTextBoxEx
    {
        /// <summary>
        /// 带有颜色参数的AppendText方法
        /// </summary>
        /// <param name="richTextBox"></param>
        /// <param name="content"></param>
        /// <param name="color"></param>
        public static void AppendText(this RichTextBox richTextBox, string content, Color color)
        {
            //追加之前先设置起点为结尾
            richTextBox.SelectionStart = richTextBox.TextLength;
            //长度为0
            richTextBox.SelectionLength = 0;
            //设置字体色
            richTextBox.SelectionColor = color;
            //追加内容
            richTextBox.AppendText(content);
            //追加完内容后，恢复RichTextBox的字体色，否则之后追加的内容也会受所设颜色的影响。
            richTextBox.SelectionColor = richTextBox.ForeColor;
        }
    }
}
