/*
 * Declares no fields or methods; the class body is empty.
 */
namespace IxroLia
{
    public class ActivityPopUIData
    {

    }
}
