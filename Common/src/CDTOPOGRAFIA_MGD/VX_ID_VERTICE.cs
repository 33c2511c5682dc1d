/*
 * Gives a single name to one fixed numeric identifier.
 */
namespace CDTOPOGRAFIA_MGD
{
    public enum VX_ID_VERTICE
    {
        VX_VERTICE = 26099,
    }
}
