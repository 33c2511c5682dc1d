/*
 * Gives a single name to one fixed numeric identifier.
 */
namespace CDTOPOGRAFIA_MGD
{
    public enum RILIEVI
    {
        GRUPPO_RILIEVI = 26275,
    }
}
