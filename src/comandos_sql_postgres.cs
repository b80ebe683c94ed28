/*
 * Runs SQL text against PostgreSQL through Npgsql, either on a new connection for each call or on
 * one shared connection that holds a transaction. RetornaDataSet, RetornaScalar and RetornaUpdate
 * each open their own connection from the stored connection string and close and dispose it in
 * finally, so they share nothing but that string. The transactional path needs inicia_transaction
 * first, which fills the public con and transaction fields that RetornaUpdateTransaction then
 * reuses. Database errors and other errors are rethrown as plain Exception with different message
 * prefixes.
 */
using System;
using System.Data;
using Npgsql;



public class comandos_sql
    {


        private string connectionString;
        public NpgsqlTransaction transaction;
        /// <summary>
        /// Starts with no connection string and is only usable after inicia_transaction replaces
        /// it.
        /// </summary>
        public NpgsqlConnection con = new NpgsqlConnection();
        private Monitoracao_nfe.utilitarios util_ = new Monitoracao_nfe.utilitarios();

    public comandos_sql()
    {
        // The connection string comes from util_.desc_x applied to a fixed literal, so every
        // instance targets the same database.
        connectionString = util_.desc_x("c9IO+D72tO73pxRdqYRYQfYcIvsEc3+2V3CSxpCIDRJUBMqVD5iMjJjMLmlaPO23CXsWT0VHdZZmgoZAX7fdu+9Y1HFY+imzmXvtLC0ToevRppnxqin0Z+BB+wgTh4LM3+fG1RfoyZHXEcxLu1tWcLtqPyKb+GkamZUE+UvCbu3ZZm+7Eo4HCs5IbCg/zjqo5II2j/kEf5EjaOOVmtXsuw==");
        }
    
        public DataSet RetornaDataSet(String str_)
        {
            // This local shadows the field con, so this method never touches the transaction
            // connection.
            NpgsqlConnection con = new NpgsqlConnection(connectionString);
            NpgsqlCommand con_selecao = new NpgsqlCommand();
            try
            {
                con.Open();
                
                
                con_selecao.Connection = con;
                con_selecao.CommandText = (str_);
                con_selecao.CommandType = CommandType.Text;

                NpgsqlDataAdapter dapEntradas = new NpgsqlDataAdapter();
                DataSet dsEntradas = new DataSet();
                dapEntradas.SelectCommand = con_selecao;
                // Fill adds one DataTable per result set the query returns.
                dapEntradas.Fill(dsEntradas);

                return dsEntradas;
            }
            catch (NpgsqlException ex)
            {
                // NpgsqlException is caught before the general case, so database errors get this
                // prefix and everything else gets ERRO RUNTIME.
                throw new Exception("ERRO BANCO DE DADOS: " + ex.Message);
            }
            catch (Exception e)
            {
                throw new Exception("ERRO RUNTIME: " + e.Message);
            }
            finally
            {
                // Runs after the filled DataSet is already built, so the caller receives data that
                // no longer needs the connection.
                con.Close(); 
                con.Dispose();
                con_selecao.Dispose();
            }
        }

        public Int64 RetornaScalar(String str_)
        {
            NpgsqlConnection con = new NpgsqlConnection(connectionString);

            try
            {
                // A connection created one line earlier is always closed, so this branch always
                // opens it.
                if (con.State != ConnectionState.Open)
                {
                 
                    con.Open();
                   
                }

                IDbCommand cmd = con.CreateCommand();
                cmd.CommandText = (str_);
                cmd.CommandType = CommandType.Text;

                // A query with no rows gives null, which converts to 0; a NULL column value gives
                // DBNull, which makes Convert throw and surfaces as ERRO RUNTIME.
                return (Convert.ToInt64(cmd.ExecuteScalar()));
            }
            catch (NpgsqlException ex)
            {
                throw new Exception("ERRO BANCO DE DADOS: " + ex.Message);
            }
            catch (Exception e)
            {
                throw new Exception("ERRO RUNTIME: " + e.Message);
            }
            finally
            {
                con.Close(); 
                con.Dispose();
                
            }
        }
    
        public Int64 RetornaUpdate(String str_)
        {
            NpgsqlConnection con = new NpgsqlConnection(connectionString);
                
            try
            {
                
                if (con.State != ConnectionState.Open)
                {
                   
                    con.Open();

                   
                }

                IDbCommand cmd = con.CreateCommand();
                cmd.CommandText = (str_);
                cmd.CommandType = CommandType.Text;

                // ExecuteNonQuery gives the affected row count, e.g. 3 for an update touching
                // three rows, or -1 for statements that report no count.
                return (Convert.ToInt64(cmd.ExecuteNonQuery()));

            }
            catch (NpgsqlException ex)
            {
                throw new Exception("ERRO BANCO DE DADOS: " + ex.Message);
            }
            catch (Exception e)
            {
                throw new Exception("ERRO RUNTIME: " + e.Message);
            }
            finally
            {

                con.Close(); 
                con.Dispose();
            }
        }



    /// <summary>
    /// Passo 1 para ativar transacao com no postgres
    /// </summary>
        public void inicia_transaction()
        {
            // Replaces the shared field, so later RetornaUpdateTransaction calls use this
            // connection.
            con = new NpgsqlConnection(connectionString);

            con.Open ();
            transaction = con.BeginTransaction(IsolationLevel.ReadCommitted);//Aqui setamo a transacao com o tipo de commite;.
        }


        /// <summary>
        /// passo 2 para ativar a transaction do postgres
        /// </summary>
        /// <param name="str_">comando do update,insert ou delete</param>
        /// <returns></returns>
        public Int64 RetornaUpdateTransaction(String str_)
        {
         

            // There is no finally here, so the connection stays open for more statements in the
            // same transaction.
            try
            {
                IDbCommand cmd = con.CreateCommand();
                // If inicia_transaction was never called, con is the unopened default connection
                // and execution fails, reported as ERRO RUNTIME.
                cmd.Transaction = transaction;
                
                cmd.CommandText = (str_);
                cmd.CommandType = CommandType.Text;

                return (Convert.ToInt64(cmd.ExecuteNonQuery()));

            }
            catch (NpgsqlException ex) 
            {
                throw new Exception("ERRO BANCO DE DADOS: " + ex.Message);
            }
            catch (Exception e)
            {
                throw new Exception("ERRO RUNTIME: " + e.Message);
            }





        }
   


    }
