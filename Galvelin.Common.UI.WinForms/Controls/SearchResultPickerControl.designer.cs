namespace Galvelin.Common.UI.WinForms.Controls
{
    partial class SearchResultPickerControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdOpenSearch = new System.Windows.Forms.Button();
            this.txtSearchResult = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cmdOpenSearch
            // 
            this.cmdOpenSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOpenSearch.Location = new System.Drawing.Point(252, 0);
            this.cmdOpenSearch.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cmdOpenSearch.Name = "cmdOpenSearch";
            this.cmdOpenSearch.Size = new System.Drawing.Size(28, 23);
            this.cmdOpenSearch.TabIndex = 3;
            this.cmdOpenSearch.Text = "...";
            this.cmdOpenSearch.UseVisualStyleBackColor = true;
            this.cmdOpenSearch.Click += new System.EventHandler(this.OnCmdOpenSearchHandler);
            // 
            // txtSearchResult
            // 
            this.txtSearchResult.Anchor =
                ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                       | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchResult.Location = new System.Drawing.Point(0, 0);
            this.txtSearchResult.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtSearchResult.Name = "txtSearchResult";
            this.txtSearchResult.Size = new System.Drawing.Size(244, 23);
            this.txtSearchResult.TabIndex = 2;
            this.txtSearchResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTxtSearchResultKeyDownHandler);
            this.txtSearchResult.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTxtSearchResultKeyUpHandler);
            this.txtSearchResult.Leave += new System.EventHandler(this.OnTxtSearchResultLeaveHandler);
            // 
            // SearchResultPickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdOpenSearch);
            this.Controls.Add(this.txtSearchResult);
            this.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.Name = "SearchResultPickerControl";
            this.Size = new System.Drawing.Size(279, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdOpenSearch;
        private System.Windows.Forms.TextBox txtSearchResult;
    }
}
