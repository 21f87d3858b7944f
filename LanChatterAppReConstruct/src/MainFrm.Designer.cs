using System.Windows.Forms;
using CSharpWin;

namespace LanChatterApp_ReConstruct_
{
    partial class MainFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rAllContent = new CSharpWin.ChatRichTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rSendContent = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lsbLog = new System.Windows.Forms.ListBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.panImg = new System.Windows.Forms.Panel();
            this.picEmotion = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEmotion)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rAllContent);
            this.groupBox1.Location = new System.Drawing.Point(12, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 242);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Message Content";
            // 
            // rAllContent
            // 
            this.rAllContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rAllContent.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rAllContent.Location = new System.Drawing.Point(3, 17);
            this.rAllContent.Name = "rAllContent";
            this.rAllContent.Size = new System.Drawing.Size(396, 222);
            this.rAllContent.TabIndex = 0;
            this.rAllContent.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rSendContent);
            this.groupBox2.Location = new System.Drawing.Point(12, 293);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(402, 93);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Send Message";
            // 
            // rSendContent
            // 
            this.rSendContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rSendContent.Location = new System.Drawing.Point(3, 17);
            this.rSendContent.Multiline = true;
            this.rSendContent.Name = "rSendContent";
            this.rSendContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rSendContent.Size = new System.Drawing.Size(396, 73);
            this.rSendContent.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lstUsers);
            this.groupBox3.Location = new System.Drawing.Point(417, 11);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(252, 242);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "User List";
            // 
            // lstUsers
            // 
            this.lstUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstUsers.FormattingEnabled = true;
            this.lstUsers.ItemHeight = 12;
            this.lstUsers.Location = new System.Drawing.Point(3, 17);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(246, 220);
            this.lstUsers.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lsbLog);
            this.groupBox4.Location = new System.Drawing.Point(417, 258);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(249, 166);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "User Log";
            // 
            // lsbLog
            // 
            this.lsbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsbLog.FormattingEnabled = true;
            this.lsbLog.ItemHeight = 12;
            this.lsbLog.Location = new System.Drawing.Point(3, 17);
            this.lsbLog.Name = "lsbLog";
            this.lsbLog.Size = new System.Drawing.Size(243, 136);
            this.lsbLog.TabIndex = 0;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(336, 400);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 21);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // panImg
            // 
            this.panImg.BackColor = System.Drawing.Color.White;
            this.panImg.Location = new System.Drawing.Point(18, 127);
            this.panImg.Name = "panImg";
            this.panImg.Size = new System.Drawing.Size(240, 120);
            this.panImg.TabIndex = 1;
            this.panImg.Visible = false;
            // 
            // picEmotion
            // 
            this.picEmotion.Image = global::LanChatterApp_ReConstruct_.Properties.Resources.Laugh;
            this.picEmotion.Location = new System.Drawing.Point(18, 256);
            this.picEmotion.Name = "picEmotion";
            this.picEmotion.Size = new System.Drawing.Size(32, 32);
            this.picEmotion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picEmotion.TabIndex = 5;
            this.picEmotion.TabStop = false;
            this.picEmotion.Click += new System.EventHandler(this.picEmotion_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 429);
            this.Controls.Add(this.panImg);
            this.Controls.Add(this.picEmotion);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "MainFrm";
            this.Text = "Lan Chatter ";
            this.Load += new System.EventHandler(this.mainFrm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainFrm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picEmotion)).EndInit();
            this.ResumeLayout(false);

        }
        

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private ChatRichTextBox rAllContent;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListBox lsbLog;
        private System.Windows.Forms.TextBox rSendContent;
        private System.Windows.Forms.Button btnSend;
        private PictureBox picEmotion;
        private Panel panImg;
    }
}
