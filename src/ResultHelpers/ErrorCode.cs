/*
 * Error categories numbered in declared order from GeneralError at 0. Inserting or reordering
 * members changes the values of every member after that point.
 */
namespace Patriot.ResultHelpers
{
    public enum ErrorCode
    {
        GeneralError = 0,
        DataIssue,
        ServerCommunicationIssue,
        ServerCommunicationFailure,
        BusyIssue,
        NoConnection,
        AccountDeleteFailure,
        NotLoggedIn,
        MissingNotificationToken,
        PushRegisterFailure,
        PasswordResetFailure,
        Validation,
        Unknown
    }
}
