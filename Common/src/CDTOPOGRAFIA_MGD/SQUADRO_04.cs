/*
 * Maps names to fixed numeric identifiers, so reordering the members leaves their values
 * unchanged.
 */
namespace CDTOPOGRAFIA_MGD
{
    public enum SQUADRO_04
    {
        LA_NOME = 25060,
        LA_PROGRESSIVA = 25061,
        LA_SQUADRO = 25062,
        LA_NOTE = 25063,
        LA_CODICE = 25064,
        LA_SIMBOLO = 25065,
        LA_ESCLUDI = 25066,
        /// <summary>
        /// Breaks the consecutive run 25060–25066.
        /// </summary>
        LA_NOMEOLD = 26209,
    }
}
