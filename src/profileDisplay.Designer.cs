namespace NumSection
{
    partial class profileDisplay
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
            {
                g.Dispose();
                bmp.Dispose();
            }
			if (space!=null)
			space.Dispose();
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.profilePicture = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.setinibutton = new System.Windows.Forms.Button();
            this.colorLegend1 = new nmc.micaps3.ColorLegend();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profilePicture)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(742, 466);
            this.splitContainer1.SplitterDistance = 557;
            this.splitContainer1.SplitterWidth = 10;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer4
            // 
            this.splitContainer4.BackColor = System.Drawing.Color.White;
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.profilePicture);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.colorLegend1);
            this.splitContainer4.Size = new System.Drawing.Size(557, 466);
            this.splitContainer4.SplitterDistance = 440;
            this.splitContainer4.SplitterWidth = 1;
            this.splitContainer4.TabIndex = 0;
            // 
            // profilePicture
            // 
            this.profilePicture.BackColor = System.Drawing.Color.White;
            this.profilePicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilePicture.Location = new System.Drawing.Point(0, 0);
            this.profilePicture.Name = "profilePicture";
            this.profilePicture.Size = new System.Drawing.Size(557, 440);
            this.profilePicture.TabIndex = 42;
            this.profilePicture.TabStop = false;
            this.profilePicture.Resize += new System.EventHandler(this.profilePicture_Resize_1);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.propertyGrid1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.button1);
            this.splitContainer2.Panel2.Controls.Add(this.setinibutton);
            this.splitContainer2.Size = new System.Drawing.Size(175, 466);
            this.splitContainer2.SplitterDistance = 426;
            this.splitContainer2.TabIndex = 0;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.propertyGrid1.CommandsBackColor = System.Drawing.Color.LightSteelBlue;
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(175, 426);
            this.propertyGrid1.TabIndex = 39;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(96, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(65, 23);
            this.button1.TabIndex = 39;
            this.button1.Text = "保存图片";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // setinibutton
            // 
            this.setinibutton.Location = new System.Drawing.Point(4, 5);
            this.setinibutton.Name = "setinibutton";
            this.setinibutton.Size = new System.Drawing.Size(86, 23);
            this.setinibutton.TabIndex = 38;
            this.setinibutton.Text = "写入配置文件";
            this.setinibutton.UseVisualStyleBackColor = true;
            this.setinibutton.Click += new System.EventHandler(this.setinibutton_Click_1);
            // 
            // colorLegend1
            // 
            this.colorLegend1.BackColor = System.Drawing.Color.White;
            this.colorLegend1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorLegend1.Location = new System.Drawing.Point(0, 0);
            this.colorLegend1.Name = "colorLegend1";
            this.colorLegend1.Size = new System.Drawing.Size(557, 25);
            this.colorLegend1.TabIndex = 0;
            this.colorLegend1.Resize += new System.EventHandler(this.colorLegend1_Resize);
            // 
            // profileDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 466);
            this.Controls.Add(this.splitContainer1);
            this.Name = "profileDisplay";
            this.Text = "数值分析文件垂直空间剖面图";
            this.Load += new System.EventHandler(this.profileDisplay_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Panel_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.profilePicture)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		public event nmc.micaps3.UIPanel disposePanel;
		// 调用延迟绑定的代理，发布消息
		public void FireUIMessage(bool panelDisposed, int fromPanel)
		{
			if(disposePanel != null)
			{
				if(nmc.micaps3.GlobalRes.micapsLog!=null)
				{
					nmc.micaps3.GlobalRes.micapsLog.WriteLine("--调用接口通知主程序--关闭窗口"+System.DateTime.Now.ToLongTimeString()+"  "+fromPanel.ToString()); 
				}
				//把消息用参数发送出去
				disposePanel(panelDisposed,fromPanel);
			}
		}

		//接收关闭消息，向上级发送消息
		private void Panel_FormClosing(object sender,System.EventArgs e)
		{
			this.FireUIMessage(true,1);
			if(nmc.micaps3.GlobalRes.micapsLog!=null)
			{
				nmc.micaps3.GlobalRes.micapsLog.WriteLine("关闭窗口"+System.DateTime.Now.ToLongTimeString()); 
			}
		}


		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer4;
		private System.Windows.Forms.PictureBox profilePicture;
		private nmc.micaps3.ColorLegend colorLegend1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button setinibutton;
		private System.Windows.Forms.SplitContainer splitContainer2;
		public System.Windows.Forms.PropertyGrid propertyGrid1;
    }
}
