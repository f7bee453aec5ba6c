/*
 * Class with an empty body; it declares nothing.
 */
using Google.Protobuf;
using IxroLia;

namespace IxroLia
{
    public class ActivityPopRequest
    {

    }
}
