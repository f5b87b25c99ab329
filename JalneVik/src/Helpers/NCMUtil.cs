/*
 * Refreshes NCM tax rates from a semicolon-separated table file whose path comes from
 * configuration, then pushes the rates onto products. The file text goes to AtualizaTabelaIBPT,
 * which upserts Ncm rows, saves, and recomputes ImpostoIbpt for each product. Products with ICMS
 * origin 0, 3, 4, 5 or 8 take ImpostoIbpt, and those with any other origin take ImpostoIbpt2.
 * AtualizaIBPTProd makes the same choice for one product.
 */
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace JalneVik.Helpers
{
    public class NCMUtil
    {
        private string token;
        public NCMUtil(string token)
        {
            this.token = token;
        }

        public void AtualizarNCMIBPT(DadosEntities ObjectContext)
        {
            // A null path or an empty file leaves the table and the products unchanged.
            // File.ReadAllText throws if the file does not exist.
            var caminhoTabelaIBPT = ConfigUtil.GetCaminhoTabelaIBPT();

            if(caminhoTabelaIBPT != null)
            {
                var content = File.ReadAllText(caminhoTabelaIBPT);
                if (!string.IsNullOrEmpty(content))
                {
                    AtualizaTabelaIBPT(content, ObjectContext);
                }
            }
        }

        public void AtualizaIBPTProd(int idProdutos, Produtos pCur)
        {
            // A zero id or a null target means there is nothing to update, so no context is
            // opened.
            if (idProdutos == 0 || pCur == null)
                return ;

            DadosEntities ObjectContext = ContextoUtil.GetDadosContext(token);
            
            // The table counts as never imported when no Ncm row has a rate yet, so the file is
            // read only in that case.
            if (!ObjectContext.Ncm.Any(it => it.ImpostoIbpt != null))
            {
                var caminhoTabelaIBPT = ConfigUtil.GetCaminhoTabelaIBPT();

                if (caminhoTabelaIBPT != null)
                {
                    var content = File.ReadAllText(caminhoTabelaIBPT);
                    if (!string.IsNullOrEmpty(content))
                    {
                        AtualizaTabelaIBPT(content, ObjectContext);
                    }
                }
            }

            // The product is reloaded with its base product, ICMS data and NCM so that its origin
            // and NCM code can be read. The rate is then written onto pCur, the caller's instance,
            // and not onto pb.
            Produtos pb = ObjectContext.Produtos.Include(it => it.IdProdutosBaseNavigation).Include(it => it.ProdutosIcms).Include(it=>it.IdProdutosBaseNavigation.CodigoNcmNavigation).FirstOrDefault(it => it.IdProdutos == idProdutos);
            if (pb != null)
            {
                if (pb.IdProdutosBaseNavigation != null && pb.ProdutosIcms != null && !string.IsNullOrEmpty(pb.IdProdutosBaseNavigation.CodigoNcm))
                {
                    var ncm = ObjectContext.Ncm.FirstOrDefault(it => it.CodigoNcm == pb.IdProdutosBaseNavigation.CodigoNcm);
                    if (ncm != null)
                    {
                        if (pb.ProdutosIcms.IdOrigemIcms == 0 || pb.ProdutosIcms.IdOrigemIcms == 3 || pb.ProdutosIcms.IdOrigemIcms == 4 || pb.ProdutosIcms.IdOrigemIcms == 5 || pb.ProdutosIcms.IdOrigemIcms == 8)
                        {
                            pCur.ImpostoIbpt = ncm.ImpostoIbpt;
                        }
                        else
                        {
                            pCur.ImpostoIbpt = ncm.ImpostoIbpt2;
                        }
                       
                        
                    }
                    ObjectContext.SaveChanges();
                }
            }

            ParametrosGerais par =  ObjectContext.ParametrosGerais.FirstOrDefault(it => it.Padrao == true);
        }

        public void AtualizaTabelaIBPT(string value, DadosEntities ObjectContext)
        {
            var culture = new CultureInfo("en-US");
            List<string> ncms = new List<string>();
            // Only CRLF ends a line, so a file with bare LF line endings arrives as a single line.
            foreach (var linha in value.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                var partes = linha.Split(new char[] { ';' });
                var codigo = partes[0];
                // Only rows whose first field is exactly eight characters are treated as data.
                // Such a row needs at least six fields, or the indexing below throws.
                if(codigo.Length == 8)
                {
                    var impostoNac = partes[4].ToString();
                    var impostoImp = partes[5].ToString();

                    decimal fltI = 0;
                    decimal fltN = 0;
                    // With the en-US culture a dot is the decimal separator. A value that fails to
                    // parse leaves the rate at 0 instead of skipping the row.
                    decimal.TryParse(impostoNac, NumberStyles.Float, culture, out fltN);
                    
                    decimal.TryParse(impostoImp, NumberStyles.Float, culture, out fltI);
                    
                    // This query goes to the database, so rows added earlier in this loop but not
                    // yet saved are not found.
                    var ncm = ObjectContext.Ncm.FirstOrDefault(it => it.CodigoNcm == codigo);
                    var descricao = partes[3].Replace("--","");
                    if(descricao.Length > 200)
                    {
                        descricao = descricao.Substring(0, 200);
                    }
                    
                    
                    if (ncm == null)
                    {
                        // The ncms list covers that gap. If a new code appears twice in the file,
                        // only its first row is inserted. An existing code is overwritten by every
                        // matching row, so its last row wins.
                        if (!ncms.Any(it=>it == codigo))
                        {
                            ObjectContext.Ncm.Add(new Ncm { CodigoNcm = codigo, Descricao = descricao, ImpostoIbpt = fltN, ImpostoIbpt2 = fltI, DataUltUpdate = DateTime.Now });
                        }

                    }
                    else
                    {
                        ncm.Descricao = descricao;
                        ncm.ImpostoIbpt = fltN;
                        ncm.ImpostoIbpt2 = fltI;
                        ncm.DataUltUpdate = DateTime.Now;
                    }
                    ncms.Add(codigo);
                }
            }

            // The table is saved before the product pass so the lookups below can find the newly
            // inserted codes.
            ObjectContext.SaveChanges();


            foreach (var item in ObjectContext.Produtos.Include(it=>it.IdProdutosBaseNavigation).Include(it=>it.ProdutosIcms).ToList())
            {
                if(item.IdProdutosBaseNavigation != null && !string.IsNullOrEmpty(item.IdProdutosBaseNavigation.CodigoNcm))
                {
                    var ncm = ObjectContext.Ncm.FirstOrDefault(it => it.CodigoNcm == item.IdProdutosBaseNavigation.CodigoNcm);
                    if (ncm != null)
                    {
                        if(item.ProdutosIcms != null)
                        {
                            if (item.ProdutosIcms.IdOrigemIcms == 0 || item.ProdutosIcms.IdOrigemIcms == 3 || item.ProdutosIcms.IdOrigemIcms == 4 || item.ProdutosIcms.IdOrigemIcms == 5 || item.ProdutosIcms.IdOrigemIcms == 8)
                            {
                                item.ImpostoIbpt = ncm.ImpostoIbpt;
                            }
                            else
                            {
                                item.ImpostoIbpt = ncm.ImpostoIbpt2;
                            }
                        }
                        else
                        {
                            // A product with no ICMS data takes ImpostoIbpt2, the same as a
                            // product whose origin is outside the listed codes.
                            item.ImpostoIbpt = ncm.ImpostoIbpt2;
                        }
                       
                        // Only products whose NCM code matched get their base product's timestamp
                        // updated.
                        item.IdProdutosBaseNavigation.DataUltUpdate = DateTime.Now;
                    }
                }
            }

            ObjectContext.SaveChanges();
        }
    }
}
