/*
 * Renders a chat message into a ChatRichTextBox. Each #(n)# token with n from 0 to 49 becomes the
 * picture Face2/n.gif, and the text between tokens is appended as plain text, in order.
 */
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using CSharpWin;

namespace CommonUntility
{
    /// <summary>
    /// 表情解析辅助类
    /// </summary>
    public static class ParseEmotionInsert
    {
        /// <summary>
        /// 表情记号 #(n)#，n 为 Face2 中的表情 0–49
        /// </summary>
        private static readonly Regex emotionToken = new Regex(@"#\(([1-4]?[0-9])\)#");

        /// <summary>
        /// 把消息追加到聊天框：表情记号显示为表情图片，其余为文字
        /// </summary>
        /// <param name="content"></param>
        /// <param name="richTextBox"></param>
        public static void AddContent(string content, ChatRichTextBox richTextBox)
        {
            int textStart = 0;
            foreach (Match token in emotionToken.Matches(content))
            {
                // Appends the text since the previous token. For "a #(49)# b" this is "a ", then
                // 49.gif, then textStart becomes 8 and the tail " b" follows after the loop.
                richTextBox.AppendText(content.Substring(textStart, token.Index - textStart));
                richTextBox.AppendImage(Image.FromFile(Path.Combine("Face2", token.Groups[1].Value + ".gif")));
                textStart = token.Index + token.Length;
            }
            richTextBox.AppendText(content.Substring(textStart));
        }
    }
}
