/*
 * Singleton type built on SingletonBase that declares no members of its own.
 */
using IxroLia;

namespace IxroLia
{
    public class ActivityPopData : SingletonBase<ActivityPopData>
    {

    }
}
