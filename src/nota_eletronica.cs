/*
 * Builds the XML requests of a fiscal document web service, signs some of them with an X.509
 * certificate, sends them through web service client objects and reads the replies. The requests
 * cover service status, batch submission, receipt query, voiding of a number range and events.
 * Each operation writes its request into vXmlNfeDadosMsg and finds an endpoint with
 * retorna_endereco. It then calls acessa_sefaz_3 or acessa_sefaz_4, chosen by cVersaoDados, which
 * leave the reply in vStrXmlRetorno or an error in ErroRetorno. Callers set oCertificado, vUF,
 * vAmbiente, xModelo and TpEmis first, and retorno_evento needs a prior evento call on the same
 * instance.
 */
using Ionic.Zip;
using Npgsql;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Monitoracao_nfe
{
    /// <summary>
    /// One instance carries all the state of a conversation with the web services: the inputs set
    /// by the caller, the last request and reply, and the error text. Methods pass results through
    /// these fields rather than through return values. So a reply must be read before the next
    /// operation overwrites vStrXmlRetorno, and one instance should not run two operations at the
    /// same time.
    /// </summary>
    class nota_eletronica
    {
        /// <summary>
        /// Used twice per operation: added to the chosen client's ClientCertificates for the
        /// connection, and passed to RotinaAssinatura as the signing key. SelecionarCertificado
        /// fills it. VerStatusServico checks it for null, while the other operations use it as it
        /// is.
        /// </summary>
        public X509Certificate2 oCertificado { get; set; }
        public int Retorno { get; private set; }
        /// <summary>
        /// Filled by ValidarXML. It is an empty string when the document passed the schema,
        /// otherwise the collected error lines between a start marker and an end marker.
        /// </summary>
        public string RetornoString { get; private set; }
        /// <summary>
        /// Numeric kind set by TipoArquivoXML: 1 to 7 for the recognised element names and 101 when
        /// none matched. It is 0 before the first scan.
        /// </summary>
        public int nRetornoTipoArq { get; private set; }
        /// <summary>
        /// Description text that matches nRetornoTipoArq, set in the same branch.
        /// </summary>
        public string cRetornoTipoArq { get; private set; }
        /// <summary>
        /// Schema file name picked by TipoArquivoXML for the recognised element and the current
        /// version. It holds only a file name, with no directory, and stays empty when nothing was
        /// recognised.
        /// </summary>
        public string cArquivoSchema { get; private set; }
        /// <summary>
        /// Outgoing request text shared by every operation. The builder methods overwrite it, and
        /// acessa_sefaz, acessa_sefaz_3 and acessa_sefaz_4 parse it and send its root element.
        /// GerarLote and evento leave it as a complete document that starts with an XML
        /// declaration.
        /// </summary>
        public string vXmlNfeDadosMsg { get; set; }
        /// <summary>
        /// Outer XML of the node returned by the last call. The access methods set it to null and
        /// then to an empty string before calling, so after an exception during the call it is
        /// empty and ErroRetorno holds the message.
        /// </summary>
        public string vStrXmlRetorno { get; private set; }
        /// <summary>
        /// Numeric state code. It is written as cUF or cOrgao in requests and converted by
        /// uf_codigo into the two-letter key used in the endpoint table, for example 35 becomes
        /// "SP".
        /// </summary>
        public int vUF { get; set; }
        /// <summary>
        /// Environment selector. The value 1 makes retorna_endereco pick rows tagged P and makes
        /// acessa_sefaz use the P clients; any other value picks H. It is also written as tpAmb
        /// exactly as its ToString gives it.
        /// </summary>
        public int vAmbiente { get; set; }
        /// <summary>
        /// Error text of the last operation; null or empty means nothing was recorded. It is reset
        /// to null only inside the access methods, so when an operation returns without reaching
        /// one of them, the value left by earlier calls remains.
        /// </summary>
        public string ErroRetorno { get; set; }
        /// <summary>
        /// Read by retorna_endereco for models 55 and 65: 6 redirects every lookup to the SVC-AN
        /// rows and 7 to the SVC-RS rows, whatever the state is.
        /// </summary>
        public int TpEmis { get; set; }
        /// <summary>
        /// Processed event document built by retorno_evento: the signed evento saved by evento,
        /// followed by the protocol node of the reply, wrapped in procEventoNFe.
        /// </summary>
        public string arquivo_digital { get; set; }
        /// <summary>
        /// Reason text copied, trimmed, from the first infEvento row of an accepted event reply.
        /// </summary>
        public string xMotivo { get; set; }
        /// <summary>
        /// Model code as text. Only "55" and "65" make the endpoint loaders add rows; "57" changes
        /// the state grouping in retorna_endereco, but no rows exist for it. The value is also
        /// written into the mod element of the voiding request.
        /// </summary>
        public string xModelo { get; set; }
        //---------------- - VARIÁVEIS GERAIS UTILIZADAS ----------------

        private ArrayList arr_enderecos = new ArrayList();
        /// <summary>
        /// Version string written into requests and used to choose between the 3.10 and 4.00
        /// clients; the constructor overwrites this default. Any value other than "3.10" still
        /// builds the request and picks the 4.00 endpoints and schema names. But only "4.00"
        /// actually triggers a 4.00 call; other values send nothing.
        /// </summary>
        public string cVersaoDados = "3.10";
        /// <summary>
        /// Version used for the envEvento envelope, the evento and detEvento attributes, verEvento
        /// and the event client's header, independent of cVersaoDados.
        /// </summary>
        private string cVersaoDados_eventos = "1.00";
        /// <summary>
        /// Signed evento element, without XML declaration, kept by evento so that retorno_evento
        /// can place it in front of the protocol node from the reply.
        /// </summary>
        string xml_evento = null;
        /// <summary>
        /// When true, acessa_sefaz_4 sets the process-wide ServicePointManager.SecurityProtocol to
        /// TLS 1.2 before calling. The setting stays in force for every later connection in the
        /// process, including ones made by other classes.
        /// </summary>
        public bool utilizar_ssl = false;

        // Gerenciador de Objetos de homologação (3.10) para Serviços de Status, Envio, Retorno, Cancelamento, Inutilização e Eventos

        wsSPHStatusServico2.nfeCabecMsg StatusH_cabeca_generico = new wsSPHStatusServico2.nfeCabecMsg();
        /// <summary>
        /// Homologation clients. Only acessa_sefaz reaches them, when vAmbiente is not 1.
        /// </summary>
        wsSPHStatusServico2.NfeStatusServico2 StatusH_generico = new wsSPHStatusServico2.NfeStatusServico2();
        wsSPHRecepcao2.nfeCabecMsg RecepcaoH_cabeca_generico = new wsSPHRecepcao2.nfeCabecMsg();
        wsSPHRecepcao2.NfeRecepcao2 RecepcaoH_generico = new wsSPHRecepcao2.NfeRecepcao2();
        wsSPHRetRecepcao2.nfeCabecMsg RetRecepcaoH_cabeca_generico = new wsSPHRetRecepcao2.nfeCabecMsg();
        wsSPHRetRecepcao2.NfeRetRecepcao2 RetRecepcaoH_generico = new wsSPHRetRecepcao2.NfeRetRecepcao2();
        wsSPHCancelamento2.nfeCabecMsg CancelamentoH_cabeca_generico = new wsSPHCancelamento2.nfeCabecMsg();
        wsSPHCancelamento2.NfeCancelamento2 CancelamentoH_generico = new wsSPHCancelamento2.NfeCancelamento2();
        wsSPHInutilizacao2.nfeCabecMsg InutilizacaoH_cabeca_generico = new wsSPHInutilizacao2.nfeCabecMsg();
        wsSPHInutilizacao2.NfeInutilizacao2 InutilizacaoH_generico = new wsSPHInutilizacao2.NfeInutilizacao2();
        wsSPHRecepcaoEvento.nfeCabecMsg RecepcaoEventoH_cabeca = new wsSPHRecepcaoEvento.nfeCabecMsg();
        wsSPHRecepcaoEvento.RecepcaoEvento RecepcaoEventoH = new wsSPHRecepcaoEvento.RecepcaoEvento();

        // Gerenciador de Objetos utilizados para a versão 3.10

        wsSPPStatusServico2.nfeCabecMsg StatusP_cabeca_generico = new wsSPPStatusServico2.nfeCabecMsg();
        /// <summary>
        /// Clients for the 3.10 layout. acessa_sefaz_3 always uses these whatever vAmbiente is, so
        /// the environment is decided only by the Url that retorna_endereco supplies from the H or
        /// P rows.
        /// </summary>
        wsSPPStatusServico2.NfeStatusServico2 StatusP_generico = new wsSPPStatusServico2.NfeStatusServico2();
        wsSPPRecepcao2.nfeCabecMsg RecepcaoP_cabeca_generico = new wsSPPRecepcao2.nfeCabecMsg();
        wsSPPRecepcao2.NfeRecepcao2 RecepcaoP_generico = new wsSPPRecepcao2.NfeRecepcao2();
        wsSPPRetRecepcao2.nfeCabecMsg RetRecepcaoP_cabeca_generico = new wsSPPRetRecepcao2.nfeCabecMsg();
        wsSPPRetRecepcao2.NfeRetRecepcao2 RetRecepcaoP_generico = new wsSPPRetRecepcao2.NfeRetRecepcao2();
        wsSPPCancelamento2.nfeCabecMsg CancelamentoP_cabeca_generico = new wsSPPCancelamento2.nfeCabecMsg();
        wsSPPCancelamento2.NfeCancelamento2 CancelamentoP_generico = new wsSPPCancelamento2.NfeCancelamento2();
        wsSPPInutilizacao2.nfeCabecMsg InutilizacaoP_cabeca_generico = new wsSPPInutilizacao2.nfeCabecMsg();
        wsSPPInutilizacao2.NfeInutilizacao2 InutilizacaoP_generico = new wsSPPInutilizacao2.NfeInutilizacao2();
        wsSPPRecepcaoEvento.nfeCabecMsg RecepcaoEventoP_cabeca = new wsSPPRecepcaoEvento.nfeCabecMsg();
        wsSPPRecepcaoEvento.RecepcaoEvento RecepcaoEventoP = new wsSPPRecepcaoEvento.RecepcaoEvento();
        /// <summary>
        /// Batch authorization and receipt query clients for 3.10, used by Recepcao and RetRecepcao
        /// through acessa_sefaz_3; their header objects receive cUF and versaoDados before each
        /// call.
        /// </summary>
        wsSPPNFeAutorizacao.nfeCabecMsg AutorizacaoP_cabeca = new wsSPPNFeAutorizacao.nfeCabecMsg();
        wsSPPNFeAutorizacao.NfeAutorizacao AutorizacaoP_generico = new wsSPPNFeAutorizacao.NfeAutorizacao();
        wsSPPNFeRetAutorizacao.nfeCabecMsg RetAutorizacaoP_cabeca = new wsSPPNFeRetAutorizacao.nfeCabecMsg();
        wsSPPNFeRetAutorizacao.NfeRetAutorizacao RetAutorizacaoP_generico = new wsSPPNFeRetAutorizacao.NfeRetAutorizacao();

        // Gerenciador de Objetos da versão 4.00
        wsAutorizacao400.NFeAutorizacao4 autorizacao400 = new wsAutorizacao400.NFeAutorizacao4();
        /// <summary>
        /// Clients for the 4.00 layout. No header object is assigned to them in this class; each
        /// operation adds oCertificado to ClientCertificates and sets Url just before
        /// acessa_sefaz_4 runs.
        /// </summary>
        wsRetAutorizacao400.NFeRetAutorizacao4 retAutorizacao400 = new wsRetAutorizacao400.NFeRetAutorizacao4();
        wsRecepcao400.NFeRecepcaoEvento4 Recepcao400 = new wsRecepcao400.NFeRecepcaoEvento4();
        wsStatus400.NFeStatusServico4 Status400 = new wsStatus400.NFeStatusServico4();
        wsInutilizacao400.NFeInutilizacao4 inutilizacao400 = new wsInutilizacao400.NFeInutilizacao4();

        // Definições dos métodos

        public nota_eletronica(string versao)
        {
            // Stores the version as given, without checking it; see cVersaoDados for what values
            // other than "3.10" and "4.00" lead to.
            cVersaoDados = versao;
        }

        /// <summary>
        /// Maps a two-letter state abbreviation to a fixed seven-digit number. The match is exact
        /// and case-sensitive, so "sp", " SP", null or an unknown code all return 0.
        /// </summary>
        public int codigo_municipio(string uf_)
        {
            int cCodigo_Municipio = 0;

            switch (uf_)
            {
                case "AC":
                    cCodigo_Municipio = 1200401;
                    break;
                case "AL":
                    cCodigo_Municipio = 2704302;
                    break;
                case "AP":
                    cCodigo_Municipio = 1600303;
                    break;
                case "AM":
                    cCodigo_Municipio = 1302603;
                    break;
                case "BA":
                    cCodigo_Municipio = 2927408;
                    break;
                case "CE":
                    cCodigo_Municipio = 2304400;
                    break;
                case "DF":
                    cCodigo_Municipio = 5300108;
                    break;
                case "GO":
                    cCodigo_Municipio = 5208707;
                    break;
                case "ES":
                    cCodigo_Municipio = 3205309;
                    break;
                case "MA":
                    cCodigo_Municipio = 2111300;
                    break;
                case "MT":
                    cCodigo_Municipio = 5103403;
                    break;
                case "MS":
                    cCodigo_Municipio = 5002704;
                    break;
                case "MG":
                    cCodigo_Municipio = 3106200;
                    break;
                case "PA":
                    cCodigo_Municipio = 1501402;
                    break;
                case "PB":
                    cCodigo_Municipio = 2507507;
                    break;
                case "PR":
                    cCodigo_Municipio = 4106902;
                    break;
                case "PE":
                    cCodigo_Municipio = 2611606;
                    break;
                case "PI":
                    cCodigo_Municipio = 2211001;
                    break;
                case "RJ":
                    cCodigo_Municipio = 3304557;
                    break;
                case "RN":
                    cCodigo_Municipio = 2408102;
                    break;
                case "RS":
                    cCodigo_Municipio = 4314902;
                    break;
                case "RO":
                    cCodigo_Municipio = 1100205;
                    break;
                case "RR":
                    cCodigo_Municipio = 1400100;
                    break;
                case "SC":
                    cCodigo_Municipio = 4205407;
                    break;
                case "SP":
                    cCodigo_Municipio = 3550308;
                    break;
                case "SE":
                    cCodigo_Municipio = 2800308;
                    break;
                case "TO":
                    cCodigo_Municipio = 1721000;
                    break;
            }

            return cCodigo_Municipio;
        }

        /// <summary>
        /// Opposite direction of the state mapping: turns the numeric code kept in vUF into the
        /// two-letter key used by the endpoint table. For example 43 yields "RS", and any number
        /// not listed yields null.
        /// </summary>
        public string uf_codigo(int cod_)
        {
            string eUF_codigo = null;

            switch (cod_)
            {
                case 12:
                    eUF_codigo = "AC";
                    break;
                case 27:
                    eUF_codigo = "AL";
                    break;
                case 16:
                    eUF_codigo = "AP";
                    break;
                case 13:
                    eUF_codigo = "AM";
                    break;
                case 29:
                    eUF_codigo = "BA";
                    break;
                case 23:
                    eUF_codigo = "CE";
                    break;
                case 53:
                    eUF_codigo = "DF";
                    break;
                case 52:
                    eUF_codigo = "GO";
                    break;
                case 32:
                    eUF_codigo = "ES";
                    break;
                case 21:
                    eUF_codigo = "MA";
                    break;
                case 51:
                    eUF_codigo = "MT";
                    break;
                case 50:
                    eUF_codigo = "MS";
                    break;
                case 31:
                    eUF_codigo = "MG";
                    break;
                case 15:
                    eUF_codigo = "PA";
                    break;
                case 25:
                    eUF_codigo = "PB";
                    break;
                case 41:
                    eUF_codigo = "PR";
                    break;
                case 26:
                    eUF_codigo = "PE";
                    break;
                case 22:
                    eUF_codigo = "PI";
                    break;
                case 33:
                    eUF_codigo = "RJ";
                    break;
                case 24:
                    eUF_codigo = "RN";
                    break;
                case 43:
                    eUF_codigo = "RS";
                    break;
                case 11:
                    eUF_codigo = "RO";
                    break;
                case 14:
                    eUF_codigo = "RR";
                    break;
                case 42:
                    eUF_codigo = "SC";
                    break;
                case 35:
                    eUF_codigo = "SP";
                    break;
                case 28:
                    eUF_codigo = "SE";
                    break;
                case 17:
                    eUF_codigo = "TO";
                    break;
            }

            return eUF_codigo;
        }

        /// <summary>
        /// Wraps one document into a batch request and stores it in vXmlNfeDadosMsg. Everything
        /// before the first "&lt;NFe", such as an XML declaration, is dropped, and the rest,
        /// including anything after the NFe element, is copied unchanged inside enviNFe. No
        /// signature is added here, so string_xml is sent as given.
        /// </summary>
        public void GerarLote(string string_xml, int numero_lote)
        {
            // If the text has no "<NFe", IndexOf returns -1 and the Substring call below throws
            // ArgumentOutOfRangeException, which nothing in this method catches.
            int eInicio = string_xml.IndexOf("<NFe");
            int eTamanho = string_xml.Length - eInicio;
            string xml_dados_info = string_xml.Substring(eInicio, eTamanho);

            string xml_final = string.Empty;

            xml_final += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            xml_final += "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cVersaoDados + "\">";
            // The batch number is padded with zeros to 15 characters, for example 42 becomes
            // 000000000000042. The sync indicator that follows is fixed to 1 for every batch built
            // here.
            xml_final += "<idLote>" + numero_lote.ToString().PadLeft(15, '0') + "</idLote>";
            xml_final += "<indSinc>1</indSinc>";
            xml_final += xml_dados_info;
            xml_final += "</enviNFe>";

            vXmlNfeDadosMsg = xml_final;
        }

        /// <summary>
        /// Sends vXmlNfeDadosMsg with one of the clients whose names end in 2, choosing the P or H
        /// set by vAmbiente, and stores the reply's outer XML in vStrXmlRetorno. Unlike the callers
        /// of acessa_sefaz_3, nothing here sets Url, header or certificates, so the chosen client
        /// is used with whatever it already holds.
        /// </summary>
        public void acessa_sefaz(string tipo_acesso)
        {
            // Both outputs are reset so that a caller never mistakes the previous call's reply or
            // error for this one.
            vStrXmlRetorno = null;
            ErroRetorno = null;

            XmlDocument cabec = new XmlDocument();
            // Whitespace is kept so the node sent carries exactly the text of the request. For
            // signed messages the digest covers whitespace text nodes inside the signed element,
            // and dropping them would make the signature fail to verify.
            cabec.PreserveWhitespace = true;

            // Parsing happens outside the try block. A null vXmlNfeDadosMsg throws
            // ArgumentNullException and a malformed one throws XmlException to the caller instead
            // of setting ErroRetorno, and vStrXmlRetorno is then left null.
            cabec.LoadXml(vXmlNfeDadosMsg);

            XmlNode xs = cabec.DocumentElement;

            // From here on it is empty rather than null: an unknown tipo_acesso or a caught
            // exception both leave an empty string.
            vStrXmlRetorno = string.Empty;

            // A WebProxy with no address sends requests straight to the endpoint instead of
            // through the system proxy; the empty credentials are attached to it.
            WebProxy proxy = new WebProxy();
            proxy.Credentials = new NetworkCredential();

            try
            {
                // tipo_acesso must match one of these upper-case names exactly. Anything else
                // sends nothing and leaves vStrXmlRetorno empty and ErroRetorno null.
                switch (tipo_acesso)
                {
                    case "STATUS":
                        // vAmbiente 1 selects the P client; every other value, including 0, uses
                        // the H client.
                        if (vAmbiente == 1)
                        {
                            StatusP_generico.Proxy = proxy;
                            vStrXmlRetorno = StatusP_generico.nfeStatusServicoNF2(xs).OuterXml;
                        }
                        else
                        {
                            StatusH_generico.Proxy = proxy;
                            vStrXmlRetorno = StatusH_generico.nfeStatusServicoNF2(xs).OuterXml;
                        }
                        break;
                    case "ENVIO":
                        if (vAmbiente == 1)
                        {
                            RecepcaoP_generico.Proxy = proxy;
                            vStrXmlRetorno = RecepcaoP_generico.nfeRecepcaoLote2(xs).OuterXml;
                        }
                        else
                        {
                            RecepcaoH_generico.Proxy = proxy;
                            vStrXmlRetorno = RecepcaoH_generico.nfeRecepcaoLote2(xs).OuterXml;
                        }
                        break;
                    case "RET_ENVIO":
                        if (vAmbiente == 1)
                        {
                            RetRecepcaoP_generico.Proxy = proxy;
                            vStrXmlRetorno = RetRecepcaoP_generico.nfeRetRecepcao2(xs).OuterXml;
                        }
                        else
                        {
                            RetRecepcaoH_generico.Proxy = proxy;
                            vStrXmlRetorno = RetRecepcaoH_generico.nfeRetRecepcao2(xs).OuterXml;
                        }
                        break;
                    case "CANCELAMENTO":
                        if (vAmbiente == 1)
                        {
                            CancelamentoP_generico.Proxy = proxy;
                            vStrXmlRetorno = CancelamentoP_generico.nfeCancelamentoNF2(xs).OuterXml;
                        }
                        else
                        {
                            CancelamentoH_generico.Proxy = proxy;
                            vStrXmlRetorno = CancelamentoH_generico.nfeCancelamentoNF2(xs).OuterXml;
                        }
                        break;
                    case "INUTILIZACAO":
                        if (vAmbiente == 1)
                        {
                            InutilizacaoP_generico.Proxy = proxy;
                            vStrXmlRetorno = InutilizacaoP_generico.nfeInutilizacaoNF2(xs).OuterXml;
                        }
                        else
                        {
                            InutilizacaoH_generico.Proxy = proxy;
                            vStrXmlRetorno = InutilizacaoH_generico.nfeInutilizacaoNF2(xs).OuterXml;
                        }
                        break;
                    case "EVENTO":
                        if (vAmbiente == 1)
                        {
                            RecepcaoEventoP.Proxy = proxy;
                            vStrXmlRetorno = RecepcaoEventoP.nfeRecepcaoEvento(xs).OuterXml;
                        }
                        else
                        {
                            RecepcaoEventoH.Proxy = proxy;
                            vStrXmlRetorno = RecepcaoEventoH.nfeRecepcaoEvento(xs).OuterXml;
                        }
                        break;
                }
            }
            catch (Exception eRetorno)
            {
                // Only the message is kept; the exception type and inner exceptions are lost, so
                // network, certificate and service failures all arrive as plain text.
                ErroRetorno = eRetorno.Message;
            }
        }

        /// <summary>
        /// Variant for the 3.10 layout. It always uses the P clients and depends on the caller
        /// having set Url, header and certificate, which VerStatusServico, Recepcao, RetRecepcao,
        /// inutilizacao and evento do just before calling it. The reset, parsing and error handling
        /// work as in acessa_sefaz.
        /// </summary>
        public void acessa_sefaz_3(string tipo_acesso)
        {
            vStrXmlRetorno = null;
            ErroRetorno = null;

            XmlDocument cabec = new XmlDocument();
            cabec.PreserveWhitespace = true;

            cabec.LoadXml(vXmlNfeDadosMsg);

            XmlNode xs = cabec.DocumentElement;

            vStrXmlRetorno = string.Empty;

            WebProxy proxy = new WebProxy();
            proxy.Credentials = new NetworkCredential();

            try
            {
                // The names handled are STATUS, AUTORIZACAO, RETAUTORIZACAO, INUTILIZACAO and
                // EVENTO. ENVIO, RET_ENVIO and CANCELAMENTO from acessa_sefaz fall through and
                // send nothing.
                switch (tipo_acesso)
                {
                    case "STATUS":
                        StatusP_generico.Proxy = proxy;
                        vStrXmlRetorno = StatusP_generico.nfeStatusServicoNF2(xs).OuterXml;
                        break;
                    case "AUTORIZACAO":
                        AutorizacaoP_generico.Proxy = proxy;
                        vStrXmlRetorno = AutorizacaoP_generico.nfeAutorizacaoLote(xs).OuterXml;
                        break;
                    case "RETAUTORIZACAO":
                        RetAutorizacaoP_generico.Proxy = proxy;
                        vStrXmlRetorno = RetAutorizacaoP_generico.nfeRetAutorizacaoLote(xs).OuterXml;
                        break;
                    case "INUTILIZACAO":
                        InutilizacaoP_generico.Proxy = proxy;
                        vStrXmlRetorno = InutilizacaoP_generico.nfeInutilizacaoNF2(xs).OuterXml;
                        break;
                    case "EVENTO":
                        RecepcaoEventoP.Proxy = proxy;
                        vStrXmlRetorno = RecepcaoEventoP.nfeRecepcaoEvento(xs).OuterXml;
                        break;
                }
            }
            catch (Exception eRetorno)
            {
                ErroRetorno = eRetorno.Message;
            }
        }

        // Esse método foi criado para utilizar o Padrão 4.00
        public void acessa_sefaz_4(string tipo_acesso)
        {
            // Variant for the 4.00 layout, using the 4.00 clients set up by the calling operation.
            // Before anything else, when utilizar_ssl is true the protocol is forced to TLS 1.2.
            // This changes ServicePointManager for every later request in the process and is not
            // undone here.
            if (utilizar_ssl == true)
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            }

            // Empty credentials, attached below only to the receipt query, voiding and event
            // clients; the status and authorization clients keep whatever credentials they already
            // had.
            NetworkCredential myNetworkCredential = new NetworkCredential();

            vStrXmlRetorno = null;
            ErroRetorno = null;

            XmlDocument cabec = new XmlDocument();
            cabec.PreserveWhitespace = true;

            // As in acessa_sefaz, whitespace is preserved for signed content, and a parsing
            // failure escapes before the try block.
            cabec.LoadXml(vXmlNfeDadosMsg);

            XmlNode xs = cabec.DocumentElement;

            vStrXmlRetorno = string.Empty;

            WebProxy proxy = new WebProxy();
            proxy.Credentials = new NetworkCredential();

            try
            {
                // Same service names as acessa_sefaz_3; the 4.00 status and voiding calls are the
                // methods without the trailing 2.
                switch (tipo_acesso)
                {
                    case "STATUS":
                        Status400.Proxy = proxy;
                        vStrXmlRetorno = Status400.nfeStatusServicoNF(xs).OuterXml;
                        break;
                    case "AUTORIZACAO":
                        autorizacao400.Proxy = proxy;
                        vStrXmlRetorno = autorizacao400.nfeAutorizacaoLote(xs).OuterXml;
                        break;
                    case "RETAUTORIZACAO":
                        retAutorizacao400.Proxy = proxy;
                        retAutorizacao400.Credentials = myNetworkCredential;
                        vStrXmlRetorno = retAutorizacao400.nfeRetAutorizacaoLote(xs).OuterXml;
                        break;
                    case "INUTILIZACAO":
                        inutilizacao400.Proxy = proxy;
                        inutilizacao400.Credentials = myNetworkCredential;
                        vStrXmlRetorno = inutilizacao400.nfeInutilizacaoNF(xs).OuterXml;
                        break;
                    case "EVENTO":
                        Recepcao400.Proxy = proxy;
                        Recepcao400.Credentials = myNetworkCredential;
                        vStrXmlRetorno = Recepcao400.nfeRecepcaoEvento(xs).OuterXml;
                        break;
                }
            }
            catch (Exception eRetorno)
            {
                ErroRetorno = eRetorno.Message;
            }
        }

        /// <summary>
        /// Queries the service status and returns a text result. That result is the cStat value
        /// directly followed by xMotivo, the fixed failure message when no reply could be read, or
        /// an empty string when no certificate is set. vXmlNfeDadosMsg, vStrXmlRetorno and
        /// ErroRetorno are changed along the way.
        /// </summary>
        public string VerStatusServico()
        {
            // Default result, returned as is when no endpoint was found or the call failed. When
            // the reply has an xMotivo but no cStat, xMotivo is appended to this text.
            string eRetorno = "Erro !! Ocorreu uma falha ao tentar obter a situação do serviço. Aguarde um momento e tente novamente.";

            // Request with tpAmb, cUF and the fixed word STATUS. vAmbiente and vUF go in through
            // ToString, so they must already hold the numbers the service expects.
            vXmlNfeDadosMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consStatServ versao=\"" + cVersaoDados + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><cUF>" + vUF.ToString() + "</cUF><xServ>STATUS</xServ></consStatServ>";

            if (oCertificado != null)
            {
                // The header is filled for the 3.10 client even when cVersaoDados is "4.00"; the
                // 4.00 client gets no header.
                StatusP_cabeca_generico.cUF = vUF.ToString();
                StatusP_cabeca_generico.versaoDados = cVersaoDados;

                StatusP_generico.ClientCertificates.Add(oCertificado);
                StatusP_generico.nfeCabecMsgValue = StatusP_cabeca_generico;

                // The lookup key is the two-letter code from vUF plus the service name. An empty
                // result skips both the Url assignment and the call.
                string eUrl = retorna_endereco(uf_codigo(vUF), "STATUS", "");

                if (!string.IsNullOrEmpty(eUrl))
                {
                    // The Url goes on exactly one client: the 3.10 client for "3.10", otherwise
                    // the 4.00 client, which also receives the certificate.
                    if (cVersaoDados == "3.10")
                        StatusP_generico.Url = eUrl;
                    else
                    {
                        Status400.ClientCertificates.Add(oCertificado);
                        Status400.Url = eUrl;
                    }

                    if (cVersaoDados == "3.10")
                        acessa_sefaz_3("STATUS");
                    else if (cVersaoDados == "4.00")
                        acessa_sefaz_4("STATUS");
                }

                // The reply is parsed only when the call produced text and recorded no error;
                // otherwise eRetorno keeps the failure message.
                if (!string.IsNullOrEmpty(vStrXmlRetorno) && string.IsNullOrEmpty(ErroRetorno))
                {
                    XmlTextReader xmlLer = new XmlTextReader(new StringReader(vStrXmlRetorno));
                    xmlLer.XmlResolver = null;

                    // Streams through the reply looking for cStat and then xMotivo. The loop stops
                    // at the first xMotivo, so a cStat that appears after it is never read.
                    while (xmlLer.Read())
                    {
                        if (xmlLer.NodeType == XmlNodeType.Element)
                        {
                            if (xmlLer.Name == "cStat")
                            {
                                // Read moves from the start tag to its text node, whose Value
                                // holds the code.
                                xmlLer.Read();
                                eRetorno = xmlLer.Value;
                            }
                        }
                        if (xmlLer.NodeType == XmlNodeType.Element)
                        {
                            if (xmlLer.Name == "xMotivo")
                            {
                                xmlLer.Read();
                                // Joined without a separator: cStat 123 and xMotivo "ok" give
                                // "123ok".
                                eRetorno += xmlLer.Value;
                                break;
                            }
                        }
                    }

                    xmlLer.Close();
                }
            }
            else
            {
                // Without a certificate no request is sent. The caller gets an empty string and
                // the reason in ErroRetorno, while vXmlNfeDadosMsg has already been replaced by
                // the status request above.
                ErroRetorno = "Certificado não definido!";
                return "";
            }

            return eRetorno;
        }

        /// <summary>
        /// Submits one document as a batch. GerarLote builds the enviNFe request, the 3.10 header
        /// and certificate are set, and the call goes through acessa_sefaz_3 or acessa_sefaz_4.
        /// Nothing is returned: the reply is in vStrXmlRetorno and a failure in ErroRetorno.
        /// </summary>
        public void Recepcao(string string_xml, int numero_lote)
        {
            GerarLote(string_xml, numero_lote);

            AutorizacaoP_cabeca.cUF = vUF.ToString();
            AutorizacaoP_cabeca.versaoDados = cVersaoDados;

            AutorizacaoP_generico.ClientCertificates.Add(oCertificado);
            AutorizacaoP_generico.nfeCabecMsgValue = AutorizacaoP_cabeca;

            // AUTORIZACAO is the service name that the tables of both versions use for batch
            // submission.
            string eUrl = retorna_endereco(uf_codigo(vUF), "AUTORIZACAO", "");

            if (!string.IsNullOrEmpty(eUrl))
            {
                if (cVersaoDados == "3.10")
                    AutorizacaoP_generico.Url = eUrl;
                else
                {
                    autorizacao400.ClientCertificates.Add(oCertificado);
                    autorizacao400.Url = eUrl;
                }

                if (cVersaoDados == "3.10")
                    acessa_sefaz_3("AUTORIZACAO");
                else if (cVersaoDados == "4.00")
                    acessa_sefaz_4("AUTORIZACAO");
            }
        }

        /// <summary>
        /// Asks for the result of a submitted batch by its receipt number. numero_recibo is placed
        /// into nRec exactly as given, so characters such as &lt; or &amp; in it would break the
        /// XML; pass it as the submission reply returned it.
        /// </summary>
        public void RetRecepcao(string numero_recibo)
        {
            vXmlNfeDadosMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consReciNFe versao=\"" + cVersaoDados + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><nRec>" + numero_recibo + "</nRec></consReciNFe>";

            RetAutorizacaoP_cabeca.cUF = vUF.ToString();
            RetAutorizacaoP_cabeca.versaoDados = cVersaoDados;

            RetAutorizacaoP_generico.ClientCertificates.Add(oCertificado);
            RetAutorizacaoP_generico.nfeCabecMsgValue = RetAutorizacaoP_cabeca;

            // RETAUTORIZACAO selects the receipt query row; with TpEmis 6 or 7 and model 55 or 65,
            // it resolves to the SVC-AN or SVC-RS rows.
            string eUrl = retorna_endereco(uf_codigo(vUF), "RETAUTORIZACAO", "");

            if (!string.IsNullOrEmpty(eUrl))
            {
                if (cVersaoDados == "3.10")
                {
                    RetAutorizacaoP_generico.Url = eUrl;
                    RetRecepcaoP_generico.Url = eUrl;
                }
                else
                {
                    retAutorizacao400.Url = eUrl;
                    retAutorizacao400.ClientCertificates.Add(oCertificado);
                }

                if (cVersaoDados == "3.10")
                    acessa_sefaz_3("RETAUTORIZACAO");
                else if (cVersaoDados == "4.00")
                    acessa_sefaz_4("RETAUTORIZACAO");
            }
        }

        /// <summary>
        /// Asks for a range of document numbers to be voided. It builds the inutNFe request and
        /// signs infInut with oCertificado; on success it sends the request through the client for
        /// the version. vXmlNfeDadosMsg is replaced with the signed text before any call, because
        /// the signature only holds for exactly that text.
        /// </summary>
        public void inutilizacao(string chave_, string serie_, string nota_inicial, string nota_final, string justificativa_, string cnpj)
        {
            // Only the last two digits of the local clock's year are used, in the ano element.
            DateTime dDtInutilizacao = System.DateTime.Now;

            // The caller passes the identifier without prefix. "ID" is added and spaces are
            // trimmed, and the result becomes the Id attribute that RotinaAssinatura references as
            // "#ID...".
            chave_ = "ID" + chave_.Trim();

            // serie, nNFIni and nNFFin go through Convert.ToInt32, which drops leading zeros
            // ("001" becomes "1") and throws FormatException on non-numeric text, uncaught here.
            // The justification is escaped with SecurityElement.Escape so that & and < become
            // entities. cnpj and xModelo are inserted as given.
            vXmlNfeDadosMsg = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><inutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cVersaoDados + "\"><infInut Id=\"" + chave_.Trim() + "\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><xServ>INUTILIZAR</xServ><cUF>" + vUF.ToString().Trim() + "</cUF><ano>" + dDtInutilizacao.ToString("yy").Trim() + "</ano><CNPJ>" + cnpj + "</CNPJ><mod>" + xModelo + "</mod><serie>" + Convert.ToInt32(serie_).ToString().Trim() + "</serie><nNFIni>" + Convert.ToInt32(nota_inicial).ToString().Trim() + "</nNFIni><nNFFin>" + Convert.ToInt32(nota_final).ToString().Trim() + "</nNFFin><xJust>" + System.Security.SecurityElement.Escape(justificativa_.Trim()) + "</xJust></infInut></inutNFe>";

            // RotinaAssinatura signals success with a leading "0" followed by the signed XML; any
            // other first character means the whole string is an error message.
            string ret = RotinaAssinatura(vXmlNfeDadosMsg, oCertificado, "infInut");

            // On a signing failure nothing is sent and the reason goes to ErroRetorno;
            // vStrXmlRetorno keeps whatever the previous call left.
            if (ret.Substring(0, 1) != "0")
                ErroRetorno = "Problemas ao assinar XML de inutilização !!! " + ret;
            else
            {
                // Removes the success marker, so the signed XML, declaration included, becomes the
                // request.
                vXmlNfeDadosMsg = ret.Substring(1);

                InutilizacaoP_cabeca_generico.cUF = vUF.ToString();
                InutilizacaoP_cabeca_generico.versaoDados = cVersaoDados;

                InutilizacaoP_generico.ClientCertificates.Add(oCertificado);
                InutilizacaoP_generico.nfeCabecMsgValue = InutilizacaoP_cabeca_generico;

                // With TpEmis 6 or 7 the lookup goes to SVC-AN or SVC-RS, which have no
                // INUTILIZACAO rows. The URL is then empty and no request is sent.
                string eUrl = retorna_endereco(uf_codigo(vUF), "INUTILIZACAO", "");

                if (!string.IsNullOrEmpty(eUrl))
                {
                    if (cVersaoDados == "3.10")
                        InutilizacaoP_generico.Url = eUrl;
                    else
                    {
                        inutilizacao400.ClientCertificates.Add(oCertificado);
                        inutilizacao400.Url = eUrl;
                    }

                    if (cVersaoDados == "3.10")
                        acessa_sefaz_3("INUTILIZACAO");
                    else if (cVersaoDados == "4.00")
                        acessa_sefaz_4("INUTILIZACAO");
                }
            }
        }

        /// <summary>
        /// Builds, signs and sends an event for one document. It writes the evento element with an
        /// XmlTextWriter, signs infEvento, wraps the result in an envEvento batch and calls the
        /// client for the version. Every exception in this method ends up in ErroRetorno, and the
        /// signed evento is kept in xml_evento for retorno_evento.
        /// </summary>
        public void evento(string chave_acesso, int nSeqEvento, string tpEvento, string mensagem, string cnpj_cpf, string protocolo)
        {
            try
            {
                // The identifier joins "ID", the event type, the trimmed key and the sequence
                // padded to two digits. Type "110111", key K and sequence 1 give "ID110111K01".
                string idEvento = "ID";
                idEvento += tpEvento;
                idEvento += chave_acesso.Trim();
                idEvento += nSeqEvento.ToString().PadLeft(2, '0');

                MemoryStream xMsg = new MemoryStream();

                // Encoding.UTF8 makes the writer emit a byte order mark and a declaration with
                // encoding utf-8. The StreamReader below is told to detect byte order marks, so
                // the mark does not end up in the string.
                XmlTextWriter xtw = new XmlTextWriter(xMsg, Encoding.UTF8);
                xtw.WriteStartDocument();
                xtw.WriteStartElement("evento");
                // Writing xmlns as a plain attribute declares the default namespace on evento; the
                // children written without a namespace inherit it in the output text.
                xtw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                xtw.WriteAttributeString("versao", cVersaoDados_eventos);

                xtw.WriteStartElement("infEvento");
                xtw.WriteAttributeString("Id", idEvento);

                xtw.WriteElementString("cOrgao", vUF.ToString());
                xtw.WriteElementString("tpAmb", vAmbiente.ToString());

                // A value of 11 characters after trimming is written as CPF, any other length as
                // CNPJ; a 14-digit value, for example, becomes CNPJ.
                if (cnpj_cpf.Trim().Length == 11)
                    xtw.WriteElementString("CPF", cnpj_cpf.Trim());
                else
                    xtw.WriteElementString("CNPJ", cnpj_cpf.Trim());

                // The offset suffix comes from the fuso_horario setting: 1 gives "-02:00" and any
                // other value "-03:00". The local clock is not converted, only labelled with this
                // offset.
                string sFuso = "-03:00";
                if (Monitoracao_nfe.Properties.Settings.Default.fuso_horario == 1)
                    sFuso = "-02:00";

                // The timestamp is five minutes behind the local clock: a local time of 10:30:00
                // becomes "...T10:25:00-03:00" with the default offset.
                string dhEvento = DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-ddTHH:mm:ss") + sFuso;

                xtw.WriteElementString("chNFe", chave_acesso.Trim());
                xtw.WriteElementString("dhEvento", dhEvento);
                xtw.WriteElementString("tpEvento", tpEvento);
                xtw.WriteElementString("nSeqEvento", nSeqEvento.ToString());
                xtw.WriteElementString("verEvento", cVersaoDados_eventos);

                xtw.WriteStartElement("detEvento");
                xtw.WriteAttributeString("versao", cVersaoDados_eventos);

                // Only two event types get a body: "110110" writes the correction text plus the
                // fixed conditions text, and "110111" writes the protocol and the justification.
                // Any other type leaves detEvento with only its versao attribute.
                if (tpEvento == "110110")
                {
                    // Carta de correção

                    xtw.WriteElementString("descEvento", "Carta de Correcao");
                    // Environment.NewLine sequences become single spaces, while a lone line feed
                    // stays. The writer escapes XML special characters itself, so no manual
                    // escaping is needed, unlike in inutilizacao.
                    xtw.WriteElementString("xCorrecao", mensagem.Trim().Replace(Environment.NewLine, " "));
                    string xCondUso = "A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; III - a data de emissao ou de saida.";

                    xtw.WriteElementString("xCondUso", xCondUso);
                }
                else if (tpEvento == "110111")
                {
                    // Evento de cancelamento
                    xtw.WriteElementString("descEvento", "Cancelamento");
                    xtw.WriteElementString("nProt", protocolo);
                    xtw.WriteElementString("xJust", mensagem.Trim().Replace(Environment.NewLine, " "));
                }

                // The three closes end detEvento, infEvento and evento, in that order.
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                xtw.WriteEndElement();

                // Flush pushes the writer's buffered text into the MemoryStream; without it the
                // text read below could be incomplete.
                xtw.Flush();

                // After writing, the stream position is at the end, so it is rewound before
                // ReadToEnd. The reader has not read anything yet, so seeking after constructing
                // it is enough.
                StreamReader sr = new StreamReader(xMsg, Encoding.UTF8, true);
                xMsg.Seek(0, SeekOrigin.Begin);
                vXmlNfeDadosMsg = sr.ReadToEnd();

                // Signing needs infEvento to appear exactly once. The Signature element is
                // appended as the last child of evento, after infEvento.
                string ret = RotinaAssinatura(vXmlNfeDadosMsg, oCertificado, "infEvento");

                if (ret.Substring(0, 1) != "0")
                    ErroRetorno = "Problemas ao assinar XML !!! " + ret;
                else
                {
                    // After the success marker is removed, the XML declaration is cut out in both
                    // spellings, because this evento becomes a child of envEvento and a
                    // declaration may only start a document.
                    vXmlNfeDadosMsg = ret.Substring(1);
                    vXmlNfeDadosMsg = vXmlNfeDadosMsg.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");

                    // Saved before wrapping, so retorno_evento receives the bare signed evento.
                    xml_evento = vXmlNfeDadosMsg;

                    // Every event request uses batch id 1, which the padding below turns into
                    // 000000000000001.
                    int nSequencial = 1;

                    string vXML_montado = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                    vXML_montado += "<envEvento xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cVersaoDados_eventos + "\">";
                    vXML_montado += "<idLote>" + nSequencial.ToString().PadLeft(15, '0') + "</idLote>";
                    vXML_montado += vXmlNfeDadosMsg;
                    vXML_montado += "</envEvento>";

                    vXmlNfeDadosMsg = vXML_montado;

                    // The event client's header takes cVersaoDados_eventos, not cVersaoDados.
                    RecepcaoEventoP_cabeca.cUF = vUF.ToString();
                    RecepcaoEventoP_cabeca.versaoDados = cVersaoDados_eventos;

                    RecepcaoEventoP.ClientCertificates.Add(oCertificado);
                    RecepcaoEventoP.nfeCabecMsgValue = RecepcaoEventoP_cabeca;

                    string eUrl = retorna_endereco(uf_codigo(vUF), "EVENTO", "");

                    if (!string.IsNullOrEmpty(eUrl))
                    {
                        // The URL goes to the 3.10 event client for "3.10" and to the 4.00 client
                        // only for "4.00"; for any other version no client is prepared and no call
                        // is made.
                        if (cVersaoDados == "3.10")
                            RecepcaoEventoP.Url = eUrl;
                        else if (cVersaoDados == "4.00")
                        {
                            Recepcao400.ClientCertificates.Add(oCertificado);
                            Recepcao400.Url = eUrl;
                        }

                        if (cVersaoDados == "3.10")
                            acessa_sefaz_3("EVENTO");
                        else if (cVersaoDados == "4.00")
                            acessa_sefaz_4("EVENTO");
                    }
                }
            }
            catch (Exception erro)
            {
                // Failures from building, signing and the parse step of the access methods all end
                // up here under the same heading, so ErroRetorno does not show which step failed.
                ErroRetorno = "Problemas ao criar arquivo XML !!!\n\n[Erro]\n" + erro.Message;
            }
        }

        /// <summary>
        /// Interprets the reply to evento. Call it right after evento on the same instance, since
        /// it reads vStrXmlRetorno and reuses xml_evento. It does nothing when the reply is null or
        /// empty. On a cStat other than 135 it sets ErroRetorno; otherwise it builds
        /// arquivo_digital and sets xMotivo.
        /// </summary>
        public void retorno_evento()
        {
            if (!string.IsNullOrEmpty(vStrXmlRetorno))
            {
                comandos_sql comandos = new comandos_sql();
                DataSet ds = new DataSet();

                // DataSet.ReadXml infers tables from element names, so each infEvento element
                // becomes a row of a table named infEvento. The resolver is disabled so that no
                // external resource is fetched while reading.
                XmlTextReader xreader = new XmlTextReader(new StringReader(vStrXmlRetorno.Trim()));
                xreader.XmlResolver = null;
                ds.ReadXml(xreader);

                // Only the first row is examined. If the reply has no infEvento element, the table
                // lookup returns null and the indexing throws NullReferenceException, which this
                // method does not catch.
                if (ds.Tables["infEvento"].Rows[0]["cStat"].ToString() != "135")
                {
                    ErroRetorno = "Não foi possível processar o Evento !!!\n\n[Motivo]\n" + ds.Tables["infEvento"].Rows[0]["xMotivo"].ToString();
                }
                else
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml(vStrXmlRetorno.Trim());

                    // The protocol node is taken by position: the seventh child node of the
                    // reply's root element. Whitespace nodes are dropped since PreserveWhitespace
                    // is false, so only real child nodes count. A root with fewer than seven child
                    // nodes gives null here and the OuterXml access throws.
                    string protEvento = xdoc.DocumentElement.ChildNodes[6].OuterXml;

                    // The processed document is the saved signed evento followed by the protocol
                    // node, inside procEventoNFe with the event version.
                    arquivo_digital = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                    arquivo_digital += "<procEventoNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cVersaoDados_eventos + "\">";
                    arquivo_digital += xml_evento;
                    arquivo_digital += protEvento;
                    arquivo_digital += "</procEventoNFe>";

                    xMotivo = ds.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim();
                }
            }
        }

        /// <summary>
        /// Lets the user pick a certificate in a Windows dialog and stores it in oCertificado. When
        /// the dialog closes without a choice, it shows a warning and returns false, and any
        /// earlier oCertificado is left unchanged.
        /// </summary>
        public bool SelecionarCertificado()
        {
            bool eRetorno;
            // MY is the current user's personal certificate store. OpenExistingOnly makes Open
            // fail rather than create the store when it does not exist.
            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            //Seleciona somente certificados validos do repositório
            X509Certificate2Collection collection = store.Certificates;
            // Only certificates valid at the current time and whose key usage includes digital
            // signature are offered. The false flag means no chain validation is done while
            // filtering.
            X509Certificate2Collection collection1 = collection.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            X509Certificate2Collection collection2 = collection1.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);
            //Define as configuracões de escolha do certificado
            X509Certificate2Collection collection3 = X509Certificate2UI.SelectFromCollection(collection2, "Certificado(s) Digital(is) disponível(is)", "Selecione o certificado digital para uso no aplicativo", X509SelectionFlag.SingleSelection);
            // SingleSelection allows one choice at most, so index 0 is the chosen certificate
            // whenever the collection is not empty.
            if (collection3.Count == 0)
            {
                String dAdvertencia = "Nenhum certificado digital foi selecionado ou o certificado selecionado está com problemas.";
                MessageBox.Show(dAdvertencia, "Advertência", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eRetorno = false;
            }
            else
            {
                oCertificado = collection3[0];
                eRetorno = true;
            }
            return eRetorno;
        }

        /// <summary>
        /// Signs the single element named pUri in vXMLString with an enveloped XML signature and
        /// returns "0" followed by the signed document. Any result that does not start with "0" is
        /// an error text: missing tag, repeated tag, malformed XML, signing failure, or the message
        /// of an exception such as one from a null certificate.
        /// </summary>
        public string RotinaAssinatura(string vXMLString, X509Certificate2 pCertificado, string pUri)
        {
            string eRetorno = null;

            try
            {
                string vAlgorithm = pCertificado.GetKeyAlgorithm();
                XmlDocument doc = new XmlDocument();

                // Insignificant whitespace is dropped on load, so the signed output is compact and
                // the digest covers that compact form; the text must not be reformatted after
                // signing.
                doc.PreserveWhitespace = false;

                try
                {
                    doc.LoadXml(vXMLString);

                    // Elements are matched by name anywhere in the document. Zero matches or more
                    // than one return an error before any key is used.
                    int vResult = doc.GetElementsByTagName(pUri).Count;

                    if (vResult == 0)
                    {
                        eRetorno = "A tag de assinatura " + pUri.Trim() + " não existe";
                    }
                    else if (vResult > 1)
                    {
                        eRetorno = "A tag de assinatura " + pUri.Trim() + " não é unica";
                    }
                    else
                    {
                        try
                        {
                            SignedXml signedXml = new SignedXml(doc);
                            // The key comes from the certificate; a certificate without a usable
                            // private key makes signing fail, and the generic signing error is
                            // returned.
                            signedXml.SigningKey = pCertificado.PrivateKey;

                            // Create a reference to be signed.
                            Reference reference = new Reference();
                            XmlAttributeCollection atributos = doc.GetElementsByTagName(pUri).Item(0).Attributes;

                            // The reference points at the element's Id attribute, for example
                            // Id="IDabc" gives Uri "#IDabc".
                            foreach (XmlAttribute atributo in atributos)
                            {
                                if (atributo.Name == "Id")
                                {
                                    reference.Uri = "#" + atributo.InnerText;
                                }
                            }

                            // create xml dsig reference transform that excludes the signature
                            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                            // Add the transformation to the reference.
                            reference.AddTransform(env);

                            // The enveloped transform removes the Signature element from the
                            // digest input and the C14N transform canonicalizes what remains. The
                            // digest therefore stays valid once the signature is inserted into the
                            // document.
                            XmlDsigC14NTransform c14 = new XmlDsigC14NTransform();
                            // Add the transformation to the reference.
                            reference.AddTransform(c14);

                            // Add the reference to the SignedXml object.
                            signedXml.AddReference(reference);

                            // Create a new KeyInfo object
                            KeyInfo keyInfo = new KeyInfo();

                            // Load the certificate into a KeyInfoX509Data object
                            // and add it to the KeyInfo object.
                            keyInfo.AddClause(new KeyInfoX509Data(pCertificado));

                            // Add the KeyInfo object to the SignedXml object.
                            signedXml.KeyInfo = keyInfo;

                            // ComputeSignature digests the referenced element and signs SignedInfo
                            // with the key. The resulting Signature, carrying the certificate from
                            // KeyInfo, is appended as the last child of the root element, not
                            // inside the signed element.
                            signedXml.ComputeSignature();
                            // Pega a representação do XML digital assinado
                            XmlElement xmlDigitalSignature = signedXml.GetXml();
                            // Adiciona a asinatura ao XML assinado
                            doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));

                            // Outer XML of the whole document, declaration included, behind the
                            // success marker.
                            eRetorno = "0" + doc.OuterXml;
                        }
                        catch (Exception)
                        {
                            // The specific exception is discarded; only this fixed text reaches
                            // the caller.
                            eRetorno = "Erro ao assinar o documento";
                        }
                    }
                }
                catch (Exception)
                {
                    // Also reached when vXMLString is null or empty, because LoadXml then throws.
                    eRetorno = "XML mal formado - ";
                }
            }
            catch (Exception eRetorno_err)
            {
                // Outer handler for failures before parsing, such as GetKeyAlgorithm on a null
                // certificate; the exception message becomes the result.
                eRetorno = eRetorno_err.Message;
            }


            return eRetorno;
        }

        /// <summary>
        /// Validates xml_ against the schema file at cRotaArqSchema, registered for the namespace
        /// used by the requests. It returns an empty string when no validation error was reported,
        /// otherwise every error with its line and column. A schema that fails to load and XML that
        /// is not well formed throw out of this method instead of being reported.
        /// </summary>
        public string ValidarXML(string xml_, string cRotaArqSchema)
        {
            RetornoString = "";

            // The input reader has external resolution disabled, so DTDs or entities referenced by
            // the document are not fetched.
            XmlTextReader xReader = new XmlTextReader(new StringReader(xml_));
            xReader.XmlResolver = null;
            // XmlValidatingReader com XmlSchemaCollection não valida no Mono: o mesmo esquema via XmlReaderSettings
            XmlReaderSettings xSettings = new XmlReaderSettings();
            xSettings.ValidationType = ValidationType.Schema;

            //Cria um esquemma de validacao utilizando o arquivo XML//
            xSettings.Schemas.Add("http://www.portalfiscal.inf.br/nfe", cRotaArqSchema);

            // With a handler attached, validation errors are passed to it instead of being thrown,
            // so reading continues and every error in the document is collected.
            xSettings.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);
            XmlReader xVReader = XmlReader.Create(xReader, xSettings);

            //Processa o arquivo XML//
            cErro = "";
            // Reading to the end is what drives validation; the content itself is not used.
            while (xVReader.Read()) { }

            xVReader.Close();

            //Mostra o erro//
            if (!string.IsNullOrEmpty(cErro))
            {
                // The header and footer are added only when errors exist, so callers can test the
                // result for emptiness.
                RetornoString = "Início da validação...\r\n\r\n";
                RetornoString += cErro;
                RetornoString += "\r\n...Final da validação";
            }

            return RetornoString;
        }

        /// <summary>
        /// Error buffer shared between ValidarXML and its handler; ValidarXML clears it before each
        /// run, so results of separate calls do not mix.
        /// </summary>
        private string cErro;
        /// <summary>
        /// Appends one line per error with the position taken from the schema exception, for
        /// example "Linha: 3 Coluna: 7 Erro: ..." followed by CRLF.
        /// </summary>
        void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            cErro += "Linha: " + e.Exception.LineNumber.ToString() + " Coluna: " + e.Exception.LinePosition.ToString() + " Erro: " + e.Exception.Message + "\r\n";
        }

        /// <summary>
        /// Classifies an XML text by the first element, in document order, whose name is one of
        /// seven request roots, and sets the kind, its description and a schema file name. It scans
        /// every element, not just the root. A batch therefore gives 2, because enviNFe is seen
        /// before its NFe child, and a file with an unknown root but an NFe inside gives 1.
        /// </summary>
        public void TipoArquivoXML(string xml_)
        {
            nRetornoTipoArq = 0;
            cRetornoTipoArq = "";
            cArquivoSchema = "";

            XmlTextReader xReader = new XmlTextReader(new StringReader(xml_));
            xReader.XmlResolver = null;

            // Malformed input throws XmlException from Read, uncaught here, after the three fields
            // were already reset.
            while (xReader.Read())
            {
                if (xReader.NodeType == XmlNodeType.Element)
                {
                    if (xReader.Name == "NFe")
                    {
                        nRetornoTipoArq = 1;
                        cRetornoTipoArq = "XML de Nota Fiscal Eletrônica";

                        // Schema names depend only on cVersaoDados: "3.10" picks the 3.10 file and
                        // any other value the 4.00 file.
                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "nfe_v3.10.xsd";
                        else
                            cArquivoSchema = "nfe_v4.00.xsd";
                    }
                    else if (xReader.Name == "enviNFe")
                    {
                        nRetornoTipoArq = 2;
                        cRetornoTipoArq = "XML de Envio de Lote de Notas Fiscais Eletrônicas";

                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "enviNFe_v3.10.xsd";
                        else
                            cArquivoSchema = "enviNFe_v4.00.xsd";
                    }
                    else if (xReader.Name == "cancNFe")
                    {
                        nRetornoTipoArq = 3;
                        cRetornoTipoArq = "XML de Cancelamento de Nota Fiscal Eletrônica";

                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "cancNFe_v3.10.xsd";
                        else
                            cArquivoSchema = "cancNFe_v4.00.xsd";
                    }
                    else if (xReader.Name == "inutNFe")
                    {
                        nRetornoTipoArq = 4;
                        cRetornoTipoArq = "XML de Inutilização de Numerações de Notas Fiscais Eletrônicas";

                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "inutNFe_v3.10.xsd";
                        else
                            cArquivoSchema = "inutNFe_v4.00.xsd";
                    }
                    else if (xReader.Name == "consSitNFe")
                    {
                        nRetornoTipoArq = 5;
                        cRetornoTipoArq = "XML de Consulta da Situação da Nota Fiscal Eletrônica";

                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "consSitNFe_v3.10.xsd";
                        else
                            cArquivoSchema = "consSitNFe_v4.00.xsd";
                    }
                    else if (xReader.Name == "consReciNFe")
                    {
                        nRetornoTipoArq = 6;
                        cRetornoTipoArq = "XML de Consulta do Recibo do Lote de Notas Fiscais Eletrônicas";

                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "consReciNfe_v3.10.xsd";
                        else
                            cArquivoSchema = "consReciNFe_v4.00.xsd";
                    }
                    else if (xReader.Name == "consStatServ")
                    {
                        nRetornoTipoArq = 7;
                        cRetornoTipoArq = "XML de Consulta da Situação do Serviço da Nota Fiscal Eletrônica";

                        if (cVersaoDados == "3.10")
                            cArquivoSchema = "consStatServ_v3.10.xsd";
                        else
                            cArquivoSchema = "consStatServ_v4.00.xsd";
                    }

                    // Stops at the first recognised element, so nested elements cannot overwrite
                    // the classification.
                    if (nRetornoTipoArq != 0)
                    {
                        break;
                    }
                }
            }

            xReader.Close();

            // When no known element was found, kind 101 is set with its message and cArquivoSchema
            // stays empty.
            if (nRetornoTipoArq == 0)
            {
                nRetornoTipoArq = 101;
                cRetornoTipoArq = "Não foi possível identificar o arquivo XML";
            }
        }

        /// <summary>
        /// Finds the endpoint URL for a state and service. Depending on model and TpEmis, the state
        /// key may be replaced by a shared key. The table is then reloaded for the current version
        /// and environment, and the URL of the first matching row is returned, or an empty string
        /// when no row matches.
        /// </summary>
        private string retorna_endereco(string UF, string servico, string ambiente)
        {
            string eRetorno = "";

            // The environment tag comes from vAmbiente: 1 gives "P" and anything else "H".
            ambiente = (vAmbiente == 1 ? "P" : "H");

            // For models 55 and 65, TpEmis 6 or 7 sends every state to SVC-AN or SVC-RS. Otherwise
            // the listed states share SVRS or SVAN and the rest keep their own code. Membership is
            // a substring test on the space-separated list: "SC" becomes "SVRS", "PA" becomes
            // "SVAN" and "SP" stays "SP".
            if (xModelo == "55" | xModelo == "65")
            {
                if (TpEmis == 6)
                    UF = "SVC-AN";
                else if (TpEmis == 7)
                    UF = "SVC-RS";
                else if ("AC AL AP DF ES PB RJ RN RO RR SC SE TO".Contains(UF))
                    UF = "SVRS";
                else if ("MA PA PI".Contains(UF))
                    UF = "SVAN";
            }
            else if (xModelo == "57")
            {
                // For model 57 the states are grouped into SVRS or SVSP. The loaders add no rows
                // for that model, so the lookup then returns an empty string.
                if ("AC AL AM BA CE DF ES GO MA PA PB PI RJ RN RO SC SE TO".Contains(UF))
                    UF = "SVRS";
                else if ("AP PE RR".Contains(UF))
                    UF = "SVSP";
            }

            // The table is rebuilt from scratch on each lookup, so a change of version, model or
            // environment between calls takes effect at once.
            arr_enderecos.Clear();

            // Only exactly "3.10" loads the 3.10 rows; every other version string loads the 4.00
            // rows.
            if (cVersaoDados == "3.10")
            {
                carrega_enderecos(ambiente);
            }
            else
            {
                carrega_enderecos4(ambiente);
            }

            // A row matches when its text contains KEY|, SERVICE| and ENV| anywhere, and the scan
            // stops at the first match, so row order decides between candidates. With "SVRS",
            // "STATUS" and "P", the SVRS STATUS P row is the first to contain all three.
            for (int i = 0; i <= arr_enderecos.Count - 1; i++)
            {
                if (arr_enderecos[i].ToString().Contains(UF + "|") & arr_enderecos[i].ToString().Contains(servico + "|") & arr_enderecos[i].ToString().Contains(ambiente + "|"))
                {
                    // Splitting on '|' gives KEY, SERVICE, ENV and URL, so index 3 is the URL.
                    string[] arr = arr_enderecos[i].ToString().Split('|');
                    eRetorno = arr[3];
                    break;
                }
            }
            // When the endereco_sefaz setting is filled, the scheme and host of the found URL are
            // replaced. The setting, without trailing slashes, is joined with the URL's path and
            // query: setting "B/" and a URL ending in "/ws/x.asmx?wsdl" give "B/ws/x.asmx?wsdl".
            // An empty lookup result is never rewritten.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.endereco_sefaz) && !string.IsNullOrEmpty(eRetorno))
                eRetorno = Properties.Settings.Default.endereco_sefaz.TrimEnd('/') + new Uri(eRetorno).PathAndQuery;

            return eRetorno;
        }

        /// <summary>
        /// Fills arr_enderecos with the 3.10 rows for models 55 and 65, adding only the rows of the
        /// given environment tag, each as KEY|SERVICE|ENV|URL. States without their own rows are
        /// reached only through the shared keys that retorna_endereco puts in their place.
        /// </summary>
        private void carrega_enderecos(string ambiente)
        {
            if (xModelo == "55" | xModelo == "65")
            {
                // "H" selects the homologation rows; any other tag, which retorna_endereco only
                // ever gives as "P", selects the production rows.
                if (ambiente == "H")
                {
                    // ************************************************ HOMOLOGAÇÃO - 55/65 ************************************************************

                    // AM *********
                    arr_enderecos.Add("AM|INUTILIZACAO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeInutilizacao2");
                    arr_enderecos.Add("AM|PROTOCOLO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeConsulta2");
                    arr_enderecos.Add("AM|STATUS|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeStatusServico2");
                    arr_enderecos.Add("AM|AUTORIZACAO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeAutorizacao");
                    arr_enderecos.Add("AM|RETAUTORIZACAO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao");
                    arr_enderecos.Add("AM|EVENTO|H|https://homnfe.sefaz.am.gov.br/services2/services/RecepcaoEvento");
                    // **************
                    // BA ***********
                    arr_enderecos.Add("BA|INUTILIZACAO|H|https://hnfe.sefaz.ba.gov.br/webservices/nfenw/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("BA|PROTOCOLO|H|https://hnfe.sefaz.ba.gov.br/webservices/nfenw/nfeconsulta2.asmx");
                    arr_enderecos.Add("BA|STATUS|H|https://hnfe.sefaz.ba.gov.br/webservices/NfeStatusServico/NfeStatusServico.asmx");
                    arr_enderecos.Add("BA|AUTORIZACAO|H|https://hnfe.sefaz.ba.gov.br/webservices/NfeAutorizacao/NfeAutorizacao.asmx");
                    arr_enderecos.Add("BA|RETAUTORIZACAO|H|https://hnfe.sefaz.ba.gov.br/webservices/NfeRetAutorizacao/NfeRetAutorizacao.asmx");
                    arr_enderecos.Add("BA|EVENTO|H|https://hnfe.sefaz.ba.gov.br/webservices/sre/recepcaoevento.asmx");
                    // **************
                    // CE ***********
                    arr_enderecos.Add("CE|INUTILIZACAO|H|https://nfeh.sefaz.ce.gov.br/nfe2/services/NfeInutilizacao2?wsdl");
                    arr_enderecos.Add("CE|PROTOCOLO|H|https://nfeh.sefaz.ce.gov.br/nfe2/services/NfeConsulta2?wsdl");
                    arr_enderecos.Add("CE|STATUS|H|https://nfeh.sefaz.ce.gov.br/nfe2/services/NfeStatusServico2?wsdl");
                    arr_enderecos.Add("CE|AUTORIZACAO|H|https://nfeh.sefaz.ce.gov.br/nfe2/services/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("CE|RETAUTORIZACAO|H|https://nfeh.sefaz.ce.gov.br/nfe2/services/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("CE|EVENTO|H|https://nfeh.sefaz.ce.gov.br/nfe2/services/RecepcaoEvento?wsdl");
                    // **************
                    // GO ***********
                    arr_enderecos.Add("GO|INUTILIZACAO|H|https://homolog.sefaz.go.gov.br/nfe/services/v2/NfeInutilizacao2?wsdl");
                    arr_enderecos.Add("GO|PROTOCOLO|H|https://homolog.sefaz.go.gov.br/nfe/services/v2/NfeConsulta2?wsdl");
                    arr_enderecos.Add("GO|STATUS|H|https://homolog.sefaz.go.gov.br/nfe/services/v2/NfeStatusServico2?wsdl");
                    arr_enderecos.Add("GO|AUTORIZACAO|H|https://homolog.sefaz.go.gov.br/nfe/services/v2/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("GO|RETAUTORIZACAO|H|https://homolog.sefaz.go.gov.br/nfe/services/v2/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("GO|EVENTO|H|https://homolog.sefaz.go.gov.br/nfe/services/v2/RecepcaoEvento?wsdl");
                    // ************
                    // MG *********
                    arr_enderecos.Add("MG|INUTILIZACAO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NfeInutilizacao2");
                    arr_enderecos.Add("MG|PROTOCOLO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NfeConsulta2");
                    arr_enderecos.Add("MG|STATUS|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NfeStatusServico2");
                    arr_enderecos.Add("MG|AUTORIZACAO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NfeAutorizacao");
                    arr_enderecos.Add("MG|RETAUTORIZACAO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NfeRetAutorizacao");
                    arr_enderecos.Add("MG|EVENTO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/RecepcaoEvento");
                    // **************
                    // MS *********
                    arr_enderecos.Add("MS|INUTILIZACAO|H|https://homologacao.nfe.ms.gov.br/homologacao/services2/NfeInutilizacao2");
                    arr_enderecos.Add("MS|PROTOCOLO|H|https://homologacao.nfe.ms.gov.br/homologacao/services2/NfeConsulta2");
                    arr_enderecos.Add("MS|STATUS|H|https://homologacao.nfe.ms.gov.br/homologacao/services2/NfeStatusServico2");
                    arr_enderecos.Add("MS|AUTORIZACAO|H|https://homologacao.nfe.ms.gov.br/homologacao/services2/NfeAutorizacao");
                    arr_enderecos.Add("MS|RETAUTORIZACAO|H|https://homologacao.nfe.ms.gov.br/homologacao/services2/NfeRetAutorizacao");
                    arr_enderecos.Add("MS|EVENTO|H|https://homologacao.nfe.ms.gov.br/homologacao/services2/RecepcaoEvento");
                    // **************
                    // MT *********
                    arr_enderecos.Add("MT|INUTILIZACAO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeInutilizacao2?wsdl");
                    arr_enderecos.Add("MT|PROTOCOLO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeConsulta2?wsdl");
                    arr_enderecos.Add("MT|STATUS|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeStatusServico2?wsdl");
                    arr_enderecos.Add("MT|AUTORIZACAO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("MT|RETAUTORIZACAO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("MT|EVENTO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/RecepcaoEvento?wsdl");
                    // **************
                    // PE *********
                    arr_enderecos.Add("PE|INUTILIZACAO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NfeInutilizacao2");
                    arr_enderecos.Add("PE|PROTOCOLO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NfeConsulta2");
                    arr_enderecos.Add("PE|STATUS|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NfeStatusServico2");
                    arr_enderecos.Add("PE|AUTORIZACAO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("PE|RETAUTORIZACAO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("PE|EVENTO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/RecepcaoEvento");
                    // ************
                    // PR *********
                    arr_enderecos.Add("PR|INUTILIZACAO|H|https://homologacao.nfe.fazenda.pr.gov.br/nfe/NFeInutilizacao3?wsdl");
                    arr_enderecos.Add("PR|PROTOCOLO|H|https://homologacao.nfe.fazenda.pr.gov.br/nfe/NFeConsulta3?wsdl");
                    arr_enderecos.Add("PR|STATUS|H|https://homologacao.nfe.fazenda.pr.gov.br/nfe/NFeStatusServico3?wsdl");
                    arr_enderecos.Add("PR|AUTORIZACAO|H|https://homologacao.nfe.fazenda.pr.gov.br/nfe/NFeAutorizacao3?wsdl");
                    arr_enderecos.Add("PR|RETAUTORIZACAO|H|https://homologacao.nfe.fazenda.pr.gov.br/nfe/NFeRetAutorizacao3?wsdl");
                    arr_enderecos.Add("PR|EVENTO|H|https://homologacao.nfe.fazenda.pr.gov.br/nfe/NFeRecepcaoEvento?wsdl");
                    // **************

                    // RS *********
                    arr_enderecos.Add("RS|INUTILIZACAO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("RS|PROTOCOLO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta2.asmx");
                    arr_enderecos.Add("RS|STATUS|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico2.asmx");
                    arr_enderecos.Add("RS|AUTORIZACAO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao.asmx");
                    arr_enderecos.Add("RS|RETAUTORIZACAO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx");
                    arr_enderecos.Add("RS|EVENTO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento.asmx");
                    // **************
                    // SP ***********
                    arr_enderecos.Add("SP|INUTILIZACAO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("SP|PROTOCOLO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeconsulta2.asmx");
                    arr_enderecos.Add("SP|STATUS|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfestatusservico2.asmx");
                    arr_enderecos.Add("SP|AUTORIZACAO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeautorizacao.asmx");
                    arr_enderecos.Add("SP|RETAUTORIZACAO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nferetautorizacao.asmx");
                    arr_enderecos.Add("SP|EVENTO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/recepcaoevento.asmx");
                    // **************
                    // SVAN *******
                    arr_enderecos.Add("SVAN|INUTILIZACAO|H|https://hom.sefazvirtual.fazenda.gov.br/NfeInutilizacao2/NfeInutilizacao2.asmx");
                    arr_enderecos.Add("SVAN|PROTOCOLO|H|https://hom.sefazvirtual.fazenda.gov.br/NfeConsulta2/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVAN|STATUS|H|https://hom.sefazvirtual.fazenda.gov.br/NfeStatusServico2/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVAN|AUTORIZACAO|H|https://hom.sefazvirtual.fazenda.gov.br/NfeAutorizacao/NfeAutorizacao.asmx");
                    arr_enderecos.Add("SVAN|RETAUTORIZACAO|H|https://hom.sefazvirtual.fazenda.gov.br/NfeRetAutorizacao/NfeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVAN|EVENTO|H|https://hom.sefazvirtual.fazenda.gov.br/RecepcaoEvento/RecepcaoEvento.asmx");
                    // ************
                    // SVRS *******
                    arr_enderecos.Add("SVRS|INUTILIZACAO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("SVRS|PROTOCOLO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeConsulta/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVRS|STATUS|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeStatusServico/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVRS|AUTORIZACAO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao.asmx");
                    arr_enderecos.Add("SVRS|RETAUTORIZACAO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVRS|EVENTO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/recepcaoevento/recepcaoevento.asmx");
                    // ************
                    // SVC-AN *****
                    arr_enderecos.Add("SVC-AN|PROTOCOLO|H|https://hom.svc.fazenda.gov.br/NfeConsulta2/NfeConsulta2.asmx");
                    // Unlike the state groups above, the SVC-AN and SVC-RS groups have no
                    // INUTILIZACAO row, so a voiding lookup under TpEmis 6 or 7 returns an empty
                    // string.
                    arr_enderecos.Add("SVC-AN|STATUS|H|https://hom.svc.fazenda.gov.br/NfeStatusServico2/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVC-AN|AUTORIZACAO|H|https://hom.svc.fazenda.gov.br/NfeAutorizacao/NfeAutorizacao.asmx");
                    arr_enderecos.Add("SVC-AN|RETAUTORIZACAO|H|https://hom.svc.fazenda.gov.br/NfeRetAutorizacao/NfeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVC-AN|EVENTO|H|https://hom.svc.fazenda.gov.br/RecepcaoEvento/RecepcaoEvento.asmx");
                    // ************
                    // SVC-RS *****
                    arr_enderecos.Add("SVC-RS|PROTOCOLO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeConsulta/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVC-RS|STATUS|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeStatusServico/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVC-RS|AUTORIZACAO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao.asmx");
                    arr_enderecos.Add("SVC-RS|RETAUTORIZACAO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVC-RS|EVENTO|H|https://homologacao.nfe.sefazvirtual.rs.gov.br/ws/recepcaoevento/recepcaoevento.asmx");
                    // ************
                }
                else
                {
                    // ********************************************** PRODUÇÃO - 55/65 **********************************************
                    arr_enderecos.Add("AM|INUTILIZACAO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeInutilizacao2");
                    // The production block uses the same keys and services as the homologation
                    // block, tagged P and pointing at the production addresses.
                    arr_enderecos.Add("AM|PROTOCOLO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeConsulta2");
                    arr_enderecos.Add("AM|STATUS|P|https://nfe.sefaz.am.gov.br/services2/services/NfeStatusServico2");
                    arr_enderecos.Add("AM|AUTORIZACAO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeAutorizacao");
                    arr_enderecos.Add("AM|RETAUTORIZACAO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao");
                    arr_enderecos.Add("AM|EVENTO|P|https://nfe.sefaz.am.gov.br/services2/services/RecepcaoEvento");
                    // **************
                    arr_enderecos.Add("BA|INUTILIZACAO|P|https://nfe.sefaz.ba.gov.br/webservices/nfenw/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("BA|PROTOCOLO|P|https://nfe.sefaz.ba.gov.br/webservices/NfeConsulta/NfeConsulta.asmx");
                    arr_enderecos.Add("BA|STATUS|P|https://nfe.sefaz.ba.gov.br/webservices/NfeStatusServico/NfeStatusServico.asmx");
                    arr_enderecos.Add("BA|AUTORIZACAO|P|https://nfe.sefaz.ba.gov.br/webservices/NfeAutorizacao/NfeAutorizacao.asmx");
                    arr_enderecos.Add("BA|RETAUTORIZACAO|P|https://nfe.sefaz.ba.gov.br/webservices/NfeRetAutorizacao/NfeRetAutorizacao.asmx");
                    arr_enderecos.Add("BA|EVENTO|P|https://nfe.sefaz.ba.gov.br/webservices/sre/recepcaoevento.asmx");
                    // **************
                    arr_enderecos.Add("CE|INUTILIZACAO|P|https://nfe.sefaz.ce.gov.br/nfe2/services/NfeInutilizacao2?wsdl");
                    arr_enderecos.Add("CE|PROTOCOLO|P|https://nfe.sefaz.ce.gov.br/nfe2/services/NfeConsulta2?wsdl");
                    arr_enderecos.Add("CE|STATUS|P|https://nfe.sefaz.ce.gov.br/nfe2/services/NfeStatusServico2?wsdl");
                    arr_enderecos.Add("CE|AUTORIZACAO|P|https://nfe.sefaz.ce.gov.br/nfe2/services/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("CE|RETAUTORIZACAO|P|https://nfe.sefaz.ce.gov.br/nfe2/services/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("CE|EVENTO|P|https://nfe.sefaz.ce.gov.br/nfe2/services/RecepcaoEvento?wsdl");
                    // **************
                    arr_enderecos.Add("GO|INUTILIZACAO|P|https://nfe.sefaz.go.gov.br/nfe/services/v2/NfeInutilizacao2?wsdl");
                    arr_enderecos.Add("GO|PROTOCOLO|P|https://nfe.sefaz.go.gov.br/nfe/services/v2/NfeConsulta2?wsdl");
                    arr_enderecos.Add("GO|STATUS|P|https://nfe.sefaz.go.gov.br/nfe/services/v2/NfeStatusServico2?wsdl");
                    arr_enderecos.Add("GO|AUTORIZACAO|P|https://nfe.sefaz.go.gov.br/nfe/services/v2/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("GO|RETAUTORIZACAO|P|https://nfe.sefaz.go.gov.br/nfe/services/v2/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("GO|EVENTO|P|https://nfe.sefaz.go.gov.br/nfe/services/v2/RecepcaoEvento?wsdl");
                    // ************
                    arr_enderecos.Add("MG|INUTILIZACAO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NfeInutilizacao2");
                    arr_enderecos.Add("MG|PROTOCOLO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NfeConsulta2");
                    arr_enderecos.Add("MG|STATUS|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NfeStatus2");
                    arr_enderecos.Add("MG|AUTORIZACAO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NfeAutorizacao");
                    arr_enderecos.Add("MG|RETAUTORIZACAO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NfeRetAutorizacao");
                    arr_enderecos.Add("MG|EVENTO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/RecepcaoEvento");
                    // **************
                    arr_enderecos.Add("MS|INUTILIZACAO|P|https://nfe.fazenda.ms.gov.br/producao/services2/NfeInutilizacao2");
                    arr_enderecos.Add("MS|PROTOCOLO|P|https://nfe.fazenda.ms.gov.br/producao/services2/NfeConsulta2");
                    arr_enderecos.Add("MS|STATUS|P|https://nfe.fazenda.ms.gov.br/producao/services2/NfeStatusServico2");
                    arr_enderecos.Add("MS|AUTORIZACAO|P|https://nfe.fazenda.ms.gov.br/producao/services2/NfeAutorizacao");
                    arr_enderecos.Add("MS|RETAUTORIZACAO|P|https://nfe.fazenda.ms.gov.br/producao/services2/NfeRetAutorizacao");
                    arr_enderecos.Add("MS|EVENTO|P|https://nfe.fazenda.ms.gov.br/producao/services2/RecepcaoEvento");
                    // **************
                    arr_enderecos.Add("MT|INUTILIZACAO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeInutilizacao2?wsdl");
                    arr_enderecos.Add("MT|PROTOCOLO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeConsulta2?wsdl");
                    arr_enderecos.Add("MT|STATUS|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeStatusServico2?wsdl");
                    arr_enderecos.Add("MT|AUTORIZACAO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("MT|RETAUTORIZACAO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("MT|EVENTO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/RecepcaoEvento?wsdl");
                    // **************
                    arr_enderecos.Add("PE|INUTILIZACAO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NfeInutilizacao2");
                    arr_enderecos.Add("PE|PROTOCOLO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NfeConsulta2");
                    arr_enderecos.Add("PE|STATUS|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NfeStatusServico2");
                    arr_enderecos.Add("PE|AUTORIZACAO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NfeAutorizacao?wsdl");
                    arr_enderecos.Add("PE|RETAUTORIZACAO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NfeRetAutorizacao?wsdl");
                    arr_enderecos.Add("PE|EVENTO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/RecepcaoEvento");
                    // **************
                    // PR *********
                    arr_enderecos.Add("PR|INUTILIZACAO|P|https://nfe.fazenda.pr.gov.br/nfe/NFeInutilizacao3?wsdl");
                    arr_enderecos.Add("PR|PROTOCOLO|P|https://nfe.fazenda.pr.gov.br/nfe/NFeConsulta3?wsdl");
                    arr_enderecos.Add("PR|STATUS|P|https://nfe.fazenda.pr.gov.br/nfe/NFeStatusServico3?wsdl");
                    arr_enderecos.Add("PR|AUTORIZACAO|P|https://nfe.fazenda.pr.gov.br/nfe/NFeAutorizacao3?wsdl");
                    arr_enderecos.Add("PR|RETAUTORIZACAO|P|https://nfe.fazenda.pr.gov.br/nfe/NFeRetAutorizacao3?wsdl");
                    arr_enderecos.Add("PR|EVENTO|P|https://nfe.fazenda.pr.gov.br/nfe/NFeRecepcaoEvento?wsdl");
                    // **************
                    arr_enderecos.Add("RS|INUTILIZACAO|P|https://nfe.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("RS|PROTOCOLO|P|https://nfe.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta2.asmx");
                    arr_enderecos.Add("RS|STATUS|P|https://nfe.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico2.asmx");
                    arr_enderecos.Add("RS|AUTORIZACAO|P|https://nfe.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao.asmx");
                    arr_enderecos.Add("RS|RETAUTORIZACAO|P|https://nfe.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx");
                    arr_enderecos.Add("RS|EVENTO|P|https://nfe.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento.asmx");
                    // **************

                    arr_enderecos.Add("SP|INUTILIZACAO|P|https://nfe.fazenda.sp.gov.br/ws/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("SP|PROTOCOLO|P|https://nfe.fazenda.sp.gov.br/ws/nfeconsulta2.asmx");
                    arr_enderecos.Add("SP|STATUS|P|https://nfe.fazenda.sp.gov.br/ws/nfestatusservico2.asmx");
                    arr_enderecos.Add("SP|AUTORIZACAO|P|https://nfe.fazenda.sp.gov.br/ws/nfeautorizacao.asmx");
                    arr_enderecos.Add("SP|RETAUTORIZACAO|P|https://nfe.fazenda.sp.gov.br/ws/nferetautorizacao.asmx");
                    arr_enderecos.Add("SP|EVENTO|P|https://nfe.fazenda.sp.gov.br/ws/recepcaoevento.asmx");
                    // **************

                    arr_enderecos.Add("SVAN|INUTILIZACAO|P|https://www.sefazvirtual.fazenda.gov.br/NfeInutilizacao2/NfeInutilizacao2.asmx");
                    arr_enderecos.Add("SVAN|PROTOCOLO|P|https://www.sefazvirtual.fazenda.gov.br/NfeConsulta2/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVAN|STATUS|P|https://www.sefazvirtual.fazenda.gov.br/NfeStatusServico2/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVAN|AUTORIZACAO|P|https://www.sefazvirtual.fazenda.gov.br/NfeAutorizacao/NfeAutorizacao.asmx");
                    arr_enderecos.Add("SVAN|RETAUTORIZACAO|P|https://www.sefazvirtual.fazenda.gov.br/NfeRetAutorizacao/NfeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVAN|EVENTO|P|https://www.sefazvirtual.fazenda.gov.br/RecepcaoEvento/RecepcaoEvento.asmx");

                    arr_enderecos.Add("SVRS|INUTILIZACAO|P|https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao2.asmx");
                    arr_enderecos.Add("SVRS|PROTOCOLO|P|https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVRS|STATUS|P|https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVRS|AUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao.asmx");
                    arr_enderecos.Add("SVRS|RETAUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVRS|EVENTO|P|https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento.asmx");

                    arr_enderecos.Add("SVC-AN|PROTOCOLO|P|https://www.svc.fazenda.gov.br/NfeConsulta2/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVC-AN|STATUS|P|https://www.svc.fazenda.gov.br/NfeStatusServico2/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVC-AN|AUTORIZACAO|P|https://www.svc.fazenda.gov.br/NfeAutorizacao/NfeAutorizacao.asmx");
                    arr_enderecos.Add("SVC-AN|RETAUTORIZACAO|P|https://www.svc.fazenda.gov.br/NfeRetAutorizacao/NfeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVC-AN|EVENTO|P|https://www.svc.fazenda.gov.br/RecepcaoEvento/RecepcaoEvento.asmx");

                    arr_enderecos.Add("SVC-RS|PROTOCOLO|P|https://nfe.sefazvirtual.rs.gov.br/ws/NfeConsulta/NfeConsulta2.asmx");
                    arr_enderecos.Add("SVC-RS|STATUS|P|https://nfe.sefazvirtual.rs.gov.br/ws/NfeStatusServico/NfeStatusServico2.asmx");
                    arr_enderecos.Add("SVC-RS|AUTORIZACAO|P|https://nfe.sefazvirtual.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao.asmx");
                    arr_enderecos.Add("SVC-RS|RETAUTORIZACAO|P|https://nfe.sefazvirtual.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao.asmx");
                    arr_enderecos.Add("SVC-RS|EVENTO|P|https://nfe.sefazvirtual.rs.gov.br/ws/recepcaoevento/recepcaoevento.asmx");

                }
            }
            else
            {
                // Models other than 55 and 65 add no rows in either environment, so
                // retorna_endereco returns an empty string for them and the operations make no
                // call.
                if (ambiente == "H")
                {
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Same layout and filtering as carrega_enderecos, with the 4.00 service addresses; used
        /// for every cVersaoDados other than "3.10".
        /// </summary>
        private void carrega_enderecos4(string ambiente)
        {
            if (xModelo == "55" | xModelo == "65")
            {
                // "H" selects the homologation rows and any other tag the production rows, as in
                // the 3.10 loader.
                if (ambiente == "H")
                {
                    // ************************************************ HOMOLOGAÇÃO - 55/65 ************************************************************

                    // versao 4.0
                    // AM *********
                    arr_enderecos.Add("AM|INUTILIZACAO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeInutilizacao4");
                    arr_enderecos.Add("AM|PROTOCOLO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeConsulta4");
                    arr_enderecos.Add("AM|STATUS|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeStatusServico4");
                    arr_enderecos.Add("AM|AUTORIZACAO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeAutorizacao4");
                    arr_enderecos.Add("AM|RETAUTORIZACAO|H|https://homnfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao4");
                    arr_enderecos.Add("AM|EVENTO|H|https://homnfe.sefaz.am.gov.br/services2/services/RecepcaoEvento4");
                    // **************
                    // BA ***********
                    arr_enderecos.Add("BA|INUTILIZACAO|H|https://hnfe.sefaz.ba.gov.br/webservices/NFeInutilizacao4/NFeInutilizacao4.asmx");
                    arr_enderecos.Add("BA|PROTOCOLO|H|https://hnfe.sefaz.ba.gov.br/webservices/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx");
                    arr_enderecos.Add("BA|STATUS|H|https://hnfe.sefaz.ba.gov.br/webservices/NFeStatusServico4/NFeStatusServico4.asmx");
                    arr_enderecos.Add("BA|AUTORIZACAO|H|https://hnfe.sefaz.ba.gov.br/webservices/NFeAutorizacao4/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("BA|RETAUTORIZACAO|H|https://hnfe.sefaz.ba.gov.br/webservices/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("BA|EVENTO|H|https://hnfe.sefaz.ba.gov.br/webservices/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx");
                    // **************
                    // CE ***********
                    arr_enderecos.Add("CE|INUTILIZACAO|H|https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeInutilizacao4?WSDL");
                    arr_enderecos.Add("CE|PROTOCOLO|H|https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeConsultaProtocolo4?WSDL");
                    arr_enderecos.Add("CE|STATUS|H|https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeStatusServico4?WSDL");
                    arr_enderecos.Add("CE|AUTORIZACAO|H|https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeAutorizacao4?WSDL");
                    arr_enderecos.Add("CE|RETAUTORIZACAO|H|https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeRetAutorizacao4?WSDL");
                    arr_enderecos.Add("CE|EVENTO|H|https://nfeh.sefaz.ce.gov.br/nfe4/services/NFeRecepcaoEvento4?WSDL");
                    // **************
                    // GO ***********
                    arr_enderecos.Add("GO|INUTILIZACAO|H|https://homolog.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl");
                    arr_enderecos.Add("GO|PROTOCOLO|H|https://homolog.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl");
                    arr_enderecos.Add("GO|STATUS|H|https://homolog.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl");
                    arr_enderecos.Add("GO|AUTORIZACAO|H|https://homolog.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl");
                    arr_enderecos.Add("GO|RETAUTORIZACAO|H|https://homolog.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl");
                    arr_enderecos.Add("GO|EVENTO|H|https://homolog.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl");
                    // ************
                    // MG *********
                    arr_enderecos.Add("MG|INUTILIZACAO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeInutilizacao4");
                    arr_enderecos.Add("MG|PROTOCOLO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeConsulta4");
                    arr_enderecos.Add("MG|STATUS|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeStatusServico4");
                    arr_enderecos.Add("MG|AUTORIZACAO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeAutorizacao4");
                    arr_enderecos.Add("MG|RETAUTORIZACAO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeRetAutorizacao4");
                    arr_enderecos.Add("MG|EVENTO|H|https://hnfe.fazenda.mg.gov.br/nfe2/services/NFeRecepcaoEvento4");
                    // **************
                    // MS *********
                    arr_enderecos.Add("MS|INUTILIZACAO|H|https://homologacao.nfe.ms.gov.br/ws/NFeInutilizacao4");
                    arr_enderecos.Add("MS|PROTOCOLO|H|https://homologacao.nfe.ms.gov.br/ws/NFeConsultaProtocolo4");
                    arr_enderecos.Add("MS|STATUS|H|https://homologacao.nfe.ms.gov.br/ws/NFeStatusServico4");
                    arr_enderecos.Add("MS|AUTORIZACAO|H|https://homologacao.nfe.ms.gov.br/ws/NFeAutorizacao4");
                    arr_enderecos.Add("MS|RETAUTORIZACAO|H|https://homologacao.nfe.ms.gov.br/ws/NFeRetAutorizacao4");
                    arr_enderecos.Add("MS|EVENTO|H|https://homologacao.nfe.ms.gov.br/ws/NFeRecepcaoEvento4");
                    // **************
                    // MT *********
                    arr_enderecos.Add("MT|INUTILIZACAO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeInutilizacao4?wsdl");
                    arr_enderecos.Add("MT|PROTOCOLO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeConsulta4?wsdl");
                    arr_enderecos.Add("MT|STATUS|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeStatusServico4?wsdl");
                    arr_enderecos.Add("MT|AUTORIZACAO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeAutorizacao4?wsdl");
                    arr_enderecos.Add("MT|RETAUTORIZACAO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/NfeRetAutorizacao4?wsdl");
                    arr_enderecos.Add("MT|EVENTO|H|https://homologacao.sefaz.mt.gov.br/nfews/v2/services/RecepcaoEvento4?wsdl");
                    // **************
                    // PE *********
                    arr_enderecos.Add("PE|INUTILIZACAO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeInutilizacao4");
                    arr_enderecos.Add("PE|PROTOCOLO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeConsultaProtocolo4");
                    arr_enderecos.Add("PE|STATUS|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeStatusServico4");
                    arr_enderecos.Add("PE|AUTORIZACAO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeAutorizacao4");
                    arr_enderecos.Add("PE|RETAUTORIZACAO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeRetAutorizacao4");
                    arr_enderecos.Add("PE|EVENTO|H|https://nfehomolog.sefaz.pe.gov.br/nfe-service/services/NFeRecepcaoEvento4");
                    // ************
                    // PR *********
                    arr_enderecos.Add("PR|INUTILIZACAO|H|https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeInutilizacao4?wsdl");
                    arr_enderecos.Add("PR|PROTOCOLO|H|https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeConsultaProtocolo4?wsdl");
                    arr_enderecos.Add("PR|STATUS|H|https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeStatusServico4?wsdl");
                    arr_enderecos.Add("PR|AUTORIZACAO|H|https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4?wsdl");
                    arr_enderecos.Add("PR|RETAUTORIZACAO|H|https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeRetAutorizacao4?wsdl");
                    arr_enderecos.Add("PR|EVENTO|H|https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeRecepcaoEvento4?wsdl");
                    // **************
                    // RS *********
                    arr_enderecos.Add("RS|INUTILIZACAO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx");
                    arr_enderecos.Add("RS|PROTOCOLO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("RS|STATUS|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("RS|AUTORIZACAO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("RS|RETAUTORIZACAO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("RS|EVENTO|H|https://nfe-homologacao.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");
                    // **************
                    // SP ***********
                    arr_enderecos.Add("SP|INUTILIZACAO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeinutilizacao4.asmx");
                    arr_enderecos.Add("SP|PROTOCOLO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeconsultaprotocolo4.asmx");
                    arr_enderecos.Add("SP|STATUS|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfestatusservico4.asmx");
                    arr_enderecos.Add("SP|AUTORIZACAO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nfeautorizacao4.asmx");
                    arr_enderecos.Add("SP|RETAUTORIZACAO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nferetautorizacao4.asmx");
                    arr_enderecos.Add("SP|EVENTO|H|https://homologacao.nfe.fazenda.sp.gov.br/ws/nferecepcaoevento4.asmx");
                    // **************
                    // SVAN *******
                    arr_enderecos.Add("SVAN|INUTILIZACAO|H|https://hom.sefazvirtual.fazenda.gov.br/NFeInutilizacao4/NFeInutilizacao4.asmx");
                    arr_enderecos.Add("SVAN|PROTOCOLO|H|https://hom.sefazvirtual.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx");
                    arr_enderecos.Add("SVAN|STATUS|H|https://hom.sefazvirtual.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx");
                    arr_enderecos.Add("SVAN|AUTORIZACAO|H|https://hom.sefazvirtual.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVAN|RETAUTORIZACAO|H|https://hom.sefazvirtual.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVAN|EVENTO|H|https://hom.sefazvirtual.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx");
                    // ************
                    // SVRS *******
                    arr_enderecos.Add("SVRS|INUTILIZACAO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx");
                    arr_enderecos.Add("SVRS|PROTOCOLO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("SVRS|STATUS|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("SVRS|AUTORIZACAO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVRS|RETAUTORIZACAO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVRS|EVENTO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");
                    // ************
                    // SVC-AN *****
                    arr_enderecos.Add("SVC-AN|PROTOCOLO|H|https://hom.svc.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx");
                    // As in the 3.10 table, SVC-AN and SVC-RS have no INUTILIZACAO row here
                    // either.
                    arr_enderecos.Add("SVC-AN|STATUS|H|https://hom.svc.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx");
                    arr_enderecos.Add("SVC-AN|AUTORIZACAO|H|https://hom.svc.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-AN|RETAUTORIZACAO|H|https://hom.svc.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-AN|EVENTO|H|https://hom.svc.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx");
                    // ************
                    // SVC-RS *****
                    arr_enderecos.Add("SVC-RS|PROTOCOLO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("SVC-RS|STATUS|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("SVC-RS|AUTORIZACAO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-RS|RETAUTORIZACAO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-RS|EVENTO|H|https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");
                    // ************
                }
                else
                {
                    // ********************************************** PRODUÇÃO - 55/65 **********************************************
                    arr_enderecos.Add("AM|INUTILIZACAO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeInutilizacao4");
                    arr_enderecos.Add("AM|PROTOCOLO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeConsulta4");
                    arr_enderecos.Add("AM|STATUS|P|https://nfe.sefaz.am.gov.br/services2/services/NfeStatusServico4");
                    arr_enderecos.Add("AM|AUTORIZACAO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeAutorizacao4");
                    arr_enderecos.Add("AM|RETAUTORIZACAO|P|https://nfe.sefaz.am.gov.br/services2/services/NfeRetAutorizacao4");
                    arr_enderecos.Add("AM|EVENTO|P|https://nfe.sefaz.am.gov.br/services2/services/RecepcaoEvento4");
                    // **************
                    arr_enderecos.Add("BA|INUTILIZACAO|P|https://nfe.sefaz.ba.gov.br/webservices/NFeInutilizacao4/NFeInutilizacao4.asmx");
                    arr_enderecos.Add("BA|PROTOCOLO|P|https://nfe.sefaz.ba.gov.br/webservices/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx");
                    arr_enderecos.Add("BA|STATUS|P|https://nfe.sefaz.ba.gov.br/webservices/NFeStatusServico4/NFeStatusServico4.asmx");
                    arr_enderecos.Add("BA|AUTORIZACAO|P|https://nfe.sefaz.ba.gov.br/webservices/NFeAutorizacao4/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("BA|RETAUTORIZACAO|P|https://nfe.sefaz.ba.gov.br/webservices/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("BA|EVENTO|P|https://nfe.sefaz.ba.gov.br/webservices/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx");
                    // **************
                    arr_enderecos.Add("CE|INUTILIZACAO|P|https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx");
                    // In this production block the CE rows carry the same addresses as the SVRS
                    // rows further down.
                    arr_enderecos.Add("CE|PROTOCOLO|P|https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("CE|STATUS|P|https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("CE|AUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("CE|RETAUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("CE|EVENTO|P|https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");
                    // **************
                    arr_enderecos.Add("GO|INUTILIZACAO|P|https://nfe.sefaz.go.gov.br/nfe/services/NFeInutilizacao4?wsdl");
                    arr_enderecos.Add("GO|PROTOCOLO|P|https://nfe.sefaz.go.gov.br/nfe/services/NFeConsultaProtocolo4?wsdl");
                    arr_enderecos.Add("GO|STATUS|P|https://nfe.sefaz.go.gov.br/nfe/services/NFeStatusServico4?wsdl");
                    arr_enderecos.Add("GO|AUTORIZACAO|P|https://nfe.sefaz.go.gov.br/nfe/services/NFeAutorizacao4?wsdl");
                    arr_enderecos.Add("GO|RETAUTORIZACAO|P|https://nfe.sefaz.go.gov.br/nfe/services/NFeRetAutorizacao4?wsdl");
                    arr_enderecos.Add("GO|EVENTO|P|https://nfe.sefaz.go.gov.br/nfe/services/NFeRecepcaoEvento4?wsdl");
                    // ************
                    arr_enderecos.Add("MG|INUTILIZACAO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NFeInutilizacao4");
                    arr_enderecos.Add("MG|PROTOCOLO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NFeConsultaProtocolo4");
                    arr_enderecos.Add("MG|STATUS|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NFeStatusServico4");
                    arr_enderecos.Add("MG|AUTORIZACAO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NFeAutorizacao4");
                    arr_enderecos.Add("MG|RETAUTORIZACAO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NFeRetAutorizacao4");
                    arr_enderecos.Add("MG|EVENTO|P|https://nfe.fazenda.mg.gov.br/nfe2/services/NFeRecepcaoEvento4");
                    // **************
                    arr_enderecos.Add("MS|INUTILIZACAO|P|https://nfe.fazenda.ms.gov.br/ws/NFeInutilizacao4");
                    arr_enderecos.Add("MS|PROTOCOLO|P|https://nfe.fazenda.ms.gov.br/ws/NFeConsultaProtocolo4");
                    arr_enderecos.Add("MS|STATUS|P|https://nfe.fazenda.ms.gov.br/ws/NFeStatusServico4");
                    arr_enderecos.Add("MS|AUTORIZACAO|P|https://nfe.fazenda.ms.gov.br/ws/NFeAutorizacao4");
                    arr_enderecos.Add("MS|RETAUTORIZACAO|P|https://nfe.fazenda.ms.gov.br/ws/NFeRetAutorizacao4");
                    arr_enderecos.Add("MS|EVENTO|P|https://nfe.fazenda.ms.gov.br/ws/NFeRecepcaoEvento4");
                    // **************
                    arr_enderecos.Add("MT|INUTILIZACAO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeInutilizacao4?wsdl");
                    arr_enderecos.Add("MT|PROTOCOLO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeConsulta4?wsdl");
                    arr_enderecos.Add("MT|STATUS|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeStatusServico4?wsdl");
                    arr_enderecos.Add("MT|AUTORIZACAO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeAutorizacao4?wsdl");
                    arr_enderecos.Add("MT|RETAUTORIZACAO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/NfeRetAutorizacao4?wsdl");
                    arr_enderecos.Add("MT|EVENTO|P|https://nfe.sefaz.mt.gov.br/nfews/v2/services/RecepcaoEvento4?wsdl");
                    // **************
                    arr_enderecos.Add("PE|INUTILIZACAO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeInutilizacao4");
                    arr_enderecos.Add("PE|PROTOCOLO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeConsultaProtocolo4");
                    arr_enderecos.Add("PE|STATUS|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeStatusServico4");
                    arr_enderecos.Add("PE|AUTORIZACAO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeAutorizacao4");
                    arr_enderecos.Add("PE|RETAUTORIZACAO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeRetAutorizacao4");
                    arr_enderecos.Add("PE|EVENTO|P|https://nfe.sefaz.pe.gov.br/nfe-service/services/NFeRecepcaoEvento4");
                    // **************
                    arr_enderecos.Add("PR|INUTILIZACAO|P|https://nfe.sefa.pr.gov.br/nfe/NFeInutilizacao4?wsdl");
                    arr_enderecos.Add("PR|PROTOCOLO|P|https://nfe.sefa.pr.gov.br/nfe/NFeConsultaProtocolo4?wsdl");
                    arr_enderecos.Add("PR|STATUS|P|https://nfe.sefa.pr.gov.br/nfe/NFeStatusServico4?wsdl");
                    arr_enderecos.Add("PR|AUTORIZACAO|P|https://nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4?wsdl");
                    arr_enderecos.Add("PR|RETAUTORIZACAO|P|https://nfe.sefa.pr.gov.br/nfe/NFeRetAutorizacao4?wsdl");
                    arr_enderecos.Add("PR|EVENTO|P|https://nfe.sefa.pr.gov.br/nfe/NFeRecepcaoEvento4?wsdl");
                    // **************
                    arr_enderecos.Add("RS|INUTILIZACAO|P|https://nfe.sefazrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx");
                    arr_enderecos.Add("RS|PROTOCOLO|P|https://nfe.sefazrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("RS|STATUS|P|https://nfe.sefazrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("RS|AUTORIZACAO|P|https://nfe.sefazrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("RS|RETAUTORIZACAO|P|https://nfe.sefazrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("RS|EVENTO|P|https://nfe.sefazrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");
                    // **************

                    arr_enderecos.Add("SP|INUTILIZACAO|P|https://nfe.fazenda.sp.gov.br/ws/nfeinutilizacao4.asmx");
                    arr_enderecos.Add("SP|PROTOCOLO|P|https://nfe.fazenda.sp.gov.br/ws/nfeconsultaprotocolo4.asmx");
                    arr_enderecos.Add("SP|STATUS|P|https://nfe.fazenda.sp.gov.br/ws/nfestatusservico4.asmx");
                    arr_enderecos.Add("SP|AUTORIZACAO|P|https://nfe.fazenda.sp.gov.br/ws/nfeautorizacao4.asmx");
                    arr_enderecos.Add("SP|RETAUTORIZACAO|P|https://nfe.fazenda.sp.gov.br/ws/nferetautorizacao4.asmx");
                    arr_enderecos.Add("SP|EVENTO|P|https://nfe.fazenda.sp.gov.br/ws/nferecepcaoevento4.asmx");
                    // **************

                    arr_enderecos.Add("SVAN|INUTILIZACAO|P|https://www.sefazvirtual.fazenda.gov.br/NFeInutilizacao4/NFeInutilizacao4.asmx");
                    arr_enderecos.Add("SVAN|PROTOCOLO|P|https://www.sefazvirtual.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx");
                    arr_enderecos.Add("SVAN|STATUS|P|https://www.sefazvirtual.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx");
                    arr_enderecos.Add("SVAN|AUTORIZACAO|P|https://www.sefazvirtual.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVAN|RETAUTORIZACAO|P|https://www.sefazvirtual.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVAN|EVENTO|P|https://www.sefazvirtual.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx");

                    arr_enderecos.Add("SVRS|INUTILIZACAO|P|https://nfe.svrs.rs.gov.br/ws/nfeinutilizacao/nfeinutilizacao4.asmx");
                    arr_enderecos.Add("SVRS|PROTOCOLO|P|https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("SVRS|STATUS|P|https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("SVRS|AUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVRS|RETAUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVRS|EVENTO|P|https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");

                    arr_enderecos.Add("SVC-AN|PROTOCOLO|P|https://www.svc.fazenda.gov.br/NFeConsultaProtocolo4/NFeConsultaProtocolo4.asmx");
                    arr_enderecos.Add("SVC-AN|STATUS|P|https://www.svc.fazenda.gov.br/NFeStatusServico4/NFeStatusServico4.asmx");
                    arr_enderecos.Add("SVC-AN|AUTORIZACAO|P|https://www.svc.fazenda.gov.br/NFeAutorizacao4/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-AN|RETAUTORIZACAO|P|https://www.svc.fazenda.gov.br/NFeRetAutorizacao4/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-AN|EVENTO|P|https://www.svc.fazenda.gov.br/NFeRecepcaoEvento4/NFeRecepcaoEvento4.asmx");

                    arr_enderecos.Add("SVC-RS|PROTOCOLO|P|https://nfe.svrs.rs.gov.br/ws/NfeConsulta/NfeConsulta4.asmx");
                    arr_enderecos.Add("SVC-RS|STATUS|P|https://nfe.svrs.rs.gov.br/ws/NfeStatusServico/NfeStatusServico4.asmx");
                    arr_enderecos.Add("SVC-RS|AUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeAutorizacao/NFeAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-RS|RETAUTORIZACAO|P|https://nfe.svrs.rs.gov.br/ws/NfeRetAutorizacao/NFeRetAutorizacao4.asmx");
                    arr_enderecos.Add("SVC-RS|EVENTO|P|https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx");

                }
            }
            else
            {
                // As in the 3.10 loader, any other model adds nothing, so the lookup returns an
                // empty string.
                if (ambiente == "H")
                {
                }
                else
                {
                }
            }
        }
    }
}
