/*
 * Sends SQL text to a remote service and returns the results as DataSets or numbers. The
 * constructor picks the endpoint. With utilizar_linux set, it probes a TCP port on the primary
 * host, then on the secondary host. It stores the chosen base URL in URLUtilizar and records the
 * choice in Form1.frmPrinc.ConexaoUtilizar (1 or 2), which every later HTTP call reads again.
 * Otherwise it sets up the conecta web-service client. Each public Retorna method sends its call
 * down one of these two paths. The HTTP methods URL-encode and Base64 the SQL, POST it with an
 * ApiKey header, and decode either a Base64 gzip XML DataSet or a plain integer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using Npgsql;
using Monitoracao_nfe.wsConectaWelnozo;
using Ionic.Zip;
using Ionic.Zlib;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace Monitoracao_nfe
{
    public class comandos_sql
    {
        public NpgsqlTransaction transaction;        
        public NpgsqlConnection con = new NpgsqlConnection();
        utilitarios util_ = new utilitarios();
        string connectionString;

        /// <summary>
        /// Web-service client, used only when utilizar_linux is false.
        /// </summary>
        public conecta_prosolnet conecta = new conecta_prosolnet();

        public string URLPrincipal = Properties.Settings.Default.URLPrincipal;
        public int PortaPrincipal = 5001;

        public string URLSecundario = Properties.Settings.Default.URLSecundario;
        public int PortaSecundaria = 5001;
        /// <summary>
        /// The base URL for all HTTP calls. The constructor sets it, and the Conexao methods may
        /// switch it to the secondary address.
        /// </summary>
        public string URLUtilizar = "";

        /// <summary>
        /// Chooses between the HTTP endpoints (true) and the conecta web service (false), both in
        /// the constructor and in every Retorna method.
        /// </summary>
        public Boolean utilizar_linux = true;

        public comandos_sql()
        {
            if (utilizar_linux)
            {

                // PRIMEIRO, TENTO ACESSAR O LINUX
                // SE CASO DER ERRO, ACESSO O SERVIDOR SECUNDÁRIO
                // SE CASO DER ERRO TAMBÉM, AVISO QUE DEU ERRO

                try
                {

                    URLUtilizar = URLPrincipal;
                    String ipServerName = "";
                    int port_tcp = 0;

                    // If the secondary host has already been chosen, the primary probe is skipped:
                    // the throw jumps straight to the secondary attempt in the catch block.
                    if (Form1.frmPrinc.ConexaoUtilizar == 2)
                    {
                        throw new SocketException();
                    }

                    ipServerName = URLUtilizar.Replace("http://", "");
                    port_tcp = PortaPrincipal;

                    IPAddress ipAddress = Dns.GetHostAddresses(ipServerName)[0];
                    Boolean Connected = false;

                    using (TcpClient tcpClient = new TcpClient())
                    {
                        // A failed connect only clears Connected, so the decision to fall back
                        // rests on the check below and not on this exception.
                        try
                        {
                            tcpClient.SendTimeout = 10000;
                            tcpClient.Connect(ipAddress, port_tcp);
                            Connected = true;
                        }
                        catch (Exception Ex)
                        {
                            Connected = false;
                        }
                    }

                    if (Connected)
                    {
                        URLUtilizar = URLPrincipal + ":" + PortaPrincipal.ToString();
                        Form1.frmPrinc.ConexaoUtilizar = 1;
                    }
                    else
                    {
                        // Turns a failed probe into a SocketException so that control moves to the
                        // secondary attempt.
                        throw new SocketException();
                    }

                }
                catch (SocketException ex)
                {
                    try
                    {

                        // TENTO O IP SECUNDÁRIO:

                        String ipServerName = "";
                        int port_tcp = 0;

                        // Same probe against the secondary settings. On success ConexaoUtilizar
                        // becomes 2, so later instances go straight to this host.
                        ipServerName = URLSecundario.Replace("http://", "");
                        port_tcp = PortaSecundaria;

                        IPAddress ipAddress = Dns.GetHostAddresses(ipServerName)[0];
                        Boolean Connected = false;

                        using (TcpClient tcpClient = new TcpClient())
                        {
                            try
                            {
                                tcpClient.SendTimeout = 10000;
                                tcpClient.Connect(ipAddress, port_tcp);
                                Connected = true;
                            }
                            catch (Exception Ex)
                            {
                                Connected = false;
                            }
                        }

                        if (Connected)
                        {
                            URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
                            Form1.frmPrinc.ConexaoUtilizar = 2;
                        }
                        else
                        {
                            throw new SocketException();
                        }
                    }
                    catch(SocketException exa)
                    {
                        // Both failure messages are reported together. URLUtilizar then keeps the
                        // primary URL without a port.
                        MessageBox.Show("Servidor fora do ar!\n" + "Servidor1:" + ex.Message +"\nServidor2:"+exa.Message ,"Atenção!",MessageBoxButtons.OK,MessageBoxIcon.Stop);
                    }
                }
                finally
                {

                }

            }
            else
            {
                // Web-service branch: the client gets a proxy with empty network credentials.
                WebProxy proxycliente = new WebProxy();
                proxycliente.Credentials = new NetworkCredential();
                conecta.Proxy = proxycliente;

                String servidor_welnozo = "ws-principal.example";
                int porta_welnozo = 2020;
                IPAddress ipAddressWelnozo = Dns.GetHostAddresses(servidor_welnozo)[0];

                Socket testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                try
                {
                    // Waits at most 1000 ms for the connect attempt to finish. If the wait times
                    // out, the attempt counts as a failure and moves on to the secondary host.
                    IAsyncResult asyncResult = testSocket.BeginConnect(ipAddressWelnozo, porta_welnozo, null, null);
                    bool success = asyncResult.AsyncWaitHandle.WaitOne(1000, true);

                    if (success)
                    {
                        conecta.Url = "http://ws-principal.example:2020/conecta_prosolnet.asmx";
                    }
                    else
                    {
                        throw new SocketException();
                    }
                }
                catch (SocketException exA)
                {
                    try
                    {
                        servidor_welnozo = "ws-secundario.example";
                        porta_welnozo = 2020;
                        ipAddressWelnozo = Dns.GetHostAddresses(servidor_welnozo)[0];

                        testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                        // If this second wait also times out, conecta.Url keeps whatever value it
                        // already had and no message is shown.
                        IAsyncResult asyncResult = testSocket.BeginConnect(ipAddressWelnozo, porta_welnozo, null, null);
                        bool success = asyncResult.AsyncWaitHandle.WaitOne(1000, true);

                        if (success)
                        {
                            conecta.Url = "http://ws-secundario.example:2020/conecta_prosolnet.asmx";
                        }

                    }
                    catch (SocketException exB)
                    {
                        MessageBox.Show("Servidor fora do ar!\n" + "Servidor1:" + exA.Message + "\nServidor2:" + exB.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                finally
                {
                    // Closes whichever socket testSocket refers to last, whether the primary or
                    // the secondary one.
                    testSocket.Close();
                }

                // Every web-service call carries this authentication header object and a 20-second
                // timeout, unless a Retorna method raises the timeout.
                SegurancaAutenticadaWelnozoNet segur = new SegurancaAutenticadaWelnozoNet();
                segur.Senha = "SENHA_PLACEHOLDER";

                conecta.SegurancaAutenticadaWelnozoNetValue = segur;
                conecta.Timeout = 20000;
            }
        }

        public DataSet RetornaDataSet(String str_)
        {
            // retorno datatable do HTTP

            if (utilizar_linux)
            {
                return Conexao(str_);
            }
            else
            {
                // Raises the timeout to 9,000,000 ms (2.5 hours) for this call, and the value
                // stays on the shared client for later calls.
                conecta.Timeout = 9000000;
                DataSet dt = new DataSet("ds");
                // The decoded DataSet is merged into a new DataSet named "ds".
                dt.Merge(BytesToDataSet(conecta.banco_select(str_)));
                if (dt == null)
                {
                    dt = new DataSet();
                    DataTable dtnull = dt.Tables.Add("nulo");
                }
                // Marks all merged rows as unchanged, so a caller sees no pending changes.
                dt.AcceptChanges();
                return dt;
            }
        }

        public DataSet RetornaDataSet(List<String> str_)
        {
            // retorno datatable do HTTP

            if (utilizar_linux)
            {
                return Conexao(str_);
            }
            else
            {
                conecta.Timeout = 9000000;
                DataSet dt = new DataSet("ds");
                // The list is passed as an array, each string one query, to the multiple-select
                // web method.
                dt.Merge(BytesToDataSet(conecta.banco_select_multiplo(str_.ToArray())));
                if (dt == null)
                {
                    dt = new DataSet();
                    DataTable dtnull = dt.Tables.Add("nulo");
                }
                dt.AcceptChanges();
                return dt;
            }
        }

        /// <summary>
        /// Returns a single long from the HTTP endpoint or from the web service, depending on
        /// utilizar_linux.
        /// </summary>
        public long RetornaScalar(String str_)
        {
            // retorna long do HTTP

            if (utilizar_linux)
            {
                return ConexaoScalar(str_);
            }
            else
            {
                conecta.Timeout = 9000000;
                long scalar = conecta.banco_scalar(str_);
                return scalar;
            }
        }

        public long RetornaUpdate(String str_)
        {
            // retorna long do HTTP

            if (utilizar_linux)
            {
                return ConexaoUpdate(str_);
            }
            else
            {
                conecta.Timeout = 9000000;
                long update = conecta.banco_update(str_);
                return update;
            }
        }

        /// <summary>
        /// Sends a batch of statements. On the HTTP path they are joined into one script (see
        /// ConexaoUpdate).
        /// </summary>
        public long RetornaUpdate(List<String> str_Consultas)
        {
            // retorna long do HTTP

            if (utilizar_linux)
            {
                return ConexaoUpdate(str_Consultas);
            }
            else
            {
                conecta.Timeout = 9000000;
                long update = conecta.banco_update1(str_Consultas.ToArray());
                return update;
            }
        }

        public DataSet Conexao(String str_)
        {
            // Reads the shared ConexaoUtilizar again, so a switch to the secondary host made by
            // any instance also redirects this call.
            if (Form1.frmPrinc.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }

            using (var client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY_PLACEHOLDER");

                // The SQL is URL-encoded, turned into UTF-8 bytes, then Base64: "a b" becomes
                // "a+b", which becomes "YSti".
                var str__ = System.Web.HttpUtility.UrlEncode(str_, UTF8Encoding.UTF8);
                var toBytes1 = Encoding.UTF8.GetBytes(str__);
                var consql_ = Convert.ToBase64String(toBytes1);

                // The Base64 text is sent as the raw request body.
                System.Net.Http.StringContent conteudo = new System.Net.Http.StringContent(consql_, System.Text.UTF8Encoding.UTF8, "plain/text");

                // .Result blocks the calling thread until the response arrives.
                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaDataset"), conteudo);

                // Any status other than 200 returns null instead of a DataSet.
                if (response.Result.StatusCode == HttpStatusCode.OK)
                {
                    var result_nfe = response.Result.Content.ReadAsStringAsync().Result;

                    // The body arrives as a JSON-quoted string. Turning the quotes into spaces and
                    // trimming leaves the bare Base64 text.
                    result_nfe = result_nfe.Replace('"', ' ').Trim();
                    byte[] data1 = Convert.FromBase64String(result_nfe);

                    DataSet ds_ = BytesToDataSet(data1);
                    ds_.AcceptChanges();
                    return ds_;
                }
                else
                {
                    return null;
                }
            }
        }

        public DataSet Conexao(List<String> str_)
        {
            if (Form1.frmPrinc.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }

            using (var client = new System.Net.Http.HttpClient())
            {
                // Statements are joined with ';' into one script, so ["A","B"] becomes "A;B", then
                // encoded as in the single-query overload.
                string consql_ = System.Web.HttpUtility.UrlEncode(string.Join(";", str_), UTF8Encoding.UTF8);
                var toBytes1 = Encoding.UTF8.GetBytes(consql_);
                var sql = Convert.ToBase64String(toBytes1);

                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY_PLACEHOLDER");

                var values = new List<KeyValuePair<String, String>>();
                // Unlike the single-query overload, this one sends the encoded script as the form
                // field str_.
                values.Add(new KeyValuePair<string, string>("str_", sql));

                HttpContent conteudo = new FormUrlEncodedContent(values);

                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaDataset"), conteudo);

                if (response.Result.StatusCode == HttpStatusCode.OK)
                {
                    var result_nfe = response.Result.Content.ReadAsStringAsync().Result;

                    result_nfe = result_nfe.Replace('"', ' ').Trim();
                    byte[] data1 = Convert.FromBase64String(result_nfe);

                    DataSet ds_ = BytesToDataSet(data1);

                    return ds_;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Runs a statement on the /conexao/RetornaUpdate endpoint and parses the response body as
        /// an Int64.
        /// </summary>
        public long ConexaoUpdate(String str_)
        {
            if (Form1.frmPrinc.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }

            using (var client = new System.Net.Http.HttpClient())
            {
                var str__ = System.Web.HttpUtility.UrlEncode(str_, UTF8Encoding.UTF8);
                var toBytes1 = Encoding.UTF8.GetBytes(str__);
                var consql_ = Convert.ToBase64String(toBytes1);
                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY_PLACEHOLDER");

                HttpContent conteudo = new StringContent(consql_, System.Text.UTF8Encoding.UTF8, "plain/text");

                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaUpdate"), conteudo);
                if (response.Result.StatusCode == HttpStatusCode.OK)
                {
                    var result_nfe = response.Result.Content.ReadAsStringAsync().Result;
                    return Convert.ToInt64(result_nfe);
                }
                else
                {
                    return 0;
                }
            }
        }

        public long ConexaoUpdate(List<String> str_)
        {
            if (Form1.frmPrinc.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }

            using (var client = new System.Net.Http.HttpClient())
            {
                // The statements are joined with ';' into one script, but unlike the DataSet batch
                // this one is sent as the raw body.
                string consql_ = System.Web.HttpUtility.UrlEncode(string.Join(";", str_), UTF8Encoding.UTF8);
                var toBytes1 = Encoding.UTF8.GetBytes(consql_);
                var sql = Convert.ToBase64String(toBytes1);

                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY_PLACEHOLDER");
                
                HttpContent conteudo = new StringContent(sql, System.Text.UTF8Encoding.UTF8, "plain/text");

                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaUpdate"), conteudo);

                if (response.Result.StatusCode == HttpStatusCode.OK)
                {
                    var result_nfe = response.Result.Content.ReadAsStringAsync().Result;
                    return Convert.ToInt64(result_nfe);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns one long from /conexao/RetornaScalar. The query is sent as the form field str_,
        /// and a non-200 status gives 0.
        /// </summary>
        public long ConexaoScalar(String str_)
        {
            if (Form1.frmPrinc.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }

            using (var client = new System.Net.Http.HttpClient())
            {
                var str__ = System.Web.HttpUtility.UrlEncode(str_, UTF8Encoding.UTF8);
                var toBytes1 = Encoding.UTF8.GetBytes(str__);
                var consql_ = Convert.ToBase64String(toBytes1);

                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY_PLACEHOLDER");

                var values = new List<KeyValuePair<String, String>>();
                values.Add(new KeyValuePair<string, string>("str_", consql_));

                HttpContent conteudo = new FormUrlEncodedContent(values);

                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaScalar"), conteudo);
                if (response.Result.StatusCode == HttpStatusCode.OK)
                {
                    var result_nfe = response.Result.Content.ReadAsStringAsync().Result;
                    return Convert.ToInt64(result_nfe);
                }
                else
                {
                    return 0;
                }
            }
        }   

        /// <summary>
        /// Expects gzip-compressed DataSet XML with an inline schema. XmlReadMode.ReadSchema builds
        /// the tables and column types from that schema before loading the rows.
        /// </summary>
        public static DataSet BytesToDataSet(byte[] data)
        {
            try
            {
                var objStream = new MemoryStream(data);
                var objZip = new GZipStream(objStream, CompressionMode.Decompress);
                var objDataSet = new DataSet();

                objDataSet.ReadXml(objZip, XmlReadMode.ReadSchema);
                objZip.Close();
                objStream.Close();
                return objDataSet;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}
