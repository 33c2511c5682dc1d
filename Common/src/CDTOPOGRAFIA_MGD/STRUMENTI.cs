/*
 * Gives a single name to one fixed numeric identifier.
 */
namespace CDTOPOGRAFIA_MGD
{
    public enum STRUMENTI
    {
        GRUPPO_STRUMENTI = 26046,
    }
}
