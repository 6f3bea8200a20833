/*
 * Two-valued enumeration whose members carry no meaning in the code shown.
 */
namespace SolnoTix.Controls
{
    public enum FieldFilter { Filter1, Filter2 }
}
