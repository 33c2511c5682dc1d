/*
 * Names two numeric identifiers, each with an explicitly assigned value rather than one taken from
 * its position.
 */
namespace CDTOPOGRAFIA_MGD
{
    public enum REPORT
    {
        RE_REPORT_STR = 26054,
        RE_DESCRIZIONE = 26165,
    }
}
