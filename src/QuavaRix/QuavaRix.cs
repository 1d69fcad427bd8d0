/*
 * Four empty abstract base classes with protected constructors, so only derived types can be
 * instantiated.
 */
namespace QuavaRix
{
    public abstract class ReqBase
    {
        protected ReqBase()
        {
        }
    }

    public abstract class AckBase
    {
        protected AckBase()
        {
        }
    }

    public abstract class NotiBase
    {
        protected NotiBase()
        {
        }
    }

    public abstract class RouteBase
    {
        protected RouteBase()
        {
        }
    }
}
