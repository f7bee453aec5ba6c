/*
 * Supplies the XData factory that returns a new ArrayBaseXData instance on every call.
 */
namespace IxroLia
{
    public class DfaultXDataCreator : IXDataCreator
    {
        public DfaultXDataCreator()
        {
        }
        public XData GetXData()
        {
            XData result = null;
            result = new ArrayBaseXData();
            return result;
        }
    }
}
