/*
 * Finds by naming convention the static methods that AtualizarLista takes as hooks, plus a getter
 * on JalneVik.DicLib. For example, GetMetodoValidar("Cliente") loads JalneVik.Validations.Cliente
 * and returns its Validar method.
 */
using System;
using System.Reflection;

namespace JalneVik.Helpers
{
    public class CoreUtil
    {

        public static MethodInfo GetMetodoServCore(string propertyName)
        {
            // Type.GetType with no assembly name searches only the calling assembly and the core
            // library. A type not found gives null, and the GetMethod call then throws
            // NullReferenceException.
            var type1 = Type.GetType("JalneVik.DicLib");
            MethodInfo metodo = type1.GetMethod("Get" + propertyName);
            return metodo;
        }

        public static MethodInfo GetMetodoValidar(string propertyName)
        {
            var type1 = Type.GetType("JalneVik.Validations." + propertyName);
            MethodInfo metodo = type1.GetMethod("Validar");
            return metodo;
        }

        public static MethodInfo GetMetodoInsert(string propertyName)
        {
            var type1 = Type.GetType("JalneVik." + propertyName);
            MethodInfo metodo = type1.GetMethod("Insert");
            return metodo;
        }

        public static MethodInfo GetMetodoUpdate(string propertyName)
        {
            var type1 = Type.GetType("JalneVik." + propertyName);
            MethodInfo metodo = type1.GetMethod("Update");
            return metodo;
        }
    }
}
