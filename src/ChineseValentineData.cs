/*
 * Declares an empty class holding no fields or methods.
 */
namespace IxroLia
{
    public class ChineseValentineData
    {
    }
}
