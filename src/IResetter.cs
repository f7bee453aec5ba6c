/*
 * Declares a single parameterless callback, resetHandler, for implementers to provide.
 */
namespace IxroLia
{
    public interface IResetter
    {
        void resetHandler();
    }
}
