/*
 * End-to-end tests that drive a shown MainFrm through TestWindow, exchanging serialized
 * MessageModel datagrams over loopback UDP. Tests with a peer read what the window sends on port
 * 11011. Every test injects messages into the window's port 11010, then polls the message loop
 * until the lists, log or chat box change. Here flag 0x00 is a sign-on, 0x01 chat text and 0x03 a
 * sign-off.
 */
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using CommonUntility;
using CSharpWin;
using Xunit;

namespace LanChatter.Tests
{
    public class JobTests
    {
        [Fact]
        public void Start_OpensTheWindowListeningOnUdp11010()
        {
            using (TestWindow window = new TestWindow(false))
            {
                Assert.Equal("Lan Chatter", window.Form.Text.Trim());
                Assert.True(window.Form.Visible);
                // TestWindow sets MainFrm.lanPort to 11010 before building the form, so its
                // listening socket is bound there.
                Assert.Equal(11010, ((IPEndPoint)window.Form.listenClient.Client.LocalEndPoint).Port);
            }
        }

        [Fact]
        public void SignOn_ListsAndLogsItselfOnce()
        {
            using (TestWindow window = new TestWindow(false))
            {
                ListBox users = window.Get<ListBox>("lstUsers");
                ListBox log = window.Get<ListBox>("lsbLog");
                string self = $"{GetLocalIPandName.getLocalIP()}---{GetLocalIPandName.getLocalName()}";
                // The first list entry is not a user and is skipped. With no peer, lanPort stays
                // 11010, so the window's own sign-on comes back to its listener and it must appear
                // exactly once.
                TestWindow.Pump(() => users.Items.Count > 1);
                Assert.Equal(new[] { self }, users.Items.Cast<string>().Skip(1));
                Assert.Equal(new[] { $"User[{GetLocalIPandName.getLocalIP()}] is online now!" }, log.Items.Cast<string>());
            }
        }

        [Fact]
        public void Send_GoesToEachListedUserButItselfAndShowsUnderGreenTitle()
        {
            using (TestWindow window = new TestWindow(true))
            {
                Assert.Equal("0x00", window.ReceiveAtPeer().Flag);
                ListBox users = window.Get<ListBox>("lstUsers");
                TestWindow.SendToWindow("0x00");
                // A second sign-on claims the window's own IP and name, so the list holds its
                // first entry, the peer and the window itself.
                TestWindow.SendToWindow("0x00", null, window.Form.localIP, window.Form.localName);
                TestWindow.Pump(() => users.Items.Count == 3);
                // Drains the answers to those sign-ons so that only the chat message is read next.
                while (window.ReceiveAtPeer() != null) { }
                TextBox sendBox = window.Get<TextBox>("rSendContent");
                ChatRichTextBox chat = window.Get<ChatRichTextBox>("rAllContent");
                sendBox.Text = "hi #(3)# you";

                TestWindow.Click(window.Get<Button>("btnSend"));

                MessageModel sent = window.ReceiveAtPeer();
                Assert.Equal("0x01", sent.Flag);
                Assert.Equal("hi #(3)# you", sent.MsgContent);
                // Peer listens on every address of port 11011, so a copy sent to the window's own
                // IP would also land here; null means exactly one copy went out.
                Assert.Null(window.ReceiveAtPeer());
                Assert.Equal("", sendBox.Text);
                // The title line holds the sender's IP followed by four spaces; selecting just the
                // IP lets its colour be read.
                chat.Select(chat.Text.IndexOf(window.Form.localIP + "    "), window.Form.localIP.Length);
                Assert.Equal(Color.Green.ToArgb(), chat.SelectionColor.ToArgb());
                // The message follows on the third line, with #(3)# shown as the only picture.
                Assert.StartsWith("hi ", chat.Lines[2]);
                Assert.Single(chat.Controls.OfType<PictureBox>());

                sendBox.Text = "";
                // An empty box raises a message box captioned Notification and sends nothing.
                Assert.Equal("Notification", TestWindow.CloseMessageBox(() => TestWindow.Click(window.Get<Button>("btnSend"))));
                Assert.Null(window.ReceiveAtPeer());
            }
        }

        [Fact]
        public void Receive_ShowsPeerTextUnderBlueTitleWithFaces()
        {
            using (TestWindow window = new TestWindow(false))
            {
                ChatRichTextBox chat = window.Get<ChatRichTextBox>("rAllContent");
                TestWindow.SendToWindow("0x01", "yo #(5)# there");
                TestWindow.Pump(() => chat.Text.Contains("there"));
                chat.Select(chat.Text.IndexOf("127.0.0.2    "), 9);
                Assert.Equal(Color.Blue.ToArgb(), chat.SelectionColor.ToArgb());
                Assert.StartsWith("yo ", chat.Lines[2]);
                Assert.EndsWith(" there", chat.Lines[2]);
                Assert.Single(chat.Controls.OfType<PictureBox>());
            }
        }

        [Fact]
        public void Faces_PanelTogglesAndAFaceGoesIntoTheSendBox()
        {
            using (TestWindow window = new TestWindow(false))
            {
                Panel faces = window.Get<Panel>("panImg");
                // One face picture for each number from 0 to 49 that the emotion token accepts.
                Assert.Equal(50, faces.Controls.Count);
                TestWindow.Click(window.Get<PictureBox>("picEmotion"));
                Assert.True(faces.Visible);

                // Clicking the face at index 7 inserts #(7)# and hides the panel.
                TestWindow.Click(faces.Controls[7]);

                Assert.Equal("#(7)#", window.Get<TextBox>("rSendContent").Text);
                Assert.False(faces.Visible);
            }
        }

        [Fact]
        public void SignOff_IsBroadcastAndAPeerIsRemoved()
        {
            using (TestWindow window = new TestWindow(true))
            {
                ListBox users = window.Get<ListBox>("lstUsers");
                ListBox log = window.Get<ListBox>("lsbLog");
                TestWindow.SendToWindow("0x00");
                TestWindow.Pump(() => users.Items.Count == 2);

                // The peer's sign-off shows a message box. CloseMessageBox closes it and returns
                // its caption, which is non-null only if a box appeared.
                Assert.NotNull(TestWindow.CloseMessageBox(() => TestWindow.SendToWindow("0x03")));
                TestWindow.Pump(() => users.Items.Count == 1);

                Assert.DoesNotContain("127.0.0.2---peer", users.Items.Cast<string>());
                Assert.Equal("User[127.0.0.2] is offline now!", log.Items.Cast<string>().Last());
                while (window.ReceiveAtPeer() != null) { }
                // SendInfoOffline is non-public and is called by reflection. The sign-off it sends
                // carries the window's own IP.
                window.Call("SendInfoOffline");
                MessageModel offline = window.ReceiveAtPeer();
                Assert.Equal("0x03", offline.Flag);
                Assert.Equal(window.Form.localIP, offline.UserIp);
            }
        }

        [Fact]
        public void Library_SendInfoToAllSendsTextToTheEndPoint()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndPoint as
            // the destination.
            using (UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (UdpClient sender = new UdpClient())
            {
                IPEndPoint to = (IPEndPoint)receiver.Client.LocalEndPoint;
                SendInfoByIEP.SendInfoToAll(sender, "hello peers", to);
                // Passes only if the helper encodes the string the way Encoding.Default does for
                // this ASCII text.
                Assert.Equal("hello peers", Encoding.Default.GetString(receiver.Receive(ref to)));
            }
        }
    }
}
