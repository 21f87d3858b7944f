/*
 * Runs a peer-to-peer LAN chat window over UDP. On load, the shared `listenClient` (bound to
 * `lanPort`) gets broadcast enabled, a background thread starts receiving, and a "0x00" presence
 * message is broadcast. Each datagram is deserialized into a `MessageModel` and handled by its
 * `Flag`: "0x00" lists a new user and replies directly to them, "0x01" shows a chat message, and
 * "0x03" removes a user. The `lstUsers` entries, formatted "ip---name", are both the display and
 * the recipient list for outgoing chat. Closing the form broadcasts "0x03" and ends the process.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CSharpWin;
using CommonUntility;

namespace LanChatterApp_ReConstruct_
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Used both to bind the listener and as the destination port of every send, so all peers
        /// must use the same value.
        /// </summary>
        public static int lanPort = 11010;
        public IPEndPoint iep;
        /// <summary>
        /// Parsed while the form is constructed, so a missing or malformed setting makes
        /// construction fail.
        /// </summary>
        public IPAddress broadIPAddress = IPAddress.Parse(ConfigurationManager.AppSettings["broadIPAddress"]);// broadcast ip, set in App.config

        #region local variable
        public string localIP;
        public string localName;
        public string remoteIP;
        public string remoteName;
        #endregion
        /// <summary>
        /// Bound to `lanPort` at construction; it receives all traffic and also sends the presence
        /// broadcasts and replies.
        /// </summary>
        public UdpClient listenClient = new UdpClient(lanPort);//udp listen client

        /// <summary>
        /// Keeps the receive loop running; it is set to true before the thread starts.
        /// </summary>
        public bool isRun = false;
        public bool flag = false;
        /// <summary>
        /// Mirrors the visibility of `panImg`: toggled by the face icon and cleared when a face is
        /// picked.
        /// </summary>
        public bool emotionFlag = false;

        public MainFrm()
        {
            InitializeComponent();
        }

        //Add TextContent
        private void AddTextBox(string info, int titleOrContentFlag, int selfOrOthersFlag)
        {
            //Text style
            if (1 == titleOrContentFlag)
            {
                // With `titleOrContentFlag` 1, the text is a header line: green for your own
                // messages (`selfOrOthersFlag` 1) and blue for others. Flag 2 is black body text;
                // any other flag value appends nothing.
                if (1 == selfOrOthersFlag)
                {
                    rAllContent.AppendText(info, Color.Green);
                }
                else
                {
                    rAllContent.AppendText(info, Color.Blue);
                }
            }
            else if (2 == titleOrContentFlag)
            {
                rAllContent.AppendText(info, Color.Black);
            }
        }

        /// <summary>
        /// Broadcast is enabled and `iep` is built before `SendInfoOnline` sends to `iep`, and the
        /// listener is started before that announcement.
        /// </summary>
        private void mainFrm_Load(object sender, EventArgs e)
        {
            listenClient.EnableBroadcast = true;
            iep = new IPEndPoint(broadIPAddress, lanPort);
            // The header occupies index 0. The `FindString` checks below treat index 0 as "not
            // found", and `SendInfo` skips this row because it contains no '.'.
            lstUsers.Items.Add("       Computer IP---Computer Name");

            OpenListeningThread();
            SendInfoOnline();

            LoadingEmotion();

        }

        #region loading the emotion
        /// <summary>
        /// Builds a 5×10 grid of 24-pixel faces that exactly fills the 240×120 panel. Example: row
        /// 2, column 3 gives number 23, loads Face2/23.gif relative to the working directory, sits
        /// at Top 48 and Left 72, and has the tag "#(23)#". A missing file makes `Image.FromFile`
        /// throw.
        /// </summary>
        private void LoadingEmotion()
        {
            PictureBox[,] pic = new PictureBox[5, 10];
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    // Declared inside the loop, so each click handler captures its own number
                    // rather than the final one.
                    int emotionSequenceCount = i * 10 + j;
                    pic[i, j] = new PictureBox();
                    pic[i, j].Height = pic[i, j].Width = 24;
                    pic[i, j].Image = Image.FromFile(Path.Combine("Face2", emotionSequenceCount + ".gif"));
                    pic[i, j].Top = i * 24;
                    pic[i, j].Left = j * 24;
                    pic[i, j].Tag = "#(" + emotionSequenceCount + ")#";
                    pic[i, j].Parent = panImg;
                    pic[i, j].Click += (object sender, EventArgs e) =>
                    {
                        // Inserts the face token into the input box; `ParseEmotionInsert` later
                        // turns such tokens back into images.
                        rSendContent.AppendText("#(" + emotionSequenceCount + ")#");
                        emotionFlag = false;
                        panImg.Visible = emotionFlag;
                    };
                    panImg.Controls.Add(pic[i, j]);
                }
            }

        }
        #endregion


        #region Open a listening thread 
        /// <summary>
        /// The thread blocks in `Receive`. A failure on one datagram, including a rejected type
        /// from `DealWithAcceptedInfo`, is shown in a message box and the loop continues.
        /// </summary>
        private void OpenListeningThread()
        {
            isRun = true;
            Thread thread = new Thread(() =>
            {
                // `Receive` overwrites this endpoint with the sender's address, so its starting
                // value does not matter.
                IPEndPoint recvedIPEndpoint = new IPEndPoint(broadIPAddress, lanPort);
                try
                {
                    while (isRun)
                    {
                        byte[] recData;
                        try
                        {
                            recData = listenClient.Receive(ref recvedIPEndpoint);
                            DealWithAcceptedInfo(recData);
                        }
                        catch (System.Exception err)
                        {
                            MessageBox.Show(err.Message);
                        }
                    }
                    //close the udp connection when client closed
                    listenClient.Close();
                    isRun = false;
                }
                catch (SocketException sErr)
                {
                    // Errors outside the per-datagram handler are rethrown carrying only their
                    // message.
                    throw new Exception(sErr.Message);
                }
                catch (ObjectDisposedException obeErr)
                {
                    throw new Exception(obeErr.Message);
                }
                catch (InvalidOperationException ioErr)
                {
                    throw new Exception(ioErr.Message);
                }
                catch (Exception err)
                {
                    throw new Exception(err.Message);
                }
            });
            thread.Start();
        }
        #endregion


        #region dealing with the accepted infomation
        /// <summary>
        /// Runs on the listener thread, so every change to a control is marshalled through `Invoke`
        /// or `BeginInvoke`.
        /// </summary>
        private void DealWithAcceptedInfo(byte[] recData)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder limits deserialization to `MessageModel`; any other type raises a
            // `SerializationException`, which is rethrown with only its message.
            bf.Binder = new MessageModelBinder();
            MemoryStream ms = new MemoryStream(recData);
            MessageModel recvMessage;
            try
            {
                recvMessage = (MessageModel)bf.Deserialize(ms);
                switch (recvMessage.Flag)
                {
                    case "0x00":
                        if (lstUsers.FindString($"{recvMessage.UserIp}---{recvMessage.UserName}") <= 0)
                        {
                            // The reply goes straight to the newcomer. The newcomer does not have
                            // us listed yet, so it lists us and replies in turn. Because we
                            // already list the newcomer, we do not answer again, and the exchange
                            // ends.
                            SendInfoOnline(recvMessage.UserIp);//answer a newcomer only
                            lstUsers.Invoke(new Action(() =>
                            {
                                lstUsers.Items.Add($"{recvMessage.UserIp}---{recvMessage.UserName}");//sign the input infomation into userlist
                            }));

                            lsbLog.Invoke(new Action(() =>
                            {
                                lsbLog.Items.Add($"User[{recvMessage.UserIp}] is online now!");
                            }));
                        }
                        break;
                    case "0x01":
                        // A remote message gets a blue header showing the sender's IP and local
                        // time, then its body with face tokens rendered as images.
                        rAllContent.Invoke(new Action(() =>
                        {
                            rAllContent.AppendText(Environment.NewLine);
                            AddTextBox($"{recvMessage.UserIp}    {DateTime.Now}{Environment.NewLine}",1,2);

                            ParseEmotionInsert.AddContent(recvMessage.MsgContent, rAllContent);

                            rAllContent.AppendText(Environment.NewLine);
                        }));
                        break;
                    case "0x03":
                        // Only an existing entry after the header is removed; `Remove` needs the
                        // exact "ip---name" string.
                        if (lstUsers.FindString($"{recvMessage.UserIp}---{recvMessage.UserName}") > 0)
                        {
                            lstUsers.BeginInvoke(new Action(() => MessageBox.Show($"{recvMessage.UserIp}---{recvMessage.UserName}")));//shown on the window's thread, so listening goes on

                            lstUsers.Invoke(new Action(() =>
                            {
                                lstUsers.Items.Remove($"{recvMessage.UserIp}---{recvMessage.UserName}");
                            }));

                            lsbLog.Invoke(new Action(() =>
                            {
                                lsbLog.Items.Add($"User[{recvMessage.UserIp}] is offline now!");
                            }));
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (SerializationException serErr)
            {
                throw new Exception(serErr.Message);
            }
        }

        //only the message model may be read from the network
        private sealed class MessageModelBinder : SerializationBinder
        {
            /// <summary>
            /// Only the full type name is compared; `assemblyName` is ignored.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(MessageModel).FullName)
                {
                    return typeof(MessageModel);
                }
                throw new SerializationException($"Unexpected type {typeName}");
            }
        }
        #endregion

        #region send info online boardcast
        /// <summary>
        /// Besides broadcasting presence to `iep`, this fills `localIP` and `localName`, which chat
        /// messages and `SendInfo`'s self-skip depend on. `iep` must already be set.
        /// </summary>
        private void SendInfoOnline()
        {
            localIP = GetLocalIPandName.getLocalIP();
            localName = GetLocalIPandName.getLocalName();

            MessageModel sendInfoOnline = new MessageModel();
            sendInfoOnline.Flag = "0x00";
            sendInfoOnline.UserIp = localIP;
            sendInfoOnline.UserName = localName;

            byte[] data = Parse.ToByteArray(sendInfoOnline);

            SendInfoByIEP.SendInfoToAll(listenClient, data, iep);
        }

        /// <summary>
        /// Same message, sent only to `remoteip`. A malformed address makes `IPAddress.Parse`
        /// throw, which reaches the listener loop's handler.
        /// </summary>
        private void SendInfoOnline(string remoteip)
        {
            localIP = GetLocalIPandName.getLocalIP();
            localName = GetLocalIPandName.getLocalName();

            MessageModel sendInfoOnline = new MessageModel();
            sendInfoOnline.Flag = "0x00";
            sendInfoOnline.UserIp = localIP;
            sendInfoOnline.UserName = localName;

            byte[] data = Parse.ToByteArray(sendInfoOnline);
            IPEndPoint ipEP = new IPEndPoint(IPAddress.Parse(remoteip), lanPort);
            SendInfoByIEP.SendInfoToAll(listenClient, data, ipEP);
        }
        #endregion

        #region  send info offline boardcast
        /// <summary>
        /// Broadcast to every peer so each one removes this "ip---name" entry.
        /// </summary>
        private void SendInfoOffline()
        {
            localIP = GetLocalIPandName.getLocalIP();
            localName = GetLocalIPandName.getLocalName();

            MessageModel sendInfoOffline = new MessageModel();
            sendInfoOffline.Flag = "0x03";
            sendInfoOffline.UserIp = localIP;
            sendInfoOffline.UserName = localName;

            byte[] data = Parse.ToByteArray(sendInfoOffline);
            SendInfoByIEP.SendInfoToAll(listenClient, data, iep);
        }
        #endregion

        #region  send info to online users<string>
        /// <summary>
        /// Sends the raw text encoded with `Encoding.Default` instead of a serialized
        /// `MessageModel`.
        /// </summary>
        private void SendInfo(string data)
        {
            try
            {
                byte[] buffer = System.Text.Encoding.Default.GetBytes(data);
                foreach (string item in lstUsers.Items)//interlocal
                {
                    if (item.Contains("."))
                    {
                        string remoteip = item.Split('-')[0];
                        if (!remoteip.Equals(localIP))
                        {
                            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(remoteip), lanPort);
                            // A fresh client per recipient sends from a temporary port, not
                            // `lanPort`.
                            using (UdpClient client = new UdpClient())
                            {
                                client.Send(buffer, buffer.Length, iep);
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                // The try block wraps the whole loop, so the first failing recipient stops the
                // remaining sends.
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region  send info to online users<byte[]>
        /// <summary>
        /// Same recipient selection as the string overload, but sends the given bytes unchanged.
        /// </summary>
        private void SendInfo(byte[] data)
        {
            try
            {
                foreach (string item in lstUsers.Items)//interlocal
                {
                    if (item.Contains("."))
                    {
                        string remoteip = item.Split('-')[0];
                        if (!remoteip.Equals(localIP))
                        {
                            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(remoteip), lanPort);
                            using (UdpClient client = new UdpClient())
                            {
                                client.Send(data, data.Length, iep);
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region the click function of button Send 
        /// <summary>
        /// Only an exactly empty box is rejected; whitespace is sent. The message goes to every
        /// listed peer and is echoed locally with a green header.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (rSendContent.Text == "")
            {
                MessageBox.Show("Please fill in some words!", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageModel sendMessage = new MessageModel();
                sendMessage.Flag = "0x01";
                sendMessage.UserIp = localIP;
                sendMessage.UserName = localName;
                sendMessage.MsgContent = rSendContent.Text;

                byte[] data = Parse.ToByteArray(sendMessage);

                SendInfo(data);

                rAllContent.AppendText(Environment.NewLine);
                AddTextBox($"{localIP}    {DateTime.Now}{Environment.NewLine}",1,1);

                ParseEmotionInsert.AddContent(rSendContent.Text, rAllContent);

                rSendContent.Text = string.Empty;
            }
            // Runs in both branches, keeping the caret in view and repainting the form.
            rAllContent.ScrollToCaret();
            Invalidate(true);
        }

        #endregion

        #region closeing the application
        /// <summary>
        /// `Environment.Exit` ends the process, including the listener thread still blocked in
        /// `Receive`.
        /// </summary>
        private void mainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SendInfoOffline();

            Environment.Exit(0);
        }
        #endregion

        #region picEmotion click

        /// <summary>
        /// Each click flips the face panel between shown and hidden.
        /// </summary>
        private void picEmotion_Click(object sender, EventArgs e)
        {
            emotionFlag = !emotionFlag;
            panImg.Visible = emotionFlag;
        }
        #endregion

    }
}
