// Stand-in for the third-party CSharpWin.ChatRichTextBox control, which no package registry serves.
// A RichTextBox plus the one member the project calls on top of it, AppendImage. Mono's RichTextBox
// shows no picture put into its text, so each picture is a PictureBox child kept over a gap of
// spaces at its place in the text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CSharpWin
{
    public class ChatRichTextBox : RichTextBox
    {
        private readonly Dictionary<PictureBox, int> images = new Dictionary<PictureBox, int>();

        /// <summary>
        /// Puts the picture into the text at its end, one line high.
        /// </summary>
        public void AppendImage(Image image)
        {
            PictureBox picture = new PictureBox();
            picture.Image = image;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Size = new Size(Font.Height, Font.Height);
            int index = TextLength;
            images.Add(picture, index);
            AppendText("  ");
            int spaceWidth = GetPositionFromCharIndex(index + 1).X - GetPositionFromCharIndex(index).X;
            AppendText(new string(' ', picture.Width / Math.Max(spaceWidth, 1)));
            Controls.Add(picture);
            PlaceImages();
        }

        protected override void OnVScroll(EventArgs e)
        {
            base.OnVScroll(e);
            PlaceImages();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PlaceImages();
        }

        private void PlaceImages()
        {
            foreach (KeyValuePair<PictureBox, int> image in images)
            {
                image.Key.Location = GetPositionFromCharIndex(image.Value);
            }
        }
    }
}
