partial class ProductSplashView
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductSplashView));
        this.evaluationPeriodLabel = new System.Windows.Forms.Label();
        this.recommendationPictureBox = new System.Windows.Forms.PictureBox();
        this.recommendationLabel = new System.Windows.Forms.Label();
        this.closeTimer = new System.Windows.Forms.Timer(this.components);
        this.productIconPictureBox = new System.Windows.Forms.PictureBox();
        this.productNameLabel = new System.Windows.Forms.Label();
        this.reasoningPanel = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.recommendationPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.productIconPictureBox)).BeginInit();
        this.reasoningPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // evaluationPeriodLabel
        // 
        this.evaluationPeriodLabel.AutoSize = true;
        this.evaluationPeriodLabel.Location = new System.Drawing.Point(62, 130);
        this.evaluationPeriodLabel.Name = "evaluationPeriodLabel";
        this.evaluationPeriodLabel.Size = new System.Drawing.Size(356, 65);
        this.evaluationPeriodLabel.TabIndex = 2;
        this.evaluationPeriodLabel.Text = resources.GetString("evaluationPeriodLabel.Text");
        this.evaluationPeriodLabel.UseMnemonic = false;
        // 
        // recommendationPictureBox
        // 
        this.recommendationPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("recommendationPictureBox.Image")));
        this.recommendationPictureBox.Location = new System.Drawing.Point(21, 91);
        this.recommendationPictureBox.Name = "recommendationPictureBox";
        this.recommendationPictureBox.Size = new System.Drawing.Size(32, 32);
        this.recommendationPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.recommendationPictureBox.TabIndex = 5;
        this.recommendationPictureBox.TabStop = false;
        // 
        // recommendationLabel
        // 
        this.recommendationLabel.AutoSize = true;
        this.recommendationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.recommendationLabel.Location = new System.Drawing.Point(62, 97);
        this.recommendationLabel.Name = "recommendationLabel";
        this.recommendationLabel.Size = new System.Drawing.Size(130, 20);
        this.recommendationLabel.TabIndex = 6;
        this.recommendationLabel.Text = resources.GetString("recommendationLabel.Text");
        this.recommendationLabel.UseMnemonic = false;
        // 
        // closeTimer
        // 
        this.closeTimer.Interval = 5000;
        this.closeTimer.Tick += new System.EventHandler(this.OnCloseTimerTick);
        // 
        // productIconPictureBox
        // 
        this.productIconPictureBox.Location = new System.Drawing.Point(20, 20);
        this.productIconPictureBox.Name = "productIconPictureBox";
        this.productIconPictureBox.Size = new System.Drawing.Size(32, 32);
        this.productIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.productIconPictureBox.TabIndex = 4;
        this.productIconPictureBox.TabStop = false;
        // 
        // productNameLabel
        // 
        this.productNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.productNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
        this.productNameLabel.Location = new System.Drawing.Point(57, 11);
        this.productNameLabel.Name = "productNameLabel";
        this.productNameLabel.Size = new System.Drawing.Size(305, 46);
        this.productNameLabel.TabIndex = 1;
        this.productNameLabel.Text = "Project name";
        this.productNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.productNameLabel.UseMnemonic = false;
        // 
        // reasoningPanel
        // 
        this.reasoningPanel.BackColor = System.Drawing.Color.White;
        this.reasoningPanel.Controls.Add(this.productNameLabel);
        this.reasoningPanel.Controls.Add(this.productIconPictureBox);
        this.reasoningPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.reasoningPanel.Location = new System.Drawing.Point(1, 1);
        this.reasoningPanel.Name = "reasoningPanel";
        this.reasoningPanel.Size = new System.Drawing.Size(498, 72);
        this.reasoningPanel.TabIndex = 0;
        // 
        // ProductSplashView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
        this.ClientSize = new System.Drawing.Size(500, 250);
        this.Controls.Add(this.recommendationLabel);
        this.Controls.Add(this.recommendationPictureBox);
        this.Controls.Add(this.evaluationPeriodLabel);
        this.Controls.Add(this.reasoningPanel);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UnlicensedForm";
        this.Padding = new System.Windows.Forms.Padding(1);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "UnlicensedForm";
        ((System.ComponentModel.ISupportInitialize)(this.recommendationPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.productIconPictureBox)).EndInit();
        this.reasoningPanel.ResumeLayout(false);
        this.reasoningPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label evaluationPeriodLabel;
    private System.Windows.Forms.PictureBox recommendationPictureBox;
    private System.Windows.Forms.Label recommendationLabel;
    private System.Windows.Forms.Timer closeTimer;
    private System.Windows.Forms.PictureBox productIconPictureBox;
    private System.Windows.Forms.Label productNameLabel;
    private System.Windows.Forms.Panel reasoningPanel;
}
