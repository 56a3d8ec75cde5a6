namespace BOSClient.Forms;

partial class PasswordForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer? components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        textBox1 = new TextBox();
        panel1 = new Panel();
        buttonKeyboard = new Button();
        buttonCancel = new Button();
        buttonOK = new Button();
        label1 = new Label();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // textBox1
        // 
        textBox1.Dock = DockStyle.Top;
        textBox1.Location = new Point(10, 23);
        textBox1.Name = "textBox1";
        textBox1.PasswordChar = '*';
        textBox1.Size = new Size(278, 20);
        textBox1.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.Controls.Add(buttonKeyboard);
        panel1.Controls.Add(buttonCancel);
        panel1.Controls.Add(buttonOK);
        panel1.Dock = DockStyle.Fill;
        panel1.Location = new Point(10, 43);
        panel1.Name = "panel1";
        panel1.Size = new Size(278, 51);
        panel1.TabIndex = 1;
        // 
        // buttonKeyboard
        // 
        buttonKeyboard.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        buttonKeyboard.Location = new Point(0, 16);
        buttonKeyboard.Name = "buttonKeyboard";
        buttonKeyboard.Size = new Size(75, 35);
        buttonKeyboard.TabIndex = 2;
        buttonKeyboard.Text = "Keyboard";
        buttonKeyboard.UseVisualStyleBackColor = true;
        buttonKeyboard.Click += buttonKeyboard_Click;
        // 
        // buttonCancel
        // 
        buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(122, 16);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(75, 35);
        buttonCancel.TabIndex = 1;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        // 
        // buttonOK
        // 
        buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonOK.DialogResult = DialogResult.OK;
        buttonOK.Location = new Point(203, 16);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new Size(75, 35);
        buttonOK.TabIndex = 0;
        buttonOK.Text = "OK";
        buttonOK.UseVisualStyleBackColor = true;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Dock = DockStyle.Top;
        label1.Location = new Point(10, 10);
        label1.Name = "label1";
        label1.Size = new Size(91, 13);
        label1.TabIndex = 3;
        label1.Text = "Logout password:";
        // 
        // PasswordForm
        // 
        AcceptButton = buttonOK;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new Size(298, 104);
        Controls.Add(panel1);
        Controls.Add(textBox1);
        Controls.Add(label1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "PasswordForm";
        Padding = new Padding(10);
        StartPosition = FormStartPosition.CenterParent;
        panel1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private TextBox textBox1;
    private Panel panel1;
    private Button buttonCancel;
    private Button buttonOK;
    private Button buttonKeyboard;
    private Label label1;
}
