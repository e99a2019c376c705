/*
 * Treats a status as success when it is zero or positive, following the HRESULT sign-bit rule.
 */
namespace Welvitor.Bootstrapper
{
    class Hresult
    {
        public static bool Succeeded(int status)
        {
            return (status >= 0);
        }
    }
}
