namespace BravaRen.PostModels
{
    /// <summary>
    /// Insert, update or delete request. tipo and tipoInt are separate fields, and the shown code
    /// never syncs them.
    /// </summary>
    public class PostDado
    {
        /// <summary>
        /// Tipo
        /// </summary>
        public TipoPost tipo { get; set; }

        /// <summary>
        /// Objeto
        /// </summary>
        public dynamic objeto { get; set; }
        public int tipoInt { get; set; }

        /// <summary>
        /// Tipo do registro a ser gravado no banco.
        /// </summary>
        public enum TipoPost
        {
            /// <summary>
            /// Incluir is 0, Alterar is 1 and Excluir is 2, so the order must stay fixed if tipoInt
            /// carries these numbers.
            /// </summary>
            Incluir,
            Alterar,
            Excluir
        }   

    }
}
