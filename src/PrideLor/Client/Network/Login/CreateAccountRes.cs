/*
 * Byte results of account creation with implicit values: NONE is 0 and CREATE_SUCCESS is 1, so a
 * zero value does not mean success.
 */
namespace PrideLor.Client.Network.Login
{
    public enum CreateAccountRes : byte
    {
        NONE,
        CREATE_SUCCESS,
        INVALID_PASSWORD_LENGTH,
        INVALID_NAME_LENGTH,
        CONTAIN_INVALID_WORDS,
        INVALID_NAME_OR_PASSWORD,
        DUPLICATED_ACCOUNT_NAME,
        DUPLICATED_ACCOUNT_UUID,
    }
}
