namespace Monitoracao_nfe
{
    partial class Mo_01_00
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mo_01_00));
            this.label1 = new System.Windows.Forms.Label();
            this.btn_inserir_cpf_cnpj_autorizado = new System.Windows.Forms.Button();
            this.txt_cnpj_cpf_autorizado = new System.Windows.Forms.MaskedTextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btn_salvar_cnpj_cpf_autorizado = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "CNPJ/CPF :";
            // 
            // btn_inserir_cpf_cnpj_autorizado
            // 
            this.btn_inserir_cpf_cnpj_autorizado.ForeColor = System.Drawing.Color.Navy;
            this.btn_inserir_cpf_cnpj_autorizado.Location = new System.Drawing.Point(232, 19);
            this.btn_inserir_cpf_cnpj_autorizado.Name = "btn_inserir_cpf_cnpj_autorizado";
            this.btn_inserir_cpf_cnpj_autorizado.Size = new System.Drawing.Size(64, 23);
            this.btn_inserir_cpf_cnpj_autorizado.TabIndex = 5;
            this.btn_inserir_cpf_cnpj_autorizado.Text = "Inserir";
            this.btn_inserir_cpf_cnpj_autorizado.UseVisualStyleBackColor = true;
            this.btn_inserir_cpf_cnpj_autorizado.Click += new System.EventHandler(this.btn_inserir_cpf_cnpj_autorizado_Click);
            // 
            // txt_cnpj_cpf_autorizado
            // 
            this.txt_cnpj_cpf_autorizado.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_cnpj_cpf_autorizado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_cnpj_cpf_autorizado.ForeColor = System.Drawing.Color.Navy;
            this.txt_cnpj_cpf_autorizado.Location = new System.Drawing.Point(92, 20);
            this.txt_cnpj_cpf_autorizado.Mask = "99999999999999";
            this.txt_cnpj_cpf_autorizado.Name = "txt_cnpj_cpf_autorizado";
            this.txt_cnpj_cpf_autorizado.Size = new System.Drawing.Size(134, 20);
            this.txt_cnpj_cpf_autorizado.TabIndex = 6;
            // 
            // listBox1
            // 
            this.listBox1.ForeColor = System.Drawing.Color.Navy;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(51, 62);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(209, 160);
            this.listBox1.TabIndex = 7;
            this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
            // 
            // btn_salvar_cnpj_cpf_autorizado
            // 
            this.btn_salvar_cnpj_cpf_autorizado.Image = ((System.Drawing.Image)(resources.GetObject("btn_salvar_cnpj_cpf_autorizado.Image")));
            this.btn_salvar_cnpj_cpf_autorizado.Location = new System.Drawing.Point(137, 228);
            this.btn_salvar_cnpj_cpf_autorizado.Name = "btn_salvar_cnpj_cpf_autorizado";
            this.btn_salvar_cnpj_cpf_autorizado.Size = new System.Drawing.Size(36, 30);
            this.btn_salvar_cnpj_cpf_autorizado.TabIndex = 13;
            this.btn_salvar_cnpj_cpf_autorizado.UseVisualStyleBackColor = true;
            this.btn_salvar_cnpj_cpf_autorizado.Click += new System.EventHandler(this.btn_salvar_cnpj_cpf_autorizado_Click);
            // 
            // Mo_01_00
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(311, 262);
            this.Controls.Add(this.btn_salvar_cnpj_cpf_autorizado);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.txt_cnpj_cpf_autorizado);
            this.Controls.Add(this.btn_inserir_cpf_cnpj_autorizado);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CC_01_00";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Autorização CNPJ/CPF";
            this.Load += new System.EventHandler(this.CC_01_00_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_inserir_cpf_cnpj_autorizado;
        private System.Windows.Forms.MaskedTextBox txt_cnpj_cpf_autorizado;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button btn_salvar_cnpj_cpf_autorizado;
    }
}
