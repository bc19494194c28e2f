/*
 * Delegate type for callbacks that take no arguments and return nothing.
 */
namespace PrideLor.Client.Logic.Tips
{
    public delegate void CallBKNoData();
}
