/*
 * Delegate type for callbacks that take one untyped object and return nothing.
 */
namespace PrideLor.Client.Logic.Tips
{
    public delegate void CallBKWithData(object data);
}
