/*
 * Reads users from the membership tables through an MShipContext and turns each one into a
 * Usuario, and it also checks or replaces a stored password. Every public method first loads users
 * with AspnetMembership included. It then hands each matched row to RetorneUsuario, which fetches
 * the user's role names with a further query and unpacks settings kept as newline-separated lines
 * in the membership Comment. Results are wrapped by JsonUtil, with a null object when no user
 * matches.
 */
using System;
using System.Linq.Dynamic.Core;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using DraleRio.Models;
using DraleRio.MyModels;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using BravaRen.PostModels;
using JalneVik.Validations;
using JalneVik.Helpers;

using BrameTia.MShipModels;
using AspnetUsers = BrameTia.MShipModels.AspnetUsers;

namespace JalneVik
{
    public class UsuarioLib
    {
        string token;

        MShipContext MShipContext;

        public UsuarioLib(string token)
        {
            MShipContext = ContextoUtil.GetMShipContext(token);
        }

        public ResultadoListaDado GetUsuarios(QueryDado queryDado)
        {
            if (MShipContext == null) { MShipContext = ContextoUtil.GetMShipContext(token); }
            List<Usuario> lista = new List<Usuario>();
            // ToList finishes reading the user rows before the loop starts, so each RetorneUsuario
            // call can run its own roles query on the same context; the list costs one query plus
            // one more per user.
            foreach (var item in MShipContext.AspnetUsers.Include(it => it.AspnetMembership).ToList())
            {
                Usuario u = RetorneUsuario(item);
                lista.Add(u);
            }
            return JsonUtil.GetResultado(lista);
        }

        /// <summary>
        /// Needs item.AspnetMembership loaded, as every caller here does with Include, since its
        /// Email, IsApproved and Comment are read directly.
        /// </summary>
        public Usuario RetorneUsuario(AspnetUsers item)
        {
            AspnetUsers usuarioSigma = item;
            Usuario usuario = new Usuario { Nome = usuarioSigma.UserName, email = item.AspnetMembership.Email, IsApproved = item.AspnetMembership.IsApproved };
            List<String> roles = new List<string>();
            foreach (var roleUsuario in MShipContext.AspnetUsersInRoles.Include(it => it.Role).Where(it => it.UserId == item.UserId))
            {
                roles.Add(roleUsuario.Role.RoleName);

            }
            usuario.Roles = roles;
            string[] xArray;
            if (!String.IsNullOrEmpty(usuarioSigma.AspnetMembership.Comment)) { xArray = usuarioSigma.AspnetMembership.Comment.Split('\n'); }
            else { xArray = new string[11]; }
            // A one-line or six-line Comment counts as having no settings and is swapped for
            // eleven empty slots, so a Comment such as "abc" yields only the defaults below.
            if (xArray.Length == 6 || xArray.Length == 1) { xArray = new string[11]; }
            if (!String.IsNullOrEmpty(xArray[5])) { usuario.idFuncionario = Convert.ToInt32(xArray[5]); }
            else { usuario.idFuncionario = 0; }
            if (!String.IsNullOrEmpty(xArray[6])) { usuario.tamanhoPaginas = Convert.ToInt32(xArray[6]); }
            else { usuario.tamanhoPaginas = 0; }
            if (!String.IsNullOrEmpty(xArray[7])) { usuario.senhaHash = xArray[7]; }
            else { usuario.senhaHash = ""; }
            // Unlike the other fields, a missing flag defaults to true rather than a zero-like
            // value.
            if (!String.IsNullOrEmpty(xArray[8])) { usuario.obrigaMudaSenha = Convert.ToBoolean(xArray[8]); }
            else { usuario.obrigaMudaSenha = true; }
            if (!String.IsNullOrEmpty(xArray[9])) { usuario.tempoExpiraSenha = Convert.ToInt32(xArray[9]); }
            else { usuario.tempoExpiraSenha = 0; }
            // A missing date falls back to the current local time, so it differs on every read.
            if (!String.IsNullOrEmpty(xArray[10])) { usuario.ultimaMudancaSenha = Convert.ToDateTime(xArray[10]); }
            else { usuario.ultimaMudancaSenha = DateTime.Now; }
            // Each module string defaults to 255 '0' characters when its line is empty.
            if (!String.IsNullOrEmpty(xArray[0])) { usuario.ModuloGenerico = xArray[0]; }
            else { usuario.ModuloGenerico = "".PadLeft(255, '0'); }
            if (!String.IsNullOrEmpty(xArray[1])) { usuario.ModuloSiADM = xArray[1]; }
            else { usuario.ModuloSiADM = "".PadLeft(255, '0'); }
            if (!String.IsNullOrEmpty(xArray[2])) { usuario.ModuloSiApoio = xArray[2]; }
            else { usuario.ModuloSiApoio = "".PadLeft(255, '0'); }
            if (!String.IsNullOrEmpty(xArray[3])) { usuario.ModuloSiNFe = xArray[3]; }
            else { usuario.ModuloSiNFe = "".PadLeft(255, '0'); }
            if (!String.IsNullOrEmpty(xArray[4])) { usuario.ModuloSiPDV = xArray[4]; }
            else { usuario.ModuloSiPDV = "".PadLeft(255, '0'); }
            return usuario;
        }

        public ResultadoObjDado GetUsuarioByNome(QueryDado queryDado)
        {
            if (MShipContext == null) { MShipContext = ContextoUtil.GetMShipContext(token); }

            // Exact match of UserName against queryDado.valor; only the first match is used.
            var item = MShipContext.AspnetUsers.Include(it => it.AspnetMembership)
                .FirstOrDefault(it => it.UserName == queryDado.valor);

            if (item is object)
            {
                Usuario usuario = RetorneUsuario(item);
                return JsonUtil.GetResultadoObj(usuario);
            }
            else { return JsonUtil.GetResultadoObj(null); }
        }

        public ResultadoObjDado GetLogin(Usuario u)
        {
            if (MShipContext == null) { MShipContext = ContextoUtil.GetMShipContext(token); }

            // Name and stored Password are compared with u.senhaNormal as given, with no
            // transformation here.
            AspnetUsers usuarioSigma = MShipContext.AspnetUsers.Include(it => it.AspnetMembership)
                .FirstOrDefault(it => it.UserName == u.Nome
                && it.AspnetMembership.Password == u.senhaNormal);

            if (usuarioSigma is object)
            {
                // The caller's object is replaced by one rebuilt from the stored row, so the
                // fields sent in u are not echoed back.
                u = RetorneUsuario(usuarioSigma);
                return JsonUtil.GetResultadoObj(u);
            }
            else { return JsonUtil.GetResultadoObj(null); }
        }

        public ResultadoObjDado GetChangeSenha(Usuario u)
        {
            if (MShipContext == null) { MShipContext = ContextoUtil.GetMShipContext(token); }

            // The current password has to match before anything is changed.
            AspnetUsers usuarioSigma = MShipContext.AspnetUsers.Include(it => it.AspnetMembership)
                .FirstOrDefault(it => it.UserName == u.Nome
                && it.AspnetMembership.Password == u.senhaNormal);

            if (usuarioSigma is object)
            {
                // The stored Password becomes u.senhaHash and is saved at once; the returned
                // object is the caller's own u, not a reloaded user.
                usuarioSigma.AspnetMembership.Password = u.senhaHash;
                MShipContext.SaveChanges();
                return JsonUtil.GetResultadoObj(u);
            }
            else { return JsonUtil.GetResultadoObj(null); }
        }
    }
}
