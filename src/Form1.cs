/*
 * Runs the main window of an NF-e monitor. An ID typed or saved in the settings is first checked
 * against a pipe-separated list, and then the company row and its notes are read through
 * comandos_sql. Each stored note XML is then parsed, signed with AssinaXML and passed to
 * valida_xml before it lands in TableEnvio, which feeds grid_transmissao. State passes between
 * steps through shared fields: str_sql holds the last query, informacao_critica carries each
 * note's criticism, TableDadosEmpresa supplies the company row that later queries and labels read,
 * and nf_e takes the environment and SSL flag. btn_acessar_Click drives the sequence: lendo_xml,
 * then colore_grid, then carrega_recibos_pendentes, then the transmission mode.
 * btn_transmitir_lote_Click checks the ticked rows before handing the batch to backgroundWorker1.
 */
using Microsoft.VisualBasic.PowerPacks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Data;
using System.Net.Http;
using System.Security.Cryptography.Xml;

namespace Monitoracao_nfe
{
    public partial class Form1 : Form
    {
        #region Variaveis

        /// <summary>
        /// str_sql is reused by every query in the class, so it only ever holds the most recent
        /// statement. informacao_critica is reset to empty for each note in lendo_xml and read back
        /// after valida_xml, so whatever text is in it at that moment becomes that note's
        /// criticism.
        /// </summary>
        string str_sql = null, informacao_critica = null, numero_recibo = null, estrutura_retorno = null;
        /// <summary>
        /// TableNotasEmpresa holds the nota and xml columns of the company's notes.
        /// TableDadosEmpresa holds the company row whose record_id, nome, cgc_cic and campo_valor
        /// the rest of the class reads through Rows[0]. Both are replaced on every access.
        /// </summary>
        public DataTable TableNotasEmpresa, TableDadosEmpresa;
        /// <summary>
        /// Set to this instance in the constructor, which gives static access to the open window.
        /// </summary>
        public static Form1 frmPrinc;
        /// <summary>
        /// erro_geral is cleared at the start of lendo_xml and, if it is true afterwards, the batch
        /// button is turned off. nota_scan is rewritten by btn_transmitir_lote_Click for each
        /// ticked row it classifies, so it ends holding the class of the last such row.
        /// </summary>
        bool erro_geral = false, welnozo_web_integracao = false, nota_scan = false, clique_update = false;
        DateTime tempo_restante;
        System.Data.DataTable TableIntervaloInutilizacao = new System.Data.DataTable();
        ArrayList arr_notas = new ArrayList();
        /// <summary>
        /// Created once in the constructor with the layout version string; btn_acessar_Click later
        /// sets vAmbiente on it.
        /// </summary>
        nota_eletronica nf_e = null;
        /// <summary>
        /// The single query helper. Every SELECT here goes through its RetornaDataSet and reads
        /// Tables[0] of the result.
        /// </summary>
        comandos_sql sql_ = null;
        /// <summary>
        /// Holds the record_id of the company row, set after a successful lookup; it stays 0 until
        /// then.
        /// </summary>
        public int Empresa = 0;
        public int ConexaoUtilizar = 0;

        /// <summary>
        /// Read once when the form is constructed, so a later change to the setting does not reach
        /// this field.
        /// </summary>
        string endereco_servidor = Properties.Settings.Default.endereco_servidor;
        #endregion

        #region Controles
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox pictureBox_suporte;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox_logo_welnozo;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer1;
        private System.Windows.Forms.MaskedTextBox txt_id;
        private System.Windows.Forms.Button btn_acessar;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label_nome_empresa;
        private System.Windows.Forms.Label label_ambiente2;
        private System.Windows.Forms.Label label_ambiente;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel_ambiente;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer2;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape3;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox_status;
        private System.Windows.Forms.Label label_cnpj_empresa;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape_nome_empresa;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_transmissao;
        private System.Windows.Forms.TabPage tabPage_cancelamento;
        private System.Windows.Forms.TabPage tabPage_inutilizacao;
        private System.Windows.Forms.TabPage tabPage_certificado;
        private System.Windows.Forms.DataGridView grid_transmissao;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel3;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer3;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape5;
        private System.Windows.Forms.BindingSource TransmissaoBindingSource;
        private System.Windows.Forms.TextBox txt_certificado;
        private System.Windows.Forms.Button btn_selecionar_certificado;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// dts holds TableEnvio and TablePendentes. The grids are bound to these tables through the
        /// binding sources, so the code changes rows in the tables and the grids follow.
        /// </summary>
        private System.Data.DataSet dts;
        private System.Data.DataTable TableEnvio;
        private System.Data.DataColumn n_nota;
        private System.Data.DataColumn serie;
        private System.Data.DataColumn chave_acesso;
        private System.Data.DataColumn emissao;
        private System.Data.DataColumn destinatario;
        private System.Data.DataColumn informacao;
        private System.Data.DataColumn xml_assinado;
        private System.Data.DataColumn enviar;
        private System.Windows.Forms.CheckBox checkBox_selecionar_todas;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn nnotaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serieDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emissaoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn chaveacessoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn destinatarioDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn informacaoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn xmlassinadoDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btn_transmitir_lote;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabPage tabPage_pendente;
        private System.Windows.Forms.DataGridView grid_pendentes;
        private System.Windows.Forms.BindingSource PendentesBindingSource;
        private System.Data.DataTable TablePendentes;
        private System.Data.DataColumn recibo;
        private System.Windows.Forms.DataGridViewTextBoxColumn reciboDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewButtonColumn Column1;
        private System.Windows.Forms.TabPage tabPage_config;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer4;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox_tipo_envio;
        private System.Windows.Forms.RadioButton radioButton_automatico;
        private System.Windows.Forms.RadioButton radioButton_manual;
        private System.Windows.Forms.Panel panel_tipo_transmissao;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.MaskedTextBox txt_minutos_espera;
        private System.Windows.Forms.Button btn_salvar_config_tipo_transmissao;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btn_refresh;
        private System.Windows.Forms.Label label_modo_ativado1;
        private System.Windows.Forms.Label label_modo_ativado;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txt_cancelamento_justificativa;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label_caracteres;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label_cancelamento_emissao_nota;
        private System.Windows.Forms.Label label_cancelamento_nome_cliente;
        private System.Windows.Forms.Label label_cancelamento_numero_nota;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label_cancelamento_numero_protocolo;
        private System.Windows.Forms.Label label19;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer5;
        private System.Windows.Forms.Button btn_cancelamento_pesquisar_nota;
        private System.Windows.Forms.MaskedTextBox txt_cancelamento_nota;
        private System.Windows.Forms.Label label20;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape7;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape6;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button btn_envio_cancelamento;
        private System.Windows.Forms.Label label_cancelamento_chave;
        private System.Windows.Forms.Panel panel_carregando;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label21;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button btn_inutilizacao_justificar;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txt_inutilizacao_justificativa;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label_caracteres2;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.MaskedTextBox txt_inutilizacao_nota_final;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.MaskedTextBox txt_inutilizacao_nota_inicial;
        private System.Windows.Forms.Label label23;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer6;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape8;
        private System.Windows.Forms.Button btn_inutilizacao_enviar_sefaz;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btn_update;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.ComponentModel.BackgroundWorker backgroundWorker_update;
        private System.Windows.Forms.Panel panel_autorizar_sistema;
        private System.Windows.Forms.Button btn_liberar_sistema;
        private System.Windows.Forms.TextBox txt_senha_alterar_sistema;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.PictureBox pictureBox_fechar_panel_alterar_sistema;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label_tempo_restante;
        private System.Windows.Forms.Timer timer_contagem;
        private System.Windows.Forms.Panel panel_contagem;
        private System.Windows.Forms.Label label30;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer7;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape9;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Panel panel5;
        private System.Data.DataColumn tipo_emissao;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label_cancelamento_tipo_emissao;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_cancelamento_antigo;
        private System.Windows.Forms.RadioButton radioButton_cancelamento_evento;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape10;
        private System.Windows.Forms.ComboBox comboBox_fuso_horario;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// The constructor copies its Checked value into nf_e once; later changes to the box are
        /// not copied again anywhere in this class.
        /// </summary>
        public System.Windows.Forms.CheckBox ckSSL;
        #endregion

        #region Inicializador
        /// <summary>
        /// InitializeComponent has to run first because it creates ckSSL, which is read a few lines
        /// later. frmPrinc is set straight after, so static access works as soon as the form
        /// exists.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            frmPrinc = this;

            sql_ = new comandos_sql();

            // The version string "4.00" is passed as given to nota_eletronica.
            nf_e = new nota_eletronica("4.00");
            nf_e.utilizar_ssl = ckSSL.Checked;
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Runs once when the form first appears. The atualizacao folder under the program
        /// directory is deleted with its contents and recreated empty. Any IO failure there is
        /// swallowed so that startup continues.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"atualizacao\")))
                    System.IO.Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"atualizacao\"), true);
                System.IO.Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"atualizacao\"));
            }
            catch
            { }
            // The update worker is started before the duplicate-instance check, so it is already
            // running even on the path that exits.
            backgroundWorker_update.RunWorkerAsync();
            // The count includes this process, so more than one entry means another copy with the
            // same process name is already running, and Application.Exit closes this one.
            if (System.Diagnostics.Process.GetProcessesByName("Monitoracao_nfe").Length > 1)
            {
                MessageBox.Show("Programa já está em execução !!!!!!", "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Application.Exit();
            }
            else
            {
                // Cancellation by event is made the default each time the form opens, before the
                // cancellation fields are cleared.
                radioButton_cancelamento_evento.Checked = true;
                limpa_campos_cancelamento();

                // A non-empty saved ID logs in at once by calling the access handler with the same
                // arguments, as if the button had been pressed. That value is written by a
                // successful login further down.
                if (!string.IsNullOrEmpty(Monitoracao_nfe.Properties.Settings.Default.cnpj_cpf_entrada_automatica))
                {
                    txt_id.Text = Monitoracao_nfe.Properties.Settings.Default.cnpj_cpf_entrada_automatica;
                    btn_acessar_Click(sender, e);
                }
                else
                    txt_id.Focus();
            }
        }

        private void txt_id_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter in the ID box acts like pressing the access button.
            if (e.KeyCode == Keys.Return)
            {
                btn_acessar_Click(sender, e);
            }
        }

        /// <summary>
        /// Also reached from the Shown event, the refresh button and the Enter key, and each of
        /// these repeats the whole load, including every query and re-signing every note. Trim('_')
        /// removes the mask's placeholder underscores at both ends before any test.
        /// </summary>
        private void btn_acessar_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txt_id.Text.Trim('_')))
            {
                bloqueia_libera_campos(false);
                MessageBox.Show("ID não pode ser nulo !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                bool autorizado = false;
                // The ID in this comparison is accepted without consulting the list, and further
                // down it also skips verifica_status.
                if (txt_id.Text.Trim('_') != "12345678000100")
                {
                    // The setting is a pipe-separated list. Empty pieces from leading, trailing or
                    // doubled pipes are ignored, and a match must be exact, so "A||B|" authorizes
                    // only A and B.
                    string libera_todo = Monitoracao_nfe.Properties.Settings.Default.cnpj_cpf_autorizado;
                    string[] libera = libera_todo.Split('|');
                    foreach (string item_libera in libera)
                    {
                        if (!string.IsNullOrEmpty(item_libera))
                        {
                            if (item_libera == txt_id.Text.Trim('_'))
                                autorizado = true;
                        }
                    }
                }
                else
                    autorizado = true;
                if (!autorizado)
                {
                    bloqueia_libera_campos(false);
                    MessageBox.Show("ID não autorizado !!!\n\nEntre em contato com a Welnozo !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (autorizado)
                {
                    // Single quotes in the ID are doubled before it is placed inside the quoted
                    // literal. The join needs the company's parameter row for item 47, whose
                    // campo_valor sets the environment below, and its address with tipo_endereco
                    // 1. A company missing either row is reported as not found.
                    str_sql = "SELECT d.record_id, d.nome, d.cgc_cic, ep.campo_valor, de.estado FROM diversos d, empresa_parametro ep, diversos_enderecos de " +
                                " WHERE d.cgc_cic = '" + txt_id.Text.Trim('_').Replace("'", "''") + "' " +
                                " AND d.record_id = ep.empresa_id " +
                                " AND ep.item = 47 AND de.empresa_id = d.record_id " +
                                " AND de.tipo_endereco = 1 ";
                    // Only Rows[0] is read from here on, so if several rows match, the first one
                    // wins.
                    TableDadosEmpresa = sql_.RetornaDataSet(str_sql).Tables[0];

                    if (TableDadosEmpresa.Rows.Count == 0)
                    {
                        bloqueia_libera_campos(false);
                        MessageBox.Show("Empresa não localizada !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Only notes with situacao 1 are loaded; their xml column becomes the
                        // transmission grid in lendo_xml.
                        str_sql = "SELECT ae.nota, ae.xml FROM diversos d, atividade_economica ae " +
                                    " WHERE d.cgc_cic = '" + txt_id.Text.Trim('_').Replace("'", "''") + "' " +
                                    " AND d.record_id = ae.empresa_id " +
                                    " AND ae.situacao = 1";
                        TableNotasEmpresa = sql_.RetornaDataSet(str_sql).Tables[0];

                        // Without a stored certificate, five tabs are removed and only the
                        // certificate tab is left for making a choice. Loading still carries on
                        // below.
                        if (!string.IsNullOrEmpty(Monitoracao_nfe.Properties.Settings.Default["certificado_nfe"].ToString().Trim()))
                        {
                            carrega_certificado();
                        }
                        else
                        {
                            MessageBox.Show("Ainda não foi selecionado nenhum certificado !!!\n\nFavor selecione um certificado !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            tabControl1.TabPages.Remove(tabPage_transmissao);
                            tabControl1.TabPages.Remove(tabPage_cancelamento);
                            tabControl1.TabPages.Remove(tabPage_inutilizacao);
                            tabControl1.TabPages.Remove(tabPage_pendente);
                            tabControl1.TabPages.Remove(tabPage_config);
                        }

                        // The environment code is campo_valor plus one. A stored 0 gives vAmbiente
                        // 1 and the PRODUÇÃO label with label_ambiente2 hidden. A stored 1 gives
                        // vAmbiente 2 and the HOMOLOGAÇÃO label with label_ambiente2 shown.
                        nf_e.vAmbiente = Convert.ToInt32(TableDadosEmpresa.Rows[0]["campo_valor"].ToString()) + 1;

                        if ((Convert.ToInt32(TableDadosEmpresa.Rows[0]["campo_valor"])) == 0)
                        {
                            label_ambiente.Text = "PRODUÇÃO";
                            label_ambiente.ForeColor = System.Drawing.Color.Blue;
                            // BeginInvoke queues the change on the label's thread, so it takes
                            // effect after this handler returns, not at this line.
                            label_ambiente2.BeginInvoke((MethodInvoker)delegate
                            {
                                this.label_ambiente2.Visible = false;
                            });
                        }
                        else
                        {
                            label_ambiente.Text = "HOMOLOGAÇÃO";
                            label_ambiente.ForeColor = System.Drawing.Color.Red;
                            label_ambiente2.BeginInvoke((MethodInvoker)delegate
                            {
                                this.label_ambiente2.Visible = true;
                            });
                        }
                        // The saved time-zone index is applied to the combo box. An index outside
                        // its items throws ArgumentOutOfRangeException.
                        comboBox_fuso_horario.SelectedIndex = Monitoracao_nfe.Properties.Settings.Default.fuso_horario;
                        label_nome_empresa.Text = TableDadosEmpresa.Rows[0]["nome"].ToString().Trim();
                        label_cnpj_empresa.Text = "CNPJ: " + TableDadosEmpresa.Rows[0]["cgc_cic"].ToString().Trim();
                        Empresa = Convert.ToInt32(TableDadosEmpresa.Rows[0]["record_id"]);
                        // Image 2 of imageList1 is shown before the status check runs.
                        pictureBox_status.Image = imageList1.Images[2];

                        // prosseguir stays true unless verifica_status returns false and the user
                        // declines contingency mode. Declining hides the company fields but leaves
                        // the tab control visible with only the certificate tab.
                        bool prosseguir = true;
                        if (txt_id.Text.Trim('_') != "12345678000100")
                        {
                            if (!verifica_status())
                            {
                                if (MessageBox.Show("Deseja tentar transmitir no modo Contingência?\n\nOBS:Para enviar neste modo a nota tem que ser gerada no modo Contingência!!!", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    prosseguir = false;
                                    bloqueia_libera_campos(false);
                                    tabControl1.Visible = true;
                                    tabControl1.TabPages.Remove(tabPage_transmissao);
                                    tabControl1.TabPages.Remove(tabPage_cancelamento);
                                    tabControl1.TabPages.Remove(tabPage_inutilizacao);
                                    tabControl1.TabPages.Remove(tabPage_pendente);
                                    tabControl1.TabPages.Remove(tabPage_config);
                                }
                            }
                        }
                        if (prosseguir)
                        {
                            // The company fields are shown before the grids are filled.
                            bloqueia_libera_campos(true);

                            // The order matters here. colore_grid indexes the rows lendo_xml has
                            // just put into TableEnvio, and the pending-receipt query reads
                            // record_id from TableDadosEmpresa loaded above.
                            lendo_xml();
                            colore_grid();

                            carrega_recibos_pendentes();


                            // The ID is saved for automatic entry only after a successful load, so
                            // Form1_Shown logs in with it on the next start.
                            Monitoracao_nfe.Properties.Settings.Default["cnpj_cpf_entrada_automatica"] = txt_id.Text.Trim('_');
                            Monitoracao_nfe.Properties.Settings.Default.Save();
                            // The integration flag becomes true when the company has a parameter
                            // row for item 3 with status true, and false otherwise. Only the row
                            // count is checked.
                            str_sql = "SELECT status FROM empresa_parametro WHERE item=3 AND status=true AND empresa_id =" + Convert.ToInt32(TableDadosEmpresa.Rows[0]["record_id"].ToString());
                            System.Data.DataTable TableWebInteracao = sql_.RetornaDataSet(str_sql).Tables[0];

                            if (TableWebInteracao.Rows.Count > 0)
                                welnozo_web_integracao = true;
                            else
                                welnozo_web_integracao = false;

                            // The saved minute count is shown in the box whether or not automatic
                            // mode is on.
                            txt_minutos_espera.Text = Monitoracao_nfe.Properties.Settings.Default.minutos_transmissao.ToString();

                            // With automatic mode saved, panel_tipo_transmissao and the countdown
                            // panel are shown and StartTimer is called. Manual mode hides both and
                            // starts no timer. Each Visible change is first tried directly; if
                            // that throws, the same change is queued onto the control's thread
                            // with BeginInvoke.
                            if (Monitoracao_nfe.Properties.Settings.Default.transmissao_manual == false)
                            {
                                radioButton_automatico.Checked = true;
                                radioButton_manual.Checked = false;
                                try
                                {
                                    panel_tipo_transmissao.Visible = true;
                                }
                                catch
                                {
                                    panel_tipo_transmissao.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.panel_tipo_transmissao.Visible = true;
                                    });
                                }
                                try
                                {
                                    panel_contagem.Visible = true;
                                }
                                catch
                                {
                                    panel_contagem.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.panel_contagem.Visible = true;
                                    });
                                }
                                label_modo_ativado.Text = "AUTOMÁTICO";
                                StartTimer();
                            }
                            else
                            {
                                radioButton_automatico.Checked = false;
                                radioButton_manual.Checked = true;
                                try
                                {
                                    panel_tipo_transmissao.Visible = false;
                                }
                                catch
                                {
                                    panel_tipo_transmissao.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.panel_tipo_transmissao.Visible = false;
                                    });
                                }
                                try
                                {
                                    panel_contagem.Visible = false;
                                }
                                catch
                                {
                                    panel_contagem.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.panel_contagem.Visible = false;
                                    });
                                }
                                label_modo_ativado.Text = "MANUAL";
                            }
                            // erro_geral is cleared in lendo_xml, so here it is true only if
                            // something during that pass set it, and the batch button is then
                            // turned off.
                            if (erro_geral == true)
                            {
                                try
                                {
                                    btn_transmitir_lote.Enabled = false;
                                }
                                catch
                                {
                                    btn_transmitir_lote.BeginInvoke((MethodInvoker)delegate
                                    {
                                        this.btn_transmitir_lote.Visible = false;
                                    });
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the company name, CNPJ, environment panel and mode labels together. The
        /// labels and the panel go through BeginInvoke, so they change only after the current
        /// handler finishes, and their window handles must already exist. The tab control is set at
        /// once, falling back to BeginInvoke if that throws, and the rectangle shape is set
        /// directly.
        /// </summary>
        private void bloqueia_libera_campos(bool status_)
        {
            label_nome_empresa.BeginInvoke((MethodInvoker)delegate
            {
                this.label_nome_empresa.Visible = status_;
            });
            label_cnpj_empresa.BeginInvoke((MethodInvoker)delegate
            {
                this.label_cnpj_empresa.Visible = status_;
            });
            panel_ambiente.BeginInvoke((MethodInvoker)delegate
            {
                this.panel_ambiente.Visible = status_;
            });
            label_modo_ativado1.BeginInvoke((MethodInvoker)delegate
            {
                this.label_modo_ativado1.Visible = status_;
            });
            label_modo_ativado.BeginInvoke((MethodInvoker)delegate
            {
                this.label_modo_ativado.Visible = status_;
            });
            try
            {
                tabControl1.Visible = status_;
            }
            catch
            {
                tabControl1.BeginInvoke((MethodInvoker)delegate
                {
                    this.tabControl1.Visible = status_;
                });
            }
            rectangleShape_nome_empresa.Visible = status_;
        }
        #endregion

        /// <summary>
        /// EndEdit runs first so that a checkbox cell still being edited is committed before the
        /// loop rewrites enviar. Ticking the box marks only notes whose informacao is empty and
        /// leaves notes with criticism unticked. Clearing it unticks every row.
        /// </summary>
        private void checkBox_selecionar_todas_CheckedChanged(object sender, EventArgs e)
        {
            grid_transmissao.EndEdit();
            for (int i = 0; i < dts.Tables["TableEnvio"].Rows.Count; i++)
            {
                if (checkBox_selecionar_todas.Checked)
                {
                    if (string.IsNullOrEmpty(dts.Tables["TableEnvio"].Rows[i]["informacao"].ToString().Trim()))
                        dts.Tables["TableEnvio"].Rows[i]["enviar"] = true;
                    else
                        dts.Tables["TableEnvio"].Rows[i]["enviar"] = false;

                }
                else
                    dts.Tables["TableEnvio"].Rows[i]["enviar"] = false;
            }
        }

        /// <summary>
        /// Rebuilds TableEnvio from TableNotasEmpresa, and a failure part-way leaves the notes
        /// already added in the table. Every note is read into the one DataSet ds, so each ReadXml
        /// appends to the same ide, infNFe and dest tables, and the i-th note's values sit at
        /// Rows[i]. This needs every note to add exactly one row to each of those tables. A note
        /// whose XML fails to parse or lacks one of them throws out of this method.
        /// </summary>
        private void lendo_xml()
        {
            erro_geral = false;
            dts.Tables["TableEnvio"].Clear();
            DataSet ds = new DataSet();
            DataRow drNovaLinha;
            for (int i = 0; i < TableNotasEmpresa.Rows.Count; i++)
            {
                // Cleared per note so that one note's criticism does not carry over to the next.
                informacao_critica = "";

                XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(TableNotasEmpresa.Rows[i]["xml"].ToString()));
                // ReadXml infers one table per repeated element, which is why the values below are
                // looked up by element names such as ide, infNFe and dest.
                ds.ReadXml(reader);
                //Insere um novo DataRow no DataTable
                drNovaLinha = dts.Tables["TableEnvio"].NewRow();

                drNovaLinha["n_nota"] = TableNotasEmpresa.Rows[i]["nota"];
                drNovaLinha["serie"] = ds.Tables["ide"].Rows[i]["serie"].ToString();
                // Substring(3) drops the three-character prefix of the Id attribute ("NFe" in the
                // standard layout), leaving the access key.
                drNovaLinha["chave_acesso"] = ds.Tables["infNFe"].Rows[i]["Id"].ToString().Substring(3);
                drNovaLinha["destinatario"] = ds.Tables["dest"].Rows[i]["xNome"].ToString();
                // tpEmis is stored as a short; colore_grid and the batch button treat 6 or 7 as
                // contingency.
                drNovaLinha["tipo_emissao"] = Convert.ToInt16(ds.Tables["ide"].Rows[i]["tpEmis"]);
                drNovaLinha["enviar"] = false;
                try
                {
                    // dEmi in yyyy-MM-dd form is rearranged to dd/MM/yyyy by slicing: characters
                    // 8–9 are the day, 5–6 the month and 0–3 the year. If dEmi is missing, slicing
                    // throws and dhEmi is parsed as a date-time instead. If that also fails, the
                    // month and year are cut from key positions 4–5 and 2–3, which gives only
                    // MM/yy.
                    drNovaLinha["emissao"] = ds.Tables["ide"].Rows[i]["dEmi"].ToString().Substring(8, 2) + "/" + ds.Tables["ide"].Rows[i]["dEmi"].ToString().Substring(5, 2) + "/" + ds.Tables["ide"].Rows[i]["dEmi"].ToString().Substring(0, 4);
                }
                catch
                {
                    try
                    {
                        drNovaLinha["emissao"] = Convert.ToDateTime(ds.Tables["ide"].Rows[i]["dhEmi"]).ToString("dd/MM/yyyy");
                    }
                    catch
                    {
                        drNovaLinha["emissao"] = drNovaLinha["chave_acesso"].ToString().Substring(4, 2) + "/" + drNovaLinha["chave_acesso"].ToString().Substring(2, 2);
                    }
                }

                // The signed XML, not the stored one, goes into the grid column and is passed to
                // valida_xml. Any return value of valida_xml is ignored; the row takes whatever
                // informacao_critica holds after the call.
                drNovaLinha["xml_assinado"] = AssinaXML(TableNotasEmpresa.Rows[i]["xml"].ToString());

                valida_xml(drNovaLinha["xml_assinado"].ToString().Trim());


                drNovaLinha["informacao"] = informacao_critica;
                //Adiciona o DataRow ao DataTable
                dts.Tables["TableEnvio"].Rows.Add(drNovaLinha);

            }
        }

        /// <summary>
        /// Lists receipts that are still waiting. The mensagem of every row with situacao 6 for
        /// this company becomes one trimmed recibo row. TablePendentes is cleared first so repeated
        /// logins do not add duplicates, and with no matching rows it simply stays empty. The
        /// company id comes from TableDadosEmpresa, so this must run after the company lookup.
        /// </summary>
        private void carrega_recibos_pendentes()
        {
            TablePendentes.Clear();
            str_sql = "SELECT mensagem FROM atividade_economica WHERE situacao=6 AND empresa_id=" + Convert.ToInt32(TableDadosEmpresa.Rows[0]["record_id"].ToString());
            System.Data.DataTable TableAux = sql_.RetornaDataSet(str_sql).Tables[0];
            if (TableAux.Rows.Count > 0)
            {
                DataRow drNovaLinha;
                for (int i = 0; i < TableAux.Rows.Count; i++)
                {
                    drNovaLinha = TablePendentes.NewRow();
                    drNovaLinha["recibo"] = TableAux.Rows[i]["mensagem"].ToString().Trim();
                    TablePendentes.Rows.Add(drNovaLinha);
                }
            }
        }

        /// <summary>
        /// Choosing manual saves the mode, stops timer1 and hides panel_tipo_transmissao, leaving
        /// the saved minutes as they are. A click that leaves the button unticked just shows the
        /// panel again.
        /// </summary>
        private void radioButton_manual_Click(object sender, EventArgs e)
        {
            if (radioButton_manual.Checked)
            {
                panel_tipo_transmissao.Visible = false;
                Monitoracao_nfe.Properties.Settings.Default["transmissao_manual"] = true;
                Monitoracao_nfe.Properties.Settings.Default.Save();
                label_modo_ativado.Text = "MANUAL";
                timer1.Stop();
            }
            else
                panel_tipo_transmissao.Visible = true;
        }

        /// <summary>
        /// Automatic mode is saved only with a non-zero minute count. The mask's underscores are
        /// trimmed first, so an untouched box counts as empty and "5__" becomes 5. Convert.ToInt32
        /// throws on text that is not a whole number. After saving, StartTimer is called and the
        /// countdown panel is shown.
        /// </summary>
        private void btn_salvar_config_tipo_transmissao_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txt_minutos_espera.Text.Trim('_')))
                MessageBox.Show("Insira os minutos !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                if (Convert.ToInt32(txt_minutos_espera.Text.Trim('_')) == 0)
                    MessageBox.Show("Os minutos não pode ser zero !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                {
                    Monitoracao_nfe.Properties.Settings.Default["transmissao_manual"] = false;
                    Monitoracao_nfe.Properties.Settings.Default["minutos_transmissao"] = Convert.ToInt32(txt_minutos_espera.Text.Trim('_'));
                    Monitoracao_nfe.Properties.Settings.Default.Save();
                    label_modo_ativado.Text = "AUTOMÁTICO";
                    MessageBox.Show("Dados salvos com sucesso !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    StartTimer();
                    panel_contagem.Visible = true;
                }
            }
        }

        /// <summary>
        /// Colours grid row i from TableEnvio row i, so it depends on the grid showing rows in
        /// table order. Criticism comes first: a row with informacao text is yellow whatever its
        /// tpEmis, and only rows without criticism and with tpEmis 6 or 7 turn orange. This method
        /// never resets a colour.
        /// </summary>
        private void colore_grid()
        {
            for (int i = 0; i < dts.Tables["TableEnvio"].Rows.Count; i++)
            {
                if (!string.IsNullOrEmpty(dts.Tables["TableEnvio"].Rows[i]["informacao"].ToString().Trim()))
                {
                    DataGridViewRow linha = grid_transmissao.Rows[i];
                    linha.DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                }
                else
                {
                    if ((Convert.ToInt16(dts.Tables["TableEnvio"].Rows[i]["tipo_emissao"]) == 6) || (Convert.ToInt16(dts.Tables["TableEnvio"].Rows[i]["tipo_emissao"]) == 7))
                    {
                        DataGridViewRow linha = grid_transmissao.Rows[i];
                        linha.DefaultCellStyle.BackColor = System.Drawing.Color.Orange;
                    }
                }
            }
        }

        /// <summary>
        /// Only column 0 is handled. A click there on a note whose informacao is not empty is
        /// rejected, reading the row from TransmissaoBindingSource.Current. Any exception, such as
        /// a null Current, is swallowed, so the click then does nothing.
        /// </summary>
        private void grid_transmissao_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                try
                {
                    if (!string.IsNullOrEmpty(((DataRowView)TransmissaoBindingSource.Current)["informacao"].ToString().Trim()))
                    {
                        MessageBox.Show("Não é possível selecionar nota com críticas !!!", "Sucesso !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        grid_transmissao.CancelEdit(); // desfaz a marca que o clique pôs na célula, senão ela volta à linha ao sair da célula
                        ((DataRowView)TransmissaoBindingSource.Current)["enviar"] = false;
                        // EndEdit commits the false value to TableEnvio so that the batch loop
                        // sees the note as not selected.
                        TransmissaoBindingSource.EndEdit();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Refresh reruns the whole access sequence with the current ID, querying again and
        /// re-signing every note.
        /// </summary>
        private void btn_refresh_Click(object sender, EventArgs e)
        {
            btn_acessar_Click(sender, e);
        }

        /// <summary>
        /// Clicking the status picture reruns verifica_status, and its result is discarded.
        /// </summary>
        private void pictureBox_status_Click(object sender, EventArgs e)
        {
            verifica_status();
        }

        /// <summary>
        /// Loads the certificate and commits pending grid edits before reading enviar, so a box
        /// that was just ticked is counted. Every ticked row counts as selected. tpEmis 6 or 7
        /// marks the batch as contingency, a value below 3 marks it as normal, and any other value
        /// is counted without setting either flag. For example, ticked rows with tpEmis 1 and 6 set
        /// both flags and are refused, while rows with 6 and 7 pass with nota_scan true.
        /// </summary>
        private void btn_transmitir_lote_Click(object sender, EventArgs e)
        {
            carrega_certificado();
            TransmissaoBindingSource.EndEdit();

            int notas_selecionadas = 0;
            bool encontrado_normal = false, encontrado_contingencia = false;
            for (int i = 0; i < TableEnvio.Rows.Count; i++)
            {
                if ((bool)TableEnvio.Rows[i]["enviar"] == true)
                {
                    notas_selecionadas++;
                    if ((Convert.ToInt16(TableEnvio.Rows[i]["tipo_emissao"]) == 6) || (Convert.ToInt16(TableEnvio.Rows[i]["tipo_emissao"]) == 7))
                    {
                        encontrado_contingencia = true;
                        nota_scan = true;
                    }
                    else
                    {
                        if (Convert.ToInt16(TableEnvio.Rows[i]["tipo_emissao"]) < 3)
                        {
                            encontrado_normal = true;
                            nota_scan = false;
                        }
                    }
                }
            }


            // With nothing ticked, the warning appears only in manual mode, so in automatic mode
            // an empty selection ends silently.
            if (notas_selecionadas == 0)
            {
                if (label_modo_ativado.Text == "MANUAL")
                    MessageBox.Show("Selecione pelo menos uma nota para transmissão !!!", "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (encontrado_normal && encontrado_contingencia)
                {
                    MessageBox.Show("Não é possível transmitir nota Normal e Contingência no mesmo lote!!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The loading panel replaces the tab control while backgroundWorker1 runs.
                    // RunWorkerAsync throws InvalidOperationException if that worker is still busy
                    // with an earlier batch.
                    panel_carregando.Visible = true;
                    tabControl1.Visible = false;
                    backgroundWorker1.RunWorkerAsync();
                }
            }
        }
    }
}
