/*
 * Checks the rules behind the chat. They cover how AddContent splits text from faces, that a
 * received payload of any type other than MessageModel is refused, and that a sign-on is answered
 * once per newcomer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonUntility;
using CSharpWin;
using Xunit;

namespace LanChatter.Tests
{
    public class RuleTests
    {
        [Theory]
        [InlineData("#(0)#", "", 1)]
        [InlineData("a #(49)# b #(3)#", "a b", 2)]
        [InlineData("no #(50)# face", "no #(50)# face", 0)]
        [InlineData("open #(3) token", "open #(3) token", 0)]
        public void ParseEmotionInsert_ShowsFacesAsPicturesAndTheRestAsText(string content, string words, int pictures)
        {
            using (Form form = new Form())
            {
                ChatRichTextBox chat = new ChatRichTextBox();
                form.Controls.Add(chat);
                form.Show();

                ParseEmotionInsert.AddContent(content, chat);

                // Each picture leaves a run of spaces in the text, so spaces are collapsed before
                // comparing; "a #(49)# b #(3)#" yields "a b".
                Assert.Equal(words, string.Join(" ", chat.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
                Assert.Equal(pictures, chat.Controls.OfType<PictureBox>().Count());
            }
        }

        [Serializable]
        public class Intruder
        {
            public string Flag = "0x01";
        }

        [Fact]
        public void MessageModelBinder_RefusesAnyOtherType()
        {
            using (TestWindow window = new TestWindow(false))
            {
                MethodInfo deal = typeof(LanChatterApp_ReConstruct_.MainFrm).GetMethod("DealWithAcceptedInfo", BindingFlags.NonPublic | BindingFlags.Instance);
                // Invoke wraps the thrown exception, so the binder's message is read from
                // InnerException.
                TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => deal.Invoke(window.Form, new object[] { Parse.ToByteArray(new Intruder()) }));
                Assert.Contains("Unexpected type", refused.InnerException.Message);
            }
        }

        [Fact]
        public void SignOn_AnswersANewcomerOnceAndAKnownUserNoMore()
        {
            using (TestWindow window = new TestWindow(true))
            {
                Assert.Equal("0x00", window.ReceiveAtPeer().Flag);
                TestWindow.SendToWindow("0x00");
                MessageModel answer = window.ReceiveAtPeer();
                Assert.Equal("0x00", answer.Flag);
                Assert.Equal(window.Form.localIP, answer.UserIp);

                // The same peer signs on again; no answer follows and it stays listed once.
                TestWindow.SendToWindow("0x00");

                Assert.Null(window.ReceiveAtPeer());
                Assert.Equal(1, window.Get<ListBox>("lstUsers").Items.Cast<string>().Count(u => u == "127.0.0.2---peer"));
            }
        }
    }
}
