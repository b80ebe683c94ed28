/*
 * Handles SEFAZ replies for electronic invoices (NF-e) inside the main form. It covers batch
 * receipt queries, event-based and older infCanc cancellations, and number-range voids, and turns
 * each into UPDATEs on atividade_economica through sql_, using the situacao column and a message.
 * Replies are read from nf_e.vStrXmlRetorno into a DataSet whose tables are named after the XML
 * elements (infProt, infCanc, infInut). For an authorized note, the protNFe block is first kept in
 * the form field estrutura_retorno and then merged with the signed XML by
 * montaXML_enviados_protocolo, so that field must be filled before that call. When the integration
 * flag is set, cancellations and voids also reverse the linked order, stock, cash and title
 * records, and the rest of the code fetches and unpacks update packages in a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using System.Threading;
using System.IO;
using System.Xml.Xsl;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.IO.Compression;
using System.Security;
using System.Data.SqlClient;
using Npgsql;
using Ionic.Zip;

namespace Monitoracao_nfe {
    public partial class Form1 : Form {

        /// <summary>
        /// Queries SEFAZ for the receipt in numero_recibo and, when retorno_notas_lote accepts the
        /// reply, removes that receipt from the pendente_consulta setting. Message boxes appear
        /// only while label_modo_ativado reads MANUAL.
        /// </summary>
        private void consultando_notas_lote() {
            // Stays false unless retorno_notas_lote accepts the reply, and it alone decides
            // whether the batch-in-processing notice is shown at the end.
            bool controle = false;
            // Blocks the calling thread for five seconds before the query is sent.
            Thread.Sleep(5000);
            // After this call, a non-empty nf_e.ErroRetorno is treated as a communication failure;
            // otherwise nf_e.vStrXmlRetorno is parsed by retorno_notas_lote.
            nf_e.RetRecepcao(numero_recibo);           
            if (!String.IsNullOrEmpty(nf_e.ErroRetorno)) {
                if (label_modo_ativado.Text == "MANUAL")
                    MessageBox.Show("Problemas de comunicação com a SEFAZ !!!\n\n[Erro]\n" + nf_e.ErroRetorno, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } else if (retorno_notas_lote("retConsReciNFe")) {
                // exclui recibo gravado para verificar posteriormente, caso haja quedas na transmissão com a SEFAZ
                string[] p = Monitoracao_nfe.Properties.Settings.Default.pendente_consulta.Split('|');
                // The setting is read as receipt numbers separated by '|', and entries are
                // compared after trimming both sides.
                if (p.Length != 0){
                    for (int x = 0; x < p.Length; x++){
                        if (p[x].Trim() == numero_recibo.Trim() ){
                            // Removes the receipt together with the '|' before it: with "|111|222"
                            // and receipt 222, the setting becomes "|111". The untrimmed
                            // numero_recibo is used here, unlike in the comparison above.
                            Monitoracao_nfe.Properties.Settings.Default["pendente_consulta"] = Monitoracao_nfe.Properties.Settings.Default.pendente_consulta.Replace("|"+numero_recibo, "");
                            // Save writes the changed user setting at once, before the loop stops.
                            Monitoracao_nfe.Properties.Settings.Default.Save();
                            break;
                        }
                    }
                }
                controle = true;
            }
            // Shown whenever retorno_notas_lote returned false without a communication error,
            // which covers code 105 and any other batch code it did not accept.
            if (!controle)
                if (String.IsNullOrEmpty(nf_e.ErroRetorno))
                    if (label_modo_ativado.Text == "MANUAL")
                        MessageBox.Show("Lote em processamento !!! Consulte o recibo mais tarde !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        /// <summary>
        /// Parses the reply in nf_e.vStrXmlRetorno, checks the batch status in table nome_tabela
        /// and, on success, records each note's result in atividade_economica. Returns false for
        /// code 105 or an unaccepted batch code. An empty reply is not parsed and returns true. On
        /// success it also calls btn_acessar_Click.
        /// </summary>
        private bool retorno_notas_lote(string nome_tabela) {
            DataSet ds = new DataSet();
            bool valido = true;
            // Cleared on every call so that a protNFe block left from an earlier call is never
            // reused.
            estrutura_retorno = null;
            // Collects a readable summary per note, shown at the end in MANUAL mode.
            StringBuilder str_status_nota = new StringBuilder();
            
            if (!String.IsNullOrEmpty(nf_e.vStrXmlRetorno)) {
                XmlTextReader xtr = new XmlTextReader(new StringReader(nf_e.vStrXmlRetorno));

                // ReadXml infers one table per complex element, so batch status fields come from
                // the table named after the reply's root (nome_tabela) and per-note results from
                // infProt.
                ds.ReadXml(xtr);

                // Only the first row of the root table is read; an unknown nome_tabela or a
                // missing cStat column throws here.
                if (ds.Tables[nome_tabela].Rows[0]["cStat"].ToString() == "105") { // Lote em processamento !!! 2.0
                    return valido = false;
                }
 
                if (valido) {
                    // The receipt query accepts only code 104; any other table name also accepts
                    // 103.
                    if (nome_tabela == "retConsReciNFe") {
                        if (ds.Tables[nome_tabela].Rows[0]["cStat"].ToString() != "104") {
                            valido = false;
                        }
                    } else {
                        if (ds.Tables[nome_tabela].Rows[0]["cStat"].ToString() != "103" && ds.Tables[nome_tabela].Rows[0]["cStat"].ToString() != "104") {
                            valido = false;
                        }
                    }
                    // A rejected batch shows the reply's xMotivo and returns false without
                    // touching the database.
                    if (!valido)
                        MessageBox.Show(ds.Tables["retConsReciNFe"].Rows[0]["xMotivo"].ToString(), "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else {
                        // One infProt row per note in the batch. Each row is written on its own,
                        // so an exception in a later row leaves earlier updates in place.
                        for (int y = 0; y < ds.Tables["infProt"].Rows.Count; y++) {
                            // Characters 25 to 33 of the 44-digit access key hold the note number,
                            // and Convert.ToInt32 drops the leading zeros, e.g. "000001234"
                            // becomes 1234.
                            str_status_nota.Append("Nota: " + Convert.ToInt32(ds.Tables["infProt"].Rows[y]["chNFe"].ToString().Substring(25, 9)).ToString());
                            str_status_nota.Append(Environment.NewLine);
                            str_status_nota.Append("Resultado: " + ds.Tables["infProt"].Rows[y]["xMotivo"].ToString().Trim());
                            str_status_nota.Append(Environment.NewLine);
                            str_status_nota.Append(Environment.NewLine);
                            // Pra codigo diferente de 100, ou seja, caso haja rejeição
                            if (ds.Tables["infProt"].Rows[y]["cStat"].ToString() != "100") {
                                // Codes 539 and 204 take the else branch, which stores the receipt
                                // number quoted in xMotivo with situacao 6. Every other rejection
                                // stores xMotivo itself with situacao 7.
                                if (ds.Tables["infProt"].Rows[y]["cStat"].ToString() != "539" & ds.Tables["infProt"].Rows[y]["cStat"].ToString() != "204") {// caso a nota exista ou tenha mudado de situação na base da SEFAZ
                                    
                                    // The row is matched by the company id from TableDadosEmpresa
                                    // and by the note number cut from the key, the same way as in
                                    // the summary above.
                                    str_sql = "UPDATE atividade_economica SET situacao=7, mensagem='" + escapa_sql(ds.Tables["infProt"].Rows[y]["xMotivo"].ToString().Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + Convert.ToInt32(ds.Tables["infProt"].Rows[y]["chNFe"].ToString().Substring(25, 9)).ToString();
                                    sql_.RetornaUpdate(str_sql);

                                } else { // recibo antigo seta para 6

                                    // Takes everything after the "nRec:" marker in xMotivo: a
                                    // motive ending in "[nRec:123456]" yields "123456]", and the
                                    // next line trims it and removes the ']'.
                                    string nr_recibo = ds.Tables["infProt"].Rows[y]["xMotivo"].ToString().Substring(ds.Tables["infProt"].Rows[y]["xMotivo"].ToString().IndexOf("nRec:") + 5);
                                    str_sql = "UPDATE atividade_economica SET situacao=6, mensagem='" + escapa_sql(nr_recibo.Trim().Replace("]", "")) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + " AND nota=" + Convert.ToInt32(ds.Tables["infProt"].Rows[y]["chNFe"].ToString().Substring(25, 9)).ToString();
                                    long retorno = sql_.RetornaUpdate(str_sql);
                                    // RetornaUpdate's result is treated as an affected-row count,
                                    // so zero means no row matched this company and note.
                                    if (retorno == 0) {
                                        MessageBox.Show("Não foi possível salvar a situação da nota na base de dados !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }

                            } else { // 100 = autorizado 
                                // estrutura do retorno da sefaz
                                estrutura_retorno = "<protNFe versao=\"3.10\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">";
                                // The block is assembled by string concatenation from the infProt
                                // columns in a fixed element order, and
                                // montaXML_enviados_protocolo parses it again with LoadXml.
                                estrutura_retorno += "<infProt>";
                                estrutura_retorno += "<tpAmb>" + ds.Tables["infProt"].Rows[y]["tpAmb"].ToString() + "</tpAmb>";
                                estrutura_retorno += "<verAplic>" + ds.Tables["infProt"].Rows[y]["verAplic"].ToString() + "</verAplic>";
                                estrutura_retorno += "<chNFe>" + ds.Tables["infProt"].Rows[y]["chNFe"].ToString() + "</chNFe>";
                                estrutura_retorno += "<dhRecbto>" + ds.Tables["infProt"].Rows[y]["dhRecbto"].ToString() + "</dhRecbto>";
                                estrutura_retorno += "<nProt>" + ds.Tables["infProt"].Rows[y]["nProt"].ToString() + "</nProt>";
                                estrutura_retorno += "<digVal>" + ds.Tables["infProt"].Rows[y]["digVal"].ToString() + "</digVal>";
                                estrutura_retorno += "<cStat>" + ds.Tables["infProt"].Rows[y]["cStat"].ToString() + "</cStat>";
                                estrutura_retorno += "<xMotivo>" + ds.Tables["infProt"].Rows[y]["xMotivo"].ToString() + "</xMotivo>";
                                estrutura_retorno += "</infProt>";
                                estrutura_retorno += "</protNFe>";

                                // Must come after the block above, because
                                // montaXML_enviados_protocolo reads estrutura_retorno instead of
                                // taking it as a parameter. dhRecbto is passed as the
                                // authorization time.
                                montaXML_enviados_protocolo(ds.Tables["infProt"].Rows[y]["chNFe"].ToString(), false, ds.Tables["infProt"].Rows[y]["dhRecbto"].ToString().Trim());

                            }

                        }

                        if (label_modo_ativado.Text == "MANUAL")
                            MessageBox.Show(str_status_nota.ToString());

                        // Calls the btn_acessar click handler directly with a null sender once all
                        // notes are processed, in both MANUAL and automatic mode.
                        btn_acessar_Click(null, EventArgs.Empty);
                    }
                }
            }

            // Still true when vStrXmlRetorno was empty, since nothing above changed it.
            return valido;
        }
        /// <summary>
        /// Builds the stored proof document for a note. Normally this is an nfeProc wrapping the
        /// signed NF-e and the protNFe block from estrutura_retorno. When cancelamento is true, it
        /// is a procCancNFe wrapping nf_e.vXmlNfeDadosMsg and the cancellation reply. The result is
        /// written to atividade_economica with situacao 2 or 3. If the signed XML can't be found,
        /// nothing is written and no message is shown.
        /// </summary>
        private void montaXML_enviados_protocolo(string chave_, bool cancelamento, string data_hora_autorizacao) {
            int nota = 0;
            // For a cancellation, chave_ is already the note number (the caller passes label
            // text); otherwise the number is cut from the access key.
            if (cancelamento)
                nota = Convert.ToInt32(chave_);
            else
                nota = Convert.ToInt32(chave_.Substring(25, 9));

            // Set when the note's XML is neither in memory nor in the database, and it skips all
            // later work.
            bool controle = false;
            XmlDocument xml_protocolo = new XmlDocument();
            XmlDocument xml_enviado = new XmlDocument();
            XmlDocument xml_retorno = new XmlDocument();

            if (!cancelamento) {
                xml_protocolo.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"3.10\"></nfeProc>");

                XmlTextReader xtr;
                // TableEnvio in the form's dts DataSet is searched first by n_nota; the database
                // is queried only when no row is found.
                DataRow[] foundRows = dts.Tables["TableEnvio"].Select("n_nota=" + nota.ToString());
                if (foundRows.Length != 0) { // verifica se o XML existe na memória
                    xtr = new XmlTextReader(new StringReader(foundRows[0]["xml_assinado"].ToString()));
                    xml_enviado.Load(xtr);
                } else { // busca XML no DB
                    str_sql = "SELECT xml FROM atividade_economica WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + " AND nota=" + nota.ToString().Trim();
                    DataTable dti = sql_.RetornaDataSet(str_sql).Tables[0];
                    // No row for this company and note: controle stops the merge and the update
                    // without any message.
                    if (dti.Rows.Count == 0)
                        controle = true;
                    else {
                        xtr = new XmlTextReader(new StringReader(dti.Rows[0]["xml"].ToString()));
                        xml_enviado.Load(xtr);
                    }
                }
            } else {
                xml_protocolo.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><procCancNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"3.10\"></procCancNFe>");
                // The cancellation request that was sent becomes the first child of procCancNFe.
                xml_enviado.LoadXml(nf_e.vXmlNfeDadosMsg.Trim());
            }

            if (!controle) {

                // ImportNode with deep=true copies the sent document's root, signature included,
                // into xml_protocolo, because a node owned by another XmlDocument can't be
                // appended directly.
                XmlNode node1 = xml_protocolo.ImportNode(xml_enviado.DocumentElement, true);
                xml_protocolo.DocumentElement.AppendChild(node1);

                if (!cancelamento) {
                    // LoadXml throws if estrutura_retorno is null, so this path depends on
                    // retorno_notas_lote having just built it; that throw happens outside the try
                    // below.
                    xml_retorno.LoadXml(estrutura_retorno);
                    XmlNode node2 = xml_protocolo.ImportNode(xml_retorno.DocumentElement, true);
                    xml_protocolo.DocumentElement.AppendChild(node2);
                } else {
                    // For a cancellation, the whole reply document is appended after the request.
                    xml_retorno.LoadXml(nf_e.vStrXmlRetorno);
                    XmlNode node2 = xml_protocolo.ImportNode(xml_retorno.DocumentElement, true);
                    xml_protocolo.DocumentElement.AppendChild(node2);
                }

                // Only the key check, the date conversion and the database writes are guarded;
                // parse errors above propagate to the caller.
                try {
                    if (!cancelamento) {
                        // Serialized before the key check, so the correction below works on the
                        // text of the complete nfeProc.
                        string xml = xml_protocolo.OuterXml.Trim();

                        XmlTextReader xtr = new XmlTextReader(new StringReader(xml_enviado.OuterXml));
                        DataSet ds = new DataSet();
                        // Reading the sent NF-e into a DataSet exposes the infNFe Id attribute as
                        // a column of the infNFe table.
                        ds.ReadXml(xtr);
                        // corrigi possiveis erros de nota emitida com chave certa, porem numero de nota errado no <nfe>ABCDEF....</nfe>
                        if (ds.Tables["infNFe"].Rows[0]["Id"].ToString().Substring(3) != chave_.Trim()) {
                            // Substring(3) drops the three-character prefix of the Id before
                            // comparing it with chave_. On a mismatch, every occurrence of the old
                            // key in the serialized nfeProc is replaced by chave_, in the NF-e and
                            // the protocol alike.
                            xml = xml.Replace(ds.Tables["infNFe"].Rows[0]["Id"].ToString().Substring(3), chave_.Trim());
                        }
                        // Parsed with the current culture and rewritten in the fixed dd/MM/yyyy
                        // HH:mm:ss pattern before it goes into the SQL text; a value that can't be
                        // parsed throws into the catch below.
                        data_hora_autorizacao = Convert.ToDateTime(data_hora_autorizacao).ToString("dd/MM/yyyy HH:mm:ss");
                        // Stores the full nfeProc, the access key as the message and the
                        // authorization time, with situacao 2.
                        str_sql = "UPDATE atividade_economica SET situacao=2, xml='" + escapa_sql(xml) + "',mensagem='" + escapa_sql(chave_.Trim()) + "',data_hora_autorizacao='" + escapa_sql(data_hora_autorizacao.Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + nota.ToString();
                        sql_.RetornaUpdate(str_sql);
                    } else {
                        // For a cancellation, the message is the justification typed in
                        // txt_cancelamento_justificativa, so that box must still hold it here;
                        // limpa_campos_cancelamento is called only afterwards.
                        str_sql = "UPDATE atividade_economica SET situacao=3, xml_cancelado='" + escapa_sql(xml_protocolo.OuterXml) + "', mensagem='" + escapa_sql(txt_cancelamento_justificativa.Text.Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + nota.ToString();
                        sql_.RetornaUpdate(str_sql);

                        limpa_campos_cancelamento();

                        // The reversal of linked records runs only after the cancellation has been
                        // stored.
                        if (welnozo_web_integracao)
                            estorno_cancelamento_prosolweb(nota);

                    }
                } catch (Exception er) {
                    // Cancellation errors are always shown; authorization errors only in MANUAL
                    // mode.
                    if (label_modo_ativado.Text == "MANUAL" || cancelamento)
                        MessageBox.Show("Problemas ao tentar salvar dados da nota : " + nota.ToString() + " no banco de dados !!!\n\n[Erro]\n" + er.Message, "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Handles an event-based cancellation. It checks nf_e.ErroRetorno before and after
        /// nf_e.retorno_evento(), and only when both are empty does it store nf_e.arquivo_digital
        /// as the cancellation document, with situacao 3 and email set to False.
        /// </summary>
        private void retorno_cancelamento_evento() {
            if (!String.IsNullOrEmpty(nf_e.ErroRetorno))
                MessageBox.Show(nf_e.ErroRetorno, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else {
                nf_e.retorno_evento();
                if (!String.IsNullOrEmpty(nf_e.ErroRetorno))
                    MessageBox.Show(nf_e.ErroRetorno, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else {
                    // The note number comes straight from label_cancelamento_numero_nota and the
                    // message from the justification box, so both must still be filled. Unlike
                    // retorno_cancelamento, this method doesn't clear them.
                    str_sql = "UPDATE atividade_economica SET situacao=3,email=False, xml_cancelado='" + escapa_sql(nf_e.arquivo_digital.Trim()) + "', mensagem='" + escapa_sql(txt_cancelamento_justificativa.Text.Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + label_cancelamento_numero_nota.Text.Trim();
                    sql_.RetornaUpdate(str_sql);

                    // Convert.ToInt32 throws on label text that isn't numeric, and by then the
                    // UPDATE above has already run.
                    if (welnozo_web_integracao)
                        estorno_cancelamento_prosolweb(Convert.ToInt32(label_cancelamento_numero_nota.Text));

                    MessageBox.Show(nf_e.xMotivo, "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Handles a cancellation reply carrying an infCanc element. Code 101 goes to
        /// montaXML_enviados_protocolo in cancellation mode; anything else is shown as an error. An
        /// empty reply is ignored without any message.
        /// </summary>
        private void retorno_cancelamento() {
            if (!String.IsNullOrEmpty(nf_e.vStrXmlRetorno)) {
                XmlTextReader xtr;
                DataSet ds = new DataSet();
                xtr = new XmlTextReader(new StringReader(nf_e.vStrXmlRetorno));
                ds.ReadXml(xtr);

                if (ds.Tables["infCanc"].Rows[0]["cStat"].ToString() != "101") { // Cancelada
                    // For codes 218, 220, 420, 502 and 215, the database row is left unchanged;
                    // every other non-101 code stores xMotivo with situacao 7.
                    if (ds.Tables["infCanc"].Rows[0]["cStat"].ToString() != "218" && ds.Tables["infCanc"].Rows[0]["cStat"].ToString() != "220" && ds.Tables["infCanc"].Rows[0]["cStat"].ToString() != "420" && ds.Tables["infCanc"].Rows[0]["cStat"].ToString() != "502" && ds.Tables["infCanc"].Rows[0]["cStat"].ToString() != "215") {
                        str_sql = "UPDATE atividade_economica SET situacao=7, mensagem='" + escapa_sql(ds.Tables["infCanc"].Rows[0]["xMotivo"].ToString().Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + Convert.ToInt32(label_cancelamento_numero_nota.Text.Trim()).ToString();
                        sql_.RetornaUpdate(str_sql);
                    }
                    // The cancellation fields are cleared before the message, on every rejection.
                    limpa_campos_cancelamento();
                    MessageBox.Show(ds.Tables["infCanc"].Rows[0]["xMotivo"].ToString(), "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } else {
                    // Passes the note number in place of a key. On success,
                    // montaXML_enviados_protocolo converts it directly, reads the justification
                    // box and clears the fields itself.
                    montaXML_enviados_protocolo(label_cancelamento_numero_nota.Text.Trim(), true, "");
                    MessageBox.Show(ds.Tables["infCanc"].Rows[0]["xMotivo"].ToString().Trim());
                }
            }
        }
        /// <summary>
        /// Reverses the sale tied to a cancelled or voided note. It reopens the order (uso 14),
        /// puts stock back when the order had updated it, and deactivates card and title entries in
        /// corrente and titulos. Statements are collected in a list and passed to
        /// sql_.RetornaUpdate in one call, so nothing is written when a check fails before that
        /// point.
        /// </summary>
        private void estorno_cancelamento_prosolweb(int nota_) {
            comandos_sql sql = new comandos_sql();

            string str_erro = null, str_sql, str_aviso = null;
            long retorno;
            // Becomes true when any movement row has tipo 1 and caixa_id 0, and it triggers the
            // tipo-1 corrente reversal below.
            bool cartao = false;

            try {
                List<String> list = new List<String>();

                // atualizando status do pedido
                str_sql = "SELECT cx.record_id,cx.tipo, cx.caixa_id,cx.titulo, cx.nrocomum, cx.parcela,cx.valor,p.pedido, p.venda_dia, p.atualizou_estoque  FROM caixa_movimento cx, pedido p  WHERE cx.empresa_id =" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + "  AND p.empresa_id = cx.empresa_id  AND cx.uso = 14  AND cx.nota =" + nota_.ToString() + "  AND p.uso = cx.uso  AND cx.pedido=p.pedido  ORDER BY parcela";
                // Rows are ordered by parcela, and the order number, nrocomum and
                // atualizou_estoque are all taken from the first row.
                DataTable dt_pedido = sql_.RetornaDataSet(str_sql).Tables[0];
                
                for (int x = 0; x < dt_pedido.Rows.Count; x++) {
                    if (Convert.ToInt32(dt_pedido.Rows[x]["tipo"]) == 1 && Convert.ToInt32(dt_pedido.Rows[x]["caixa_id"]) == 0) {
                        cartao = true;
                        break;
                    }
                }

                // No movement rows means no order was found, so nothing is queued and only a
                // notice is shown.
                if (dt_pedido.Rows.Count == 0)
                    MessageBox.Show("Estorno não realizado !!!\n\nProblemas ao carregar dados da tabela Caixa Movimento !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else {

                    // Reopens the order and stamps emissao, entrega and lancamento with today's
                    // date at midnight as formatted by the current culture, and hora with the
                    // current time.
                    str_sql = "UPDATE pedido SET situacao=false, caixa=false,atualizou_estoque=false,emissao='" + DateTime.Now.Date.ToString() + "',entrega='" + DateTime.Now.Date.ToString() + "',lancamento='" + DateTime.Now.Date.ToString() + "',hora='" + DateTime.Now.ToString("HH:mm") + "' WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + "  AND uso = 14 AND pedido=" + dt_pedido.Rows[0]["pedido"].ToString().Trim();
                    list.Add(str_sql);

                    str_sql = "UPDATE pedido_item SET atualizou_estoque=false WHERE uso=14 AND empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + " AND pedido=" + dt_pedido.Rows[0]["pedido"].ToString().Trim();
                    list.Add(str_sql);

                    // Sets caixa_id to -1 on every movement row of the order for this company and
                    // uso 14.
                    str_sql = "UPDATE caixa_movimento SET caixa_id=-1  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + "  AND uso = 14 AND pedido=" + dt_pedido.Rows[0]["pedido"].ToString().Trim();
                    list.Add(str_sql);

                    // Stock is put back only when the order row loaded above says it had updated
                    // stock; the queued UPDATE that clears that flag has not run yet.
                    if ((Boolean)dt_pedido.Rows[0]["atualizou_estoque"]) {

                        //buscar itens do pedido
                        str_sql = "SELECT pi.codigo, pi.quantidade, pi.atualizou_estoque FROM pedido_item pi  WHERE pi.empresa_id =" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + "  AND pi.uso = 14  AND pi.status = true  AND pedido =" + dt_pedido.Rows[0]["pedido"].ToString().Trim();
                        DataTable dtRetorno_pedido = sql_.RetornaDataSet(str_sql).Tables[0];

                        // An order flagged as having updated stock but with no active items aborts
                        // the whole reversal. The throw lands in the catch, which shows str_erro
                        // instead of the empty exception's message.
                        if (dtRetorno_pedido.Rows.Count == 0) {
                            str_erro = "Não foi possível carregar os itens da nota !!!";
                            throw new Exception();
                        }

                        // venda_dia 0 subtracts the item quantity from stock; any other value adds
                        // it.
                        string str_estorno = "+";
                        if (Convert.ToInt16(dt_pedido.Rows[0]["venda_dia"]) == 0)
                            str_estorno = "-";

                        for (int y = 0; y < dtRetorno_pedido.Rows.Count; y++) {
                            if ((Boolean)dtRetorno_pedido.Rows[y]["atualizou_estoque"]) {
                                // The quantity text becomes a SQL number by dropping '.' and
                                // turning ',' into '.', e.g. "1.234,5" becomes "1234.5". Only
                                // items whose own atualizou_estoque is true are queued.
                                str_sql = "UPDATE estoque SET quantidade=quantidade" + str_estorno + dtRetorno_pedido.Rows[y]["quantidade"].ToString().Replace(".", "").Replace(',', '.') + " WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + " AND codigo='" + escapa_sql(dtRetorno_pedido.Rows[y]["codigo"].ToString().Trim()) + "'";
                                list.Add(str_sql);
                            }
                        }
                    }

                    // limpando caixa corrente (se baixa efetuada em corrente !!!)
                    str_sql = "SELECT distinct t.saldo, t.titulo, t.valor, t.record_id as id_titulo, t.nrocomum FROM titulos t, corrente c, caixa_movimento cx  WHERE t.empresa_id =" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + "  AND t.empresa_id = c.empresa_id  AND c.nrocomum = t.nrocomum  AND c.contra=false  AND t.situacao = true  AND cx.empresa_id = t.empresa_id  AND cx.uso = 14  AND cx.pedido =" + dt_pedido.Rows[0]["pedido"].ToString().Trim() + "  AND cx.pedido = c.pedido ";
                    // Finds titles with situacao true that are linked, through corrente rows with
                    // contra false, to this order's movements.
                    DataTable dtRetornoTitulos = sql_.RetornaDataSet(str_sql).Tables[0];

                    if (dtRetornoTitulos.Rows.Count > 0) {
                        for (int a = 0; a < dtRetornoTitulos.Rows.Count; a++) {
                            // A saldo below valor means part of the title was already paid, and
                            // the warning then blocks the title and non-card corrente reversal
                            // further down.
                            if (Convert.ToDouble(dtRetornoTitulos.Rows[a]["saldo"]) < Convert.ToDouble(dtRetornoTitulos.Rows[a]["valor"])) {
                                str_aviso = "Já foi realizado baixa(s) de título(s) para esta nota !!! Favor fazer o estorno do(s) título(s) manualmente !!!";
                                break;
                            }
                        }
                    }
                    // The card entries in corrente (tipo 1) are reversed even when the warning is
                    // set, using nrocomum from the first movement row.
                    if (cartao) {
                        // estorno da corrente, nro. comum só apaga na variável por causa dos títulos
                        str_sql = "UPDATE corrente SET status=false WHERE tipo = 1 AND empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + " AND nrocomum=" + dt_pedido.Rows[0]["nrocomum"].ToString();
                        list.Add(str_sql);
                    }
                    // Titles and the other corrente entries are reversed only when no title has
                    // been partly paid.
                    if (dtRetornoTitulos.Rows.Count > 0 && String.IsNullOrEmpty(str_aviso)) {
                        for (int x = 0; x < dtRetornoTitulos.Rows.Count; x++) {
                            str_sql = "UPDATE titulos SET situacao=false WHERE record_id=" + dtRetornoTitulos.Rows[x]["id_titulo"].ToString();
                            list.Add(str_sql);
                        }
                        // estorno da corrente, nro. comum só apaga na variável por causa dos títulos
                        str_sql = "UPDATE corrente SET status=false WHERE tipo != 1 AND empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString().Trim() + " AND nrocomum=" + dt_pedido.Rows[0]["nrocomum"].ToString();
                        list.Add(str_sql);
                    }

                    // All queued statements go in one call; at this point the list holds at least
                    // the three order and movement updates.
                    retorno = sql_.RetornaUpdate(list);

                    // Success, and any warning, are shown only when RetornaUpdate reports a
                    // positive count; otherwise no message appears.
                    if (retorno > 0) {
                        MessageBox.Show("Estorno realizado com sucesso !!!", "Sucesso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (!String.IsNullOrEmpty(str_aviso))
                            MessageBox.Show(str_aviso, "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

            } catch (Exception ex) {
                // str_erro is set only in the missing-items case; any other failure shows the
                // exception's own message.
                MessageBox.Show(str_erro ?? ex.Message, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Handles a void reply for the notes in dtsIntervalo, a table with a nota column. Code 102
        /// marks each note with situacao 5 and the typed justification and, with the integration
        /// flag set, reverses each note's sale; other codes are shown as errors. An empty reply is
        /// ignored.
        /// </summary>
        private void retorno_inutilizacao(DataTable dtsIntervalo) {
            if (!String.IsNullOrEmpty(nf_e.vStrXmlRetorno)) {
                XmlTextReader xtr;
                DataSet ds = new DataSet();
                xtr = new XmlTextReader(new StringReader(nf_e.vStrXmlRetorno));
                ds.ReadXml(xtr);

                // The range boxes are cleared as soon as a reply is parsed, whatever its code.
                txt_inutilizacao_nota_inicial.Text = "";
                txt_inutilizacao_nota_final.Text = "";

                if (ds.Tables["infInut"].Rows[0]["cStat"].ToString() != "102") { // 102 = Inutilizado !!!
                    // Code 563 leaves the notes untouched; any other rejection stores xMotivo with
                    // situacao 7 on every note of the range.
                    if (ds.Tables["infInut"].Rows[0]["cStat"].ToString() != "563") { // volta situação da nota para que possa transmiti-la novamente.
                        for (int x = 0; x < dtsIntervalo.Rows.Count; x++) {
                            str_sql = "UPDATE atividade_economica SET situacao=7, mensagem='" + escapa_sql(ds.Tables["infInut"].Rows[0]["xMotivo"].ToString().Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + dtsIntervalo.Rows[x]["nota"].ToString();
                            sql_.RetornaUpdate(str_sql);
                        }
                    }
                    desabilita_campos_inutilizacao();
                    MessageBox.Show(ds.Tables["infInut"].Rows[0]["xMotivo"].ToString(), "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } else {

                    for (int x = 0; x < dtsIntervalo.Rows.Count; x++) {
                        str_sql = "UPDATE atividade_economica SET situacao=5, mensagem='" + escapa_sql(txt_inutilizacao_justificativa.Text.Trim()) + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + dtsIntervalo.Rows[x]["nota"].ToString();
                        sql_.RetornaUpdate(str_sql);

                        // Runs the reversal once per note, so each note can show its own success,
                        // warning or error box.
                        if (welnozo_web_integracao)
                            estorno_cancelamento_prosolweb(Convert.ToInt32(dtsIntervalo.Rows[x]["nota"]));

                    }
                    desabilita_campos_inutilizacao();
                    MessageBox.Show(ds.Tables["infInut"].Rows[0]["xMotivo"].ToString(), "Sucesso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// An empty handler still counts as handling the event, so DataGridView does not show its
        /// default error dialog for cell data errors.
        /// </summary>
        private void grid_transmissao_DataError(object sender, DataGridViewDataErrorEventArgs e) {

        }
        private void cbVersao_SelectedIndexChanged(object sender, EventArgs e) {
            // Whatever item is selected, a new nota_eletronica is built with "4.00", and the
            // previous instance is dropped along with its last reply and error text.
            nf_e = new nota_eletronica("4.00");
            // The SSL choice has to be copied onto each new instance.
            nf_e.utilizar_ssl = ckSSL.Checked;
        }
        private void btn_update_Click(object sender, EventArgs e) {
            if (MessageBox.Show("Deseja verificar atualização do sistema ?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                // Lets descompacta show its success message for an update started from this
                // button.
                clique_update = true;
                // RunWorkerAsync throws InvalidOperationException if the worker is still busy from
                // an earlier click.
                backgroundWorker_update.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Downloads and unpacks the update packages one after another on the worker thread. A
        /// failed download rethrows and ends the sequence there; a failed unpack only shows a
        /// message and the sequence goes on.
        /// </summary>
        private void backgroundWorker_update_DoWork(object sender, DoWorkEventArgs e) {
            // The program itself arrives as a gzip file and goes through descompacta, which writes
            // Monitoracao_nfe.exe next to it in the atualizacao folder.
            Download(AppDomain.CurrentDomain.BaseDirectory + "atualizacao\\", "Monitoracao_nfe.exe.ZIP");
            descompacta(AppDomain.CurrentDomain.BaseDirectory + "atualizacao\\", "Monitoracao_nfe.exe.ZIP");

            // Ionic.Zip.dll is fetched only when missing, and before the first descompacta_modo2
            // call, where ZipFile is first used.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Ionic.Zip.dll"))
                Download(AppDomain.CurrentDomain.BaseDirectory+"/", "Ionic.Zip.dll");

            Download(AppDomain.CurrentDomain.BaseDirectory+"/nota_eletronica/", "schemas3.zip");
            // descompacta_modo2 takes the extraction folder and the archive path separately; the
            // archive path is relative to the base directory.
            descompacta_modo2(AppDomain.CurrentDomain.BaseDirectory+"/nota_eletronica/", "nota_eletronica/schemas3.zip");

            // WebClient.DownloadFile does not create folders, so schemas4 is created before the
            // download into it.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory+"/nota_eletronica/schemas4")) {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"/nota_eletronica/schemas4");
            }

            Download(AppDomain.CurrentDomain.BaseDirectory + @"/nota_eletronica/schemas4", "schemas4.zip");
            // The schemas4 archive is extracted into nota_eletronica, not into schemas4 where it
            // was saved.
            descompacta_modo2(AppDomain.CurrentDomain.BaseDirectory + "/nota_eletronica", "nota_eletronica/schemas4/schemas4.zip");

            Download(AppDomain.CurrentDomain.BaseDirectory + "atualizacao\\", "NpgSql4.zip");
            descompacta_modo2(AppDomain.CurrentDomain.BaseDirectory + @"/atualizacao/", @"atualizacao/NpgSql4.zip");

            Download(AppDomain.CurrentDomain.BaseDirectory, "IniciandoMNFe.zip");
            descompacta_modo2(AppDomain.CurrentDomain.BaseDirectory, "IniciandoMNFe.zip");
        }

        /// <summary>
        /// Fetches fileName from the address in endereco_servidor into filePath. Errors are shown
        /// and then rethrown, so the caller never unpacks a file that was not saved.
        /// </summary>
        private void Download(string filePath, string fileName) {
            try {
                System.Net.WebClient webClient = new System.Net.WebClient();
                Uri endereco = new Uri(System.IO.Path.Combine(endereco_servidor, fileName));
                // A null Proxy makes WebClient connect directly instead of using the system proxy
                // settings.
                webClient.Proxy = null;
                // The target is filePath, a backslash and fileName; an existing file with that
                // name is overwritten.
                webClient.DownloadFile(endereco, filePath + "\\" + fileName);
            } catch (System.Exception ex) {
                MessageBox.Show(ex.ToString());
                throw; // sem o arquivo baixado, não segue para a descompactação
            }
        }
        /// <summary>
        /// Decompresses a single gzip file, not a zip archive, at path_arquivo plus fileName. The
        /// output goes to the same folder with the .ZIP or .zip suffix removed, and the compressed
        /// file is then deleted. The stream is read twice: once to learn the uncompressed size and
        /// once to fill a buffer of exactly that size.
        /// </summary>
        private void descompacta(String path_arquivo, String fileName) {
            FileStream fs = null, fs2 = null;
            GZipStream gs = null;
            try {
                fs = File.OpenRead(path_arquivo + fileName);
                // leaveOpen true keeps fs open when this first GZipStream is closed, so fs can be
                // rewound and read a second time.
                gs = new GZipStream(fs, CompressionMode.Decompress, true);
                // readAllBytesFromStream drains the stream and returns only the byte count, which
                // sizes the buffer.
                byte[] buffer = new byte[readAllBytesFromStream(gs)];


                gs.Close();
                fs.Position = 0;

                // This second GZipStream owns fs, so closing it also closes the file.
                gs = new GZipStream(fs, CompressionMode.Decompress, false);
                int lidos = 0;
                // Read may return fewer bytes than asked, so the loop keeps filling until the
                // buffer is full or the stream ends.
                while (lidos < buffer.Length) {
                    int len = gs.Read(buffer, lidos, buffer.Length - lidos);
                    if (len == 0)
                        break;
                    lidos += len;
                }

                // Monitoracao_nfe.exe.ZIP becomes Monitoracao_nfe.exe, and an existing file with
                // that name is replaced.
                fs2 = File.Create(path_arquivo + fileName.Replace(".ZIP","").Replace(".zip",""), buffer.Length);
                fs2.Write(buffer, 0, buffer.Length);

                fs2.Close();
                gs.Close();
                if (File.Exists(path_arquivo + fileName))
                    File.Delete(path_arquivo + fileName);

                // The message is shown only for updates started by btn_update_Click.
                if (clique_update)
                    MessageBox.Show("Verificação de atualização verificado com sucesso !!!\n\nNa próxima vez em que entrar no sistema ele será atualizado !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } catch (Exception er) {
                MessageBox.Show(er.Message, "Problemas na descompactação dos arquivos !!!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                // Cleanup runs on both paths, and closing a stream that is already closed has no
                // further effect.
                if (gs != null) gs.Close();
                if (fs2 != null) fs2.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Extracts every entry of the zip archive at the base directory plus fileName into
        /// filePath, overwriting existing files without asking, and then deletes the archive.
        /// Errors are shown but not rethrown.
        /// </summary>
        private void descompacta_modo2(String filePath, String fileName) {
            try {
                using (ZipFile zip = ZipFile.Read(AppDomain.CurrentDomain.BaseDirectory + fileName)) {
                    zip.ExtractAll(filePath, ExtractExistingFileAction.OverwriteSilently);
                }

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory+fileName))
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileName);

            }
            catch (System.Exception ex1) {
                MessageBox.Show("Problemas ao baixar arquivo !!!\n\n" + ex1.Message);
            }
        }
        /// <summary>
        /// Counts the bytes a stream yields by reading it to the end in 1024-byte chunks, and
        /// discards the data. A 3000-byte stream gives reads of 1024, 1024, 952 and 0, returning
        /// 3000.
        /// </summary>
        private static int readAllBytesFromStream(Stream stream) {
            int bufferSize = 1024;
            byte[] buffer = new byte[bufferSize];
            int n = 0;
            while (true) {
                int len = stream.Read(buffer, 0, bufferSize);
                if (len == 0) {
                    break;
                }
                n += len;
            }
            return n;
        }
        /// <summary>
        /// Doubles each single quote so text can sit inside a quoted SQL literal, e.g. d'agua
        /// becomes d''agua. Null comes back as null, and string concatenation then treats it as
        /// empty.
        /// </summary>
        private static string escapa_sql(string valor) {
            if (valor == null)
                return null;
            return valor.Replace("'", "''");
        }

    }
}
