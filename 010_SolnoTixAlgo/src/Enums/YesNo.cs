/*
 * A two-valued choice in which Yes is the zero, and so the default, value.
 */
namespace SolnoTix.Algo.Enums
{
    public enum YesNo
    {
        Yes,

        No
    }
}
