// Stand-in dos servidores que não se tem aqui, num só programa HTTP (HttpListener):
//  - o servidor SQL da Welnozo que comandos_sql chama (/conexao/RetornaDataset, RetornaUpdate,
//    RetornaScalar), executando o SQL de verdade no PostgreSQL (Npgsql);
//  - os web services NF-e da SEFAZ (SOAP: status, autorização, recibo, evento, inutilização),
//    respondendo nos leiautes 4.00 a partir do que recebe;
//  - o servidor de atualização (GET /atualizacao/<arquivo>), servindo arquivos de uma pasta.
// Uso: mono servidor.exe [prefixo http] [pasta de atualização]; PostgreSQL em MONITORACAO_PG.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Web;
using System.Xml;
using Npgsql;

namespace servidor
{
    class Program
    {
        const string NFE = "http://www.portalfiscal.inf.br/nfe";
        static string conexao = Environment.GetEnvironmentVariable("MONITORACAO_PG") ?? "Host=127.0.0.1;Username=postgres;Password=postgres;Database=monitoracao";
        static string pasta_atualizacao;
        static readonly object trava = new object();
        // estado da SEFAZ: notas autorizadas (chave), resultados (protNFe) dos lotes por recibo
        static Dictionary<string, Autorizada> autorizadas = new Dictionary<string, Autorizada>();
        /// <summary>
        /// Both maps live only in memory, so a restart forgets every authorization and receipt,
        /// while the real SEFAZ keeps them. After a restart, a receipt from before it gets cStat
        /// 106, and a note authorized before it can be authorized again.
        /// </summary>
        static Dictionary<string, string> lotes = new Dictionary<string, string>();
        static long sequencia = DateTime.Now.Ticks % 1000000;

        class Autorizada { public string nProt, nRec; public bool cancelada; }

        static void Main(string[] args)
        {
            string prefixo = args.Length > 0 ? args[0] : "http://127.0.0.1:5001/";
            pasta_atualizacao = args.Length > 1 ? args[1] : "atualizacao";
            HttpListener ouvinte = new HttpListener();
            ouvinte.Prefixes.Add(prefixo);
            ouvinte.Start();
            Console.WriteLine("servidor stand-in em " + prefixo);
            while (true)
            {
                HttpListenerContext ctx = ouvinte.GetContext();
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Atende(ctx));
            }
        }

        static void Atende(HttpListenerContext ctx)
        {
            int status = 200;
            string tipo = "text/plain; charset=utf-8", resposta;
            try
            {
                string caminho = ctx.Request.Url.AbsolutePath;
                if (ctx.Request.HttpMethod == "GET")
                {
                    string arquivo = Path.Combine(pasta_atualizacao, Path.GetFileName(caminho));
                    if (!File.Exists(arquivo)) { status = 404; resposta = "arquivo não encontrado"; }
                    else
                    {
                        byte[] dados = File.ReadAllBytes(arquivo);
                        ctx.Response.ContentType = "application/octet-stream";
                        ctx.Response.OutputStream.Write(dados, 0, dados.Length);
                        ctx.Response.Close();
                        return;
                    }
                }
                else
                {
                    string corpo = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    if (caminho.StartsWith("/conexao/"))
                        resposta = Sql(caminho.Substring(9), corpo);
                    else
                    {
                        resposta = Sefaz(corpo);
                        tipo = "application/soap+xml; charset=utf-8";
                    }
                }
            }
            catch (Exception erro)
            {
                status = 500;
                resposta = erro.Message;
            }
            Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " -> " + status);
            byte[] saida = Encoding.UTF8.GetBytes(resposta);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = tipo;
            ctx.Response.OutputStream.Write(saida, 0, saida.Length);
            ctx.Response.Close();
        }

        // ---------------- servidor SQL ----------------
        static string Sql(string metodo, string corpo)
        {
            if (corpo.StartsWith("str_="))
                corpo = HttpUtility.UrlDecode(corpo.Substring(5));
            string sql = HttpUtility.UrlDecode(Encoding.UTF8.GetString(Convert.FromBase64String(corpo.Trim())), Encoding.UTF8);
            using (NpgsqlConnection con = new NpgsqlConnection(conexao))
            {
                con.Open();
                if (metodo == "RetornaDataset")
                {
                    DataSet ds = new DataSet("ds");
                    new NpgsqlDataAdapter(sql, con).Fill(ds);
                    MemoryStream memoria = new MemoryStream();
                    using (GZipStream zip = new GZipStream(memoria, CompressionMode.Compress))
                        ds.WriteXml(zip, XmlWriteMode.WriteSchema);
                    return Convert.ToBase64String(memoria.ToArray());
                }
                if (metodo == "RetornaScalar")
                    return Convert.ToString(new NpgsqlCommand(sql, con).ExecuteScalar());
                if (metodo == "RetornaUpdate")
                    using (NpgsqlTransaction transacao = con.BeginTransaction())
                    {
                        long linhas = new NpgsqlCommand(sql, con, transacao).ExecuteNonQuery();
                        transacao.Commit();
                        return linhas.ToString();
                    }
                throw new ArgumentException("método desconhecido: " + metodo);
            }
        }

        // ---------------- SEFAZ ----------------
        static string Sefaz(string envelope)
        {
            XmlDocument soap = new XmlDocument();
            soap.PreserveWhitespace = true;
            soap.LoadXml(envelope);
            XmlElement dados = (XmlElement)soap.GetElementsByTagName("nfeDadosMsg")[0];
            XmlElement msg = dados.ChildNodes.OfType<XmlElement>().First();
            string retorno;
            lock (trava)
            {
                switch (msg.LocalName)
                {
                    case "consStatServ": retorno = Status(msg); break;
                    case "enviNFe": retorno = Autorizacao(msg); break;
                    case "consReciNFe": retorno = Recibo(Texto(msg, "nRec"), Texto(msg, "tpAmb")); break;
                    case "envEvento": retorno = Evento(msg); break;
                    case "inutNFe": retorno = Inutilizacao(msg); break;
                    default: throw new ArgumentException("mensagem desconhecida: " + msg.LocalName);
                }
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body>" +
                   "<nfeResultMsg xmlns=\"" + dados.NamespaceURI + "\">" + retorno + "</nfeResultMsg></soap12:Body></soap12:Envelope>";
        }

        static string Texto(XmlElement e, string nome)
        {
            XmlNodeList l = e.GetElementsByTagName(nome);
            return l.Count == 0 ? "" : l[0].InnerText;
        }

        static string Agora() { return DateTime.UtcNow.AddHours(-3).ToString("yyyy-MM-ddTHH:mm:ss") + "-03:00"; } // hora de Brasília, qualquer que seja o fuso da máquina
        static string NovoNumero(string uf) { return uf.PadLeft(2, '0').Substring(0, 2) + (++sequencia).ToString().PadLeft(13, '0'); }

        static string Status(XmlElement msg)
        {
            return "<retConsStatServ versao=\"4.00\" xmlns=\"" + NFE + "\"><tpAmb>" + Texto(msg, "tpAmb") + "</tpAmb><verAplic>STUB-4.00</verAplic><cStat>107</cStat>" +
                   "<xMotivo>Serviço em Operação</xMotivo><cUF>" + Texto(msg, "cUF") + "</cUF><dhRecbto>" + Agora() + "</dhRecbto><tMed>1</tMed></retConsStatServ>";
        }

        // confere a assinatura digital do elemento (SignedXml contra o certificado que vem nela)
        static bool AssinaturaValida(XmlElement assinado, out string digest)
        {
            digest = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(assinado.OuterXml);
                XmlElement sig = (XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
                SignedXml signed = new SignedXml(doc);
                signed.LoadXml(sig);
                digest = sig.GetElementsByTagName("DigestValue", SignedXml.XmlDsigNamespaceUrl)[0].InnerText;
                X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(sig.GetElementsByTagName("X509Certificate", SignedXml.XmlDsigNamespaceUrl)[0].InnerText));
                // Passing true checks only the signature against the certificate embedded in it,
                // without any chain or validity check on that certificate. The real SEFAZ also
                // validates the signer's certificate.
                return signed.CheckSignature(cert, true);
            }
            catch (Exception)
            {
                return false;
            }
        }

        static string Autorizacao(XmlElement envi)
        {
            List<XmlElement> notas = envi.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "NFe").ToList();
            string uf = Texto(envi, "cUF"), tpAmb = Texto(envi, "tpAmb");
            string cabeca = "<retEnviNFe versao=\"4.00\" xmlns=\"" + NFE + "\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic>";
            if (Texto(envi, "indSinc") == "1" && notas.Count == 1)
                return cabeca + "<cStat>104</cStat><xMotivo>Lote processado</xMotivo><cUF>" + uf + "</cUF><dhRecbto>" + Agora() + "</dhRecbto>" + Protocolo(notas[0], null) + "</retEnviNFe>";
            string recibo = NovoNumero(uf), prots = "";
            foreach (XmlElement nota in notas) // o lote é processado uma vez, ao ser recebido; cada consulta do recibo repete estes resultados
                prots += Protocolo(nota, recibo);
            lotes[recibo] = prots;
            return cabeca + "<cStat>103</cStat><xMotivo>Lote recebido com sucesso</xMotivo><cUF>" + uf + "</cUF><dhRecbto>" + Agora() + "</dhRecbto>" +
                   "<infRec><nRec>" + recibo + "</nRec><tMed>1</tMed></infRec></retEnviNFe>";
        }

        static string Recibo(string recibo, string tpAmb)
        {
            string cabeca = "<retConsReciNFe versao=\"4.00\" xmlns=\"" + NFE + "\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>STUB-4.00</verAplic><nRec>" + recibo + "</nRec>";
            string prots;
            if (!lotes.TryGetValue(recibo, out prots))
                return cabeca + "<cStat>106</cStat><xMotivo>Lote não localizado</xMotivo><cUF>35</cUF><dhRecbto>" + Agora() + "</dhRecbto></retConsReciNFe>";
            return cabeca + "<cStat>104</cStat><xMotivo>Lote processado</xMotivo><cUF>" + recibo.Substring(0, 2) + "</cUF><dhRecbto>" + Agora() + "</dhRecbto>" + prots + "</retConsReciNFe>";
        }

        // protNFe de uma nota: 100 autorizada, 297 assinatura, 502 chave, 204 duplicidade
        static string Protocolo(XmlElement nota, string recibo)
        {
            XmlElement inf = (XmlElement)nota.GetElementsByTagName("infNFe")[0];
            string chave = inf.GetAttribute("Id").Replace("NFe", "");
            string digest, cStat, xMotivo, extra = "";
            Autorizada anterior;
            // Only the signature, the key and duplicity are checked here. The real SEFAZ also
            // validates the XML schema and many field rules before it authorizes a note.
            if (!AssinaturaValida(nota, out digest))
            { cStat = "297"; xMotivo = "Rejeição: Assinatura difere do calculado"; }
            else if (!ChaveConfere(chave, Texto(inf, "nNF")))
            { cStat = "502"; xMotivo = "Rejeição: Erro na Chave de Acesso - Campo Id não corresponde à concatenação dos campos correspondentes"; }
            else if (autorizadas.TryGetValue(chave, out anterior))
            { cStat = "204"; xMotivo = "Rejeição: Duplicidade de NF-e [nRec:" + anterior.nRec + "]"; }
            else
            {
                string nProt = NovoNumero(chave.Substring(0, 2));
                autorizadas[chave] = new Autorizada { nProt = nProt, nRec = recibo ?? nProt };
                cStat = "100"; xMotivo = "Autorizado o uso da NF-e";
                extra = "<nProt>" + nProt + "</nProt><digVal>" + digest + "</digVal>";
            }
            return "<protNFe versao=\"4.00\"><infProt><tpAmb>" + Texto(inf, "tpAmb") + "</tpAmb><verAplic>STUB-4.00</verAplic><chNFe>" + chave + "</chNFe><dhRecbto>" + Agora() + "</dhRecbto>" +
                   extra + "<cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo></infProt></protNFe>";
        }

        // dígito verificador (módulo 11) e número da nota (posições 26 a 34) da chave de acesso
        static bool ChaveConfere(string chave, string nNF)
        {
            // Besides the check digit and nNF, no other part of the key is compared with the
            // note's fields. At the real SEFAZ, rejection 502 also covers the other fields that
            // make up the key, such as UF, CNPJ, model and series.
            if (chave.Length != 44 || !chave.All(char.IsDigit))
                return false;
            int soma = 0, peso = 2;
            for (int i = 42; i >= 0; i--)
            {
                soma += (chave[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int dv = 11 - soma % 11;
            if (dv >= 10) dv = 0;
            return chave[43] - '0' == dv && chave.Substring(25, 9) == nNF.PadLeft(9, '0');
        }

        static string Evento(XmlElement env)
        {
            XmlElement evento = env.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "evento");
            string chave = Texto(evento, "chNFe"), tpEvento = Texto(evento, "tpEvento"), digest, cStat, xMotivo, extra = "";
            Autorizada nota;
            if (!AssinaturaValida(evento, out digest))
            { cStat = "297"; xMotivo = "Rejeição: Assinatura difere do calculado"; }
            else if (tpEvento != "110111")
            { cStat = "491"; xMotivo = "Rejeição: O tpEvento informado inválido"; }
            else if (!autorizadas.TryGetValue(chave, out nota))
            { cStat = "217"; xMotivo = "Rejeição: NF-e não consta na base de dados da SEFAZ"; }
            else if (nota.cancelada)
            { cStat = "573"; xMotivo = "Rejeição: Duplicidade de Evento"; }
            else if (nota.nProt != Texto(evento, "nProt"))
            { cStat = "222"; xMotivo = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado"; }
            else
            {
                nota.cancelada = true;
                cStat = "135"; xMotivo = "Evento registrado e vinculado a NF-e";
                extra = "<dhRegEvento>" + Agora() + "</dhRegEvento><nProt>" + NovoNumero(chave.Substring(0, 2)) + "</nProt>";
            }
            return "<retEnvEvento versao=\"1.00\" xmlns=\"" + NFE + "\"><idLote>" + Texto(env, "idLote") + "</idLote><tpAmb>" + Texto(evento, "tpAmb") + "</tpAmb><verAplic>STUB-4.00</verAplic>" +
                   "<cOrgao>" + Texto(evento, "cOrgao") + "</cOrgao><cStat>128</cStat><xMotivo>Lote de Evento Processado</xMotivo>" +
                   "<retEvento versao=\"1.00\"><infEvento><tpAmb>" + Texto(evento, "tpAmb") + "</tpAmb><verAplic>STUB-4.00</verAplic><cOrgao>" + Texto(evento, "cOrgao") + "</cOrgao>" +
                   "<cStat>" + cStat + "</cStat><xMotivo>" + xMotivo + "</xMotivo><chNFe>" + chave + "</chNFe><tpEvento>" + tpEvento + "</tpEvento><xEvento>Cancelamento</xEvento>" +
                   "<nSeqEvento>" + Texto(evento, "nSeqEvento") + "</nSeqEvento>" + extra + "</infEvento></retEvento></retEnvEvento>";
        }

        static string Inutilizacao(XmlElement inut)
        {
            string cnpj = Texto(inut, "CNPJ"), serie = Texto(inut, "serie").PadLeft(3, '0'), digest, cStat, xMotivo, extra = "";
            int inicial = Convert.ToInt32(Texto(inut, "nNFIni")), final = Convert.ToInt32(Texto(inut, "nNFFin"));
            string usada = autorizadas.Keys.FirstOrDefault(k => k.Substring(6, 14) == cnpj && k.Substring(22, 3) == serie &&
                                                                Convert.ToInt32(k.Substring(25, 9)) >= inicial && Convert.ToInt32(k.Substring(25, 9)) <= final);
            if (!AssinaturaValida(inut, out digest))
            { cStat = "297"; xMotivo = "Rejeição: Assinatura difere do calculado"; }
            else if (inicial > final)
            { cStat = "242"; xMotivo = "Rejeição: Número da NF-e inicial maior que o número final"; }
            else if (usada != null)
            { cStat = "241"; xMotivo = "Rejeição: Um número da faixa já foi utilizado (NF-e " + Convert.ToInt32(usada.Substring(25, 9)) + ")"; }
            else
            {
                cStat = "102"; xMotivo = "Inutilização de número homologado";
                extra = "<dhRecbto>" + Agora() + "</dhRecbto><nProt>" + NovoNumero(Texto(inut, "cUF")) + "</nProt>";
            }
            return "<retInutNFe versao=\"4.00\" xmlns=\"" + NFE + "\"><infInut><tpAmb>" + Texto(inut, "tpAmb") + "</tpAmb><verAplic>STUB-4.00</verAplic><cStat>" + cStat + "</cStat>" +
                   "<xMotivo>" + xMotivo + "</xMotivo><cUF>" + Texto(inut, "cUF") + "</cUF><ano>" + Texto(inut, "ano") + "</ano><CNPJ>" + cnpj + "</CNPJ><mod>" + Texto(inut, "mod") + "</mod>" +
                   "<serie>" + Texto(inut, "serie") + "</serie><nNFIni>" + inicial + "</nNFIni><nNFFin>" + final + "</nNFFin>" + extra + "</infInut></retInutNFe>";
        }
    }
}
