/*
 * Delegates that return an R, taking no argument or one.
 */
namespace PrideLor.Client.Common
{
    public delegate R CallbackReturn<R>();
    public delegate R CallbackReturn<R, T>(T arg1);
}
