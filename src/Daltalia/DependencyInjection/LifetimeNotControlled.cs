/*
 * Never caches: Value is always null, and SetValue discards the object it receives.
 */
namespace Daltalia.DependencyInjection
{
    public class LifetimeNotControlled : LifetimeManager
    {
        public object Value
        {
            get
            {
                return null;
            }
        }

        public void SetValue(BuildContext context, object obj)
        {

        }
    }
}
