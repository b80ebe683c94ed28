namespace Monitoracao_nfe
{
    partial class Form1
    {
        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                notifyIcon1.Dispose(); // Mono: NotifyIcon(IContainer) não entra no container e sairia da bandeja só no finalizador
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dts = new System.Data.DataSet();
            this.TableEnvio = new System.Data.DataTable();
            this.n_nota = new System.Data.DataColumn();
            this.serie = new System.Data.DataColumn();
            this.chave_acesso = new System.Data.DataColumn();
            this.emissao = new System.Data.DataColumn();
            this.destinatario = new System.Data.DataColumn();
            this.informacao = new System.Data.DataColumn();
            this.xml_assinado = new System.Data.DataColumn();
            this.enviar = new System.Data.DataColumn();
            this.tipo_emissao = new System.Data.DataColumn();
            this.TablePendentes = new System.Data.DataTable();
            this.recibo = new System.Data.DataColumn();
            this.TransmissaoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.PendentesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer_contagem = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_update = new System.ComponentModel.BackgroundWorker();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btn_update = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox_logo_welnozo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox_suporte = new System.Windows.Forms.PictureBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_id = new System.Windows.Forms.MaskedTextBox();
            this.btn_acessar = new System.Windows.Forms.Button();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.label_nome_empresa = new System.Windows.Forms.Label();
            this.label_cnpj_empresa = new System.Windows.Forms.Label();
            this.label_modo_ativado1 = new System.Windows.Forms.Label();
            this.label_modo_ativado = new System.Windows.Forms.Label();
            this.label_ambiente2 = new System.Windows.Forms.Label();
            this.panel_ambiente = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label_ambiente = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox_status = new System.Windows.Forms.PictureBox();
            this.shapeContainer2 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape2 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShape3 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panel_contagem = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.label_tempo_restante = new System.Windows.Forms.Label();
            this.shapeContainer7 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape9 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panel_carregando = new System.Windows.Forms.Panel();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.panel_autorizar_sistema = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.pictureBox_fechar_panel_alterar_sistema = new System.Windows.Forms.PictureBox();
            this.txt_senha_alterar_sistema = new System.Windows.Forms.TextBox();
            this.btn_liberar_sistema = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_transmissao = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBox_selecionar_todas = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label31 = new System.Windows.Forms.Label();
            this.shapeContainer3 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape5 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.grid_transmissao = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.nnotaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serieDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.emissaoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chaveacessoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.destinatarioDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.informacaoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xmlassinadoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_transmitir_lote = new System.Windows.Forms.Button();
            this.tabPage_pendente = new System.Windows.Forms.TabPage();
            this.grid_pendentes = new System.Windows.Forms.DataGridView();
            this.reciboDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tabPage_cancelamento = new System.Windows.Forms.TabPage();
            this.label20 = new System.Windows.Forms.Label();
            this.txt_cancelamento_nota = new System.Windows.Forms.MaskedTextBox();
            this.btn_cancelamento_pesquisar_nota = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_cancelamento_evento = new System.Windows.Forms.RadioButton();
            this.radioButton_cancelamento_antigo = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.label_cancelamento_nome_cliente = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label_cancelamento_numero_nota = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label_cancelamento_emissao_nota = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label_cancelamento_numero_protocolo = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label_cancelamento_chave = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label_cancelamento_tipo_emissao = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txt_cancelamento_justificativa = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label_caracteres = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btn_envio_cancelamento = new System.Windows.Forms.Button();
            this.shapeContainer5 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape6 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShape7 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.tabPage_inutilizacao = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.txt_inutilizacao_nota_inicial = new System.Windows.Forms.MaskedTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txt_inutilizacao_nota_final = new System.Windows.Forms.MaskedTextBox();
            this.btn_inutilizacao_justificar = new System.Windows.Forms.Button();
            this.shapeContainer6 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape8 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txt_inutilizacao_justificativa = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label_caracteres2 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.btn_inutilizacao_enviar_sefaz = new System.Windows.Forms.Button();
            this.tabPage_certificado = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_certificado = new System.Windows.Forms.TextBox();
            this.btn_selecionar_certificado = new System.Windows.Forms.Button();
            this.ckSSL = new System.Windows.Forms.CheckBox();
            this.tabPage_config = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox_tipo_envio = new System.Windows.Forms.GroupBox();
            this.radioButton_manual = new System.Windows.Forms.RadioButton();
            this.radioButton_automatico = new System.Windows.Forms.RadioButton();
            this.panel_tipo_transmissao = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_minutos_espera = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_salvar_config_tipo_transmissao = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.comboBox_fuso_horario = new System.Windows.Forms.ComboBox();
            this.shapeContainer4 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape4 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShape10 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.rectangleShape1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShape_nome_empresa = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_ambiente.SuspendLayout();
            this.panel_contagem.SuspendLayout();
            this.panel_carregando.SuspendLayout();
            this.panel_autorizar_sistema.SuspendLayout();
            this.panel8.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_transmissao.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage_pendente.SuspendLayout();
            this.tabPage_cancelamento.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage_inutilizacao.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage_certificado.SuspendLayout();
            this.tabPage_config.SuspendLayout();
            this.groupBox_tipo_envio.SuspendLayout();
            this.panel_tipo_transmissao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TransmissaoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PendentesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_logo_welnozo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_suporte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_status)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_fechar_panel_alterar_sistema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_transmissao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_pendentes)).BeginInit();
            this.SuspendLayout();
            // 
            // dts
            // 
            this.dts.DataSetName = "dts";
            this.dts.Tables.AddRange(new System.Data.DataTable[] { this.TableEnvio, this.TablePendentes });
            // 
            // TableEnvio
            // 
            this.TableEnvio.Columns.AddRange(new System.Data.DataColumn[] { this.n_nota, this.serie, this.chave_acesso, this.emissao, this.destinatario, this.informacao, this.xml_assinado, this.enviar, this.tipo_emissao });
            this.TableEnvio.TableName = "TableEnvio";
            // 
            // n_nota
            // 
            this.n_nota.ColumnName = "n_nota";
            this.n_nota.DataType = typeof(int);
            // 
            // serie
            // 
            this.serie.ColumnName = "serie";
            // 
            // chave_acesso
            // 
            this.chave_acesso.ColumnName = "chave_acesso";
            // 
            // emissao
            // 
            this.emissao.ColumnName = "emissao";
            // 
            // destinatario
            // 
            this.destinatario.ColumnName = "destinatario";
            // 
            // informacao
            // 
            this.informacao.ColumnName = "informacao";
            // 
            // xml_assinado
            // 
            this.xml_assinado.ColumnName = "xml_assinado";
            // 
            // enviar
            // 
            this.enviar.ColumnName = "enviar";
            this.enviar.DataType = typeof(bool);
            // 
            // tipo_emissao
            // 
            this.tipo_emissao.ColumnName = "tipo_emissao";
            this.tipo_emissao.DataType = typeof(short);
            // 
            // TablePendentes
            // 
            this.TablePendentes.Columns.AddRange(new System.Data.DataColumn[] { this.recibo });
            this.TablePendentes.TableName = "TablePendentes";
            // 
            // recibo
            // 
            this.recibo.ColumnName = "recibo";
            // 
            // TransmissaoBindingSource
            // 
            this.TransmissaoBindingSource.DataMember = "TableEnvio";
            this.TransmissaoBindingSource.DataSource = this.dts;
            // 
            // PendentesBindingSource
            // 
            this.PendentesBindingSource.DataMember = "TablePendentes";
            this.PendentesBindingSource.DataSource = this.dts;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(22, 22);
            this.imageList1.Images.Add("status_ok", ((System.Drawing.Image)(resources.GetObject("imageList1.status_ok"))));
            this.imageList1.Images.Add("status_erro", ((System.Drawing.Image)(resources.GetObject("imageList1.status_erro"))));
            this.imageList1.Images.Add("status_nao_verificado", ((System.Drawing.Image)(resources.GetObject("imageList1.status_nao_verificado"))));
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer_contagem
            // 
            this.timer_contagem.Interval = 1000;
            this.timer_contagem.Tick += new System.EventHandler(this.timer_contagem_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Monitoração NF-e";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // backgroundWorker_update
            // 
            this.backgroundWorker_update.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_update_DoWork);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btn_update, this.toolStripSeparator1, this.toolStripLabel1, this.toolStripLabel2 });
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(820, 25);
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btn_update
            // 
            this.btn_update.Name = "btn_update";
            this.btn_update.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_update.Text = "Verificar atualização";
            this.btn_update.Click += new System.EventHandler(this.btn_update_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Versão NF-e:";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Text = "4.00";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox_logo_welnozo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox_suporte);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label12);
            this.panel1.BackColor = System.Drawing.Color.AliceBlue;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(820, 70);
            // 
            // pictureBox_logo_welnozo
            // 
            this.pictureBox_logo_welnozo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_logo_welnozo.Image")));
            this.pictureBox_logo_welnozo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_logo_welnozo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_logo_welnozo.Location = new System.Drawing.Point(10, 5);
            this.pictureBox_logo_welnozo.Name = "pictureBox_logo_welnozo";
            this.pictureBox_logo_welnozo.Size = new System.Drawing.Size(60, 60);
            this.pictureBox_logo_welnozo.Click += new System.EventHandler(this.pictureBox_logo_welnozo_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(80, 18);
            this.label1.Name = "label1";
            this.label1.Text = "Monitoração NF-e";
            // 
            // pictureBox_suporte
            // 
            this.pictureBox_suporte.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_suporte.Image")));
            this.pictureBox_suporte.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_suporte.Location = new System.Drawing.Point(560, 15);
            this.pictureBox_suporte.Name = "pictureBox_suporte";
            this.pictureBox_suporte.Size = new System.Drawing.Size(32, 32);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(600, 15);
            this.label11.Name = "label11";
            this.label11.Text = "Suporte técnico:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(600, 35);
            this.label12.Name = "label12";
            this.label12.Text = "Welnozo Sistemas";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(10, 104);
            this.label2.Name = "label2";
            this.label2.Text = "CNPJ/CPF:";
            // 
            // txt_id
            // 
            this.txt_id.Mask = "99999999999999";
            this.txt_id.Location = new System.Drawing.Point(85, 101);
            this.txt_id.Name = "txt_id";
            this.txt_id.Size = new System.Drawing.Size(130, 20);
            this.txt_id.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_id_PreviewKeyDown);
            // 
            // btn_acessar
            // 
            this.btn_acessar.UseVisualStyleBackColor = true;
            this.btn_acessar.Location = new System.Drawing.Point(222, 99);
            this.btn_acessar.Name = "btn_acessar";
            this.btn_acessar.Size = new System.Drawing.Size(75, 24);
            this.btn_acessar.Text = "Acessar";
            this.btn_acessar.Click += new System.EventHandler(this.btn_acessar_Click);
            // 
            // btn_refresh
            // 
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Location = new System.Drawing.Point(302, 99);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(75, 24);
            this.btn_refresh.Text = "Atualizar";
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // label_nome_empresa
            // 
            this.label_nome_empresa.AutoSize = true;
            this.label_nome_empresa.ForeColor = System.Drawing.Color.Navy;
            this.label_nome_empresa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_nome_empresa.Location = new System.Drawing.Point(395, 100);
            this.label_nome_empresa.Name = "label_nome_empresa";
            this.label_nome_empresa.Text = "";
            // 
            // label_cnpj_empresa
            // 
            this.label_cnpj_empresa.AutoSize = true;
            this.label_cnpj_empresa.Location = new System.Drawing.Point(395, 118);
            this.label_cnpj_empresa.Name = "label_cnpj_empresa";
            this.label_cnpj_empresa.Text = "";
            // 
            // label_modo_ativado1
            // 
            this.label_modo_ativado1.AutoSize = true;
            this.label_modo_ativado1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_modo_ativado1.Location = new System.Drawing.Point(10, 140);
            this.label_modo_ativado1.Name = "label_modo_ativado1";
            this.label_modo_ativado1.Text = "Modo de transmissão:";
            // 
            // label_modo_ativado
            // 
            this.label_modo_ativado.AutoSize = true;
            this.label_modo_ativado.ForeColor = System.Drawing.Color.DarkGreen;
            this.label_modo_ativado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_modo_ativado.Location = new System.Drawing.Point(150, 140);
            this.label_modo_ativado.Name = "label_modo_ativado";
            this.label_modo_ativado.Text = "MANUAL";
            // 
            // label_ambiente2
            // 
            this.label_ambiente2.AutoSize = true;
            this.label_ambiente2.ForeColor = System.Drawing.Color.Red;
            this.label_ambiente2.Visible = false;
            this.label_ambiente2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ambiente2.Location = new System.Drawing.Point(395, 140);
            this.label_ambiente2.Name = "label_ambiente2";
            this.label_ambiente2.Text = "Homologação: notas sem valor fiscal";
            // 
            // panel_ambiente
            // 
            this.panel_ambiente.Controls.Add(this.label3);
            this.panel_ambiente.Controls.Add(this.label_ambiente);
            this.panel_ambiente.Controls.Add(this.label4);
            this.panel_ambiente.Controls.Add(this.pictureBox_status);
            this.panel_ambiente.Controls.Add(this.shapeContainer2);
            this.panel_ambiente.Location = new System.Drawing.Point(600, 97);
            this.panel_ambiente.Name = "panel_ambiente";
            this.panel_ambiente.Size = new System.Drawing.Size(210, 58);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 8);
            this.label3.Name = "label3";
            this.label3.Text = "Ambiente:";
            // 
            // label_ambiente
            // 
            this.label_ambiente.AutoSize = true;
            this.label_ambiente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ambiente.Location = new System.Drawing.Point(80, 8);
            this.label_ambiente.Name = "label_ambiente";
            this.label_ambiente.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 34);
            this.label4.Name = "label4";
            this.label4.Text = "Status SEFAZ:";
            // 
            // pictureBox_status
            // 
            this.pictureBox_status.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_status.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_status.Location = new System.Drawing.Point(100, 29);
            this.pictureBox_status.Name = "pictureBox_status";
            this.pictureBox_status.Size = new System.Drawing.Size(22, 22);
            this.pictureBox_status.Click += new System.EventHandler(this.pictureBox_status_Click);
            // 
            // shapeContainer2
            // 
            this.shapeContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer2.Name = "shapeContainer2";
            this.shapeContainer2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape2, this.rectangleShape3 });
            this.shapeContainer2.TabStop = false;
            // 
            // rectangleShape2
            // 
            this.rectangleShape2.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape2.Location = new System.Drawing.Point(1, 1);
            this.rectangleShape2.Name = "rectangleShape2";
            this.rectangleShape2.Size = new System.Drawing.Size(207, 26);
            // 
            // rectangleShape3
            // 
            this.rectangleShape3.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape3.Location = new System.Drawing.Point(1, 27);
            this.rectangleShape3.Name = "rectangleShape3";
            this.rectangleShape3.Size = new System.Drawing.Size(207, 29);
            // 
            // panel_contagem
            // 
            this.panel_contagem.Controls.Add(this.label30);
            this.panel_contagem.Controls.Add(this.label_tempo_restante);
            this.panel_contagem.Controls.Add(this.shapeContainer7);
            this.panel_contagem.Visible = false;
            this.panel_contagem.Location = new System.Drawing.Point(600, 158);
            this.panel_contagem.Name = "panel_contagem";
            this.panel_contagem.Size = new System.Drawing.Size(210, 20);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(4, 3);
            this.label30.Name = "label30";
            this.label30.Text = "Próxima transmissão em:";
            // 
            // label_tempo_restante
            // 
            this.label_tempo_restante.AutoSize = true;
            this.label_tempo_restante.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_tempo_restante.Location = new System.Drawing.Point(140, 3);
            this.label_tempo_restante.Name = "label_tempo_restante";
            this.label_tempo_restante.Text = "";
            // 
            // shapeContainer7
            // 
            this.shapeContainer7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer7.Name = "shapeContainer7";
            this.shapeContainer7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape9 });
            this.shapeContainer7.TabStop = false;
            // 
            // rectangleShape9
            // 
            this.rectangleShape9.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape9.Location = new System.Drawing.Point(0, 0);
            this.rectangleShape9.Name = "rectangleShape9";
            this.rectangleShape9.Size = new System.Drawing.Size(208, 18);
            // 
            // panel_carregando
            // 
            this.panel_carregando.Controls.Add(this.pictureBox6);
            this.panel_carregando.Controls.Add(this.label15);
            this.panel_carregando.Controls.Add(this.label21);
            this.panel_carregando.BackColor = System.Drawing.Color.White;
            this.panel_carregando.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_carregando.Visible = false;
            this.panel_carregando.Location = new System.Drawing.Point(250, 280);
            this.panel_carregando.Name = "panel_carregando";
            this.panel_carregando.Size = new System.Drawing.Size(320, 110);
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.Location = new System.Drawing.Point(10, 25);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(48, 48);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(75, 30);
            this.label15.Name = "label15";
            this.label15.Text = "Aguarde...";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(75, 55);
            this.label21.Name = "label21";
            this.label21.Text = "Comunicando com a SEFAZ";
            // 
            // panel_autorizar_sistema
            // 
            this.panel_autorizar_sistema.Controls.Add(this.panel8);
            this.panel_autorizar_sistema.Controls.Add(this.txt_senha_alterar_sistema);
            this.panel_autorizar_sistema.Controls.Add(this.btn_liberar_sistema);
            this.panel_autorizar_sistema.BackColor = System.Drawing.Color.White;
            this.panel_autorizar_sistema.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_autorizar_sistema.Visible = false;
            this.panel_autorizar_sistema.Location = new System.Drawing.Point(250, 250);
            this.panel_autorizar_sistema.Name = "panel_autorizar_sistema";
            this.panel_autorizar_sistema.Size = new System.Drawing.Size(320, 120);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label29);
            this.panel8.Controls.Add(this.pictureBox_fechar_panel_alterar_sistema);
            this.panel8.BackColor = System.Drawing.Color.SteelBlue;
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(318, 26);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.ForeColor = System.Drawing.Color.White;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(6, 6);
            this.label29.Name = "label29";
            this.label29.Text = "Senha para autorizar CNPJ/CPF";
            // 
            // pictureBox_fechar_panel_alterar_sistema
            // 
            this.pictureBox_fechar_panel_alterar_sistema.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_fechar_panel_alterar_sistema.Image")));
            this.pictureBox_fechar_panel_alterar_sistema.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_fechar_panel_alterar_sistema.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_fechar_panel_alterar_sistema.Location = new System.Drawing.Point(296, 4);
            this.pictureBox_fechar_panel_alterar_sistema.Name = "pictureBox_fechar_panel_alterar_sistema";
            this.pictureBox_fechar_panel_alterar_sistema.Size = new System.Drawing.Size(18, 18);
            this.pictureBox_fechar_panel_alterar_sistema.Click += new System.EventHandler(this.pictureBox_fechar_panel_alterar_sistema_Click);
            // 
            // txt_senha_alterar_sistema
            // 
            this.txt_senha_alterar_sistema.PasswordChar = '*';
            this.txt_senha_alterar_sistema.Location = new System.Drawing.Point(15, 55);
            this.txt_senha_alterar_sistema.Name = "txt_senha_alterar_sistema";
            this.txt_senha_alterar_sistema.Size = new System.Drawing.Size(180, 20);
            // 
            // btn_liberar_sistema
            // 
            this.btn_liberar_sistema.UseVisualStyleBackColor = true;
            this.btn_liberar_sistema.Location = new System.Drawing.Point(205, 53);
            this.btn_liberar_sistema.Name = "btn_liberar_sistema";
            this.btn_liberar_sistema.Size = new System.Drawing.Size(95, 24);
            this.btn_liberar_sistema.Text = "Liberar";
            this.btn_liberar_sistema.Click += new System.EventHandler(this.btn_liberar_sistema_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_transmissao);
            this.tabControl1.Controls.Add(this.tabPage_pendente);
            this.tabControl1.Controls.Add(this.tabPage_cancelamento);
            this.tabControl1.Controls.Add(this.tabPage_inutilizacao);
            this.tabControl1.Controls.Add(this.tabPage_certificado);
            this.tabControl1.Controls.Add(this.tabPage_config);
            this.tabControl1.Location = new System.Drawing.Point(10, 182);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(800, 410);
            // 
            // tabPage_transmissao
            // 
            this.tabPage_transmissao.Controls.Add(this.label5);
            this.tabPage_transmissao.Controls.Add(this.checkBox_selecionar_todas);
            this.tabPage_transmissao.Controls.Add(this.panel3);
            this.tabPage_transmissao.Controls.Add(this.grid_transmissao);
            this.tabPage_transmissao.Controls.Add(this.btn_transmitir_lote);
            this.tabPage_transmissao.UseVisualStyleBackColor = true;
            this.tabPage_transmissao.Location = new System.Drawing.Point(4, 22);
            this.tabPage_transmissao.Name = "tabPage_transmissao";
            this.tabPage_transmissao.Size = new System.Drawing.Size(792, 384);
            this.tabPage_transmissao.Text = "Transmissão";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 8);
            this.label5.Name = "label5";
            this.label5.Text = "Notas para transmissão";
            // 
            // checkBox_selecionar_todas
            // 
            this.checkBox_selecionar_todas.UseVisualStyleBackColor = true;
            this.checkBox_selecionar_todas.Location = new System.Drawing.Point(8, 28);
            this.checkBox_selecionar_todas.Name = "checkBox_selecionar_todas";
            this.checkBox_selecionar_todas.Size = new System.Drawing.Size(200, 20);
            this.checkBox_selecionar_todas.Text = "Selecionar todas sem crítica";
            this.checkBox_selecionar_todas.CheckedChanged += new System.EventHandler(this.checkBox_selecionar_todas_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.label31);
            this.panel3.Controls.Add(this.shapeContainer3);
            this.panel3.Location = new System.Drawing.Point(560, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(225, 40);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Orange;
            this.panel5.Location = new System.Drawing.Point(8, 12);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(16, 16);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(30, 13);
            this.label31.Name = "label31";
            this.label31.Text = "Nota em contingência";
            // 
            // shapeContainer3
            // 
            this.shapeContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer3.Name = "shapeContainer3";
            this.shapeContainer3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape5 });
            this.shapeContainer3.TabStop = false;
            // 
            // rectangleShape5
            // 
            this.rectangleShape5.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape5.Location = new System.Drawing.Point(0, 0);
            this.rectangleShape5.Name = "rectangleShape5";
            this.rectangleShape5.Size = new System.Drawing.Size(223, 38);
            // 
            // grid_transmissao
            // 
            this.grid_transmissao.AllowUserToAddRows = false;
            this.grid_transmissao.AllowUserToDeleteRows = false;
            this.grid_transmissao.AutoGenerateColumns = false;
            this.grid_transmissao.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_transmissao.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.dataGridViewCheckBoxColumn1, this.nnotaDataGridViewTextBoxColumn, this.serieDataGridViewTextBoxColumn, this.emissaoDataGridViewTextBoxColumn, this.chaveacessoDataGridViewTextBoxColumn, this.destinatarioDataGridViewTextBoxColumn, this.informacaoDataGridViewTextBoxColumn, this.xmlassinadoDataGridViewTextBoxColumn });
            this.grid_transmissao.DataSource = this.TransmissaoBindingSource;
            this.grid_transmissao.Location = new System.Drawing.Point(6, 50);
            this.grid_transmissao.Name = "grid_transmissao";
            this.grid_transmissao.RowHeadersVisible = false;
            this.grid_transmissao.Size = new System.Drawing.Size(780, 290);
            this.grid_transmissao.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_transmissao_CellContentClick);
            this.grid_transmissao.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_transmissao_DataError);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "enviar";
            this.dataGridViewCheckBoxColumn1.HeaderText = "Enviar";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 50;
            // 
            // nnotaDataGridViewTextBoxColumn
            // 
            this.nnotaDataGridViewTextBoxColumn.DataPropertyName = "n_nota";
            this.nnotaDataGridViewTextBoxColumn.HeaderText = "Nota";
            this.nnotaDataGridViewTextBoxColumn.Name = "nnotaDataGridViewTextBoxColumn";
            this.nnotaDataGridViewTextBoxColumn.Width = 70;
            this.nnotaDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // serieDataGridViewTextBoxColumn
            // 
            this.serieDataGridViewTextBoxColumn.DataPropertyName = "serie";
            this.serieDataGridViewTextBoxColumn.HeaderText = "Série";
            this.serieDataGridViewTextBoxColumn.Name = "serieDataGridViewTextBoxColumn";
            this.serieDataGridViewTextBoxColumn.Width = 45;
            this.serieDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // emissaoDataGridViewTextBoxColumn
            // 
            this.emissaoDataGridViewTextBoxColumn.DataPropertyName = "emissao";
            this.emissaoDataGridViewTextBoxColumn.HeaderText = "Emissão";
            this.emissaoDataGridViewTextBoxColumn.Name = "emissaoDataGridViewTextBoxColumn";
            this.emissaoDataGridViewTextBoxColumn.Width = 75;
            this.emissaoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // chaveacessoDataGridViewTextBoxColumn
            // 
            this.chaveacessoDataGridViewTextBoxColumn.DataPropertyName = "chave_acesso";
            this.chaveacessoDataGridViewTextBoxColumn.HeaderText = "Chave de acesso";
            this.chaveacessoDataGridViewTextBoxColumn.Name = "chaveacessoDataGridViewTextBoxColumn";
            this.chaveacessoDataGridViewTextBoxColumn.Width = 270;
            this.chaveacessoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // destinatarioDataGridViewTextBoxColumn
            // 
            this.destinatarioDataGridViewTextBoxColumn.DataPropertyName = "destinatario";
            this.destinatarioDataGridViewTextBoxColumn.HeaderText = "Destinatário";
            this.destinatarioDataGridViewTextBoxColumn.Name = "destinatarioDataGridViewTextBoxColumn";
            this.destinatarioDataGridViewTextBoxColumn.Width = 150;
            this.destinatarioDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // informacaoDataGridViewTextBoxColumn
            // 
            this.informacaoDataGridViewTextBoxColumn.DataPropertyName = "informacao";
            this.informacaoDataGridViewTextBoxColumn.HeaderText = "Crítica";
            this.informacaoDataGridViewTextBoxColumn.Name = "informacaoDataGridViewTextBoxColumn";
            this.informacaoDataGridViewTextBoxColumn.Width = 300;
            this.informacaoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // xmlassinadoDataGridViewTextBoxColumn
            // 
            this.xmlassinadoDataGridViewTextBoxColumn.DataPropertyName = "xml_assinado";
            this.xmlassinadoDataGridViewTextBoxColumn.HeaderText = "XML assinado";
            this.xmlassinadoDataGridViewTextBoxColumn.Name = "xmlassinadoDataGridViewTextBoxColumn";
            this.xmlassinadoDataGridViewTextBoxColumn.Width = 100;
            this.xmlassinadoDataGridViewTextBoxColumn.ReadOnly = true;
            this.xmlassinadoDataGridViewTextBoxColumn.Visible = false;
            // 
            // btn_transmitir_lote
            // 
            this.btn_transmitir_lote.UseVisualStyleBackColor = true;
            this.btn_transmitir_lote.Location = new System.Drawing.Point(636, 346);
            this.btn_transmitir_lote.Name = "btn_transmitir_lote";
            this.btn_transmitir_lote.Size = new System.Drawing.Size(150, 30);
            this.btn_transmitir_lote.Text = "Transmitir lote";
            this.btn_transmitir_lote.Click += new System.EventHandler(this.btn_transmitir_lote_Click);
            // 
            // tabPage_pendente
            // 
            this.tabPage_pendente.Controls.Add(this.grid_pendentes);
            this.tabPage_pendente.UseVisualStyleBackColor = true;
            this.tabPage_pendente.Location = new System.Drawing.Point(4, 22);
            this.tabPage_pendente.Name = "tabPage_pendente";
            this.tabPage_pendente.Size = new System.Drawing.Size(792, 384);
            this.tabPage_pendente.Text = "Recibos pendentes";
            // 
            // grid_pendentes
            // 
            this.grid_pendentes.AllowUserToAddRows = false;
            this.grid_pendentes.AllowUserToDeleteRows = false;
            this.grid_pendentes.AutoGenerateColumns = false;
            this.grid_pendentes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_pendentes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.reciboDataGridViewTextBoxColumn, this.Column1 });
            this.grid_pendentes.DataSource = this.PendentesBindingSource;
            this.grid_pendentes.Location = new System.Drawing.Point(6, 6);
            this.grid_pendentes.Name = "grid_pendentes";
            this.grid_pendentes.ReadOnly = true;
            this.grid_pendentes.RowHeadersVisible = false;
            this.grid_pendentes.Size = new System.Drawing.Size(780, 370);
            this.grid_pendentes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_pendentes_CellContentClick);
            // 
            // reciboDataGridViewTextBoxColumn
            // 
            this.reciboDataGridViewTextBoxColumn.DataPropertyName = "recibo";
            this.reciboDataGridViewTextBoxColumn.HeaderText = "Recibo";
            this.reciboDataGridViewTextBoxColumn.Name = "reciboDataGridViewTextBoxColumn";
            this.reciboDataGridViewTextBoxColumn.Width = 300;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Consultar";
            this.Column1.Name = "Column1";
            this.Column1.Text = "Consultar recibo";
            this.Column1.UseColumnTextForButtonValue = true;
            this.Column1.Width = 150;
            // 
            // tabPage_cancelamento
            // 
            this.tabPage_cancelamento.Controls.Add(this.label20);
            this.tabPage_cancelamento.Controls.Add(this.txt_cancelamento_nota);
            this.tabPage_cancelamento.Controls.Add(this.btn_cancelamento_pesquisar_nota);
            this.tabPage_cancelamento.Controls.Add(this.groupBox1);
            this.tabPage_cancelamento.Controls.Add(this.panel2);
            this.tabPage_cancelamento.Controls.Add(this.groupBox2);
            this.tabPage_cancelamento.Controls.Add(this.btn_envio_cancelamento);
            this.tabPage_cancelamento.Controls.Add(this.shapeContainer5);
            this.tabPage_cancelamento.UseVisualStyleBackColor = true;
            this.tabPage_cancelamento.Location = new System.Drawing.Point(4, 22);
            this.tabPage_cancelamento.Name = "tabPage_cancelamento";
            this.tabPage_cancelamento.Size = new System.Drawing.Size(792, 384);
            this.tabPage_cancelamento.Text = "Cancelamento";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(10, 14);
            this.label20.Name = "label20";
            this.label20.Text = "Número da nota:";
            // 
            // txt_cancelamento_nota
            // 
            this.txt_cancelamento_nota.Mask = "999999999";
            this.txt_cancelamento_nota.Location = new System.Drawing.Point(120, 11);
            this.txt_cancelamento_nota.Name = "txt_cancelamento_nota";
            this.txt_cancelamento_nota.Size = new System.Drawing.Size(90, 20);
            this.txt_cancelamento_nota.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_cancelamento_nota_PreviewKeyDown);
            // 
            // btn_cancelamento_pesquisar_nota
            // 
            this.btn_cancelamento_pesquisar_nota.UseVisualStyleBackColor = true;
            this.btn_cancelamento_pesquisar_nota.Location = new System.Drawing.Point(218, 9);
            this.btn_cancelamento_pesquisar_nota.Name = "btn_cancelamento_pesquisar_nota";
            this.btn_cancelamento_pesquisar_nota.Size = new System.Drawing.Size(80, 24);
            this.btn_cancelamento_pesquisar_nota.Text = "Pesquisar";
            this.btn_cancelamento_pesquisar_nota.Click += new System.EventHandler(this.btn_cancelamento_pesquisar_nota_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_cancelamento_evento);
            this.groupBox1.Controls.Add(this.radioButton_cancelamento_antigo);
            this.groupBox1.Location = new System.Drawing.Point(520, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(265, 62);
            this.groupBox1.Text = "Tipo de cancelamento";
            // 
            // radioButton_cancelamento_evento
            // 
            this.radioButton_cancelamento_evento.UseVisualStyleBackColor = true;
            this.radioButton_cancelamento_evento.Location = new System.Drawing.Point(10, 18);
            this.radioButton_cancelamento_evento.Name = "radioButton_cancelamento_evento";
            this.radioButton_cancelamento_evento.Size = new System.Drawing.Size(240, 18);
            this.radioButton_cancelamento_evento.Text = "Evento de cancelamento (110111)";
            // 
            // radioButton_cancelamento_antigo
            // 
            this.radioButton_cancelamento_antigo.UseVisualStyleBackColor = true;
            this.radioButton_cancelamento_antigo.Location = new System.Drawing.Point(10, 38);
            this.radioButton_cancelamento_antigo.Name = "radioButton_cancelamento_antigo";
            this.radioButton_cancelamento_antigo.Size = new System.Drawing.Size(240, 18);
            this.radioButton_cancelamento_antigo.Text = "Cancelamento antigo (cancNFe)";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label_cancelamento_nome_cliente);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label_cancelamento_numero_nota);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.label_cancelamento_emissao_nota);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.label_cancelamento_numero_protocolo);
            this.panel2.Controls.Add(this.label22);
            this.panel2.Controls.Add(this.label_cancelamento_chave);
            this.panel2.Controls.Add(this.label32);
            this.panel2.Controls.Add(this.label_cancelamento_tipo_emissao);
            this.panel2.Location = new System.Drawing.Point(10, 70);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(775, 120);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(8, 8);
            this.label16.Name = "label16";
            this.label16.Text = "Cliente:";
            // 
            // label_cancelamento_nome_cliente
            // 
            this.label_cancelamento_nome_cliente.AutoSize = true;
            this.label_cancelamento_nome_cliente.Location = new System.Drawing.Point(120, 8);
            this.label_cancelamento_nome_cliente.Name = "label_cancelamento_nome_cliente";
            this.label_cancelamento_nome_cliente.Text = "";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(8, 28);
            this.label17.Name = "label17";
            this.label17.Text = "Nota:";
            // 
            // label_cancelamento_numero_nota
            // 
            this.label_cancelamento_numero_nota.AutoSize = true;
            this.label_cancelamento_numero_nota.Location = new System.Drawing.Point(120, 28);
            this.label_cancelamento_numero_nota.Name = "label_cancelamento_numero_nota";
            this.label_cancelamento_numero_nota.Text = "";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(8, 48);
            this.label18.Name = "label18";
            this.label18.Text = "Emissão:";
            // 
            // label_cancelamento_emissao_nota
            // 
            this.label_cancelamento_emissao_nota.AutoSize = true;
            this.label_cancelamento_emissao_nota.Location = new System.Drawing.Point(120, 48);
            this.label_cancelamento_emissao_nota.Name = "label_cancelamento_emissao_nota";
            this.label_cancelamento_emissao_nota.Text = "";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(8, 68);
            this.label19.Name = "label19";
            this.label19.Text = "Protocolo:";
            // 
            // label_cancelamento_numero_protocolo
            // 
            this.label_cancelamento_numero_protocolo.AutoSize = true;
            this.label_cancelamento_numero_protocolo.Location = new System.Drawing.Point(120, 68);
            this.label_cancelamento_numero_protocolo.Name = "label_cancelamento_numero_protocolo";
            this.label_cancelamento_numero_protocolo.Text = "";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(8, 88);
            this.label22.Name = "label22";
            this.label22.Text = "Chave de acesso:";
            // 
            // label_cancelamento_chave
            // 
            this.label_cancelamento_chave.AutoSize = true;
            this.label_cancelamento_chave.Location = new System.Drawing.Point(120, 88);
            this.label_cancelamento_chave.Name = "label_cancelamento_chave";
            this.label_cancelamento_chave.Text = "";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(450, 8);
            this.label32.Name = "label32";
            this.label32.Text = "Tipo de emissão:";
            // 
            // label_cancelamento_tipo_emissao
            // 
            this.label_cancelamento_tipo_emissao.AutoSize = true;
            this.label_cancelamento_tipo_emissao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_cancelamento_tipo_emissao.Location = new System.Drawing.Point(560, 8);
            this.label_cancelamento_tipo_emissao.Name = "label_cancelamento_tipo_emissao";
            this.label_cancelamento_tipo_emissao.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txt_cancelamento_justificativa);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label_caracteres);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Location = new System.Drawing.Point(10, 200);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(775, 130);
            this.groupBox2.Text = "Justificativa";
            // 
            // txt_cancelamento_justificativa
            // 
            this.txt_cancelamento_justificativa.Enabled = false;
            this.txt_cancelamento_justificativa.MaxLength = 255;
            this.txt_cancelamento_justificativa.Multiline = true;
            this.txt_cancelamento_justificativa.Location = new System.Drawing.Point(10, 20);
            this.txt_cancelamento_justificativa.Name = "txt_cancelamento_justificativa";
            this.txt_cancelamento_justificativa.Size = new System.Drawing.Size(755, 70);
            this.txt_cancelamento_justificativa.TextChanged += new System.EventHandler(this.txt_cancelamento_justificativa_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 100);
            this.label10.Name = "label10";
            this.label10.Text = "Caracteres:";
            // 
            // label_caracteres
            // 
            this.label_caracteres.AutoSize = true;
            this.label_caracteres.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_caracteres.Location = new System.Drawing.Point(80, 100);
            this.label_caracteres.Name = "label_caracteres";
            this.label_caracteres.Text = "0";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(120, 100);
            this.label13.Name = "label13";
            this.label13.Text = "(mínimo 15, máximo 255)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(300, 100);
            this.label14.Name = "label14";
            this.label14.Text = "A justificativa segue para a SEFAZ no evento.";
            // 
            // btn_envio_cancelamento
            // 
            this.btn_envio_cancelamento.UseVisualStyleBackColor = true;
            this.btn_envio_cancelamento.Enabled = false;
            this.btn_envio_cancelamento.Location = new System.Drawing.Point(615, 340);
            this.btn_envio_cancelamento.Name = "btn_envio_cancelamento";
            this.btn_envio_cancelamento.Size = new System.Drawing.Size(170, 30);
            this.btn_envio_cancelamento.Text = "Enviar cancelamento";
            this.btn_envio_cancelamento.Click += new System.EventHandler(this.btn_envio_cancelamento_Click);
            // 
            // shapeContainer5
            // 
            this.shapeContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer5.Name = "shapeContainer5";
            this.shapeContainer5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape6, this.rectangleShape7 });
            this.shapeContainer5.TabStop = false;
            // 
            // rectangleShape6
            // 
            this.rectangleShape6.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape6.Location = new System.Drawing.Point(5, 5);
            this.rectangleShape6.Name = "rectangleShape6";
            this.rectangleShape6.Size = new System.Drawing.Size(300, 32);
            // 
            // rectangleShape7
            // 
            this.rectangleShape7.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape7.Location = new System.Drawing.Point(5, 66);
            this.rectangleShape7.Name = "rectangleShape7";
            this.rectangleShape7.Size = new System.Drawing.Size(782, 128);
            // 
            // tabPage_inutilizacao
            // 
            this.tabPage_inutilizacao.Controls.Add(this.panel4);
            this.tabPage_inutilizacao.Controls.Add(this.groupBox3);
            this.tabPage_inutilizacao.Controls.Add(this.btn_inutilizacao_enviar_sefaz);
            this.tabPage_inutilizacao.UseVisualStyleBackColor = true;
            this.tabPage_inutilizacao.Location = new System.Drawing.Point(4, 22);
            this.tabPage_inutilizacao.Name = "tabPage_inutilizacao";
            this.tabPage_inutilizacao.Size = new System.Drawing.Size(792, 384);
            this.tabPage_inutilizacao.Text = "Inutilização";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label25);
            this.panel4.Controls.Add(this.label23);
            this.panel4.Controls.Add(this.txt_inutilizacao_nota_inicial);
            this.panel4.Controls.Add(this.label24);
            this.panel4.Controls.Add(this.txt_inutilizacao_nota_final);
            this.panel4.Controls.Add(this.btn_inutilizacao_justificar);
            this.panel4.Controls.Add(this.shapeContainer6);
            this.panel4.Location = new System.Drawing.Point(10, 10);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(775, 50);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(8, 17);
            this.label25.Name = "label25";
            this.label25.Text = "Faixa a inutilizar:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(130, 17);
            this.label23.Name = "label23";
            this.label23.Text = "Nota inicial:";
            // 
            // txt_inutilizacao_nota_inicial
            // 
            this.txt_inutilizacao_nota_inicial.Mask = "999999999";
            this.txt_inutilizacao_nota_inicial.Location = new System.Drawing.Point(205, 14);
            this.txt_inutilizacao_nota_inicial.Name = "txt_inutilizacao_nota_inicial";
            this.txt_inutilizacao_nota_inicial.Size = new System.Drawing.Size(90, 20);
            this.txt_inutilizacao_nota_inicial.Enter += new System.EventHandler(this.txt_inutilizacao_nota_inicial_Enter);
            this.txt_inutilizacao_nota_inicial.Leave += new System.EventHandler(this.txt_inutilizacao_nota_inicial_Leave);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(310, 17);
            this.label24.Name = "label24";
            this.label24.Text = "Nota final:";
            // 
            // txt_inutilizacao_nota_final
            // 
            this.txt_inutilizacao_nota_final.Mask = "999999999";
            this.txt_inutilizacao_nota_final.Location = new System.Drawing.Point(375, 14);
            this.txt_inutilizacao_nota_final.Name = "txt_inutilizacao_nota_final";
            this.txt_inutilizacao_nota_final.Size = new System.Drawing.Size(90, 20);
            this.txt_inutilizacao_nota_final.Enter += new System.EventHandler(this.txt_inutilizacao_nota_final_Enter);
            // 
            // btn_inutilizacao_justificar
            // 
            this.btn_inutilizacao_justificar.UseVisualStyleBackColor = true;
            this.btn_inutilizacao_justificar.Location = new System.Drawing.Point(480, 12);
            this.btn_inutilizacao_justificar.Name = "btn_inutilizacao_justificar";
            this.btn_inutilizacao_justificar.Size = new System.Drawing.Size(100, 26);
            this.btn_inutilizacao_justificar.Text = "Justificar";
            this.btn_inutilizacao_justificar.Click += new System.EventHandler(this.btn_inutilizacao_justificar_Click);
            // 
            // shapeContainer6
            // 
            this.shapeContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer6.Name = "shapeContainer6";
            this.shapeContainer6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape8 });
            this.shapeContainer6.TabStop = false;
            // 
            // rectangleShape8
            // 
            this.rectangleShape8.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape8.Location = new System.Drawing.Point(0, 0);
            this.rectangleShape8.Name = "rectangleShape8";
            this.rectangleShape8.Size = new System.Drawing.Size(773, 48);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txt_inutilizacao_justificativa);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.label_caracteres2);
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Location = new System.Drawing.Point(10, 70);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(775, 130);
            this.groupBox3.Text = "Justificativa";
            // 
            // txt_inutilizacao_justificativa
            // 
            this.txt_inutilizacao_justificativa.Enabled = false;
            this.txt_inutilizacao_justificativa.MaxLength = 255;
            this.txt_inutilizacao_justificativa.Multiline = true;
            this.txt_inutilizacao_justificativa.Location = new System.Drawing.Point(10, 20);
            this.txt_inutilizacao_justificativa.Name = "txt_inutilizacao_justificativa";
            this.txt_inutilizacao_justificativa.Size = new System.Drawing.Size(755, 70);
            this.txt_inutilizacao_justificativa.TextChanged += new System.EventHandler(this.txt_inutilizacao_justificativa_TextChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(10, 100);
            this.label26.Name = "label26";
            this.label26.Text = "Caracteres:";
            // 
            // label_caracteres2
            // 
            this.label_caracteres2.AutoSize = true;
            this.label_caracteres2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_caracteres2.Location = new System.Drawing.Point(80, 100);
            this.label_caracteres2.Name = "label_caracteres2";
            this.label_caracteres2.Text = "0";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(120, 100);
            this.label27.Name = "label27";
            this.label27.Text = "(mínimo 15, máximo 255)";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(300, 100);
            this.label28.Name = "label28";
            this.label28.Text = "As notas da faixa passam à situação inutilizada.";
            // 
            // btn_inutilizacao_enviar_sefaz
            // 
            this.btn_inutilizacao_enviar_sefaz.UseVisualStyleBackColor = true;
            this.btn_inutilizacao_enviar_sefaz.Enabled = false;
            this.btn_inutilizacao_enviar_sefaz.Location = new System.Drawing.Point(615, 210);
            this.btn_inutilizacao_enviar_sefaz.Name = "btn_inutilizacao_enviar_sefaz";
            this.btn_inutilizacao_enviar_sefaz.Size = new System.Drawing.Size(170, 30);
            this.btn_inutilizacao_enviar_sefaz.Text = "Enviar para SEFAZ";
            this.btn_inutilizacao_enviar_sefaz.Click += new System.EventHandler(this.btn_inutilizacao_enviar_sefaz_Click);
            // 
            // tabPage_certificado
            // 
            this.tabPage_certificado.Controls.Add(this.label6);
            this.tabPage_certificado.Controls.Add(this.txt_certificado);
            this.tabPage_certificado.Controls.Add(this.btn_selecionar_certificado);
            this.tabPage_certificado.Controls.Add(this.ckSSL);
            this.tabPage_certificado.UseVisualStyleBackColor = true;
            this.tabPage_certificado.Location = new System.Drawing.Point(4, 22);
            this.tabPage_certificado.Name = "tabPage_certificado";
            this.tabPage_certificado.Size = new System.Drawing.Size(792, 384);
            this.tabPage_certificado.Text = "Certificado";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(10, 10);
            this.label6.Name = "label6";
            this.label6.Text = "Certificado digital em uso:";
            // 
            // txt_certificado
            // 
            this.txt_certificado.Multiline = true;
            this.txt_certificado.ReadOnly = true;
            this.txt_certificado.Location = new System.Drawing.Point(10, 30);
            this.txt_certificado.Name = "txt_certificado";
            this.txt_certificado.Size = new System.Drawing.Size(775, 120);
            // 
            // btn_selecionar_certificado
            // 
            this.btn_selecionar_certificado.UseVisualStyleBackColor = true;
            this.btn_selecionar_certificado.Location = new System.Drawing.Point(10, 160);
            this.btn_selecionar_certificado.Name = "btn_selecionar_certificado";
            this.btn_selecionar_certificado.Size = new System.Drawing.Size(180, 28);
            this.btn_selecionar_certificado.Text = "Selecionar certificado";
            this.btn_selecionar_certificado.Click += new System.EventHandler(this.btn_selecionar_certificado_Click);
            // 
            // ckSSL
            // 
            this.ckSSL.UseVisualStyleBackColor = true;
            this.ckSSL.Location = new System.Drawing.Point(205, 165);
            this.ckSSL.Name = "ckSSL";
            this.ckSSL.Size = new System.Drawing.Size(250, 20);
            this.ckSSL.Text = "Utilizar TLS 1.2 na comunicação";
            // 
            // tabPage_config
            // 
            this.tabPage_config.Controls.Add(this.label7);
            this.tabPage_config.Controls.Add(this.groupBox_tipo_envio);
            this.tabPage_config.Controls.Add(this.panel_tipo_transmissao);
            this.tabPage_config.Controls.Add(this.label33);
            this.tabPage_config.Controls.Add(this.comboBox_fuso_horario);
            this.tabPage_config.Controls.Add(this.shapeContainer4);
            this.tabPage_config.UseVisualStyleBackColor = true;
            this.tabPage_config.Location = new System.Drawing.Point(4, 22);
            this.tabPage_config.Name = "tabPage_config";
            this.tabPage_config.Size = new System.Drawing.Size(792, 384);
            this.tabPage_config.Text = "Configuração";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(10, 10);
            this.label7.Name = "label7";
            this.label7.Text = "Tipo de transmissão";
            // 
            // groupBox_tipo_envio
            // 
            this.groupBox_tipo_envio.Controls.Add(this.radioButton_manual);
            this.groupBox_tipo_envio.Controls.Add(this.radioButton_automatico);
            this.groupBox_tipo_envio.Location = new System.Drawing.Point(10, 30);
            this.groupBox_tipo_envio.Name = "groupBox_tipo_envio";
            this.groupBox_tipo_envio.Size = new System.Drawing.Size(250, 70);
            this.groupBox_tipo_envio.Text = "Envio das notas";
            // 
            // radioButton_manual
            // 
            this.radioButton_manual.UseVisualStyleBackColor = true;
            this.radioButton_manual.Location = new System.Drawing.Point(10, 20);
            this.radioButton_manual.Name = "radioButton_manual";
            this.radioButton_manual.Size = new System.Drawing.Size(200, 18);
            this.radioButton_manual.Text = "Manual";
            this.radioButton_manual.Click += new System.EventHandler(this.radioButton_manual_Click);
            // 
            // radioButton_automatico
            // 
            this.radioButton_automatico.UseVisualStyleBackColor = true;
            this.radioButton_automatico.Location = new System.Drawing.Point(10, 42);
            this.radioButton_automatico.Name = "radioButton_automatico";
            this.radioButton_automatico.Size = new System.Drawing.Size(200, 18);
            this.radioButton_automatico.Text = "Automático";
            this.radioButton_automatico.Click += new System.EventHandler(this.radioButton_manual_Click);
            // 
            // panel_tipo_transmissao
            // 
            this.panel_tipo_transmissao.Controls.Add(this.label8);
            this.panel_tipo_transmissao.Controls.Add(this.txt_minutos_espera);
            this.panel_tipo_transmissao.Controls.Add(this.label9);
            this.panel_tipo_transmissao.Controls.Add(this.btn_salvar_config_tipo_transmissao);
            this.panel_tipo_transmissao.Visible = false;
            this.panel_tipo_transmissao.Location = new System.Drawing.Point(270, 30);
            this.panel_tipo_transmissao.Name = "panel_tipo_transmissao";
            this.panel_tipo_transmissao.Size = new System.Drawing.Size(320, 70);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 12);
            this.label8.Name = "label8";
            this.label8.Text = "Transmitir a cada";
            // 
            // txt_minutos_espera
            // 
            this.txt_minutos_espera.Mask = "999";
            this.txt_minutos_espera.Location = new System.Drawing.Point(110, 9);
            this.txt_minutos_espera.Name = "txt_minutos_espera";
            this.txt_minutos_espera.Size = new System.Drawing.Size(40, 20);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(155, 12);
            this.label9.Name = "label9";
            this.label9.Text = "minuto(s)";
            // 
            // btn_salvar_config_tipo_transmissao
            // 
            this.btn_salvar_config_tipo_transmissao.UseVisualStyleBackColor = true;
            this.btn_salvar_config_tipo_transmissao.Location = new System.Drawing.Point(8, 36);
            this.btn_salvar_config_tipo_transmissao.Name = "btn_salvar_config_tipo_transmissao";
            this.btn_salvar_config_tipo_transmissao.Size = new System.Drawing.Size(90, 26);
            this.btn_salvar_config_tipo_transmissao.Text = "Salvar";
            this.btn_salvar_config_tipo_transmissao.Click += new System.EventHandler(this.btn_salvar_config_tipo_transmissao_Click);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.Location = new System.Drawing.Point(10, 122);
            this.label33.Name = "label33";
            this.label33.Text = "Fuso horário:";
            // 
            // comboBox_fuso_horario
            // 
            this.comboBox_fuso_horario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_fuso_horario.Items.AddRange(new object[] { "-03:00 (Brasília)", "-02:00 (Fernando de Noronha / horário de verão)" });
            this.comboBox_fuso_horario.Location = new System.Drawing.Point(105, 119);
            this.comboBox_fuso_horario.Name = "comboBox_fuso_horario";
            this.comboBox_fuso_horario.Size = new System.Drawing.Size(250, 21);
            this.comboBox_fuso_horario.SelectionChangeCommitted += new System.EventHandler(this.comboBox_fuso_horario_SelectionChangeCommitted);
            // 
            // shapeContainer4
            // 
            this.shapeContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer4.Name = "shapeContainer4";
            this.shapeContainer4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape4, this.rectangleShape10 });
            this.shapeContainer4.TabStop = false;
            // 
            // rectangleShape4
            // 
            this.rectangleShape4.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape4.Location = new System.Drawing.Point(5, 25);
            this.rectangleShape4.Name = "rectangleShape4";
            this.rectangleShape4.Size = new System.Drawing.Size(590, 80);
            // 
            // rectangleShape10
            // 
            this.rectangleShape10.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape10.Location = new System.Drawing.Point(5, 112);
            this.rectangleShape10.Name = "rectangleShape10";
            this.rectangleShape10.Size = new System.Drawing.Size(360, 36);
            // 
            // shapeContainer1
            // 
            this.shapeContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shapeContainer1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer1.Name = "shapeContainer1";
            this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.RectangleShape[] { this.rectangleShape1, this.rectangleShape_nome_empresa });
            this.shapeContainer1.TabStop = false;
            // 
            // rectangleShape1
            // 
            this.rectangleShape1.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape1.Location = new System.Drawing.Point(5, 95);
            this.rectangleShape1.Name = "rectangleShape1";
            this.rectangleShape1.Size = new System.Drawing.Size(380, 34);
            // 
            // rectangleShape_nome_empresa
            // 
            this.rectangleShape_nome_empresa.BorderColor = System.Drawing.Color.SteelBlue;
            this.rectangleShape_nome_empresa.Location = new System.Drawing.Point(390, 95);
            this.rectangleShape_nome_empresa.Name = "rectangleShape_nome_empresa";
            this.rectangleShape_nome_empresa.Size = new System.Drawing.Size(205, 42);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(820, 600);
            this.Controls.Add(this.panel_autorizar_sistema);
            this.Controls.Add(this.panel_carregando);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_id);
            this.Controls.Add(this.btn_acessar);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.label_nome_empresa);
            this.Controls.Add(this.label_cnpj_empresa);
            this.Controls.Add(this.label_modo_ativado1);
            this.Controls.Add(this.label_modo_ativado);
            this.Controls.Add(this.label_ambiente2);
            this.Controls.Add(this.panel_ambiente);
            this.Controls.Add(this.panel_contagem);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.shapeContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Monitoração NF-e";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.TransmissaoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PendentesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_logo_welnozo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_suporte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_status)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_fechar_panel_alterar_sistema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_transmissao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid_pendentes)).EndInit();
            this.panel_tipo_transmissao.ResumeLayout(false);
            this.panel_tipo_transmissao.PerformLayout();
            this.groupBox_tipo_envio.ResumeLayout(false);
            this.groupBox_tipo_envio.PerformLayout();
            this.tabPage_config.ResumeLayout(false);
            this.tabPage_config.PerformLayout();
            this.tabPage_certificado.ResumeLayout(false);
            this.tabPage_certificado.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tabPage_inutilizacao.ResumeLayout(false);
            this.tabPage_inutilizacao.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage_cancelamento.ResumeLayout(false);
            this.tabPage_cancelamento.PerformLayout();
            this.tabPage_pendente.ResumeLayout(false);
            this.tabPage_pendente.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage_transmissao.ResumeLayout(false);
            this.tabPage_transmissao.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabControl1.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel_autorizar_sistema.ResumeLayout(false);
            this.panel_autorizar_sistema.PerformLayout();
            this.panel_carregando.ResumeLayout(false);
            this.panel_carregando.PerformLayout();
            this.panel_contagem.ResumeLayout(false);
            this.panel_contagem.PerformLayout();
            this.panel_ambiente.ResumeLayout(false);
            this.panel_ambiente.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
