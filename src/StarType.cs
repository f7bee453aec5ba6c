/*
 * Star kinds start at 1, so zero matches no member.
 */
namespace IxroLia
{
    public enum StarType
    {
        yellow = 1,
        purple = 2,
        teamgift = 3,
    }
}
