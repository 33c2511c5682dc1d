/*
 * Maps names to fixed numeric identifiers in two ranges, one starting at 25001 and one from 26001
 * upward.
 */
namespace CDTOPOGRAFIA_MGD
{
    public enum STAZIONE_01
    {
        ST_NOME = 25001,
        ST_ALTEZZA_STRUMENTO = 25002,
        ST_CODICE = 25003,
        ST_SIMBOLO = 25004,
        /// <summary>
        /// 25005 is skipped here.
        /// </summary>
        ST_NOTE = 25006,
        ST_X = 25007,
        ST_Y = 25008,
        ST_Z = 25009,
        ST_COD_ORIENTAMENTO = 25010,
        ST_NOME_STRUMENTO = 25011,
        ST_COORDINATE = 26001,
        ST_GRUPPO_LETTURE = 26028,
        ST_STRUMENTO = 26047,
        ST_STRUMENTI = 26059,
        /// <summary>
        /// Smaller than the value above it, so declaration order does not follow numeric order.
        /// </summary>
        ST_ORIENTAMENTO = 26056,
        ST_E = 26196,
        ST_N = 26197,
        ST_Q = 26198,
        ST_NOMEOLD = 26205,
    }
}
