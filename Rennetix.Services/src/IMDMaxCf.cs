/*
 * Lists capacitance choices. The µF names take 0 to 3, and the VALUE_ names follow implicitly as 4
 * to 7.
 */
namespace Rennetix.Services
{
    public enum IMDMaxCf : int
    {
        µF10 = 0,
        µF150 = 1,
        µF300 = 2,
        µF1000 = 3,
        VALUE_1000_NF,
        VALUE_10_NF,
        VALUE_150_NF,
        VALUE_300_NF,
    }
}
