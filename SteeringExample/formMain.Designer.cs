namespace XNA3Editor
{
    partial class formMain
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
            if (disposing && (components != null))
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
            this.pctSurface = new System.Windows.Forms.PictureBox();
            this.cboSquareSeek = new System.Windows.Forms.ComboBox();
            this.cboSquareFlee = new System.Windows.Forms.ComboBox();
            this.cboCircleSeek = new System.Windows.Forms.ComboBox();
            this.cboCircleFlee = new System.Windows.Forms.ComboBox();
            this.cboTriangleSeek = new System.Windows.Forms.ComboBox();
            this.cboTriangleFlee = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numSquares = new System.Windows.Forms.NumericUpDown();
            this.numTriangles = new System.Windows.Forms.NumericUpDown();
            this.numCircles = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.startButton = new System.Windows.Forms.Button();
            this.teamCounter = new System.Windows.Forms.Label();
            this.restartButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pctSurface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSquares)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTriangles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCircles)).BeginInit();
            this.SuspendLayout();
            // 
            // pctSurface
            // 
            this.pctSurface.Location = new System.Drawing.Point(12, 12);
            this.pctSurface.Name = "pctSurface";
            this.pctSurface.Size = new System.Drawing.Size(519, 418);
            this.pctSurface.TabIndex = 0;
            this.pctSurface.TabStop = false;
            // 
            // cboSquareSeek
            // 
            this.cboSquareSeek.FormattingEnabled = true;
            this.cboSquareSeek.Items.AddRange(new object[] {
            "Circles",
            "Triangles",
            "Squares"});
            this.cboSquareSeek.Location = new System.Drawing.Point(580, 105);
            this.cboSquareSeek.Name = "cboSquareSeek";
            this.cboSquareSeek.Size = new System.Drawing.Size(102, 21);
            this.cboSquareSeek.TabIndex = 4;
            this.cboSquareSeek.SelectedIndexChanged += new System.EventHandler(this.cboSquareSeek_SelectedIndexChanged);
            // 
            // cboSquareFlee
            // 
            this.cboSquareFlee.FormattingEnabled = true;
            this.cboSquareFlee.Items.AddRange(new object[] {
            "Circles",
            "Squares",
            "Triangles"});
            this.cboSquareFlee.Location = new System.Drawing.Point(580, 135);
            this.cboSquareFlee.Name = "cboSquareFlee";
            this.cboSquareFlee.Size = new System.Drawing.Size(102, 21);
            this.cboSquareFlee.TabIndex = 5;
            this.cboSquareFlee.SelectedIndexChanged += new System.EventHandler(this.cboSquareFlee_SelectedIndexChanged);
            // 
            // cboCircleSeek
            // 
            this.cboCircleSeek.FormattingEnabled = true;
            this.cboCircleSeek.Items.AddRange(new object[] {
            "Circles",
            "Squares",
            "Triangles"});
            this.cboCircleSeek.Location = new System.Drawing.Point(579, 208);
            this.cboCircleSeek.Name = "cboCircleSeek";
            this.cboCircleSeek.Size = new System.Drawing.Size(102, 21);
            this.cboCircleSeek.TabIndex = 4;
            this.cboCircleSeek.SelectedIndexChanged += new System.EventHandler(this.cboCircleSeek_SelectedIndexChanged);
            // 
            // cboCircleFlee
            // 
            this.cboCircleFlee.FormattingEnabled = true;
            this.cboCircleFlee.Items.AddRange(new object[] {
            "Circles",
            "Squares",
            "Triangles"});
            this.cboCircleFlee.Location = new System.Drawing.Point(579, 238);
            this.cboCircleFlee.Name = "cboCircleFlee";
            this.cboCircleFlee.Size = new System.Drawing.Size(102, 21);
            this.cboCircleFlee.TabIndex = 5;
            this.cboCircleFlee.SelectedIndexChanged += new System.EventHandler(this.cboCircleFlee_SelectedIndexChanged);
            // 
            // cboTriangleSeek
            // 
            this.cboTriangleSeek.FormattingEnabled = true;
            this.cboTriangleSeek.Items.AddRange(new object[] {
            "Circles",
            "Squares",
            "Triangles"});
            this.cboTriangleSeek.Location = new System.Drawing.Point(579, 303);
            this.cboTriangleSeek.Name = "cboTriangleSeek";
            this.cboTriangleSeek.Size = new System.Drawing.Size(102, 21);
            this.cboTriangleSeek.TabIndex = 4;
            this.cboTriangleSeek.SelectedIndexChanged += new System.EventHandler(this.cboTriangleSeek_SelectedIndexChanged);
            // 
            // cboTriangleFlee
            // 
            this.cboTriangleFlee.FormattingEnabled = true;
            this.cboTriangleFlee.Items.AddRange(new object[] {
            "Circles",
            "Squares",
            "Triangles"});
            this.cboTriangleFlee.Location = new System.Drawing.Point(579, 333);
            this.cboTriangleFlee.Name = "cboTriangleFlee";
            this.cboTriangleFlee.Size = new System.Drawing.Size(102, 21);
            this.cboTriangleFlee.TabIndex = 5;
            this.cboTriangleFlee.SelectedIndexChanged += new System.EventHandler(this.cboTriangleFlee_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(539, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Seek:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(539, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Flee:";
            // 
            // numSquares
            // 
            this.numSquares.Location = new System.Drawing.Point(624, 72);
            this.numSquares.Name = "numSquares";
            this.numSquares.Size = new System.Drawing.Size(57, 20);
            this.numSquares.TabIndex = 7;
            this.numSquares.ValueChanged += new System.EventHandler(this.numSquares_ValueChanged);
            // 
            // numTriangles
            // 
            this.numTriangles.Location = new System.Drawing.Point(627, 270);
            this.numTriangles.Name = "numTriangles";
            this.numTriangles.Size = new System.Drawing.Size(54, 20);
            this.numTriangles.TabIndex = 7;
            this.numTriangles.ValueChanged += new System.EventHandler(this.numTriangles_ValueChanged);
            // 
            // numCircles
            // 
            this.numCircles.Location = new System.Drawing.Point(623, 175);
            this.numCircles.Name = "numCircles";
            this.numCircles.Size = new System.Drawing.Size(57, 20);
            this.numCircles.TabIndex = 7;
            this.numCircles.ValueChanged += new System.EventHandler(this.numCircles_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(572, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Squares";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(580, 177);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Circles";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(576, 272);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Triangles";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(539, 211);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Seek:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(539, 241);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Flee:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(539, 306);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Seek:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(539, 336);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(30, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Flee:";
            // 
            // startButton
            // 
            this.startButton.Enabled = false;
            this.startButton.Location = new System.Drawing.Point(579, 373);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(75, 23);
            this.startButton.TabIndex = 8;
            this.startButton.Text = "Go!";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // teamCounter
            // 
            this.teamCounter.AutoSize = true;
            this.teamCounter.Location = new System.Drawing.Point(574, 37);
            this.teamCounter.Name = "teamCounter";
            this.teamCounter.Size = new System.Drawing.Size(0, 13);
            this.teamCounter.TabIndex = 9;
            // 
            // restartButton
            // 
            this.restartButton.Location = new System.Drawing.Point(579, 407);
            this.restartButton.Name = "restartButton";
            this.restartButton.Size = new System.Drawing.Size(75, 23);
            this.restartButton.TabIndex = 10;
            this.restartButton.Text = "Restart";
            this.restartButton.UseVisualStyleBackColor = true;
            this.restartButton.Click += new System.EventHandler(this.restartButton_Click);
            // 
            // formMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 442);
            this.Controls.Add(this.restartButton);
            this.Controls.Add(this.teamCounter);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.numCircles);
            this.Controls.Add(this.numTriangles);
            this.Controls.Add(this.numSquares);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboTriangleFlee);
            this.Controls.Add(this.cboCircleFlee);
            this.Controls.Add(this.cboSquareFlee);
            this.Controls.Add(this.cboTriangleSeek);
            this.Controls.Add(this.cboCircleSeek);
            this.Controls.Add(this.cboSquareSeek);
            this.Controls.Add(this.pctSurface);
            this.Name = "formMain";
            this.Text = "Raid Manager Prototype";
            this.Load += new System.EventHandler(this.formMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formMain_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pctSurface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSquares)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTriangles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCircles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cboSquareSeek;
        private System.Windows.Forms.ComboBox cboSquareFlee;
        private System.Windows.Forms.ComboBox cboCircleSeek;
        private System.Windows.Forms.ComboBox cboCircleFlee;
        private System.Windows.Forms.ComboBox cboTriangleSeek;
        private System.Windows.Forms.ComboBox cboTriangleFlee;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numSquares;
        private System.Windows.Forms.NumericUpDown numTriangles;
        private System.Windows.Forms.NumericUpDown numCircles;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button startButton;
        public System.Windows.Forms.PictureBox pctSurface;
        private System.Windows.Forms.Label teamCounter;
        private System.Windows.Forms.Button restartButton;
    }
}
