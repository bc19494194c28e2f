namespace PrideLor.Client.Common
{
}
